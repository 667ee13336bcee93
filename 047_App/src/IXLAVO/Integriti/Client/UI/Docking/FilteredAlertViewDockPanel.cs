/*
 * Shows alerts narrowed by a saved DBObjectFilter. The filter is written to XML as a type and
 * identity pair and, when read back, fetched again through the client data services. Each
 * assignment of Filter then pushes its expression into the alert view control and renames the
 * panel, but only once client metadata, the control and the panel all exist.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace IXLAVO.Integriti.Client.UI.Docking
{
    public class FilteredAlertViewDockPanel : AlertViewDockPanel
    {
        private DBObjectFilter m_filter;

        public FilteredAlertViewDockPanel()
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
                // A null identifier or type clears the filter, and a fetched object that is not a
                // DBObjectFilter becomes null through the as cast.
                if (value == null || value.Type == null) Filter = null;
                else Filter = ClientContext.ClientSession.DataServices.GetObject(value.Type, value.ID) as DBObjectFilter;
            }
        }

        private void ProcessFilter()
        {
            // Before the panel is built this returns without applying anything, so the filter is
            // only kept in the field.
            if (!ClientMetadataHolder.IsInitialized || Filter == null || AlertViewControl == null || Panel == null)
                return;

            AlertViewControl.CustomFilter = Filter.FilterExpression;
            UpdatePanelTextAndHeader(Filter.Name);
        }

        protected override ORM.Criteria.FilterExpression GetExtraCriteria()
        {
            return Filter == null ? null : Filter.FilterExpression;
        }

        protected override string GetPanelText()
        {
            if (Filter != null)
                return TS.TranslateFS("{0}; Showing {1}", Filter.Name, AlertViewControl.FocusedIndex);

            return base.GetPanelText();
        }
    }
}
