using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraBars;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Client.UI.Modules.ReviewList;
using IXLAVO.ORM;

namespace App.Schematics
{
    // ----------------------------------------------------------------
    public partial class ReviewListView : ReviewFilterHost
    {
        //------------------------------------------------------------
        void OnTimePeriodChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // Only DateRange and InvestigateEvent react here. Switching to DateRange seeds the
            // from/to editors with the span the previous mode covered, so the user starts from
            // what was on screen rather than stale values.
            switch ((ReviewTimePeriod)e.NewValue)
            {
                case ReviewTimePeriod.DateRange:
                    // CreateTimeFilter still reads the old TimePeriodItem value, because the
                    // editor has not committed NewValue yet; the filter therefore describes the
                    // mode being left.
                    var reviewFilter = CreateTimeFilter();

                    var from = (DateTime)DateFromItem.EditValue;
                    var to = (DateTime)DateToItem.EditValue;
                    // If the previous mode was DateRange or an unknown mode, the existing editor
                    // values are kept untouched by the break below.
                    if (reviewFilter is LiveReviewFilter live)
                    {
                        // Live covers all time since the last acknowledged review (this could be a long time)
                        from = live.UTCTimeStarted.ToLocalTime();
                        to = DateTime.Now;
                    }
                    else if (reviewFilter is RecentReviewTimeFilter recent)
                    {
                        // Recent will fetch from the time set in the filter and up until now.
                        from = DateTime.Now - recent.TimeSpan;
                        to = DateTime.Now;
                    }
                    else if (reviewFilter is InvestigateEventTimeFilter investigateFilter)
                    {
                        from = investigateFilter.DateFrom.ToLocalTime();
                        to = investigateFilter.DateTo.ToLocalTime();
                    }
                    else
                        break;

                    // Seconds are dropped so the editors show whole minutes, for example 14:37:52
                    // becomes 14:37:00. For "to" this can cut off up to 59 seconds of the most
                    // recent reviews.
                    DateFromItem.EditValue = new DateTime(from.Year, from.Month, from.Day, from.Hour, from.Minute, 0);
                    DateToItem.EditValue = new DateTime(to.Year, to.Month, to.Day, to.Hour, to.Minute, 0);
                    break;
                case ReviewTimePeriod.InvestigateEvent:
                    // The event time is seeded from the first selected row only; with no selection
                    // the editor keeps its previous value.
                    if (((DevExpress.XtraGrid.Views.Base.ColumnView)GridView).SelectedRowsCount >= 1)
                    {
                        if (((DevExpress.XtraGrid.Views.Base.BaseView)GridView).GetRow(((DevExpress.XtraGrid.Views.Base.ColumnView)GridView).GetSelectedRows()[0]) is IXLAVO.Integriti.DbObjects.Review review)
                            InvestigateEventTimeItem.EditValue = review.LocalTimeGenerated;
                    }
                    break;
            }
        }

        /// <summary> Refresh the review list to use the latest datetime </summary>
        public void RefreshList()
        {
            // The refresh can be triggered from a non-UI thread; re-entering on the UI thread
            // keeps all editor and grid access there.
            if (InvokeRequired) { Invoke(new MethodInvoker(RefreshList)); return; }

            // The time filter is built once and used for both calls so the controls and the query
            // agree on the same "now".
            var reviewTimeFilter = CreateTimeFilter();

            // ensure the filter control is up to date with the selected
            ApplyTimeFilter(reviewTimeFilter);

            var filter = BuildFilterExpression();

            // Stamped before the query is applied so later throttled updates measure from the
            // start of this refresh.
            lastRefreshTick = Tick.Now;
            ApplyTimeFilter(reviewTimeFilter, filter);
        }

        /// <summary>
        /// Combines text, source, transition-tree and externally supplied criteria with AND. Empty
        /// text or source boxes add nothing, and null is returned when no criterion applies,
        /// meaning no restriction beyond time.
        /// </summary>
        public IXLAVO.ORM.Criteria.FilterExpression BuildFilterExpression()
        {
            var textFilter = TextSearchItem.EditValue as string;
            var sourceFilter = SourceNameItem.EditValue as string;

            var filters = new List<IXLAVO.ORM.Criteria.FilterExpression>();
            if (!string.IsNullOrEmpty(textFilter))
                filters.Add(IXLAVO.ORM.Util.Filters.CreateTextFilter(nameof(IXLAVO.Integriti.DbObjects.Review.Text), textFilter));

            if (!string.IsNullOrEmpty(sourceFilter))
                filters.Add(IXLAVO.ORM.Util.Filters.CreateTextFilter(nameof(IXLAVO.Integriti.DbObjects.Review.SourceName), sourceFilter));

            var extraFilter = extraFilterHolder.BuildFilterExpression();
            if (extraFilter != null)
                filters.Add(extraFilter);

            if (ExtraCriteria != null)
                filters.Add(ExtraCriteria);

            if (filters.Count > 0)
                return IXLAVO.ORM.Filter.And(filters.ToArray());
            else
                return null;
        }

        public void ApplyFilters(IXLAVO.Integriti.DbObjects.ReviewTimeFilter timeFilter, IXLAVO.ORM.Criteria.FilterExpression transitionFilter, IXLAVO.ORM.Criteria.FilterExpression extraCriteria)
        {
            // Null leaves the current ExtraCriteria in place rather than clearing it, so callers
            // cannot remove extra criteria through this method.
            if (extraCriteria != null)
            {
                ExtraCriteria = extraCriteria;
                extraFilterHolder.ApplyFilter(extraCriteria);
            }

            if (timeFilter != null)
                ApplyTimeFilterToControls(timeFilter);

            if (transitionFilter != null)
                ApplyTransitionFilter(transitionFilter);

            // Runs after the controls are set so the period-dependent layout reflects the filter
            // just applied, even when timeFilter was null.
            ApplyTimePeriod((IXLAVO.Integriti.Client.UI.Modules.ReviewList.ReviewTimePeriod)TimePeriodItem.EditValue);

            // allow a little leeway to the filter update before we apply it
            refreshThrottle.Debounce(() =>
            {
                // update the list
                HandleSearchChanged();
            }, false);

            // enable the switching of theme if an MCP is connected
            if (ActiveDisplayTheme == null)
                DisplayThemeButton.Visibility = BarItemVisibility.Never;
            else
            {
                DisplayThemeButton.Caption = "Current Display Theme: " + ActiveDisplayTheme.Name;

                // Outside the MCP application the button only shows the theme name; it is disabled
                // but keeps its normal glyph so it does not look greyed out.
                if (ClientContext.ClientSession.ApplicationType != ClientApplicationType.IntegritiMCP)
                {
                    DisplayThemeButton.Enabled = false;
                    DisplayThemeButton.GlyphDisabled = DisplayThemeButton.Glyph;
                }
            }
        }

        /// <summary>
        /// Sets the period editors from a filter object; IsLivePeriod is true for Live and Recent,
        /// which keep moving with the clock, and false for fixed ranges. An unrecognised filter
        /// type changes nothing.
        /// </summary>
        void ApplyTimeFilterToControls(IXLAVO.Integriti.DbObjects.ReviewTimeFilter timeFilter)
        {
            // Live
            if (timeFilter is IXLAVO.Integriti.DbObjects.LiveReviewFilter)
            {
                TimePeriodItem.EditValue = ReviewTimePeriod.Live;
                IsLivePeriod = true;
            }
            // Recent
            else if (timeFilter is IXLAVO.Integriti.DbObjects.RecentReviewTimeFilter)
            {
                TimePeriodItem.EditValue = ReviewTimePeriod.RecentHistory;

                var recentFilter = (IXLAVO.Integriti.DbObjects.RecentReviewTimeFilter)timeFilter;
                // Units are chosen first so the amount below divides evenly, for example 14 days
                // gives Weeks and an amount of 2.
                RecentUnitsItem.EditValue = GetRecentUnits(recentFilter.TimeSpan);
                switch ((RecentReviewUnits)RecentUnitsItem.EditValue)
                {
                    case RecentReviewUnits.Weeks:
                        RecentAmountItem.EditValue = recentFilter.TimeSpan.TotalDays / 7;
                        break;
                    case RecentReviewUnits.Days:
                        RecentAmountItem.EditValue = recentFilter.TimeSpan.TotalDays;
                        break;
                    case RecentReviewUnits.Hours:
                        RecentAmountItem.EditValue = recentFilter.TimeSpan.TotalHours;
                        break;
                    case RecentReviewUnits.Minutes:
                        RecentAmountItem.EditValue = recentFilter.TimeSpan.TotalMinutes;
                        break;
                }
                IsLivePeriod = true;
            }
            // Fixed range
            else if (timeFilter is IXLAVO.Integriti.DbObjects.DateRangeReviewTimeFilter)
            {
                TimePeriodItem.EditValue = ReviewTimePeriod.DateRange;

                var rangeFilter = (IXLAVO.Integriti.DbObjects.DateRangeReviewTimeFilter)timeFilter;
                // A missing bound falls back to the last seven days up to now; stored bounds are
                // UTC and shown in local time.
                DateFromItem.EditValue = rangeFilter.DateFrom.HasValue ? rangeFilter.DateFrom.Value.ToLocalTime() : DateTime.Now.Subtract(TimeSpan.FromDays(7));
                DateToItem.EditValue = rangeFilter.DateTo.HasValue ? rangeFilter.DateTo.Value.ToLocalTime() : DateTime.Now;
                IsLivePeriod = false;
            }
            else if (timeFilter is IXLAVO.Integriti.DbObjects.InvestigateEventTimeFilter)
            {
                TimePeriodItem.EditValue = ReviewTimePeriod.InvestigateEvent;

                var investigateFilter = (IXLAVO.Integriti.DbObjects.InvestigateEventTimeFilter)timeFilter;
                InvestigateEventTimeItem.EditValue = investigateFilter.EventDate.ToLocalTime();

                dateRange.SetFilter(investigateFilter);

                InvestigateEventButton.Caption = dateRange.DescribeRange();
                IsLivePeriod = false;
            }
        }

        void ApplyTransitionFilter(IXLAVO.ORM.Criteria.FilterExpression transitionFilter)
        {
            // A visitor result of null or an empty set is passed on as null, so the tree shows no
            // transition restriction rather than an empty one.
            var transitions = transitionFilter?.Accept(new App.Mqtt.ReviewTransitionVisitor()) as IEnumerable<IXLAVO.Integriti.DbObjects.ReviewBase.Transitions>;
            if (transitions != null && !transitions.Any())
                transitions = null;

            extraFilterHolder.SetCheckedTransitions(transitions);
        }

        IXLAVO.Integriti.Client.UI.Modules.ReviewList.RecentReviewUnits GetRecentUnits(TimeSpan timeSpan)
        {
            // Exactly 7 days is shown as Days, not Weeks, because the test is strictly greater
            // than 7. Spans that are not whole hours, such as 90 minutes, fall through to Minutes.
            if (timeSpan.TotalDays > 7 && timeSpan.TotalDays % 7 == 0)
                return RecentReviewUnits.Weeks;
            else if (timeSpan.TotalDays > 0 && timeSpan.TotalDays % 1 == 0)
                return RecentReviewUnits.Days;
            else if (timeSpan.TotalHours > 0 && timeSpan.TotalHours % 1 == 0)
                return RecentReviewUnits.Hours;
            else
                return RecentReviewUnits.Minutes;
        }

        /// <summary> Get the time filter based on the currently selected mode from the user interface </summary>
        public IXLAVO.Integriti.DbObjects.ReviewTimeFilter CreateTimeFilter()
        {
            switch ((ReviewTimePeriod)TimePeriodItem.EditValue)
            {
                case ReviewTimePeriod.Live:
                    return new IXLAVO.Integriti.DbObjects.LiveReviewFilter(LiveStartTime);
                case ReviewTimePeriod.RecentHistory:
                    // The amount is truncated to a whole number here, so a fractional amount from
                    // GetRecentUnits, such as 1.5, does not round-trip.
                    var recentVal = Convert.ToInt32(RecentAmountItem.EditValue);
                    switch ((RecentReviewUnits)RecentUnitsItem.EditValue)
                    {
                        case RecentReviewUnits.Minutes:
                            return new IXLAVO.Integriti.DbObjects.RecentReviewTimeFilter(TimeSpan.FromMinutes(recentVal));
                        case RecentReviewUnits.Hours:
                            return new IXLAVO.Integriti.DbObjects.RecentReviewTimeFilter(TimeSpan.FromHours(recentVal));
                        case RecentReviewUnits.Days:
                            return new IXLAVO.Integriti.DbObjects.RecentReviewTimeFilter(TimeSpan.FromDays(recentVal));
                        case RecentReviewUnits.Weeks:
                            // For example an amount of 3 weeks becomes TimeSpan.FromDays(21).
                            return new IXLAVO.Integriti.DbObjects.RecentReviewTimeFilter(TimeSpan.FromDays(recentVal * 7));
                    }
                    // An unrecognised unit leaves the switch and ends up returning null.
                    break;
                case ReviewTimePeriod.DateRange:
                    // Local editor times are converted to UTC for the filter;
                    // ApplyTimeFilterToControls converts them back with ToLocalTime.
                    var fromDate = (DateTime?)DateFromItem.EditValue;
                    var toDate = (DateTime?)DateToItem.EditValue;
                    if (fromDate.HasValue)
                        fromDate = fromDate.Value.ToUniversalTime();
                    if (toDate.HasValue)
                        toDate = toDate.Value.ToUniversalTime();
                    return new IXLAVO.Integriti.DbObjects.DateRangeReviewTimeFilter(fromDate, toDate);
                case ReviewTimePeriod.InvestigateEvent:
                    // The shared range control is updated with the chosen event time before it
                    // builds the filter, so the window around the event is taken from its current
                    // settings.
                    dateRange.SetEventDate((DateTime)InvestigateEventTimeItem.EditValue);
                    return dateRange.BuildFilter();
            }
            return null;
        }

        // File Support --------------------------------------------
        void ExportListing(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Above 100,000 rows the user must confirm before the slow export starts; answering No
            // cancels it.
            if (((DevExpress.XtraGrid.Views.Base.BaseView)GridView).RowCount > 100000)
            {
                var result = System.Windows.Forms.MessageBox.Show(IXLAVO.Util.TS.Translate("This process is going to take more than 5 minutes.\nDo you want to proceed?"), IXLAVO.Util.TS.Translate("Slow Progress"), System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
                if (result == System.Windows.Forms.DialogResult.No)
                    return;
            }

            var typeInfo = IXLAVO.Integriti.DbObjects.DBObjectTypeInfo.Get(RefreshHost.ElementType);
            var title = IXLAVO.Util.TS.TranslateFS("DorteVio Integriti {0} Listing", typeInfo.DisplayName);
            ActionHelpers.ResetGridView(((DevExpress.XtraGrid.Views.Base.BaseView)GridView).GridControl, LookAndFeel.ActiveLookAndFeel, title);
        }

        // View Menu -------------------------------------------------
        void ToggleLiveRefresh(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            LiveRefreshPaused = !LiveRefreshPaused;
        }

        void ViewDisplayTheme(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ClientMetadataHolder.Instance.EditEntityItem(ActiveDisplayTheme.GetType(), ActiveDisplayTheme.GetEntityIdentity(), false);
        }

        void SetLiveRefreshState(bool paused)
        {
            // Pausing only applies to live periods with a host, and nothing is redone when the
            // state is already the requested one.
            if (!IsLivePeriod || RefreshHost == null || RefreshHost.IsBusy == paused)
                return;

            LiveRefreshButton.Hint = IXLAVO.Util.TS.TranslateFS("Live Refresh is {0}.\r\nPress to {1} live refresh.", paused ? IXLAVO.Util.TS.Translate("Paused") : IXLAVO.Util.TS.Translate("Enabled"), paused ? IXLAVO.Util.TS.Translate("enable") : IXLAVO.Util.TS.Translate("pause"));
            LiveRefreshButton.ImageOptions.Image = paused ? ImageResources.DBEdit_Play_16x16 : ImageResources.DBEdit_Pause_16x16;
            RefreshHost.IsBusy = paused;

            // On resume the selection is cleared and the newest row is followed: the last row when
            // sorted ascending, the first when descending, neither when unsorted.
            if (!paused)
            {
                ToolTipController.HideHint();
                ((DevExpress.XtraGrid.Views.Base.ColumnView)GridView).ClearSelection();

                switch (GetPrimarySortOrder())
                {
                    case DevExpress.Data.ColumnSortOrder.Ascending:
                        focusLastRow = true;
                        focusFirstRow = false;
                        break;
                    case DevExpress.Data.ColumnSortOrder.Descending:
                        focusLastRow = false;
                        focusFirstRow = true;
                        break;
                    default:
                        focusLastRow = false;
                        focusFirstRow = false;
                        break;
                }
            }
            else
            {
                // The pause hint is shown only when this view is active and the button has a
                // visible link to anchor the tooltip.
                if (IsActiveView && LiveRefreshButton.Links != null && LiveRefreshButton.Links.Any())
                    ToolTipController.ShowHint(IXLAVO.Util.TS.Translate("Live Refresh has been paused"), IXLAVO.Util.TS.Translate("Live Refresh"), DevExpress.Utils.ToolTipLocation.TopLeft, LiveRefreshButton.Links[0].ScreenBounds.Location);
            }
        }

        void OpenReviewForm(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var form = new ItemEditorForm(new ObjectEditorProvider()) { DataSource = selectedReview };
            form.Show(ClientMetadataHolder.Instance.MainForm);
        }

        // Tools ---------------------------------------------------
        void OpenTaggedObject(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var target = e.Item.Tag as IXLAVO.Integriti.DbObjects.AbstractIntegritiObject;
            if (target == null)
                return;

            ClientMetadataHolder.Instance.EditEntityItem(target.GetType(), target.GetIdentity(), true);
        }

        void AssociateDevices(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            // Tag is expected to hold the device list for the selected review; disabled devices
            // are excluded, and a null flag counts as enabled.
            var listDevices = (List<IXLAVO.Integriti.Integration.Common.DTO.IntegratedDeviceWithAssociation>)AssociateDevicesButton.Tag;

            ActionHelpers.ShowCctvFootagePanel(
                    listDevices.Where(d => d.FlagDisabled == null || d.FlagDisabled.Value == false).Cast<IXLAVO.Integriti.Integration.Common.DTO.IntegratedDeviceWithAssociation>(),
                    selectedReview.GeneratedDateTimeOffset,
                    new FindOptions(ActionType2.Default), null);
        }

        void ShowReviewsInReport(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var cameraList = new List<IXLAVO.Integriti.DbObjects.Review>() { selectedReview };

            // A single-item list holding the selected review is zoomed on the site map with a
            // padding of 25.
            ActionHelpers.ZoomToItemsOnSchematicsMap(cameraList, new FindOptions(ActionType2.Default), 25);
        }

        void AssociateAndReport(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            AssociateDevices(sender, e);
            ShowReviewsInReport(sender, e);
        }

        void PrintReview(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            ActionHelpers.SaveEvidenceToVault(selectedReview);
        }

        // Evidence --------------------------------------------
        void OpenEvidenceItem(object sender, DevExpress.XtraBars.ItemClickEventArgs e)
        {
            var evidenceFilter = IXLAVO.ORM.Filter.Equal("AssociatedReview_ID", selectedReview.ID);
            // Top(2) is enough to tell exactly one match from none or several without loading
            // every item.
            var associatedEvidence = ClientContext.ClientSession.DataServices.CreateQuery<EvidenceItem>().Where(evidenceFilter).Top(2).List();
            // Exactly one evidence item opens directly; none or several opens a picker limited to
            // evidence for this review, and cancelling the picker opens nothing.
            if (associatedEvidence.Count == 1)
            {
                ActionHelpers.OpenEvidenceFile(associatedEvidence[0]);
            }
            else
            {
                var evidenceItem = FindEntityForm.SelectObject
                    <EvidenceItem>(new[] { new FindEntityForm.EntityCategory("Associated Evidence", null, typeof(EvidenceItem), evidenceFilter, null) }, FindEntityForm.CategoryLoadMode.Combined, null, 0);
                if (evidenceItem != null)
                    ActionHelpers.OpenEvidenceFile(evidenceItem);
            }
        }
    }
}
