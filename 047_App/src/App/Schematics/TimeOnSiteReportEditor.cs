using System;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Settings panel of a Time On Site report (EditReportDefinition): one page per filter of the
    /// configuration, as the muster report's editor has, and its options in a property grid.
    /// </summary>
    public class TimeOnSiteReportEditor : DevExpress.XtraEditors.XtraUserControl, IDataSourceEditor, IHighlightable
    {
        private TimeOnSiteReport m_report;
        private readonly DevExpress.XtraTab.XtraTabControl m_tabControl = new DevExpress.XtraTab.XtraTabControl();
        private readonly SearchablePropertyGrid m_propertyGrid = new SearchablePropertyGrid();
        private readonly SmartFilterControl m_editUserFilter, m_editEntryDoors, m_editExitDoors, m_editEntryLifts, m_editReviewFilter, m_editAreaFilter, m_editLocationFilter;

        public TimeOnSiteReportEditor()
        {
            m_tabControl.Dock = DockStyle.Fill;
            m_editUserFilter = AddFilterPage(TS.Translate("User Filter"), TS.Translate("Specify the Users which will be included in this report"), typeof(User));
            m_editEntryDoors = AddFilterPage(TS.Translate("Site Entry Doors"), TS.Translate("Specify the Doors which are considered Entry Doors"), typeof(Door));
            m_editExitDoors = AddFilterPage(TS.Translate("Site Exit Doors"), TS.Translate("In In/Out Mode, specify the Doors which are considered Exit Doors"), typeof(Door));
            m_editEntryLifts = AddFilterPage(TS.Translate("Site Entry Lifts"), TS.Translate("Specify the Lift Cars which are considered Entry points"), typeof(LiftCar));
            m_editReviewFilter = AddFilterPage(TS.Translate("Review Filter"), TS.Translate("Specify which access events are retained by the report"), typeof(Review));
            m_editAreaFilter = AddFilterPage(TS.Translate("Area Filter"), TS.Translate("In Per Area Mode, specify the Areas which are considered 'On Site'"), typeof(Area));
            m_editLocationFilter = AddFilterPage(TS.Translate("Location Filter"), TS.Translate("In Per Area Mode, specify the Locations which are considered 'On Site'"), typeof(Location));
            var pageOptions = new DevExpress.XtraTab.XtraTabPage { Text = TS.Translate("Options") };
            m_propertyGrid.Dock = DockStyle.Fill;
            pageOptions.Controls.Add(m_propertyGrid);
            m_tabControl.TabPages.Add(pageOptions);
            Controls.Add(m_tabControl);
        }

        private SmartFilterControl AddFilterPage(string title, string description, Type targetType)
        {
            var page = new DevExpress.XtraTab.XtraTabPage { Text = title };
            var filter = new SmartFilterControl { Dock = DockStyle.Fill, TargetType = targetType };
            var label = new DevExpress.XtraEditors.LabelControl { Dock = DockStyle.Top, Padding = new Padding(12, 4, 12, 4), Text = description };
            page.Controls.Add(filter);
            page.Controls.Add(label);
            m_tabControl.TabPages.Add(page);
            return filter;
        }

        public object DataSource
        {
            get { return m_report; }
            set
            {
                m_report = value as TimeOnSiteReport;
                if (m_report == null)
                    return;
                m_editUserFilter.DataSource = m_report.UserFilter;
                m_editEntryDoors.DataSource = m_report.SiteEntryDoors;
                m_editExitDoors.DataSource = m_report.SiteExitDoors;
                m_editEntryLifts.DataSource = m_report.SiteEntryLifts;
                m_editReviewFilter.DataSource = m_report.ReviewFilter;
                m_editAreaFilter.DataSource = m_report.AreaFilter;
                m_editLocationFilter.DataSource = m_report.LocationFilter;
                m_propertyGrid.SelectedObject = m_report;
            }
        }

        public void RefreshNested()
        {
            if (m_report == null)
                return;
            try
            {
                m_report.UserFilter = m_editUserFilter.DataSource;
                m_report.SiteEntryDoors = m_editEntryDoors.DataSource;
                m_report.SiteExitDoors = m_editExitDoors.DataSource;
                m_report.SiteEntryLifts = m_editEntryLifts.DataSource;
                m_report.ReviewFilter = m_editReviewFilter.DataSource;
                m_report.AreaFilter = m_editAreaFilter.DataSource;
                m_report.LocationFilter = m_editLocationFilter.DataSource;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(TS.TranslateFS("There is an error or unsupported feature in your filter\r\n\r\nTry Writing it another way.\r\n\r\nDetail:\r\n{0}", ex.Message), ex);
            }
        }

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
