/*
 * Shows the rows selected by a saved DBObjectFilter in a dockable list, taking the panel's title,
 * icon and query from the filter. ProcessFilter runs whenever Filter is set and again from
 * CreatePanel. It acts only once client metadata is initialized and the panel exists, so a filter
 * assigned early is applied at creation. When the panel closes, the list layout is saved in a
 * FilterStackListPanelLayout keyed by client layout and filter ID. It is restored when the filter
 * is processed.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace IXLAVO.Integriti.Client.UI.Docking
{
    public class FilterStackDockPanel : ListDockPanel
    {
        private App.Schematics.EntityInfo m_entityInfo;
        private DBObjectFilter m_filter;

        public FilterStackDockPanel()
        {

        }

        /// <summary>
        /// Null until a filter has been processed, so there is no icon before then. The SVG icon is
        /// preferred over the bitmap.
        /// </summary>
        protected override object Icon => (object)m_entityInfo?.IconSvg ?? m_entityInfo?.SmallIconImage;

        [XmlIgnore]
        public DBObjectFilter Filter
        {
            get => m_filter;
            set
            {
                m_filter = value;
                ProcessFilter();
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [XmlElement("Filter")]
        public ORM.TypedIdentifier FilterSerialized
        {
            get
            {
                if (Filter == null) return null;
                return new ORM.TypedIdentifier(Filter.GetType(), Filter.GetIdentity());
            }
            set
            {
                if (value == null || value.Type == null)
                {
                    Filter = null;
                    return;
                }
                // Only the filter's type and identity are serialized. On load the filter is
                // fetched again, and anything that is not a DBObjectFilter becomes null.
                Filter = ClientContext.ClientSession.DataServices.GetObject(value.Type, value.ID) as DBObjectFilter;
            }
        }

        private void ProcessFilter()
        {
            if (!ClientMetadataHolder.IsInitialized || Filter == null || Panel == null) return;

            // The entity info of the filter's target type is what the Icon property reads from.
            m_entityInfo = EntityInfo.Registry.GetTypeInfo(Filter.TargetType);

            // The list is given a fresh query built from the filter's target type, expression and
            // theme.
            if (m_listControl != null)
                ((ActionListControl)m_listControl).SetQuery(new App.Grid.ListQuery(Filter.TargetType, Filter.FilterExpression, Filter.Theme));

            UpdatePanelTextAndHeader(Filter.Name);
            SetPanelImage();

            // Restoring needs both an active client layout and a list control. Records are matched
            // on layout and filter ID, so each filter keeps its own layout.
            if (ClientMetadataHolder.Instance.LayoutId == Guid.Empty || m_listControl == null)
                return;

            var filteredPanelLayout = ClientContext.ClientSession.DataServices.CreateQuery<FilterStackListPanelLayout>()
                .Where(IXLAVO.ORM.Filter.And(
                    IXLAVO.ORM.Filter.Equal("ParentLayout", ClientMetadataHolder.Instance.LayoutId),
                    IXLAVO.ORM.Filter.Equal("FilterID", Filter.ID)
                )).FirstResult();

            if (filteredPanelLayout != null)
            {
                RestoreLayoutFromXML(filteredPanelLayout.PanelLayoutData);
            }
        }

        public override void CreatePanel()
        {
            base.CreatePanel();

            ProcessFilter();
        }

        protected override void OnListChanged()
        {
            if (Panel == null) return;

            StringBuilder sb = new StringBuilder();

            int totalCount = m_navigator.RowCount;
            int selectedCount = ((ActionListControl)m_listControl).GridView.SelectedRowsCount;

            // The name comes first and the total second. #,0 prints 1234 as 1,234 and zero as 0,
            // giving for example "Doors (Showing 1,234)".
            sb.Append(
                "{1} (Showing {0:#,0})".TranslateFS(totalCount, Filter != null ? Filter.Name : ""));

            // #,# would print zero as nothing, but this clause is added only for a positive count,
            // e.g. " (3 Selected)".
            if (selectedCount > 0)
                sb.Append(" ({0:#,#} Selected)".TranslateFS(selectedCount));

            Panel.Text = sb.ToString();
        }

        protected override void OnPanelClosing()
        {
            try
            {
                var currentLayout = ClientMetadataHolder.Instance.GetLayout();
                // Nothing is saved unless there is both a current layout and a filter, because the
                // record key needs the filter ID.
                if (currentLayout == null || Filter == null) return;

                var panelLayout = ClientContext.ClientSession.DataServices.CreateQuery<FilterStackListPanelLayout>()
                                    .Where(IXLAVO.ORM.Filter.And(
                                            IXLAVO.ORM.Filter.Equal("ParentLayout", currentLayout),
                                            IXLAVO.ORM.Filter.Equal("FilterID", Filter.ID)
                                        )).FirstResult();

                if (panelLayout == null)
                {
                    panelLayout = new FilterStackListPanelLayout()
                    {
                        FilterID = Filter.ID,
                        ParentLayout = currentLayout
                    };
                }

                panelLayout.PanelLayoutData = SaveLayoutDataToXML();
                ClientContext.ClientSession.DataServices.SaveEntity(panelLayout);
            }
            catch (IXLAVO.RPC.NoRPCConnectionException) { }
        }
    }
}
