/*
 * Shows a list of one kind of entity, filtered by a named definition, inside a dockable list
 * panel. The FilteredListName setter and CreatePanel both call ProcessFilteredListName, which does
 * nothing until the panel exists and client metadata is ready. So the name can be set before or
 * after the panel is created. That method sets the list query, caption and icon, then restores any
 * saved grid layout for the current layout and list name. On closing, OnPanelClosing writes the
 * grid layout back to the same record, or creates that record if none exists.
 */
using App.Schematics;
using DevExpress.XtraBars.Docking;
using DevExpress.XtraGrid.Views.Base;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;
using System;
using System.Linq;
using System.Text;

namespace IXLAVO.Integriti.Client.UI.Docking
{
    public class FilteredEntityListDockPanel : ListDockPanel
    {
        private string m_filteredListName;
        private FilteredEntityList m_filteredListInfo;

        public FilteredEntityListDockPanel() : base()
        {

        }

        /// <summary>
        /// Prefers the SVG icon and falls back to the plain icon; it is null while no definition
        /// has been resolved, and SetPanelImage then leaves the panel image unchanged.
        /// </summary>
        protected override object Icon => (object)m_filteredListInfo?.IconSvg ?? m_filteredListInfo?.Icon;

        public string FilteredListName
        {
            get => m_filteredListName;

            set
            {
                // Only a changed name triggers reprocessing, so assigning the same name again does
                // not re-query or reload the layout.
                if(m_filteredListName != value)
                {
                    m_filteredListName = value;
                    ProcessFilteredListName();
                }
            }
        }

        public Type EntityType
        {
            get
            {
                if(m_filteredListInfo == null) { return null; }
                return m_filteredListInfo.EntityType;
            }
        }

        private void ProcessFilteredListName()
        {
            // Any missing precondition returns quietly. This is why CreatePanel calls this again
            // once Panel exists.
            if (Panel == null || !ClientMetadataHolder.IsInitialized || FilteredListName == null || !ClientMetadataHolder.Instance.MapFilteredEntityLists.TryGetValue(FilteredListName, out m_filteredListInfo)) { return; }
            m_listControl?.ApplyItemPermissions(new App.Grid.ListQuery(m_filteredListInfo.EntityType, m_filteredListInfo.Expression));
            // The full caption reads "Loading" plus the plural name, while the tab header shows
            // only the plural name. OnListChanged later replaces the caption with counts.
            UpdatePanelTextAndHeader(IXLAVO.Util.TS.TranslateFS("Loading {0}", m_filteredListInfo.PluralName), m_filteredListInfo.PluralName);
            SetPanelImage();

            // An empty LayoutId means there is no saved layout to look up. Without the list
            // control there is nothing to apply a layout to.
            if (ClientMetadataHolder.Instance.LayoutId == Guid.Empty || m_listControl == null) { return; }

            // The saved layout is keyed by the pair (parent layout, filtered list name), the same
            // pair OnPanelClosing uses when saving.
            FilteredEntityListPanelLayout entityListPanelLayout = ClientContext.ClientSession.DataServices.CreateQuery<FilteredEntityListPanelLayout>().Where(IXLAVO.ORM.Filter.And(IXLAVO.ORM.Filter.Equal("ParentLayout", ClientMetadataHolder.Instance.LayoutId), IXLAVO.ORM.Filter.Equal("FilteredType", FilteredListName))).FirstResult();

            if(entityListPanelLayout != null)
            {
                this.RestoreLayoutFromXML(entityListPanelLayout.PanelLayoutData);
            }
        }

        public override void CreatePanel()
        {
            base.CreatePanel();

            // Runs after the base has created Panel and m_listControl, so the preconditions in
            // ProcessFilteredListName can now pass.
            ProcessFilteredListName();
        }
        public override void ConfigureDocument()
        {
            base.ConfigureDocument();
        }

        /// <summary>
        /// Called on grid selection changes and navigator refreshes. Example: 1234 rows with 3
        /// selected gives "Items (Showing 1,234) (3 Selected)" for a plural name "Items". With no
        /// selection, the suffix is left off.
        /// </summary>
        protected override void OnListChanged()
        {
            if (Panel == null) { return; }
            var text = new StringBuilder();

            var count = m_navigator.RowCount;
            var selected = m_listControl.GridView.SelectedRowsCount;

            text.AppendFormat(IXLAVO.Util.TS.TranslateFS("{1} (Showing {0:#,0})", count, m_filteredListInfo != null ? m_filteredListInfo.PluralName : ""));
            if(selected > 0)
            {
                text.AppendFormat(IXLAVO.Util.TS.TranslateFS(" ({0:#,#} Selected)", selected));
            }
            Panel.Text = text.ToString();
        }

        protected override void OnPanelClosing()
        {
            try
            {
                // Without a current layout there is no record to attach the saved data to, so
                // nothing is saved.
                Layout layout = ClientMetadataHolder.Instance.GetLayout();
                if (layout == null) { return; }

                FilteredEntityListPanelLayout panelLayout = ClientContext.ClientSession.DataServices.CreateQuery<FilteredEntityListPanelLayout>().Where(IXLAVO.ORM.Filter.And(IXLAVO.ORM.Filter.Equal("ParentLayout", layout), IXLAVO.ORM.Filter.Equal("FilteredType", FilteredListName))).FirstResult();

                // The first close for this layout and list name creates the record; later closes
                // overwrite its layout data.
                if(panelLayout == null)
                {
                    panelLayout = new FilteredEntityListPanelLayout { ParentLayout = layout, FilteredType = FilteredListName };
                }

                panelLayout.PanelLayoutData = SaveLayoutDataToXML();

                ClientContext.ClientSession.DataServices.SaveEntity(panelLayout);
            }
            catch(IXLAVO.RPC.NoRPCConnectionException)
            {
                // no need to deal with this
            }
        }
    }
}
