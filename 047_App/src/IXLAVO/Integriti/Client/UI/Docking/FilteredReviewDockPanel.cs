/*
 * Review panel driven by a saved DBObjectFilter that supplies a time filter, a data filter and an
 * expression. The filter is persisted as a type and identity pair. Applying it also restores a
 * grid layout kept in a FilterStackListPanelLayout record for the current layout and this filter,
 * and closing the panel writes the layout back to that same kind of record, so each filter keeps
 * its own layout.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace IXLAVO.Integriti.Client.UI.Docking
{
    public class FilteredReviewDockPanel : ReviewDockPanel
    {
        private DBObjectFilter m_filter;

        public FilteredReviewDockPanel()
        {
        }

        [XmlIgnore]
        public DBObjectFilter Filter
        {
            get { return m_filter; }
            set
            {
                m_filter = value;
                ProcessFilter();
            }
        }

        [XmlElement("Filter")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public TypedIdentifier FilterSerialized
        {
            get { return Filter == null ? null : new TypedIdentifier(Filter.GetType(), Filter.GetIdentity()); }
            set
            {
                if (value == null || value.Type == null) Filter = null;
                else Filter = ClientContext.ClientSession.DataServices.GetObject(value.Type, value.ID) as DBObjectFilter;
            }
        }

        protected override string GetBasePanelText()
        {
            // Unlike the other filtered panels, having no filter yields empty text rather than the
            // base text.
            return Filter?.Name ?? string.Empty;
        }

        public override void UpdateFilterAndLayout()
        {
            // Without a filter the override does nothing, leaving the control as it is.
            if (Filter != null) ProcessFilter();
        }

        private void ProcessFilter()
        {
            if (!ClientMetadataHolder.IsInitialized || Filter == null || Control == null || Panel == null)
                return;

            Control.ApplyFilters(Filter.ReviewTimeFilter, Filter.ReviewDataFilter, Filter.FilterExpression);

            UpdatePanelTextAndHeader(Filter.Name);
            
            // An empty layout id means there is no stored layout to look a record up under.
            if (ClientMetadataHolder.Instance.LayoutId == System.Guid.Empty) return;

            // we restore the layout if previously saved
            var filterPanel = ClientContext.ClientSession.DataServices.CreateQuery<FilterStackListPanelLayout>()
                 .Where(IXLAVO.ORM.Filter.And(
                    IXLAVO.ORM.Filter.Equal("ParentLayout", ClientMetadataHolder.Instance.LayoutId),
                    IXLAVO.ORM.Filter.Equal("FilterID", Filter.ID)))
                 .FirstResult();

            if (filterPanel != null)
                RestoreLayoutFromXML(filterPanel.PanelLayoutData);
        }

        protected override void OnPanelClosing()
        {
            try
            {
                var parentLayout = ClientMetadataHolder.Instance.GetLayout();
                if (parentLayout == null)
                    return; // not logged in...woops
                if (Filter == null)
                    return;

                // create filter panel
                var filterPanel = ClientContext.ClientSession.DataServices.CreateQuery<FilterStackListPanelLayout>()
                    .Where(IXLAVO.ORM.Filter.And(IXLAVO.ORM.Filter.Equal("ParentLayout", parentLayout), IXLAVO.ORM.Filter.Equal("FilterID", Filter.ID)))
                    .FirstResult();

                // The first close for a filter creates the record; later closes overwrite its
                // layout data.
                if (filterPanel == null)
                    filterPanel = new FilterStackListPanelLayout { FilterID = Filter.ID, ParentLayout = parentLayout };

                // save layout
                filterPanel.PanelLayoutData = SaveLayoutDataToXML();

                // If there is no RPC connection, the exception is swallowed and closing goes on
                // without saving.
                ClientContext.ClientSession.DataServices.SaveEntity(filterPanel);
            }
            catch (IXLAVO.RPC.NoRPCConnectionException)
            {
            }
        }
    }
}
