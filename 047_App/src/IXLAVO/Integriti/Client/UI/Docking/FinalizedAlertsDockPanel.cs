/*
 * Dock panel that hosts a FinalizedAlertView and keeps its grid layout and time window across
 * sessions. CreatePanel builds the view, wires its list-changed event and restores settings stored
 * in a FinalizedAlertPanelLayout record for the current layout; OnPanelClosing writes them back to
 * that record, and OnPanelClosed unwires and disposes the view. The caption is rebuilt on each
 * list change from GetBasePanelText, which subclasses override.
 */
using System.Xml.Serialization;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraLayout;
using DevExpress.XtraTreeList;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.ORM;
using IXLAVO.Util;
using App.Schematics;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using System;
using System.Linq;
using System.Windows.Forms;

namespace IXLAVO.Integriti.Client.UI.Docking
{
    public class FinalizedAlertsDockPanel : ManagedDockPanel
    {
        private App.Schematics.EntityInfo m_entityInfo;

        public FinalizedAlertsDockPanel()
        {
        }

        protected override object Icon
        {
            get
            {
                // Null until CreatePanel sets the entity info; the SVG icon is preferred and the
                // small image is the fallback.
                return (object)m_entityInfo?.IconSvg ?? m_entityInfo?.SmallIconImage;
            }
        }

        [XmlIgnore]
        public AlertDefinition AssociatedAlertDefinition { get; set; }

        [XmlIgnore]
        public FinalizedAlertView FinalizedAlertViewControl { get; private set; }

        public override void CreatePanel()
        {
            // The base call must come first, since ParentControl and Panel are used right after
            // it.
            base.CreatePanel();

            m_entityInfo = EntityInfo.Registry.GetTypeInfo(typeof(Alert));

            FinalizedAlertViewControl = new FinalizedAlertView
            {
                Dock = DockStyle.Fill,
            };

            FinalizedAlertViewControl.ListChanged += FinalizedAlertViewControl_ListChanged;

            ParentControl.Controls.Add(FinalizedAlertViewControl);

            UpdatePanelTextAndHeader(GetBasePanelText());
            Panel.AllowDrop = true;

            SetPanelImage();

            // With no current layout id there is nothing to restore, and the view keeps its
            // defaults.
            if (ClientMetadataHolder.Instance.LayoutId == System.Guid.Empty) return;

            // we restore the layout if previously saved
            var savedLayout = ClientContext.ClientSession.DataServices.CreateQuery<FinalizedAlertPanelLayout>()
                .Where(Filter.And(Filter.Equal("ParentLayout", ClientMetadataHolder.Instance.LayoutId)))
                .FirstResult();

            if (savedLayout != null)
            {
                // The record is looked up by parent layout alone, so all panels of this class and
                // its subclasses share one saved grid layout, duration and unit.
                RestoreLayoutFromXML(savedLayout.PanelLayoutData);
                FinalizedAlertViewControl.DurationValue = savedLayout.TimeLimit;
                FinalizedAlertViewControl.TimeUnit = savedLayout.TimeUnit;
            }
        }

        public override void RefreshVisibility()
        {
            FinalizedAlertViewControl.RefreshVisibility();
        }

        public override void UpdateVisibility(bool bIsVisible)
        {
            FinalizedAlertViewControl.UpdateVisibility(bIsVisible);
        }

        protected virtual string GetBasePanelText()
        {
            return AssociatedAlertDefinition == null
                ? TS.Translate("Finalized Alerts")
                : TS.TranslateFS("Finalized Alerts ({0})", AssociatedAlertDefinition.Name);
        }

        protected override void OnPanelClosed()
        {
            // The handler is removed before disposal and the property cleared, so a later call
            // finds null and skips this block.
            if (FinalizedAlertViewControl != null)
            {
                FinalizedAlertViewControl.ListChanged -= FinalizedAlertViewControl_ListChanged;
                FinalizedAlertViewControl.Dispose();
                FinalizedAlertViewControl = null;
            }

            this.DisposePanel();
            this.RaiseClosed();
        }

        protected override void OnPanelClosing()
        {
            try
            {
                var parentLayout = ClientMetadataHolder.Instance.GetLayout();
                if (parentLayout == null)
                    return; // not logged in...woops

                var savedLayout = ClientContext.ClientSession.DataServices.CreateQuery<FinalizedAlertPanelLayout>()
                    .Where(Filter.And(Filter.Equal("ParentLayout", parentLayout)))
                    .FirstResult();

                if (savedLayout == null)
                    savedLayout = new FinalizedAlertPanelLayout {ParentLayout = parentLayout};

                // save layout
                savedLayout.PanelLayoutData = SaveLayoutDataToXML();
                // Duration and unit are saved beside the grid layout so CreatePanel can restore
                // the whole time window.
                savedLayout.TimeLimit = FinalizedAlertViewControl.DurationValue;
                savedLayout.TimeUnit = FinalizedAlertViewControl.TimeUnit;

                ClientContext.ClientSession.DataServices.SaveEntity(savedLayout);
            }
            catch (IXLAVO.RPC.NoRPCConnectionException)
            {
            }
        }

        /// <summary>
        /// Wraps the view's layout XML as the text of a GridLayout element, giving
        /// &lt;layoutData&gt;&lt;GridLayout&gt;…&lt;/GridLayout&gt;&lt;/layoutData&gt;; the inner
        /// XML is escaped as text rather than nested as elements.
        /// </summary>
        public string SaveLayoutDataToXML()
        {
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml("<layoutData />");
            var baseNode = doc.SelectSingleNode("layoutData");

            var gridNode = doc.CreateElement("GridLayout");
            gridNode.InnerText = FinalizedAlertViewControl.LayoutXml;
            baseNode.AppendChild(gridNode);

            return doc.OuterXml;
        }

        public void RestoreLayoutFromXML(string layoutData)
        {
            var doc = new System.Xml.XmlDocument();
            doc.LoadXml(layoutData);

            // A document without a GridLayout node leaves the current grid layout unchanged; text
            // that is not XML makes LoadXml throw.
            var gridNode = doc.SelectSingleNode("layoutData/GridLayout");
            if (gridNode != null)
                FinalizedAlertViewControl.LayoutXml = gridNode.InnerText;
        }

        private void FinalizedAlertViewControl_ListChanged(object sender, EventArgs e)
        {
            // Untranslated, the caption reads for example "Finalized Alerts: Showing 12 Alerts
            // From 7" followed by the unit's description; a null Panel skips the update.
            if (Panel == null) return;
            Panel.Text = TS.TranslateFS(
               "{0}: Showing {1} Alerts From {2} {3}",
               GetBasePanelText(),
               FinalizedAlertViewControl.DisplayedCount,
               FinalizedAlertViewControl.DurationValue,
               Misc.Description(FinalizedAlertViewControl.TimeUnit));
        }

        public override void UpdateActiveDisplayTheme()
        {
            FinalizedAlertViewControl.UpdateActiveDisplayTheme();
        }
    }
}
