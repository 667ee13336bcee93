/*
 * Edits a muster report configuration through four filter editors and a property grid. Assigning
 * DataSource copies the configuration's four filters into the editors and gives the grid the
 * configuration object itself. RefreshNested copies the edited filters back, so it must run after
 * DataSource is set; while the configuration is null, both directions do nothing.
 */
using System;

namespace App.Schematics
{
    public partial class MusterReportEditor : DevExpress.XtraEditors.XtraUserControl, IDataSourceEditor, IHighlightable
    {
        private IXLAVO.Integriti.DbObjects.Reports.MusterReportConfiguration m_musterReportConfiguration = null;

        public MusterReportEditor()
        {
            InitializeComponent();

            // Area and muster-area filters target Area objects; location and muster-location
            // filters target Location objects.
            m_editAreaFilter.TargetType = typeof(IXLAVO.Integriti.DbObjects.Area);
            m_editLocationFilter.TargetType = typeof(IXLAVO.Integriti.DbObjects.Location);

            m_editMusterAreasFilter.TargetType = typeof(IXLAVO.Integriti.DbObjects.Area);
            m_editMusterLocationsFilter.TargetType = typeof(IXLAVO.Integriti.DbObjects.Location);
        }

        /// <summary>
        /// Assign, read, write and configure the data source for this control
        /// </summary>
        public object DataSource
        {
            get { return m_musterReportConfiguration; }
            set 
            {
                // Any value that is not a MusterReportConfiguration becomes null here, so
                // DisplayFilters returns early and the editors keep their earlier contents.
                m_musterReportConfiguration = value as IXLAVO.Integriti.DbObjects.Reports.MusterReportConfiguration;
                DisplayFilters();
            }
        }

        private void ReadFilters()
        {
            // Assumes a non-null configuration; RefreshNested checks this before calling. Only the
            // four filters are copied back; the grid already holds the configuration object.
            m_musterReportConfiguration.MusterAreaFilter = m_editMusterAreasFilter.DataSource;
            m_musterReportConfiguration.AreaFilter = m_editAreaFilter.DataSource;
            m_musterReportConfiguration.MusterLocationFilter = m_editMusterLocationsFilter.DataSource;
            m_musterReportConfiguration.LocationFilter = m_editLocationFilter.DataSource;
        }

        private void DisplayFilters()
        {
            if (m_musterReportConfiguration == null)
                return;

            m_editMusterAreasFilter.DataSource = m_musterReportConfiguration.MusterAreaFilter;
            m_editAreaFilter.DataSource = m_musterReportConfiguration.AreaFilter;
            m_editMusterLocationsFilter.DataSource = m_musterReportConfiguration.MusterLocationFilter;
            m_editLocationFilter.DataSource = m_musterReportConfiguration.LocationFilter;

            m_propertyGrid.SelectedObject = m_musterReportConfiguration;
        }

        public void RefreshNested()
        {
            if (m_musterReportConfiguration == null)
                return;

            try
            {
                ReadFilters();
            }
            catch (Exception ex)
            {
                // The original exception is kept as the inner exception. Filters assigned before
                // the failing one stay written to the configuration.
                throw new ApplicationException(IXLAVO.Util.TS.TranslateFS("There is an error or unsupported feature in your filter\r\n\r\nTry Writing it another way.\r\n\r\nDetail:\r\n{0}", ex.Message), ex);
            }
        }

        /// <summary>
        /// These three methods return fixed values whatever the control's state.
        /// </summary>
        public ValidationOutcome GetLayoutOptions()
        {
            return ValidationOutcome.Clean;
        }

        public SaveResult GetMarginOptions()
        {
            return SaveResult.Completed;
        }

        public SaveResult GetPaddingOptions()
        {
            return SaveResult.Completed;
        }
    }
}
