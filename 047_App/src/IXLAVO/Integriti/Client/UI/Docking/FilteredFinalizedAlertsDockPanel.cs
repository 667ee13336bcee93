/*
 * Finalized-alerts panel limited by a saved DBObjectFilter, persisted as a type and identity pair
 * and reloaded through the client data services. Setting the filter applies its expression and
 * look-back period to the view once the panel exists, and the filter's name replaces the default
 * panel text.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using App.Schematics;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace IXLAVO.Integriti.Client.UI.Docking
{
    public class FilteredFinalizedAlertsDockPanel : FinalizedAlertsDockPanel
    {
        private DBObjectFilter m_filter;

        public FilteredFinalizedAlertsDockPanel()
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

        [XmlElement("Filter"), EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
        public TypedIdentifier FilterSerialized
        {
            get { return Filter == null ? null : new TypedIdentifier(Filter.GetType(), Filter.GetIdentity()); }
            set
            {
                if (value == null || value.Type == null) Filter = null;
                else Filter = ClientContext.ClientSession.DataServices.GetObject(value.Type, value.ID) as DBObjectFilter;
            }
        }

        private void ProcessFilter()
        {
            if (!ClientMetadataHolder.IsInitialized || Filter == null || FinalizedAlertViewControl == null || Panel == null)
                return;

            FinalizedAlertViewControl.ExtraFilter = Filter.FilterExpression;
            // The unit is forced to days so FinalizedAlertsDaysAgo is read as a day count; a value
            // of 7 sets the duration to 7 days.
            FinalizedAlertViewControl.TimeUnit = TimePeriods.Days;
            FinalizedAlertViewControl.DurationValue = Filter.FinalizedAlertsDaysAgo;
            UpdatePanelTextAndHeader(Filter.Name);
        }

        protected override string GetBasePanelText()
        {
            // The base class builds its list-changed caption from this text, so the filter name
            // leads that caption.
            return Filter == null ? base.GetBasePanelText() : this.Filter.Name;
        }
    }
}
