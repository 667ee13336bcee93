/*
 * Shows system warnings as a strip of per-category summary tiles above a list and a details pane.
 * StartMonitoring subscribes to the notification service's SystemWarningChanged event and
 * schedules a throttled UpdateSystemWarnings, which queries every warning, recomputes each
 * category's counts and hands the warnings to the list. The list then reports visible counts back
 * through VisibleWarningsChanged, which fills VisibleCount, refreshes the tiles and raises
 * TotalCountChanged with the sum. Pause and Resume, driven by the list's own Paused and Resumed
 * events, detach and reattach the notification handler and stop or restart the timer, with the
 * paused flag making repeated calls no-ops.
 */
using DevExpress.XtraEditors.TableLayout;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Tile;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Collections.Generic;
using System.Windows.Forms;

namespace App.Schematics
{
    public partial class SystemWarningsControl2 : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Whether updating of the warning records is currently paused.
        /// </summary>
        bool paused = false;

        /// <summary>
        /// Holds designer components such as bindingSource1 so they are disposed together in
        /// Dispose.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Timer used to update suppression expiry statuses.
        /// </summary>
        System.Threading.Timer timer;

        #region Fields

        /// <summary>
        /// Summary of counts per system warning category.
        /// </summary>
        private List<SystemWarningCategorySummary> warningCategorySummaries = new List<SystemWarningCategorySummary>();

        /// <summary>
        /// Throttles updates to the records of system warnings to the display.
        /// </summary>
        ThrottledAction warningRecordsThrottle = new ThrottledAction(TimeSpan.FromSeconds(1));

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor for <see cref="SystemWarningsControl2"/>.
        /// </summary>
        public SystemWarningsControl2()
        {
            // Must run first, since every control used below is created here.
            InitializeComponent();

            // Created with no due time, so it does not fire until StartMonitoring or Resume calls
            // Change.
            this.timer = new System.Threading.Timer(HandleTimerTick);

            // Starts the details pane empty until the list raises a selection.
            ctlSystemWarningDetails1.SetWarning(null);

            // Initialise the summaries
            warningCategorySummaries.AddRange(
                from warningCategory in Enum.GetValues(typeof(WarningCategory)).OfType<WarningCategory>().Except(new[] { WarningCategory.Other })
                orderby Misc.Description(warningCategory)
                select new SystemWarningCategorySummary { WarningCategory = warningCategory });
            // The new list holds the same summary objects, so count changes made later in
            // UpdateSystemWarnings show in the tiles after a refresh; the priority order is
            // computed only once, here.
            bindingSource1.DataSource =
                warningCategorySummaries.OrderByDescending(ws => ws.MaxPriority).ToList();
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the total number of visible warnings changes.
        /// </summary>
        public event EventHandler<IXLAVO.Util.EventArgs<int>> TotalCountChanged;

        private void RaiseVisibleWarningsCountChanged(int count)
        {
            // The null-conditional call makes this a no-op when nothing is subscribed.
            TotalCountChanged?.Invoke(this, new IXLAVO.Util.EventArgs<int>(count));
        }

        #endregion

        #region Methods

        #region Public Methods

        public void StartMonitoring()
        {
            ClientContext.ClientSession.Services.NotificationServices.SystemWarningChanged += SystemWarningChanged;
            // Requests an initial load instead of waiting for the first change notification.
            warningRecordsThrottle.Debounce(UpdateSystemWarnings, alwaysRunOnTimerThread: true);

            // A 30-minute refresh acts as a fallback; UpdateSystemWarnings may shorten this while
            // suppressions are pending.
            timer.Change(TimeSpan.FromMinutes(30), TimeSpan.FromMinutes(30));
        }

        /// <summary>
        /// Resume updating the records after being paused.
        /// </summary>
        public void Resume()
        {
            if (!paused)
                return;

            // Restarts the fallback schedule that Pause stopped.
            timer.Change(TimeSpan.FromMinutes(30), TimeSpan.FromMinutes(30));
            ClientContext.ClientSession.Services.NotificationServices.SystemWarningChanged += SystemWarningChanged;
            // The refresh here may run at once (not on the timer thread), so the display catches up on
            // changes missed while paused.
            warningRecordsThrottle.Debounce(UpdateSystemWarnings, alwaysRunOnTimerThread: false);
            paused = false;
        }

        /// <summary>
        /// Pause updating the records (e.g. if form not visible)
        /// </summary>
        public void Pause()
        {
            if (paused)
                return;

            // -1 is Timeout.Infinite for both due time and period, which stops the timer without
            // disposing it.
            timer.Change(-1, -1);
            ClientContext.ClientSession.Services.NotificationServices.SystemWarningChanged -= SystemWarningChanged;
            // Drops any refresh already queued so nothing updates the display while paused.
            warningRecordsThrottle.Cancel();
            paused = true;
        }

        private void ClearResources()
        {
            // Unsubscribing removes the service's reference to this control's handler, so a
            // disposed control is not called back.
            ClientContext.ClientSession.Services.NotificationServices.SystemWarningChanged -= SystemWarningChanged;
        }

        protected override void Dispose(bool disposing)
        {
            // Runs whether or not disposing is true, so the handler is detached on either path.
            ClearResources();

            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Private Methods

        #region Handling Events

        private void HandleTimerTick(object state)
        {
            // Goes through the same throttle as notifications, so a tick and a change arriving
            // within a second lead to one query.
            warningRecordsThrottle.Debounce(UpdateSystemWarnings, alwaysRunOnTimerThread: true);
        }

        private void SystemWarningChanged(object sender, IXLAVO.Util.EventArgs<bool> e)
        {
            warningRecordsThrottle.Debounce(UpdateSystemWarnings, alwaysRunOnTimerThread: false);
        }

        private void UpdateSystemWarnings()
        {
            // Loads all warnings at once; each category below filters this single list rather than
            // querying again.
            List<SystemWarning> systemWarnings = ClientContext.ClientSession.DataServices.Query<SystemWarning>().ToList();
            foreach (SystemWarningCategorySummary warningCategorySummary in warningCategorySummaries)
            {
                List<SystemWarning> categoryWarnings = systemWarnings.Where(sw => sw.WarningCategory == warningCategorySummary.WarningCategory).ToList();
                List<SystemWarning> categoryVisibleWarnings = categoryWarnings.Where(sw => !sw.IsSuppressed).ToList();
                // Only unsuppressed warnings decide the priority; a category with none, even if it
                // has suppressed ones, falls back to Low.
                warningCategorySummary.MaxPriority = categoryVisibleWarnings.Any() ? categoryVisibleWarnings.Max(sw => sw.Priority) : WarningPriority.Low;
                warningCategorySummary.ActiveCount = categoryVisibleWarnings.Count();
                // Suppressed count is the remainder, e.g. 5 warnings with 3 unsuppressed gives
                // ActiveCount 3 and SuppressedCount 2.
                warningCategorySummary.SuppressedCount = categoryWarnings.Count() - categoryVisibleWarnings.Count;
            }
            ctlSystemWarningsList1.SetWarnings(systemWarnings);

            // Update the timer, if any suppressions are expiring
            var expiringSoon = systemWarnings.Where(sw => sw.IsSuppressed);
            // With no suppressed warnings the existing schedule is kept; while paused the stopped
            // timer is not restarted.
            if (!expiringSoon.Any() || paused)
                return;

            // The earliest suppression end is the next moment a count can change without a
            // notification.
            var nextExpirySweep = expiringSoon.Min(sw => sw.SuppressedUntil);
            // Due time is clamped to 0–30 s: an expiry 10 s away fires in 10 000 ms, one already
            // past fires at once, and one hours away fires in 30 s; after that it repeats every 30
            // s, replacing the 30-minute period.
            timer.Change(
                (long)Math.Max(0d, Math.Min((nextExpirySweep - DateTimeOffset.Now).TotalMilliseconds, TimeSpan.FromSeconds(30).TotalMilliseconds)),
                (long)TimeSpan.FromSeconds(30).TotalMilliseconds);
        }

        private void ctlSystemWarningsList1_VisibleWarningCountChanged(object sender, EventArgs e)
        {
            foreach (SystemWarningCategorySummary warningCategorySummary in warningCategorySummaries)
            {
                // Categories absent from the list's counts are reset to 0 so stale values do not
                // linger.
                if (ctlSystemWarningsList1.VisibleWarningCounts.TryGetValue(
                        warningCategorySummary.WarningCategory, out int count))
                    warningCategorySummary.VisibleCount = count;
                else
                    warningCategorySummary.VisibleCount = 0;
            }
            // The summaries are changed in place, so the view must be told to redraw them.
            tileViewWarningCategories.RefreshData();

            RaiseVisibleWarningsCountChanged(warningCategorySummaries.Sum(ws => ws.VisibleCount));
        }

        private void tileViewWarningCategories_ItemCustomize(object sender, TileViewItemCustomizeEventArgs e)
        {
            // The row is checked by type so handles that yield no summary are left with their
            // default look.
            if (tileViewWarningCategories.GetRow(e.RowHandle) is SystemWarningCategorySummary categorySummary)
            {
                // With no active warnings the tile is green, a paler green when some warnings are
                // only suppressed; MaxPriority is then Low and is not used.
                if (categorySummary.ActiveCount == 0)
                    e.Item.AppearanceItem.Normal.BackColor = categorySummary.SuppressedCount > 0 ? Color.PaleGreen : Color.LightGreen;
                else
                    e.Item.AppearanceItem.Normal.BackColor = GetPriorityColor(categorySummary.MaxPriority);
                // Black text keeps every background color readable.
                e.Item.AppearanceItem.Normal.ForeColor = Color.Black;
            }
        }

        public static Color GetPriorityColor(WarningPriority warningPriority)
        {
            switch (warningPriority)
            {
                case WarningPriority.Critical:
                    return Color.Salmon;
                case WarningPriority.High:
                    return Color.Orange;
                case WarningPriority.Medium:
                    return Color.LightYellow;
                case WarningPriority.Low:
                    return Color.LightBlue;
                // Any priority value not listed above gets the same green used for categories with
                // no issues.
                default:
                    return Color.LightGreen;
            }
        }

        private void tileViewWarningCategories_RowCountChanged(object sender, EventArgs e)
        {
            // The handler ignores its arguments, so passing nulls just recomputes tile widths for
            // the new row count.
            layoutControlItem1_SizeChanged(null, null);
        }

        private void ctlSystemWarningsList1_SelectedWarningChanged(object sender, IXLAVO.Util.EventArgs<SystemWarning> e)
        {
            ctlSystemWarningDetails1.SetWarning(e.Data);
        }

        private void ctlSystemWarningsList1_Paused(object sender, EventArgs e)
        {
            Pause();
        }

        private void ctlSystemWarningsList1_Resumed(object sender, EventArgs e)
        {
            Resume();
        }

        #endregion

        /// <summary>
        /// Tiles are sized to share the grid width evenly: a 1483-pixel grid with 4 tiles gives
        /// 1483 / 4 = 370 by integer division, minus the horizontal padding; the height is kept,
        /// and the row check avoids dividing by zero.
        /// </summary>
        private void layoutControlItem1_SizeChanged(object sender, EventArgs e)
        {
            //use the space the container
            if (tileViewWarningCategories.DataRowCount > 0)
            {
                //set the item size to new width
                tileViewWarningCategories.OptionsTiles.ItemSize = new Size(gridControlWarningTypeSummary.Width / (tileViewWarningCategories.DataRowCount) - tileViewWarningCategories.OptionsTiles.Padding.Horizontal, tileViewWarningCategories.OptionsTiles.ItemSize.Height);
            }
        }

        #endregion

        #region UI Classes

        /// <summary>
        /// Rows bound to the tile view, one per warning category; the counts are written by
        /// UpdateSystemWarnings and the list's visible-count handler.
        /// </summary>
        private class SystemWarningCategorySummary
        {
            [IRDisplayName("Checked")]
            public bool Checked { get; set; } = true;

            [IRDisplayName("Category")]
            public WarningCategory WarningCategory { get; set; }

            [IRDisplayName("Max Priority")]
            public WarningPriority MaxPriority { get; set; }

            [IRDisplayName("Count (Active)")]
            public int ActiveCount { get; set; }

            [IRDisplayName("Count (Suppressed)")]
            public int SuppressedCount { get; set; }

            [IRDisplayName("Count (Visible)")]
            public int VisibleCount { get; set; }

            [IRDisplayName("Extra Info")]
            public string ExtraInfo
            {
                get
                {
                    // A category with neither active nor suppressed warnings shows a fixed message
                    // instead of counts.
                    if (ActiveCount == 0 && SuppressedCount == 0)
                        return TS.Translate("No Issues");

                    string ret = "";
                    // Parts are appended only when non-zero, e.g. VisibleCount 3 and
                    // SuppressedCount 2 give "3 Visible (2 Suppressed)"; with only hidden active
                    // warnings the result is empty.
                    if (VisibleCount != 0)
                        ret += TS.TranslateFS("{0} Visible ", VisibleCount);
                    if (SuppressedCount != 0)
                        ret += TS.TranslateFS("({0} Suppressed)", SuppressedCount);

                    return ret;
                }
            }

            public override bool Equals(object obj)
            {
                // Equality and hashing use only the category, so two summaries for the same
                // category count as equal whatever their counts.
                return (obj is SystemWarningCategorySummary ws) && WarningCategory == ws.WarningCategory;
            }

            public override int GetHashCode()
            {
                return WarningCategory.GetHashCode();
            }
        }

        #endregion

        #endregion
    }
}
