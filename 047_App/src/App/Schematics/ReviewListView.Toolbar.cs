/*
 * Toolbar and popup handlers for the review list turn selected grid rows into transition filters
 * and open investigation or filtered panels. They also keep the date popup and its button caption
 * in step. Each transition change writes editCounter into countEditItem, and that item's text
 * comes from extraFilterHolder. Dispose releases the refresh throttle before the components and
 * the base class.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Views.Base;

using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util;


namespace App.Schematics
{
    public partial class ReviewListView : ReviewFilterHost
    {
        private void AddSelectedTransitions(object sender, ItemClickEventArgs e)
        {
            // Row handles map to reviews, and handles with no review are dropped. Duplicate
            // transitions collapse, so three rows sharing one transition pass one value.
            var eligibleTransitions = ((ColumnView)GridView).GetSelectedRows()
                .Select(GetReviewAt)
                .Where(r => r != null)
                .Select(r => r.Transition)
                .Distinct();

            // The query is lazy, so Any here and the call below each run it over the selection.
            // With nothing eligible, the filter and the counter stay untouched.
            if (!eligibleTransitions.Any())
            {
                return;
            }

            extraFilterHolder.SetCheckedTransitions(eligibleTransitions);

            // Post-increment puts the old value in the item, for example 4, while editCounter
            // becomes 5. Each click therefore writes a new value.
            countEditItem.EditValue = this.editCounter++;
        }

        private void RemoveSelectedTransitions(object sender, ItemClickEventArgs e)
        {
            // This is the same pipeline as adding, but reviews come from GetReviewForRowHandle and
            // the result goes to SelectTransitions.
            var eligibleTransitions = ((ColumnView)GridView).GetSelectedRows()
                .Select(GetReviewForRowHandle)
                .Where(r => r != null)
                .Select(r => r.Transition)
                .Distinct();

            if (!eligibleTransitions.Any())
            {
                return;
            }

            extraFilterHolder.SelectTransitions(eligibleTransitions);

            countEditItem.EditValue = this.editCounter++;
        }

        private void OpenInvestigation(object sender, ItemClickEventArgs e)
        {
            if (selectedReview == null) { return; }

            // The investigation panel is centred on the selected review's UTC generation time.
            ClientMetadataHolder.Instance.CreateReviewPanel(false, null, new IXLAVO.Integriti.DbObjects.InvestigateEventTimeFilter(selectedReview.UTCTimeGenerated));
        }

        private void OpenTimeFilter(object sender, ItemClickEventArgs e)
        {
            // The time range on UTCTimeGenerated is joined to the current grid filter by And, so a
            // row must match both.
            var tf = new DBObjectFilter();
            tf.TargetType = AssignedType;
            // Fill in the filter details based on what the user has selected
            tf.FilterExpression = Filter.And(CreateTimeFilter().GetTimeFilterExpression("UTCTimeGenerated"), BuildFilterExpression());
            tf.Name = TS.TranslateFS("{0} Filter", AssignedType.Name);

            ClientMetadataHolder.Instance.CreateFilteredPanel(tf);
        }

        private void ShowDatePopup(object sender, ItemClickEventArgs e)
        {
            // The cast throws if the event time item holds null or a non-DateTime value. The popup
            // opens at the clicked link's screen position.
            dateRange.SetEventDate((DateTime)InvestigateEventTimeItem.EditValue);
            filterPopupContainer.ShowPopup(barManager, e.Link.ScreenBounds.Location);
        }

        // Whenever the date range control changes its date, check if it's different
        // and update the event time item accordingly
        private void RefreshCaption(object sender, EventArgs e)
        {
            var flyoutActionCaption = dateRange.DescribeRange();
            var flyoutActionStartDate = dateRange.GetEventDate();

            if (!flyoutActionStartDate.Equals(InvestigateEventTimeItem.EditValue))
            {
                InvestigateEventTimeItem.EditValue = flyoutActionStartDate;
            }
            // The date is unchanged but the description differs, so refresh through the throttle
            else if (!flyoutActionCaption.Equals(InvestigateEventButton.Caption))
            {
                refreshThrottle.Debounce(HandleFilterChanged, false);
            }
            // The caption is set last, so the comparison above still sees the old caption.
            InvestigateEventButton.Caption = dateRange.DescribeRange();
        }

        // When a flyout button is clicked, reset if it was the cancel button,
        // then hide the flyout.
        private void OnFlyoutButtonClick(object sender, FlyoutPanelButtonClickEventArgs e)
        {
            // Calling Equals on the literal keeps a null Tag from throwing.
            if ("cancel".Equals(e.Button.Tag))
            {
                Controller.CancelRefresh();
            }
            flyoutPanel.HidePopup();
        }

        private void OnCountQueryValue(object sender, QueryResultValueEventArgs e)
        {
            // The value changes only when extraFilterHolder reports a pending user check;
            // otherwise e.Value is left as passed.
            if (extraFilterHolder.ConsumeUserCheck())
            {
                e.Value = editCounter++;
            }
        }

        private void OnCountQueryDisplayText(object sender, QueryDisplayTextEventArgs e)
        {
            e.DisplayText = extraFilterHolder.GetSelectionSummary();
        }

        public void DisposeThrottle()
        {
            refreshThrottle.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            // The throttle is released for both true and false disposing, ahead of the designer
            // components.
            DisposeThrottle();
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
