/*
 * Guard tour panel limited by a saved DBObjectFilter, persisted as a type and identity pair and
 * fetched again through the client data services when read back. The filter reaches the data two
 * ways: as an extra filter on the view control once the panel exists, and merged into the criteria
 * the base class asks for.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace IXLAVO.Integriti.Client.UI.Docking
{
    public class FilteredGuardTourDockPanel : GuardTourDockPanel
    {
        private DBObjectFilter m_filter;

        public FilteredGuardTourDockPanel()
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

        protected override ORM.Criteria.FilterExpression GetExtraCriteria()
        {
            // Keeps the base criteria and adds the filter expression through AndIfNotEmpty,
            // passing null in its place when no filter is set.
            return IXLAVO.ORM.Filter.AndIfNotEmpty(base.GetExtraCriteria(), Filter == null ? null : Filter.FilterExpression);
        }

        private void ProcessFilter()
        {
            if (!ClientMetadataHolder.IsInitialized || Filter == null || GuardTourViewControl == null || Panel == null)
                return;

            GuardTourViewControl.ExtraFilter = Filter.FilterExpression;
            UpdatePanelTextAndHeader(Filter.Name);
        }

        protected override string GetBasePanelText()
        {
            // Falls back to the base text when there is no filter or its name is null.
            return Filter?.Name ?? base.GetBasePanelText();
        }
    }
}
