using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// The default time window of a filter on review events (DBObjectFilter.ReviewTimeFilter):
    /// the most recent number of hours, or the events between two dates (either may be left
    /// empty for an open end).
    /// </summary>
    public class ReviewDefaultFilterEditor : XtraUserControl, FilterView
    {
        private const double DefaultRecentHours = 1;

        public ReviewDefaultFilterEditor()
        {
            InitializeComponent();
            UpdateVisibility();
        }

        public void LoadFilter(DBObjectFilter filter)
        {
            ReviewTimeFilter timeFilter = filter.ReviewTimeFilter;
            var range = timeFilter as DateRangeReviewTimeFilter;
            m_radioPeriod.EditValue = range != null;
            m_dateFrom.EditValue = range?.DateFrom;
            m_dateTo.EditValue = range?.DateTo;
            var recent = timeFilter as RecentReviewTimeFilter;
            m_spinRecentHours.Value = (decimal)(recent != null ? recent.TimeSpan.TotalHours : DefaultRecentHours);
        }

        public void SaveFilter(DBObjectFilter filter)
        {
            if (true.Equals(m_radioPeriod.EditValue))
                filter.ReviewTimeFilter = new DateRangeReviewTimeFilter(m_dateFrom.EditValue as DateTime?, m_dateTo.EditValue as DateTime?);
            else
                filter.ReviewTimeFilter = new RecentReviewTimeFilter(TimeSpan.FromHours((double)m_spinRecentHours.Value));
        }

        private void UpdateVisibility()
        {
            bool range = true.Equals(m_radioPeriod.EditValue);
            m_panelRecent.Visible = !range;
            m_panelRange.Visible = range;
        }

        private void m_radioPeriod_EditValueChanged(object sender, EventArgs e)
        {
            UpdateVisibility();
        }

        #region Windows Form
        private void InitializeComponent()
        {
            this.m_radioPeriod = new DevExpress.XtraEditors.RadioGroup();
            this.m_panelRecent = new System.Windows.Forms.FlowLayoutPanel();
            this.m_spinRecentHours = new DevExpress.XtraEditors.SpinEdit();
            this.m_panelRange = new System.Windows.Forms.FlowLayoutPanel();
            this.m_dateFrom = new DevExpress.XtraEditors.DateEdit();
            this.m_dateTo = new DevExpress.XtraEditors.DateEdit();
            this.SuspendLayout();
            this.m_radioPeriod.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_radioPeriod.Name = "m_radioPeriod";
            this.m_radioPeriod.Properties.Columns = 2;
            this.m_radioPeriod.Properties.Items.AddRange(new RadioGroupItem[] {
                new RadioGroupItem(false, TS.Translate("Recent")),
                new RadioGroupItem(true, TS.Translate("Between Dates"))});
            this.m_radioPeriod.EditValue = false;
            this.m_radioPeriod.Size = new System.Drawing.Size(371, 30);
            this.m_radioPeriod.EditValueChanged += new System.EventHandler(this.m_radioPeriod_EditValueChanged);
            this.m_spinRecentHours.Name = "m_spinRecentHours";
            this.m_spinRecentHours.Properties.MinValue = 1;
            this.m_spinRecentHours.Properties.MaxValue = 87600;
            this.m_spinRecentHours.Value = (decimal)DefaultRecentHours;
            this.m_panelRecent.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelRecent.AutoSize = true;
            this.m_panelRecent.Controls.Add(new LabelControl { Text = TS.Translate("Hours:") });
            this.m_panelRecent.Controls.Add(this.m_spinRecentHours);
            this.m_dateFrom.Name = "m_dateFrom";
            this.m_dateTo.Name = "m_dateTo";
            this.m_panelRange.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelRange.AutoSize = true;
            this.m_panelRange.Controls.Add(new LabelControl { Text = TS.Translate("From:") });
            this.m_panelRange.Controls.Add(this.m_dateFrom);
            this.m_panelRange.Controls.Add(new LabelControl { Text = TS.Translate("To:") });
            this.m_panelRange.Controls.Add(this.m_dateTo);
            this.Controls.Add(this.m_panelRange);
            this.Controls.Add(this.m_panelRecent);
            this.Controls.Add(this.m_radioPeriod);
            this.Name = "ReviewDefaultFilterEditor";
            this.Size = new System.Drawing.Size(371, 90);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private DevExpress.XtraEditors.RadioGroup m_radioPeriod;
        private System.Windows.Forms.FlowLayoutPanel m_panelRecent;
        private DevExpress.XtraEditors.SpinEdit m_spinRecentHours;
        private System.Windows.Forms.FlowLayoutPanel m_panelRange;
        private DevExpress.XtraEditors.DateEdit m_dateFrom;
        private DevExpress.XtraEditors.DateEdit m_dateTo;
    }
}
