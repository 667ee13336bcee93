/*
 * Lets a user pick a review time window and hands it out as a start/end pair. A combo of
 * ReviewTimePeriod values chooses the mode. Its change handler shows only that mode's layout
 * group, carries the old mode's range into the date-range or event-time editors, and raises
 * TimeRangeChanged. Editor edits and the refresh button raise the same event. Listeners then call
 * GetTimeRange, which builds the window from the editors at call time and uses DateTime.MaxValue
 * as the end for open-ended modes.
 */
using System;
using System.Windows.Forms;

namespace ZenlaLor
{
    public partial class ctlTimeRangeSelect : DevExpress.XtraEditors.XtraUserControl
    {
        public ctlTimeRangeSelect()
        {
            InitializeComponent();
            // Gives the popup's filter a value before any event is chosen, from the current time
            // with offsets of -5 and +60 minutes.
            ctlEventTimeFilter1.SetEventFilter(new InvestigateEventTimeFilter(DateTime.Now, DateTime.Now.AddMinutes(-5), DateTime.Now.AddMinutes(60)));
            foreach (ReviewTimePeriod val in Enum.GetValues(typeof(ReviewTimePeriod)))
            {
                this.cboTimeRangeType.Properties.Items.Add(val);
            }
            foreach (RecentReviewUnits val in Enum.GetValues(typeof(RecentReviewUnits)))
            {
                this.cboTimeRangeUnits.Properties.Items.Add(val);
            }
            // These assignments can fire the change handlers and raise TimeRangeChanged while the
            // constructor runs. No subscriber can exist yet, and the null-conditional invoke
            // allows for that.
            this.cboTimeRangeUnits.SelectedIndex = 1;
            this.cboTimeRangeType.SelectedIndex = 0;
            this.spinTimeRange.Value = 6;
        }

        public void UpdateSelectedEventTime(DateTime eventTime)
        {
            // In InvestigateEvent mode an outside event time is ignored, so the visible one is
            // kept. In other modes it is stored, and the DateTimeChanged handler passes it on to
            // the event filter.
            if ((ReviewTimePeriod) cboTimeRangeType.SelectedItem != ReviewTimePeriod.InvestigateEvent)
            {
                dateEventTime.DateTime = eventTime;
            }
        }

        public void UpdateTimeRangeType(ReviewTimePeriod timeRangeType)
        {
            cboTimeRangeType.EditValue = timeRangeType;
        }

        public (DateTime start, DateTime end) GetTimeRange()
        {
            return GetTimeRange((ReviewTimePeriod) cboTimeRangeType.SelectedItem);
        }

        /// <summary>
        /// Example: RecentHistory with 6 Hours gives (now − 6 h, DateTime.MaxValue). With 2 Weeks
        /// the 7× step gives now − 14 days. The spin value is cast to int, so any fraction is
        /// dropped. A mode or unit not matched falls back to the last 4 hours.
        /// </summary>
        private (DateTime, DateTime) GetTimeRange(ReviewTimePeriod timePeriod)
        {
            switch (timePeriod)
            {
                case ReviewTimePeriod.RecentHistory:
                    switch ((RecentReviewUnits) cboTimeRangeUnits.SelectedItem)
                    {
                        case RecentReviewUnits.Minutes:
                            return new(DateTime.Now.AddMinutes(-((int)spinTimeRange.Value)), DateTime.MaxValue);
                        case RecentReviewUnits.Hours:
                            return new(DateTime.Now.AddHours(-((int)spinTimeRange.Value)), DateTime.MaxValue);
                        case RecentReviewUnits.Days:
                            return new(DateTime.Now.AddDays(-((int)spinTimeRange.Value)), DateTime.MaxValue);
                        case RecentReviewUnits.Weeks:
                            return new(DateTime.Now.AddDays(-(((int)spinTimeRange.Value) * 7)), DateTime.MaxValue);
                    }
                    return new(DateTime.Now.AddHours(-4), DateTime.MaxValue);
                case ReviewTimePeriod.DateRange:
                    return new(dateFrom.DateTime, dateTo.DateTime);
                case ReviewTimePeriod.InvestigateEvent:
                    return new(ctlEventTimeFilter1.GetStartDate(), ctlEventTimeFilter1.GetEndDate());
                case ReviewTimePeriod.Live:
                    return new(DateTime.Now, DateTime.MaxValue);
                case ReviewTimePeriod.ShowAll:
                    return new(DateTime.MinValue, DateTime.MaxValue);
            }
            return new(DateTime.Now.AddHours(-4), DateTime.MaxValue);
        }

        private void cboTimeRangeType_SelectedValueChanged(object sender, EventArgs e)
        {
            ReviewTimePeriod selectedTimePeriod = (ReviewTimePeriod) cboTimeRangeType.SelectedItem;
            grpRecentTime.Visibility = selectedTimePeriod == ReviewTimePeriod.RecentHistory ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            grpDateRange.Visibility = selectedTimePeriod == ReviewTimePeriod.DateRange ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            grpInvestigateEvent.Visibility = selectedTimePeriod == ReviewTimePeriod.InvestigateEvent ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            grpFromNow.Visibility = selectedTimePeriod == ReviewTimePeriod.Live ? DevExpress.XtraLayout.Utils.LayoutVisibility.Always : DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

            // The range comes from the previous mode. Switching from "Last 6 Hours" to DateRange
            // sets From to now − 6 h and To to DateTime.MaxValue. When OldEditValue isn't a
            // ReviewTimePeriod, the editors are left as they are.
            if (cboTimeRangeType.OldEditValue is ReviewTimePeriod oldTimePeriod)
            {
                (DateTime start, DateTime end) = GetTimeRange(oldTimePeriod);
                switch (selectedTimePeriod)
                {
                    case ReviewTimePeriod.DateRange:
                        dateFrom.DateTime = start;
                        dateTo.DateTime = end;
                        break;

                    case ReviewTimePeriod.InvestigateEvent:
                        // Only the start of the old range is used as the event time.
                        dateEventTime.DateTime = start;
                        break;
                }
            }
            OnTimeRangeChanged();
        }

        public event EventHandler TimeRangeChanged;

        private void dateEdit3_DateTimeChanged(object sender, EventArgs e)
        {
            ctlEventTimeFilter1.SetEventDate(dateEventTime.DateTime);
        }

        private void timeRange_EditValueChanged(object sender, EventArgs e)
        {
            OnTimeRangeChanged();
        }

        /// <summary>
        /// Live starts at DateTime.Now when read, so raising the event again lets listeners fetch a
        /// fresh window.
        /// </summary>
        private void btnRefreshLive_Click(object sender, EventArgs e)
        {
            OnTimeRangeChanged();
        }

        private void OnTimeRangeChanged()
        {
            this.TimeRangeChanged?.Invoke(this, new EventArgs());
        }

        private void popupInvestigateEventRange_CustomDisplayText(object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e)
        {
            // The popup shows the filter's ToString. A null filter gives null text.
            e.DisplayText = ctlEventTimeFilter1.GetEventFilter()?.ToString();
        }
    }
}
