/*
 * Shows alerts in a dockable AlertView2 grid that is driven by an AlertView. When no AlertView is
 * set, it falls back to a combined view over the user's alert groups. Setting View, or creating
 * the panel, runs ProcessView. ProcessView pushes the optional claimed-only filter, the view and
 * the hide-claimed flag into the grid, then retitles the panel. Before CreatePanel there is no
 * grid, so ProcessView does nothing. The view is persisted by identity through MapSerialized. The
 * grid's column layout is saved to, and restored from, an AlertViewPanelLayout record tied to the
 * current client layout.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace IXLAVO.Integriti.Client.UI.Docking
{
    public class AlertViewDockPanel : ManagedDockPanel
    {
        private IXLAVO.Integriti.DbObjects.Alert.AlertView m_alertView;
        private bool m_bShowOtherOperators;

        public AlertViewDockPanel()
        {

        }

        protected override object Icon
        {
            get
            {
                var entityInfo = EntityInfo.Registry.GetTypeInfo(typeof(Alert));
                if (entityInfo == null) return null;

                // The object cast lets ?? fall back from the SVG icon to the bitmap, which have
                // different types.
                return (object)entityInfo.IconSvg ?? entityInfo.SmallIconImage;
            }
        }

        [XmlIgnore]
        public AlertView2 AlertViewControl { get; private set; }

        [XmlIgnore]
        public AlertView View
        {
            get => m_alertView;
            set
            {
                // A null assignment is replaced by the combined summary view. ProcessView runs
                // only when the resulting reference differs from the current one, so assigning the
                // same view again does nothing.
                AlertView newValue = value;
                if (newValue == null) newValue = CreateSummaryView();
                if (m_alertView != newValue)
                {
                    m_alertView = newValue;
                    ProcessView();
                }
            }
        }

        private AlertView CreateSummaryView()
        {
            var alertGroups = ActionHelpers.GetAlertGroupIds();
            // When no group ids come back, the summary view is null, so View can still end up
            // null.
            if (alertGroups == null) return null;

            AlertView alertView = new AlertView();
            alertView.Name = "Combined View";

            // Distinct drops repeated ids, so ids 3, 5, 3 give two AlertGroup entries that carry
            // only their ID.
            alertView.AssociatedGroups = alertGroups.Distinct().Select(groupId => new AlertGroup { ID = groupId }).ToList();

            return alertView;
        }

        /// <summary>
        /// The getter reads the control, or the stored value when there is no control. The setter also
        /// stores the value in m_bShowOtherOperators, which ProcessView applies when the control is
        /// created later.
        /// </summary>
        public bool HideOtherOperators
        {
            get => AlertViewControl?.HideClaimedByOthers ?? m_bShowOtherOperators;
            set
            {
                if (AlertViewControl != null)
                    AlertViewControl.HideClaimedByOthers = value;

                m_bShowOtherOperators = value;
            }
        }
        public bool ClaimedOnly { get; set; }

        [Browsable(false)]
        [XmlElement("View")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public TypedIdentifier MapSerialized
        {
            get
            {
                // An unsaved view (IsNew) has no stable identity, so it serializes as nothing. On
                // load, the setter then turns that null into the summary view.
                if (View == null || View.IsNew()) return null;
                return new TypedIdentifier(View.GetType(), View.GetIdentity());
            }
            set
            {
                if (value == null || value.Type == null)
                {
                    View = null;
                    return;
                }
                // The view is fetched again from the data services. Any object that is not an
                // AlertView becomes null, and therefore the summary view.
                View = ClientContext.ClientSession.DataServices.GetObject(value.Type, value.ID) as AlertView;
            }
        }

        private void ProcessView()
        {
            if (AlertViewControl == null) return;

            // Makes sure the grid is given a view: a null View is replaced with the summary view
            // before the view is applied.
            if (View == null) View = CreateSummaryView();

            AlertViewControl.CustomFilter = GetExtraCriteria();
            AlertViewControl.ApplyAlertView(View);
            AlertViewControl.HideClaimedByOthers = m_bShowOtherOperators;

            Panel.Text = GetPanelText();

        }

        protected virtual FilterExpression GetExtraCriteria()
        {
            if (ClaimedOnly)
            {
                // With ClaimedOnly set, the grid is limited to alerts whose State equals Claimed;
                // otherwise no extra criterion is added.
                return Filter.Equal("State", Alert.AlertStates.Claimed);

            }

            return null;

        }
        protected virtual string GetPanelText()
        {

            // Example: a view named Doors, with ClaimedOnly set and FocusedIndex 12, gives "Alert
            // Viewer: Doors (Claimed Only); Showing 12" before translation. The method reads the
            // grid directly, so it needs CreatePanel to have created the control.
            string text = "Alert Viewer: {0}".TranslateFS(View != null ? View.Name : "");

            if (ClaimedOnly)
                text += " (Claimed Only)".Translate();

            text += "; Showing {0}".TranslateFS(AlertViewControl.FocusedIndex);

            return text;
        }

        public override void CreatePanel()
        {
            base.CreatePanel();

            AlertViewControl = new AlertView2();
            AlertViewControl.Dock = DockStyle.Fill;
            AlertViewControl.ListChanged += AlertViewControl_ListChanged;
            ParentControl.Controls.Add(AlertViewControl);

            UpdatePanelTextAndHeader("Alert Viewer".Translate());

            Panel.AllowDrop = true;

            // Applies any View that was set before the grid existed. The saved grid layout is
            // restored afterwards, and only when a client layout is active.
            ProcessView();

            if (ClientMetadataHolder.Instance.LayoutId == Guid.Empty) return;

            // Matches on ParentLayout alone and takes the first result. Saving in OnPanelClosing
            // uses the same key, so alert viewer panels in one layout read and write the same
            // record.
            var filteredPanelLayout = ClientContext.ClientSession.DataServices.CreateQuery<AlertViewPanelLayout>()
                .Where(Filter.And(
                    Filter.Equal("ParentLayout", ClientMetadataHolder.Instance.LayoutId)
                )).FirstResult();

            if (filteredPanelLayout != null)
            {
                RestoreLayoutFromXML(filteredPanelLayout.PanelLayoutData);
            }
        }

        public override void RefreshVisibility()
        {
            AlertViewControl.RefreshVisibility();
        }

        public override void UpdateVisibility(bool bIsVisible)
        {
            AlertViewControl.UpdateVisibility(bIsVisible);
        }

        private void AlertViewControl_ListChanged(object sender, EventArgs e)
        {
            if (Panel == null) return;

            Panel.Text = GetPanelText();
        }

        protected override void OnPanelClosed()
        {
            // ListChanged is unhooked before the grid is disposed, and the property is cleared so
            // that later null checks see no grid.
            if (AlertViewControl != null)
            {
                AlertViewControl.ListChanged -= AlertViewControl_ListChanged;
                AlertViewControl.Dispose();
                AlertViewControl = null;
            }

            DisposePanel();
            RaiseClosed();
        }
        protected override void OnPanelClosing()
        {
            try
            {
                // Saves the grid layout under the current client layout, updating the existing
                // record or creating one. A missing RPC connection is swallowed so that closing
                // still goes ahead.
                var currentLayout = ClientMetadataHolder.Instance.GetLayout();
                if (currentLayout == null) return;

                var panelLayout = ClientContext.ClientSession.DataServices.CreateQuery<AlertViewPanelLayout>()
                        .Where(Filter.And(
                            Filter.Equal("ParentLayout", currentLayout)
                        )).FirstResult();

                if (panelLayout == null)
                {
                    panelLayout = new AlertViewPanelLayout
                    {
                        ParentLayout = currentLayout
                    };
                }

                panelLayout.PanelLayoutData = SaveLayoutDataToXML();
                ClientContext.ClientSession.DataServices.SaveEntity(panelLayout);
            }
            catch (IXLAVO.RPC.NoRPCConnectionException) { }
        }

        public string SaveLayoutDataToXML()
        {
            XmlDocument doc = new XmlDocument();
            // Builds <layoutData><GridLayout>…</GridLayout></layoutData>, with the grid's layout
            // string stored as escaped text. RestoreLayoutFromXML reads it back by that path.
            doc.LoadXml("<layoutData />");

            XmlNode layoutDataNode = doc.SelectSingleNode("layoutData");

            XmlElement gridLayout = doc.CreateElement("GridLayout");
            gridLayout.InnerText = AlertViewControl.Layout;
            layoutDataNode.AppendChild(gridLayout);

            return doc.OuterXml;
        }

        public void RestoreLayoutFromXML(string layoutData)
        {
            XmlDocument doc = new XmlDocument();
            // Leaves the grid layout unchanged when no GridLayout element is found; malformed
            // input throws from LoadXml.
            doc.LoadXml(layoutData);

            XmlNode gridLayout = doc.SelectSingleNode("layoutData/GridLayout");
            if (gridLayout != null)
            {
                AlertViewControl.Layout = gridLayout.InnerText;
            }
        }

        public override void UpdateActiveDisplayTheme()
        {
            AlertViewControl.UpdateActiveDisplayTheme();
        }
    }
}
