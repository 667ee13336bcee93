/*
 * Lets the user pick an optional start and end moment and returns each as a local-offset
 * DateTimeOffset, with DateTimeOffset.MinValue meaning no delayed start or no expiry. Each moment
 * is built from a date editor plus a time editor. Preset buttons fill both editors from ranges
 * built on the current local date and the site's start and end times of day, which fall back to
 * 08:00 and 18:00. Any editor change clears the preset checks and recomputes the total and
 * remaining-time labels. The constructor loads initial values, then uses GetRangeKind to work out
 * which preset they match. Confirming closes with DialogResult.OK unless the end is before the
 * start.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace App.Schematics
{
    public class DateTimeRangeForm : XtraForm
    {
        /// <summary>
        /// Site working-day bounds. Only their TimeOfDay is used; the preset ranges add it to
        /// whichever day they compute.
        /// </summary>
        private DateTime siteStartTime;
        private DateTime siteEndTime;
        private System.ComponentModel.IContainer components;
        private LabelControl lblTo;
        private SimpleButton btnUseSelectedRange;
        private DateEdit dateEditStart;
        private DateEdit dateEditEnd;
        private TimeEdit timeEditStart;
        private TimeEdit timeEditEnd;
        private LabelControl lblRemaining;
        private LabelControl lblTotal;
        private CheckButton btnToday;
        private CheckButton btnTomorrow;
        private CheckButton btnNextWeek;
        private CheckButton btnThisMonth;
        private CheckButton btnThisWeek;
        private CheckButton btnDelayedStart;
        private CheckButton btnExpiring;
        
        public DateTimeRangeForm(DateTimeOffset start, DateTimeOffset end)
        {
            InitializeComponent();
            // Settings whose start and end times become the site bounds, replacing the 08:00 and
            // 18:00 defaults when they are present.
            var a = ActionHelpers.GetSiteDefaults();
            
            this.siteStartTime = a.SiteStartTime.Value ?? DefaultStartTime;
            this.siteEndTime = a.SiteEndTime.Value ?? DefaultEndTime;

            // MinValue for both means no range was supplied, so the form starts on today's site
            // hours with the Today preset checked.
            if (start == DateTimeOffset.MinValue && end == DateTimeOffset.MinValue)
            {
                btnToday_Click(null, null);
            }
            else
            {
                // A MinValue start unchecks Delayed Start and a MinValue end unchecks Expiring.
                // The getters then report MinValue again even though the editors hold
                // DateTime.MinValue.
                btnDelayedStart.Checked = start != DateTimeOffset.MinValue;
                btnExpiring.Checked = end != DateTimeOffset.MinValue;
                SelectedStart = start;
                SelectedEnd = end;
            }
            // Must run after the values are set, because each editor assignment fires
            // DateTime_EditValueChanged and clears every preset check.
            UpdatePresetButtons();
        }

        /// <summary>
        /// The date part (1 January, year 1) is never read. Only the 08:00 and 18:00 times of day
        /// matter.
        /// </summary>
        private static readonly DateTime DefaultStartTime = new DateTime(1, 1, 1, 8, 0, 0);
        private static readonly DateTime DefaultEndTime = new DateTime(1, 1, 1, 18, 0, 0);
        /// <summary>
        /// Result type of GetRangeKind. UpdatePresetButtons maps each value other than None to one
        /// preset button, and None means the range matches no preset.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum RangePreset
        {
            [IRDescription("Sometimes")] 
            None,
            [IRDescription("Today")] 
            Today,
            [IRDescription("Tomorrow")] 
            Tomorrow,
            [IRDescription("This Week")] 
            ThisWeek,
            [IRDescription("Next Week")] 
            NextWeek,
            [IRDescription("This Month")] 
            ThisMonth,
        }

        public DateTimeOffset SelectedStart
        {
            get 
            {
                // Returns MinValue when the date is DateTime.MinValue or Delayed Start is
                // unchecked, so disabled editors keep their values without affecting the result.
                if (dateEditStart.DateTime == DateTime.MinValue || !btnDelayedStart.Checked)
                {
                    return DateTimeOffset.MinValue;
                }

                // The date comes from the date editor and the clock time from the time editor. The
                // offset is the machine's local offset in effect on that date, not one taken from
                // the stored value.
                return new DateTimeOffset(new DateTime(dateEditStart.DateTime.Year, dateEditStart.DateTime.Month, dateEditStart.DateTime.Day,
                    timeEditStart.Time.Hour, timeEditStart.Time.Minute, timeEditStart.Time.Second, DateTimeKind.Local));
            }
            set
            {
                // value.DateTime keeps the clock time as written in the value's own offset. For
                // example, 09:00 +10:00 read back on a +08:00 machine gives 09:00 +08:00. Each
                // assignment fires EditValueChanged, refreshing the labels and clearing preset
                // checks.
                dateEditStart.DateTime = value.DateTime;
                timeEditStart.Time = value.DateTime;
            }
        }

        public DateTimeOffset SelectedEnd
        {
            get
            {
                // Same rule as SelectedStart: a MinValue date or an unchecked Expiring button
                // means no expiry.
                if (dateEditEnd.DateTime == DateTime.MinValue || !btnExpiring.Checked)
                {
                   return DateTimeOffset.MinValue;
                }

                return new DateTimeOffset(new DateTime(dateEditEnd.DateTime.Year, dateEditEnd.DateTime.Month, dateEditEnd.DateTime.Day,
                    timeEditEnd.Time.Hour, timeEditEnd.Time.Minute, timeEditEnd.Time.Second, DateTimeKind.Local));
            }
            set
            {
                dateEditEnd.DateTime = value.DateTime;
                timeEditEnd.Time = value.DateTime;
            }
        }

        private void btnUseSelectedRange_Click(object sender, EventArgs e)
        {
            // A MinValue end never blocks, and a MinValue start is never greater than anything.
            // For example, start 10:00 and end 09:00 on the same day shows the error and keeps the
            // form open.
            if (SelectedStart > SelectedEnd && SelectedEnd != DateTimeOffset.MinValue)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(TS.Translate("Unable to use selected range: Start time must be before end time"), TS.Translate("Invalid Dates Selected"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }
        
        private void UpdatePresetButtons()
        {
            ClearPresetButtons();
            // Compares the current selection with every preset range built from the site times.
            // For None, every button stays unchecked.
            switch (GetRangeKind(SelectedStart, SelectedEnd, this.siteStartTime, this.siteEndTime))
            {
                case RangePreset.Today:
                    btnToday.Checked = true;
                    break;
                case RangePreset.Tomorrow:
                    btnTomorrow.Checked = true;
                    break;
                case RangePreset.ThisWeek:
                    btnThisWeek.Checked = true;
                    break;
                case RangePreset.NextWeek:
                    btnNextWeek.Checked = true;
                    break;
                case RangePreset.ThisMonth:
                    btnThisMonth.Checked = true;
                    break;
            }
        }

        private void ClearPresetButtons()
        {
            btnToday.Checked = false;
            btnTomorrow.Checked = false;
            btnThisWeek.Checked = false;
            btnNextWeek.Checked = false;
            btnThisMonth.Checked = false;
        }

        /// <summary>
        /// Shared by all four date and time editors. Any manual edit may break a preset match, so
        /// every check is dropped rather than re-evaluated.
        /// </summary>
        private void DateTime_EditValueChanged(object sender, EventArgs e)
        {
            ClearPresetButtons();
            UpdateSummaryLabels();
        }
        
        private void UpdateSummaryLabels()
        {
            // For example, 08:00 to 18:00 gives "10 Hrs 0 Mins Selected". A MinValue start makes
            // the span huge and positive, and a MinValue end makes it zero or negative, giving "No
            // Expiry Selected".
            var selectedSpan = (SelectedEnd - SelectedStart);
            if (selectedSpan > TimeSpan.Zero)
            {
                lblTotal.Text = FormatDuration(selectedSpan) + TS.Translate(" Selected");
            }
            else if (SelectedEnd == DateTimeOffset.MinValue)
            {
                lblTotal.Text = TS.Translate("No Expiry Selected");
            }
            else
            {
                lblTotal.Text = TS.Translate("Invalid Dates Selected");
            }

            // When the start is not in the future, the label shows time left until the end. A past
            // end shows "Expired", and a MinValue end shows "Always Active".
            if(SelectedStart > DateTimeOffset.Now)
            {
                var untilStart = (SelectedStart - DateTimeOffset.Now);
                lblRemaining.Text = TS.Translate("Starts in ") + FormatDuration(untilStart);
            }
            else
            {
                var remaining = (SelectedEnd - DateTimeOffset.Now);
                if (remaining > TimeSpan.Zero)
                {
                    lblRemaining.Text = FormatDuration(remaining) + TS.Translate(" Remaining");
                }
                else
                {
                    if (SelectedEnd == DateTimeOffset.MinValue)
                    {
                        lblRemaining.Text = TS.Translate("Always Active");
                    }
                    else
                    {
                        lblRemaining.Text = TS.Translate("Expired");
                    }
                }
            }
        }

        /// <summary>
        /// Each part appears once the whole span reaches its unit, but it shows only that
        /// component. For example, 1 day 30 minutes gives "1 Days 0 Hrs 30 Mins". Spans under one
        /// minute, including negative ones, give an empty string.
        /// </summary>
        private String FormatDuration(TimeSpan span)
        {
            var builder = new System.Text.StringBuilder();
            if (span.TotalDays >= 1)
            {
                builder.Append(TS.TranslateFS("{0} Days ", span.Days));
            }
            if (span.TotalHours >= 1)
            {
                builder.Append(TS.TranslateFS("{0} Hrs ", span.Hours));
            }
            if (span.TotalMinutes >= 1)
            {
                builder.Append(TS.TranslateFS("{0} Mins", span.Minutes));
            }
            
            return builder.ToString();
        }
        
        public static RangePreset GetRangeKind(DateTimeOffset start, DateTimeOffset end, DateTime? dayStart, DateTime? dayEnd)
        {
            DateTime startTime = dayStart ?? DefaultStartTime;
            DateTime endTime = dayEnd ?? DefaultEndTime;

            // Returns early only when both times of day differ from the site bounds. If either one
            // matches, all preset ranges are still compared by exact instant, and a later
            // fall-through still yields None.
            if (start.TimeOfDay != startTime.TimeOfDay && end.TimeOfDay != endTime.TimeOfDay)
            {
                return RangePreset.None;
            }

            var today = GetTodayRange(startTime, endTime);
            if(start == today.Item1 && end == today.Item2)
            {
                return RangePreset.Today;
            }

            var tomorrow = GetTomorrowRange(startTime, endTime);
            if (start == tomorrow.Item1 && end == tomorrow.Item2)
            {
                return RangePreset.Tomorrow;
            }

            var thisWeek = GetThisWeekRange(startTime, endTime);
            if (start == thisWeek.Item1 && end == thisWeek.Item2)
            {
                return RangePreset.ThisWeek;
            }

            var nextWeek = GetNextWeekRange(startTime, endTime);
            if (start == nextWeek.Item1 && end == nextWeek.Item2)
            {
                return RangePreset.NextWeek;
            }

            var thisMonth = GetThisMonthRange(startTime, endTime);
            if (start == thisMonth.Item1 && end == thisMonth.Item2)
            {
                return RangePreset.ThisMonth;
            }

            return RangePreset.None;
        }
        
        private void btnToday_Click(object sender, EventArgs e)
        {
            var range = GetTodayRange(siteStartTime, siteEndTime);
            SelectedStart = range.Item1;
            SelectedEnd = range.Item2;
            ClearPresetButtons();
            btnToday.Checked = true;
        }

        private static Tuple<DateTimeOffset, DateTimeOffset> GetTodayRange(DateTime startTime, DateTime endTime)
        {
            // Now.Date is an unspecified-kind local midnight. Converting it to DateTimeOffset in
            // the Tuple attaches the local offset, so it compares equal to the values the getters
            // build.
            var day = DateTimeOffset.Now.Date;
            var rangeStart = day.Add(startTime.TimeOfDay);
            var rangeEnd = day.Add(endTime.TimeOfDay);
            return new Tuple<DateTimeOffset, DateTimeOffset>(rangeStart, rangeEnd);
        }
        
        private void btnTomorrow_Click(object sender, EventArgs e)
        {
            var range = GetTomorrowRange(siteStartTime, siteEndTime);
            SelectedStart = range.Item1;
            SelectedEnd = range.Item2;
            ClearPresetButtons();
            btnTomorrow.Checked = true;
        }

        private static Tuple<DateTimeOffset, DateTimeOffset> GetTomorrowRange(DateTime startTime, DateTime endTime)
        {
            // Same as today's range, shifted one calendar day forward.
            var day = DateTimeOffset.Now.Date.AddDays(1);
            var rangeStart = day.Add(startTime.TimeOfDay);
            var rangeEnd = day.Add(endTime.TimeOfDay);
            return new Tuple<DateTimeOffset, DateTimeOffset>(rangeStart, rangeEnd);
        }
        
        private void btnThisWeek_Click(object sender, EventArgs e)
        {
            var range = GetThisWeekRange(siteStartTime, siteEndTime);
            SelectedStart = range.Item1;
            SelectedEnd = range.Item2;
            ClearPresetButtons();
            btnThisWeek.Checked = true;
        }

        private static Tuple<DateTimeOffset, DateTimeOffset> GetThisWeekRange(DateTime startTime, DateTime endTime)
        {
            var weekStart = GetStartOfWeek();
            var rangeStart = weekStart.Add(startTime.TimeOfDay);
            // The week covers seven calendar days, from its first day at the start time to six
            // days later at the end time.
            var rangeEnd = weekStart.AddDays(6).Add(endTime.TimeOfDay);
            return new Tuple<DateTimeOffset, DateTimeOffset>(rangeStart, rangeEnd);
        }
        
        private void btnNextWeek_Click(object sender, EventArgs e)
        {
            var range = GetNextWeekRange(siteStartTime, siteEndTime);
            SelectedStart = range.Item1;
            SelectedEnd = range.Item2;
            ClearPresetButtons();
            btnNextWeek.Checked = true;
        }

        private static Tuple<DateTimeOffset, DateTimeOffset> GetNextWeekRange(DateTime startTime, DateTime endTime)
        {
            // The week that begins seven days after the current week's first day.
            var weekStart = GetStartOfWeek().AddDays(7);
            var rangeStart = weekStart.Add(startTime.TimeOfDay);
            var rangeEnd = weekStart.AddDays(6).Add(endTime.TimeOfDay);
            return new Tuple<DateTimeOffset, DateTimeOffset>(rangeStart, rangeEnd);
        }
        
        private void btnThisMonth_Click(object sender, EventArgs e)
        {
            var range = GetThisMonthRange(siteStartTime, siteEndTime);
            SelectedStart = range.Item1;
            SelectedEnd = range.Item2;
            ClearPresetButtons();
            btnThisMonth.Checked = true;
        }

        private static Tuple<DateTimeOffset, DateTimeOffset> GetThisMonthRange(DateTime startTime, DateTime endTime)
        {
            var now = DateTimeOffset.Now;

            // For example, in February 2024 the month starts on 1 February, and 1 March minus one
            // day gives 29 February as the last day.
            var monthStart = new DateTime(now.Year, now.Month, 1);
            var rangeStart = monthStart.Add(startTime.TimeOfDay);
            var nextMonth = monthStart.AddMonths(1);
            var lastDay = nextMonth.AddDays(-1);
            var rangeEnd = lastDay.Add(endTime.TimeOfDay);
            return new Tuple<DateTimeOffset, DateTimeOffset>(rangeStart, rangeEnd);
        }

        private static DateTime GetStartOfWeek()
        {
            var day = DateTimeOffset.Now.Date;
            // The week's first day comes from the translation culture. The added 7 keeps the
            // modulo non-negative. For example, Sunday (0) with Monday (1) first gives (7 - 1) % 7
            // = 6, so the week goes back to the previous Monday.
            int daysSinceWeekStart = (7 + (day.DayOfWeek - TS.GetCultureInfo().DateTimeFormat.FirstDayOfWeek)) % 7;
            return day.AddDays(-1 * daysSinceWeekStart);
        }
        
        /// <summary>
        /// Flips the Checked state of whichever CheckButton raised the event and ignores any other
        /// sender.
        /// </summary>
        private void PresetButton_MouseUp(object sender, MouseEventArgs e)
        {
            (sender as CheckButton)?.Toggle();
        }

        private void Form_MouseUp(object sender, MouseEventArgs e)
        {
            // A click on empty form space moves focus to the confirm button.
            btnUseSelectedRange.Select();
        }
        
        private void btnDelayedStart_CheckedChanged(object sender, EventArgs e)
        {
            // Only enables or disables the editors. SelectedStart ignores them while unchecked,
            // and their values return when the button is checked again.
            dateEditStart.Enabled = btnDelayedStart.Checked;
            timeEditStart.Enabled = btnDelayedStart.Checked;
        }

        private void btnExpiring_CheckedChanged(object sender, EventArgs e)
        {
            dateEditEnd.Enabled = btnExpiring.Checked;
            timeEditEnd.Enabled = btnExpiring.Checked;
        }
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Builds the controls and wires every editor's EditValueChanged to
        /// DateTime_EditValueChanged, each preset's Click and MouseUp, and the two toggles'
        /// CheckedChanged. The fixed label texts and the initial Today check hold only until the
        /// constructor sets values and UpdatePresetButtons re-evaluates them.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTo = new LabelControl();
            this.btnUseSelectedRange = new SimpleButton();
            this.dateEditStart = new DateEdit();
            this.dateEditEnd = new DateEdit();
            this.timeEditStart = new TimeEdit();
            this.timeEditEnd = new TimeEdit();
            this.lblRemaining = new LabelControl();
            this.lblTotal = new LabelControl();
            this.btnToday = new CheckButton();
            this.btnTomorrow = new CheckButton();
            this.btnNextWeek = new CheckButton();
            this.btnThisMonth = new CheckButton();
            this.btnThisWeek = new CheckButton();
            this.btnDelayedStart = new CheckButton();
            this.btnExpiring = new CheckButton();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditEnd.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEditStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEditEnd.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTo
            // 
            this.lblTo.Location = new System.Drawing.Point(219, 50);
            this.lblTo.Name = "lblTo";
            this.lblTo.Size = new System.Drawing.Size(10, 13);
            this.lblTo.TabIndex = 3;
            this.lblTo.Text = TS.Translate("to");
            // 
            // btnUseSelectedRange
            // 
            this.btnUseSelectedRange.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Right)));
            this.btnUseSelectedRange.Image = ImageResources.DBEdit_Alert_Finalize_16x16;
            this.btnUseSelectedRange.Location = new System.Drawing.Point(273, 141);
            this.btnUseSelectedRange.Name = "btnUseSelectedRange";
            this.btnUseSelectedRange.Size = new System.Drawing.Size(166, 23);
            this.btnUseSelectedRange.TabIndex = 4;
            this.btnUseSelectedRange.Text = TS.Translate("Use Selected Dates");
            this.btnUseSelectedRange.Click += btnUseSelectedRange_Click;
            // 
            // dateEditStart
            // 
            this.dateEditStart.EditValue = null;
            this.dateEditStart.Location = new System.Drawing.Point(11, 34);
            this.dateEditStart.Name = "dateEditStart";
            this.dateEditStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditStart.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditStart.Properties.DisplayFormat.FormatString = "D";
            this.dateEditStart.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateEditStart.Size = new System.Drawing.Size(200, 20);
            this.dateEditStart.TabIndex = 8;
            this.dateEditStart.EditValueChanged += DateTime_EditValueChanged;
            // 
            // dateEditEnd
            // 
            this.dateEditEnd.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.dateEditEnd.EditValue = null;
            this.dateEditEnd.Location = new System.Drawing.Point(238, 34);
            this.dateEditEnd.Name = "dateEditEnd";
            this.dateEditEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditEnd.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dateEditEnd.Properties.DisplayFormat.FormatString = "D";
            this.dateEditEnd.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateEditEnd.Size = new System.Drawing.Size(200, 20);
            this.dateEditEnd.TabIndex = 9;
            this.dateEditEnd.EditValueChanged += DateTime_EditValueChanged;
            // 
            // timeEditStart
            // 
            this.timeEditStart.EditValue = new DateTime(2018, 2, 20, 0, 0, 0, 0);
            this.timeEditStart.Location = new System.Drawing.Point(12, 61);
            this.timeEditStart.Name = "timeEditStart";
            this.timeEditStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.timeEditStart.Size = new System.Drawing.Size(200, 20);
            this.timeEditStart.TabIndex = 10;
            this.timeEditStart.EditValueChanged += DateTime_EditValueChanged;
            // 
            // timeEditEnd
            // 
            this.timeEditEnd.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.timeEditEnd.EditValue = new DateTime(2018, 2, 20, 0, 0, 0, 0);
            this.timeEditEnd.Location = new System.Drawing.Point(238, 60);
            this.timeEditEnd.Name = "timeEditEnd";
            this.timeEditEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.timeEditEnd.Size = new System.Drawing.Size(200, 20);
            this.timeEditEnd.TabIndex = 11;
            this.timeEditEnd.EditValueChanged += DateTime_EditValueChanged;
            // 
            // lblRemaining
            // 
            this.lblRemaining.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this.lblRemaining.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.lblRemaining.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblRemaining.Location = new System.Drawing.Point(228, 117);
            this.lblRemaining.Name = "lblRemaining";
            this.lblRemaining.Size = new System.Drawing.Size(206, 18);
            this.lblRemaining.TabIndex = 14;
            this.lblRemaining.Text = TS.Translate("14 Hours Remaining");
            // 
            // lblTotal
            // 
            this.lblTotal.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.lblTotal.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.lblTotal.Location = new System.Drawing.Point(11, 117);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(206, 18);
            this.lblTotal.TabIndex = 15;
            this.lblTotal.Text = TS.Translate("24 Hours Selected");
            // 
            // btnToday
            // 
            this.btnToday.AllowAllUnchecked = true;
            this.btnToday.Checked = true;
            this.btnToday.Location = new System.Drawing.Point(14, 86);
            this.btnToday.Name = "btnToday";
            this.btnToday.Size = new System.Drawing.Size(80, 23);
            this.btnToday.TabIndex = 16;
            this.btnToday.Text = TS.Translate("Today");
            this.btnToday.Click += btnToday_Click;
            this.btnToday.MouseUp += PresetButton_MouseUp;
            // 
            // btnTomorrow
            // 
            this.btnTomorrow.AllowAllUnchecked = true;
            this.btnTomorrow.Location = new System.Drawing.Point(100, 86);
            this.btnTomorrow.Name = "btnTomorrow";
            this.btnTomorrow.Size = new System.Drawing.Size(80, 23);
            this.btnTomorrow.TabIndex = 17;
            this.btnTomorrow.Text = TS.Translate("Tomorrow");
            this.btnTomorrow.Click += btnTomorrow_Click;
            this.btnTomorrow.MouseUp += PresetButton_MouseUp;
            // 
            // btnNextWeek
            // 
            this.btnNextWeek.AllowAllUnchecked = true;
            this.btnNextWeek.Location = new System.Drawing.Point(272, 86);
            this.btnNextWeek.Name = "btnNextWeek";
            this.btnNextWeek.Size = new System.Drawing.Size(80, 23);
            this.btnNextWeek.TabIndex = 18;
            this.btnNextWeek.Text = TS.Translate("Next Week");
            this.btnNextWeek.Click += btnNextWeek_Click;
            this.btnNextWeek.MouseUp += PresetButton_MouseUp;
            // 
            // btnThisMonth
            // 
            this.btnThisMonth.AllowAllUnchecked = true;
            this.btnThisMonth.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right)));
            this.btnThisMonth.Location = new System.Drawing.Point(358, 86);
            this.btnThisMonth.Name = "btnThisMonth";
            this.btnThisMonth.Size = new System.Drawing.Size(80, 23);
            this.btnThisMonth.TabIndex = 19;
            this.btnThisMonth.Text = TS.Translate("This Month");
            this.btnThisMonth.Click += btnThisMonth_Click;
            this.btnThisMonth.MouseUp += PresetButton_MouseUp;
            // 
            // btnThisWeek
            // 
            this.btnThisWeek.AllowAllUnchecked = true;
            this.btnThisWeek.Location = new System.Drawing.Point(186, 86);
            this.btnThisWeek.Name = "btnThisWeek";
            this.btnThisWeek.Size = new System.Drawing.Size(80, 23);
            this.btnThisWeek.TabIndex = 20;
            this.btnThisWeek.Text = TS.Translate("This Week");
            this.btnThisWeek.Click += btnThisWeek_Click;
            this.btnThisWeek.MouseUp += PresetButton_MouseUp;
            // 
            // btnDelayedStart
            // 
            this.btnDelayedStart.Checked = true;
            this.btnDelayedStart.Location = new System.Drawing.Point(12, 5);
            this.btnDelayedStart.Name = "btnDelayedStart";
            this.btnDelayedStart.Size = new System.Drawing.Size(199, 23);
            this.btnDelayedStart.TabIndex = 21;
            this.btnDelayedStart.Text = TS.Translate("Delayed Start");
            this.btnDelayedStart.CheckedChanged += btnDelayedStart_CheckedChanged;
            // 
            // btnExpiring
            // 
            this.btnExpiring.Checked = true;
            this.btnExpiring.Location = new System.Drawing.Point(238, 5);
            this.btnExpiring.Name = "btnExpiring";
            this.btnExpiring.Size = new System.Drawing.Size(200, 23);
            this.btnExpiring.TabIndex = 22;
            this.btnExpiring.Text = TS.Translate("Expiring");
            this.btnExpiring.CheckedChanged += btnExpiring_CheckedChanged;
            // 
            // frmSelectDateTimeRange
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(446, 176);
            this.Controls.Add(this.btnExpiring);
            this.Controls.Add(this.btnDelayedStart);
            this.Controls.Add(this.btnThisWeek);
            this.Controls.Add(this.btnThisMonth);
            this.Controls.Add(this.btnNextWeek);
            this.Controls.Add(this.btnTomorrow);
            this.Controls.Add(this.btnToday);
            this.Controls.Add(this.lblTotal);
            this.Controls.Add(this.lblRemaining);
            this.Controls.Add(this.timeEditEnd);
            this.Controls.Add(this.timeEditStart);
            this.Controls.Add(this.dateEditEnd);
            this.Controls.Add(this.dateEditStart);
            this.Controls.Add(this.btnUseSelectedRange);
            this.Controls.Add(this.lblTo);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSelectDateTimeRange";
            this.ShowIcon = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = TS.Translate("Select Start/End Dates");
            this.MouseUp += Form_MouseUp;
            ((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditEnd.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateEditEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEditStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeEditEnd.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
