/*
 * Lets the user pick active or finalized alerts and, for finalized ones, how many days back to
 * look. LoadFilter copies both settings from a DBObjectFilter into the editors, and SaveFilter
 * writes them back.
 */
using System;
using IXLAVO.Integriti.DbObjects;

namespace App.Schematics
{
    public partial class FilteredAlertsDefaultFilter : DevExpress.XtraEditors.XtraUserControl, FilterView
    {
        public FilteredAlertsDefaultFilter()
        {
            InitializeComponent();
        }

        public void LoadFilter(DBObjectFilter filter)
        {
            radioGroupFinalizedAlertsOnly.EditValue = filter.FinalizedAlertsOnly;
            spinFinalizedAlertsDaysAgo.Value = filter.FinalizedAlertsDaysAgo;
            // A stored count of zero or less falls back to a default of 7 days.
            if (spinFinalizedAlertsDaysAgo.Value <= 0)
            {
                spinFinalizedAlertsDaysAgo.Value = 7;
            }
        }

        public void SaveFilter(DBObjectFilter filter)
        {
            filter.FinalizedAlertsOnly = (bool)radioGroupFinalizedAlertsOnly.EditValue;
            // The decimal-to-int cast drops any fraction, so 2.9 becomes 2.
            filter.FinalizedAlertsDaysAgo = (int)spinFinalizedAlertsDaysAgo.Value;
        }

        private void radioGroupFinalizedAlertsOnly_EditValueChanged(object sender, EventArgs e)
        {
            // The days-ago panel shows only while the true item, Finalized Alerts Only, is
            // selected. This also runs when LoadFilter changes the value.
            pnlDaysAgo.Visible = (bool)radioGroupFinalizedAlertsOnly.EditValue;
        }
    }
}
