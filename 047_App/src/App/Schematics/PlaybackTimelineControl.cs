/*
 * Drives a two-slider playback timeline for a CCTV viewer collection: a range slider picks the
 * time scale, and a timeline slider picks an offset from CurrentTime. The timeline slider's value
 * counts steps of timelineStep either side of CurrentTime, so a position means CurrentTime plus
 * value times step; the slider is reset to zero whenever the anchor time is refreshed. Position
 * events from the source go through UpdateTimelineTime, which stores the time and debounces a
 * redraw. User moves go through the changing handler, which switches to live past the present, and
 * the changed handler, which debounces a seek on the source. Scale changes and resizes recompute
 * the step and slider bounds, and resizes also toggle a compact layout.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;

using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

using IXLAVO.Util;
using IXLAVO.Util.Translation;
using DevExpress.Utils;

namespace App.Schematics
{
    public partial class PlaybackTimelineControl : XtraUserControl
    {
        /// <summary>
        /// The range slider's integer value is cast straight to this enum, so members must stay
        /// numbered from 0 without gaps. GetTimeScale needs a case for each member, or that member
        /// falls back to one day.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum TimelineRange
        {
            [IRDescription("10 Minutes")]
            TenMinutes,
            [IRDescription("30 Minutes")]
            ThirtyMinutes,
            [IRDescription("1 Hour")]
            OneHour,
            [IRDescription("2 Hours")]
            TwoHours,
            [IRDescription("6 Hours")]
            SixHours,
            [IRDescription("12 Hours")]
            TwelveHours,
            [IRDescription("18 Hours")]
            EighteenHours,
            [IRDescription("1 Day")]
            OneDay,
            [IRDescription("4 Days")]
            FourDays,
            [IRDescription("1 Week")]
            OneWeek,
            [IRDescription("2 Weeks")]
            TwoWeeks,
            [IRDescription("4 Weeks")]
            FourWeeks,
        }

        /// <summary>
        /// Collection whose playback events drive this control. It is assigned through Source,
        /// which moves the event subscriptions from the old collection to the new one.
        /// </summary>
        private CctvViewerCollection source;
        /// <summary>
        /// Anchor time for the timeline slider: slider position zero stands for this time.
        /// </summary>
        private DateTimeOffset currentTime = DateTimeOffset.Now;

        /// <summary>
        /// True between mouse down and mouse up on the timeline slider. While it is set, incoming
        /// positions and command changes leave the slider and CurrentTime alone, so a drag is not
        /// reset under the user.
        /// </summary>
        private bool isDragging;
        private bool isCompact = false;
        /// <summary>
        /// Set while RefreshTimeline moves the slider back to zero, so the value handlers ignore
        /// that programmatic change and issue no seek.
        /// </summary>
        private bool isUpdatingTimeline = false;
        /// <summary>
        /// Set by the changing handler when the proposed position lies after now. It makes the
        /// tooltip read Live and makes a pending debounced seek do nothing.
        /// </summary>
        private bool isBeyondNow = false;
        /// <summary>
        /// Length of one slider unit, chosen by UpdateTimelineMinMax from the scale and the slider
        /// width.
        /// </summary>
        private TimeSpan timelineStep = TimeSpan.FromMinutes(1);
        /// <summary>
        /// Delays seeks sent to the source by 500 ms, so rapid slider moves collapse into fewer
        /// requests.
        /// </summary>
        private IXLAVO.Util.ThrottledAction playbackThrottle = new IXLAVO.Util.ThrottledAction(TimeSpan.FromMilliseconds(500));
        /// <summary>
        /// Delays redraws by 100 ms after position updates, resizes and scale changes.
        /// </summary>
        private IXLAVO.Util.ThrottledAction refreshThrottle = new IXLAVO.Util.ThrottledAction(TimeSpan.FromMilliseconds(100));

        public PlaybackTimelineControl()
        {
            InitializeComponent();


            // The range slider spans 0 to the member count minus one, with one labelled stop per
            // member. With twelve members that is 0 to 11, and OneDay (7) is the starting scale.
            var values = Enum.GetValues(typeof(TimelineRange));
            trackBarTimelineRange.Properties.Maximum = values.Length - 1;
            foreach (TimelineRange item in values)
            {
                trackBarTimelineRange.Properties.Labels.Add(new TrackBarLabel(EnumDescriptionTypeConverter.GetEnumDescription(item), (int)item));
            }
            this.trackBarTimelineRange.Value = (int)TimelineRange.OneDay;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CctvViewerCollection Source
        {
            get { return this.source; }
            // Unhooks the previous collection before hooking the new one, so reassigning does not
            // leave duplicate handlers.
            set
            {
                if (this.source != null)
                {
                    this.source.PlaybackPositionChanged -= this.Source_PlaybackPositionChanged;
                    this.source.PlaybackCommandChanged -= this.Source_PlaybackCommandChanged;
                }

                this.source = value;
                this.source.PlaybackPositionChanged += this.Source_PlaybackPositionChanged;
                this.source.PlaybackCommandChanged += this.Source_PlaybackCommandChanged;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTimeOffset CurrentTime
        {
            get { return this.currentTime; }
            private set { this.currentTime = value; }
        }

        /// <summary>
        /// Entry point for an externally supplied playback time. It passes through the same drag
        /// check and debounced refresh as source position events.
        /// </summary>
        public void UpdateTime(DateTimeOffset time)
        {
            this.UpdateTimelineTime(time);
        }

        private void UpdateTimelineTime(DateTimeOffset time)
        {
            // Updates are dropped while dragging, because the slider value is being measured
            // against the CurrentTime taken at mouse down. The refresh is debounced, so a burst of
            // position events redraws once.
            if (this.isDragging) return;
            CurrentTime = time;
            refreshThrottle.Debounce(() => RefreshTimeline(false), false);
        }

        /// <summary>
        /// In live mode the anchor moves to now, so the drag measures offsets from the present
        /// rather than from the last reported position.
        /// </summary>
        private void trackBarTimeline_MouseDown(object sender, MouseEventArgs e)
        {
            this.isDragging = true;
            if (this.Source != null && this.Source.IsLive)
            {
                this.CurrentTime = DateTimeOffset.Now;
            }
        }

        private void trackBarTimeline_MouseUp(object sender, MouseEventArgs e)
        {
            this.isDragging = false;
            // Commits the drag: the new anchor is the old one plus value times step. For example,
            // value -12 with a 10 minute step moves CurrentTime back two hours, and the queued
            // refresh then puts the slider back at zero.
            this.UpdateTimelineTime(this.CurrentTime.AddTicks(this.timelineStep.Ticks * this.trackBarTimeline.Value));
        }

        private void Source_PlaybackCommandChanged(object sender, IXLAVO.Util.EventArgs<PlaybackCommand> e)
        {
            // Redraws straight away, without the throttle, so the Live label and colours follow a
            // command change; this is skipped mid-drag.
            if (!this.isDragging) RefreshTimeline(false);
        }

        private void Source_PlaybackPositionChanged(object sender, IXLAVO.Util.EventArgs<DateTime> e)
        {
            this.UpdateTimelineTime(e.Data);
        }

        /// <summary>
        /// Returns early without a source or after disposal, then re-posts itself to the UI thread
        /// with BeginInvoke when called from another thread. forceLive only decides whether the
        /// step and slider bounds are recomputed first; resizes and scale changes pass true.
        /// </summary>
        private void RefreshTimeline(bool forceLive)
        {
            if (this.source == null || this.IsDisposed || this.Disposing) return;

            if (InvokeRequired)
            {
                BeginInvoke(new MethodInvoker(() =>
                {
                    RefreshTimeline(forceLive);
                }));

                return;
            }
            if (forceLive) this.UpdateTimelineMinMax();

            // The guard flag keeps the value handlers from treating the reset to zero as a user
            // seek.
            this.isUpdatingTimeline = true;

            // When we update the current time on the timeline, update the value on the trackbar.
            this.trackBarTimeline.Value = 0;
            this.isUpdatingTimeline = false;

            // Zero now stands for CurrentTime, so the label shows that time.
            this.UpdateTimelineDisplay(this.CurrentTime);
        }

        /// <summary>
        /// Runs synchronously on the UI thread through Invoke, unlike RefreshTimeline's
        /// BeginInvoke.
        /// </summary>
        private void UpdateTimelineDisplay(DateTimeOffset time)
        {
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    UpdateTimelineDisplay(time);
                }));

                return;
            }

            // Live mode shows the translated Live text in green; otherwise it shows the time
            // formatted day first plus a relative description, in blue. The label is recentred in
            // the panel: a 499 pixel panel and a 33 pixel label give x = 249 - 16 = 233.
            this.lblCurrentTime.Text = this.source.IsLive ? IXLAVO.Util.TS.Translate("Live") : time.ToString("dd/MM/yyyy HH:mm:ss") + " (" + Misc.GetPrettyDate(time.LocalDateTime) + ")";
            this.lblCurrentTime.Appearance.ForeColor = this.source.IsLive ? Color.LimeGreen : Color.DeepSkyBlue;
            this.lblCurrentTime.Location = new Point((this.panelControl1.Width / 2) - (this.lblCurrentTime.Width / 2), this.lblCurrentTime.Location.Y);

            this.UpdateRangeLabels();
        }

        /// <summary>
        /// Picks the finest step, from one second to one day, that leaves the slider at least one
        /// pixel per step across the scale, then sets the slider bounds to minus and plus that many
        /// steps. For example, one day on a 499 pixel slider fails at 1 s (86400 steps), 10 s
        /// (8640), 30 s (2880) and 1 minute (1440). It fits at 10 minutes (144 steps), so the
        /// slider runs from -144 to 144.
        /// </summary>
        private void UpdateTimelineMinMax()
        {
            var timeScale = this.GetTimeScale();

            int minutes;
            if (((double)this.trackBarTimeline.Width / timeScale.TotalSeconds) >= 1.0)
            {
                minutes = (int)timeScale.TotalSeconds;
                this.timelineStep = TimeSpan.FromSeconds(1);
                // LargeChange is chosen in each branch so that one page covers about one minute,
                // one hour or one day of steps; for example, 6 ten-minute steps make one hour.
                this.trackBarTimeline.Properties.LargeChange = 60; // 1 minute
            }
            else if (((double)this.trackBarTimeline.Width / (timeScale.TotalSeconds / 10)) >= 1.0)
            {
                // The cast applies before the integer division, so counts are truncated; for
                // example, a 10 minute scale gives 600 / 10 = 60 steps.
                minutes = (int)timeScale.TotalSeconds / 10;
                this.timelineStep = TimeSpan.FromSeconds(10);
                this.trackBarTimeline.Properties.LargeChange = 6; // 1 minute
            }
            else if (((double)this.trackBarTimeline.Width / (timeScale.TotalSeconds / 30)) >= 1.0)
            {
                minutes = (int)timeScale.TotalSeconds / 30;
                this.timelineStep = TimeSpan.FromSeconds(30);
                this.trackBarTimeline.Properties.LargeChange = 2; // 1 minute
            }
            else if (((double)this.trackBarTimeline.Width / timeScale.TotalMinutes) >= 1.0)
            {
                minutes = (int)timeScale.TotalMinutes;
                this.timelineStep = TimeSpan.FromMinutes(1);
                this.trackBarTimeline.Properties.LargeChange = 60; // 1 hour
            }
            else if (((double)this.trackBarTimeline.Width / (timeScale.TotalMinutes / 10)) >= 1.0)
            {
                minutes = (int)timeScale.TotalMinutes / 10;
                this.timelineStep = TimeSpan.FromMinutes(10);
                this.trackBarTimeline.Properties.LargeChange = 6; // 1 hour
            }
            else if (((double)this.trackBarTimeline.Width / (timeScale.TotalMinutes / 30)) >= 1.0)
            {
                minutes = (int)timeScale.TotalMinutes / 30;
                this.timelineStep = TimeSpan.FromMinutes(30);
                this.trackBarTimeline.Properties.LargeChange = 2; // 1 hour
            }
            else if (((double)this.trackBarTimeline.Width / timeScale.TotalHours) >= 1.0)
            {
                minutes = (int)timeScale.TotalHours;
                this.timelineStep = TimeSpan.FromHours(1);
                this.trackBarTimeline.Properties.LargeChange = 24; // 1 day
            }
            else
            {
                // Fallback of one-day steps; a four-week scale gives 28 steps here once its 672
                // hourly steps exceed the width.
                minutes = (int)timeScale.TotalDays;
                this.timelineStep = TimeSpan.FromDays(1);
                this.trackBarTimeline.Properties.LargeChange = 1; // 1 day
            }
            // The slider is symmetric around zero, so the view spans the scale both before and
            // after CurrentTime.
            this.trackBarTimeline.Properties.Minimum = -minutes;
            this.trackBarTimeline.Properties.Maximum = minutes;
        }

        /// <summary>
        /// Converts the range slider position into a duration; a value with no matching case falls
        /// back to one day.
        /// </summary>
        private TimeSpan GetTimeScale()
        {
            switch ((TimelineRange)this.trackBarTimelineRange.Value)
            {
                case TimelineRange.TenMinutes: return TimeSpan.FromMinutes(10);
                case TimelineRange.ThirtyMinutes: return TimeSpan.FromMinutes(30);
                case TimelineRange.OneHour: return TimeSpan.FromHours(1);
                case TimelineRange.TwoHours: return TimeSpan.FromHours(2);
                case TimelineRange.SixHours: return TimeSpan.FromHours(6);
                case TimelineRange.TwelveHours: return TimeSpan.FromHours(12);
                case TimelineRange.EighteenHours: return TimeSpan.FromHours(18);
                case TimelineRange.OneDay: return TimeSpan.FromDays(1);
                case TimelineRange.FourDays: return TimeSpan.FromDays(4);
                case TimelineRange.OneWeek: return TimeSpan.FromDays(7);
                case TimelineRange.TwoWeeks: return TimeSpan.FromDays(14);
                case TimelineRange.FourWeeks: return TimeSpan.FromDays(28);
            }

            return TimeSpan.FromDays(1);
        }

        /// <summary>
        /// Queues a refresh that recomputes the step and bounds for the new width, then checks
        /// whether the scale label's text still fits.
        /// </summary>
        private void ctlPlaybackTimeline_SizeChanged(object sender, EventArgs e)
        {
            // Debounce resizing
            refreshThrottle.Debounce(() => RefreshTimeline(true), false);

            // Add or Remove Date labels depending on if the control is too small to show the text correctly.
            SizeF textSize;
            using (var g = this.CreateGraphics())
            {
                textSize = g.MeasureString(this.lblTimelineRange.Text, this.lblTimelineRange.Appearance.Font);
            }

            // Compact when the label is narrower than its measured text; the layout is only
            // changed when this flag flips.
            var compact = this.lblTimelineRange.Width < textSize.Width;
            // Nothing has changed so don't update the layout
            if (compact == this.isCompact) return;

            // Compact mode hides the range slider and its label and spreads the timeline and its
            // label panel over all three table columns. Normal mode puts both back alone in column
            // 2.
            this.layoutItemTimelineRange.Visibility = this.layoutItemTimelineRangeLabel.Visibility = compact ? DevExpress.XtraLayout.Utils.LayoutVisibility.Never : DevExpress.XtraLayout.Utils.LayoutVisibility.Always;

            if (!compact)
            {
                layoutItemTimeline.OptionsTableLayoutItem.ColumnSpan = layoutControlItem1.OptionsTableLayoutItem.ColumnSpan = 1;
                layoutItemTimeline.OptionsTableLayoutItem.ColumnIndex = layoutControlItem1.OptionsTableLayoutItem.ColumnIndex = 2;
            }
            else
            {
                layoutItemTimeline.OptionsTableLayoutItem.ColumnIndex = layoutControlItem1.OptionsTableLayoutItem.ColumnIndex = 0;
                layoutItemTimeline.OptionsTableLayoutItem.ColumnSpan = layoutControlItem1.OptionsTableLayoutItem.ColumnSpan = 3;
            }

            this.isCompact = compact;
        }

        /// <summary>
        /// Shows the new scale in the label, rewrites the end labels, and queues a refresh with
        /// recomputed bounds.
        /// </summary>
        private void trackBarTimelineRange_EditValueChanged(object sender, EventArgs e)
        {
            // The user has changed which time range to display on the timeline.
            this.lblTimelineRange.Text = TS.TranslateFS("Scale: {0}", EnumDescriptionTypeConverter.GetEnumDescription((TimelineRange)this.trackBarTimelineRange.Value));

            this.UpdateRangeLabels();

            // Debounce resizing
            refreshThrottle.Debounce(() => RefreshTimeline(true), false);
        }

        /// <summary>
        /// The end labels read minus and plus the scale's description, such as -1 Day and +1 Day;
        /// the end label is greyed in live mode.
        /// </summary>
        private void UpdateRangeLabels()
        {
            this.lblRangeStart.Text = "-" + EnumDescriptionTypeConverter.GetEnumDescription((TimelineRange)this.trackBarTimelineRange.Value);
            this.lblRangeEnd.Text = "+" + EnumDescriptionTypeConverter.GetEnumDescription((TimelineRange)this.trackBarTimelineRange.Value);
            if (this.source != null) this.lblRangeEnd.Appearance.ForeColor = this.source.IsLive ? Color.Gray : Color.White;
        }

        private void trackBarTimelineRange_BeforeShowValueToolTip(object sender, TrackBarValueToolTipEventArgs e)
        {
            e.ShowArgs.ToolTip = EnumDescriptionTypeConverter.GetEnumDescription((TimelineRange)this.trackBarTimelineRange.Value);
        }


        // Center the timeline current time label.
        private void panelControl1_SizeChanged(object sender, EventArgs e)
        {
            // The side labels are shown only when the panel is wider than all three labels
            // together; the current-time label is recentred either way.
            var pnlWidth = this.panelControl1.Width;
            var currentWidth = this.lblCurrentTime.Width + this.lblRangeStart.Width + this.lblRangeEnd.Width;

            this.lblRangeStart.Visible = this.lblRangeEnd.Visible = pnlWidth > currentWidth;
            this.lblCurrentTime.Location = new Point((pnlWidth / 2) - (this.lblCurrentTime.Width / 2), this.lblCurrentTime.Location.Y);
        }

        private void trackBarTimeline_BeforeShowValueToolTip(object sender, TrackBarValueToolTipEventArgs e)
        {
            // The tooltip previews the time under the thumb, CurrentTime plus value times step, or
            // shows Live once the proposed position was found to be past now.
            e.ShowArgs.ToolTip = !this.isBeyondNow ? CurrentTime.AddTicks(timelineStep.Ticks * trackBarTimeline.Value).ToString() : IXLAVO.Util.TS.Translate("Live");
        }

        // The timeline position is changed by the user
        private void trackBarTimeline_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // Re-runs synchronously on the UI thread, so setting e.Cancel in the nested call still
            // takes effect before the change completes.
            if (InvokeRequired)
            {
                Invoke(new MethodInvoker(() =>
                {
                    trackBarTimeline_EditValueChanging(sender, e);
                }));

                return;
            }

            if (this.isUpdatingTimeline) return;

            // Programmatic resets are ignored; otherwise the proposed time is compared with now.
            // For example, with CurrentTime 30 minutes ago and a 10 minute step, value 4 lands 10
            // minutes in the future, so playback switches to live and the move is cancelled.
            this.isBeyondNow = this.CurrentTime.AddTicks(timelineStep.Ticks * (int)e.NewValue) > DateTime.Now;
            if (!this.isBeyondNow) return;

            this.SwitchToLive();
            e.Cancel = true;
        }

        private void trackBarTimeline_EditValueChanged(object sender, EventArgs e)
        {
            if (this.isUpdatingTimeline) return;
            // The target uses the slider value at this moment. The seek keeps the current playback
            // command unless that command is Live, in which case it becomes Play.
            var targetTime = this.CurrentTime.AddTicks(timelineStep.Ticks * trackBarTimeline.Value);

            var command = this.source.CurrentPlaybackCommand != PlaybackCommand.Live ? this.source.CurrentPlaybackCommand : PlaybackCommand.Play;

            // Send a request to play at new time. Debounce in case users hardcore spam the controls.
            playbackThrottle.DebounceWithNagles(() =>
            {
                // Checked again when the debounced action runs, so a later move past now drops a
                // pending seek. The label shows the target without moving CurrentTime.
                if (this.isBeyondNow) return;
                this.source?.SetPlayback(command, 0, targetTime);
                this.UpdateTimelineDisplay(targetTime);
            }, 60000);
        }

        /// <summary>
        /// Does nothing if already live; otherwise it asks the source for live playback and
        /// redraws. The time passed is only printed when the source does not report live.
        /// </summary>
        private void SwitchToLive()
        {
            if (this.source.IsLive) return;

            this.source.SetPlayback(PlaybackCommand.Live, 0, null);
            UpdateTimelineDisplay(DateTimeOffset.MinValue);
        }

        /// <summary>
        /// Called from Dispose before the designer components are disposed. It unhooks this control
        /// from the source so the collection stops calling into it, and disposes both throttles.
        /// </summary>
        public void ReleaseResources()
        {
            if (this.source != null)
            {
                this.source.PlaybackPositionChanged -= this.Source_PlaybackPositionChanged;
                this.source.PlaybackCommandChanged -= this.Source_PlaybackCommandChanged;
            }
            playbackThrottle.Dispose();
            refreshThrottle.Dispose();
        }
    }
}
