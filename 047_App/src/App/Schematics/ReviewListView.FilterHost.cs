/*
 * Review list grids are built on a filter host that creates a ReviewListServer as its controller
 * and passes time filters to it. ReviewListView layers shared state flags and row helpers on that
 * host, and its change handlers rebuild the list through RefreshList. FullReviewGridView and
 * LimitedReviewGridView let the base layout run first and then add their own toolbar and context
 * menu links. The limited grid also hides the bottom bar, leaves out save and delete, and shows
 * only the text and local time columns after data loads.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraGrid.Columns;
using IXLAVO.Integriti.Client;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;


namespace App.Schematics
{
    public partial class ReviewListView
    {
        private delegate bool ReviewCondition();

        /// <summary>True for the reduced review view.</summary>
        public virtual bool IsLimited => false;

        /// <summary>True where the time period controls of the top bar apply.</summary>
        public virtual bool HasTimePeriodFilter => false;

        /// <summary>True while the period is Live or Recent History, which follow new reviews.</summary>
        private bool IsLivePeriod { get; set; }

        /// <summary>True where the period shows the live refresh button.</summary>
        private bool AutoRefreshEnabled { get; set; }

        /// <summary>True while this view is shown in the form that has the focus.</summary>
        private bool IsActiveView => Visible && FindForm() != null && FindForm().ContainsFocus;

        /// <summary>
        /// Yields true only when the button is a DevExpress BaseButton whose Tag equals the string
        /// "close". Any other button type, or a null Tag, gives false, because the null-conditional
        /// yields null and string Equals returns false for null.
        /// </summary>
        private static bool IsCloseButton(DevExpress.XtraEditors.ButtonPanel.IBaseButton button) => "close".Equals((button as DevExpress.Utils.BaseButton)?.Tag);

        /// <summary>
        /// Same test as IsCloseButton, with the Tag value "cancel".
        /// </summary>
        private static bool IsCancelButton(DevExpress.XtraEditors.ButtonPanel.IBaseButton button) => "cancel".Equals((button as DevExpress.Utils.BaseButton)?.Tag);
    }

    /// <summary>
    /// Shared base of the review grids: links the action list control to a review-specific server
    /// controller and gives a single entry point for time filters.
    /// </summary>
    public class ReviewFilterHost : ActionListControl
    {
        public ReviewFilterHost()
        {
        }

        /// <summary>
        /// Supplies the controller through the base factory, passing this control as both
        /// constructor arguments.
        /// </summary>
        protected override App.Grid.ServerListBase CreateController()
        {
            return new ReviewListServer(this, this);
        }

        /// <summary>
        /// Reads the controller back from RefreshHost with a safe cast. It is null when RefreshHost
        /// is null or not a ReviewListServer, so every caller has to check.
        /// </summary>
        protected ReviewListServer Controller
        {
            get
            {
                return RefreshHost as ReviewListServer;
            }
        }

        /// <summary>
        /// Hands the time filter and expression to the controller. Without a ReviewListServer the
        /// call does nothing and the filter is silently dropped.
        /// </summary>
        public void ApplyTimeFilter(ReviewTimeFilter timeFilter, FilterExpression filter)
        {
            if (Controller != null)
            {
                Controller.ApplyFilter(timeFilter, filter);
            }
        }
    }   

    public partial class ReviewListView : ReviewFilterHost
    {
        /// <summary>
        /// Data, reload, search and filter changes all lead to the same full RefreshList call, with
        /// no incremental update.
        /// </summary>
        private void RefreshReviews()
        {
            RefreshList();
        }

        /// <summary>
        /// Chooses the focused row after a page move. focusLastRow is checked first, so it wins if
        /// both flags are set. With RowCount 20, visible index 19 is turned into a row handle by
        /// GetRowHandle, since handles and visible indexes can differ.
        /// </summary>
        private void FocusPendingRow()
        {
            if (focusLastRow)
            {
                //on last page, go to last row
                GridView.FocusedRowHandle = GridView.GetRowHandle(GridView.RowCount - 1);
            }
            else if (focusFirstRow)
            {
                //if on first page, go to first row
                GridView.FocusedRowHandle = 0;
            }
            // The stored-row restore runs after the first/last choice. MakeRowVisible comes last,
            // so the grid scrolls to whichever row ends up focused after both steps.
            SelectStoredRow(true);
            GridView.MakeRowVisible(GridView.FocusedRowHandle);

        }  

        private void HandleDataChanged()
        {
            RefreshList();
        }

        private void HandleReloadRequest()
        {
            RefreshList();
        }

        private void HandleSearchChanged()
        {
            RefreshList();
        }

        /// <summary>
        /// Yields null when the row at the handle is not a Review. Callers must handle null.
        /// </summary>
        private Review GetReviewForRowHandle(int rowHandle)
        {
            return GridView.GetRow(rowHandle) as Review;
        }       

        /// <summary>
        /// Same lookup as GetReviewForRowHandle. Both cast the grid row to Review and yield null on
        /// a mismatch.
        /// </summary>
        private Review GetReviewAt(int rowHandle)
        {
            return GridView.GetRow(rowHandle) as Review;
        }

        private void HandleFilterChanged()
        {
            RefreshList();
        }

    }

    /// <summary>
    /// Complete review grid: shows the bottom status bar, the full time-period top bar and the
    /// whole context menu, including save and delete.
    /// </summary>
    public class FullReviewGridView : ReviewListView
    {
        public FullReviewGridView()
            : base()
        { }

        /// <summary>
        /// The base layout runs before the toolbars and menu are filled, so these links are added
        /// on top of whatever the base layout sets up.
        /// </summary>
        protected override void OnInitializeLayout()
        {
            base.OnInitializeLayout();

            this.SetupToolbars();

            SetupContextMenu();
        }


        /// <summary>
        /// Links appear in the order they are added. The bottom bar holds the source name, text
        /// search and count; the top bar holds the period, date range, recent amount and units,
        /// investigate controls, and the view buttons.
        /// </summary>
        private void SetupToolbars()
        {
            bottomBar.Visible = true;
            bottomBar.LinksPersistInfo.Add(new LinkPersistInfo(BarLinkUserDefines.PaintStyle, SourceNameItem, BarItemPaintStyle.Caption));
            bottomBar.LinksPersistInfo.Add(new LinkPersistInfo(BarLinkUserDefines.PaintStyle, TextSearchItem, BarItemPaintStyle.CaptionGlyph));
            bottomBar.LinksPersistInfo.Add(new LinkPersistInfo(BarLinkUserDefines.PaintStyle, countEditItem, BarItemPaintStyle.Caption));

            topBar.Visible = true;
            topBar.LinksPersistInfo.Add(new LinkPersistInfo(BarLinkUserDefines.PaintStyle, TimePeriodItem, BarItemPaintStyle.Caption));
            topBar.LinksPersistInfo.Add(new LinkPersistInfo(printItem));
            topBar.LinksPersistInfo.Add(new LinkPersistInfo(BarLinkUserDefines.PaintStyle, DateFromItem, BarItemPaintStyle.Caption));

            topBar.LinksPersistInfo.Add(new LinkPersistInfo(BarLinkUserDefines.PaintStyle, DateToItem, BarItemPaintStyle.Caption));
            topBar.LinksPersistInfo.Add(new LinkPersistInfo(BarLinkUserDefines.PaintStyle, RecentAmountItem, BarItemPaintStyle.Caption));

            topBar.LinksPersistInfo.Add(new LinkPersistInfo(RecentUnitsItem));
            topBar.LinksPersistInfo.Add(new LinkPersistInfo(BarLinkUserDefines.PaintStyle, InvestigateEventTimeItem, BarItemPaintStyle.Caption));
            topBar.LinksPersistInfo.Add(new LinkPersistInfo(BarLinkUserDefines.PaintStyle, InvestigateEventButton, BarItemPaintStyle.CaptionGlyph));
            topBar.LinksPersistInfo.Add(new LinkPersistInfo(BarLinkUserDefines.PaintStyle, showAllItem, "", true, true, true, 0, null, BarItemPaintStyle.CaptionGlyph));
            topBar.LinksPersistInfo.Add(new LinkPersistInfo(BarLinkUserDefines.PaintStyle, createFilterItem, "", true, true, true, 0, null, BarItemPaintStyle.CaptionGlyph));
            topBar.LinksPersistInfo.Add(new LinkPersistInfo(BarLinkUserDefines.PaintStyle, DisplayThemeButton, "", true, true, true, 0, null, BarItemPaintStyle.Standard));
            topBar.LinksPersistInfo.Add(new LinkPersistInfo(BarLinkUserDefines.PaintStyle, LiveRefreshButton, "", true, true, true, 0, null, BarItemPaintStyle.Standard));
        }

        /// <summary>
        /// A true second argument to LinkPersistInfo starts a new group, which puts a separator
        /// before that item. This gives the menu its sections: layout and help, filter and devices,
        /// clipboard, columns and object menus, save/delete, and the feature item.
        /// </summary>
        private void SetupContextMenu()
        {
            contextMenu.LinksPersistInfo.AddRange(new LinkPersistInfo[] {

                new LinkPersistInfo(restoreLayoutItem),
                new LinkPersistInfo(primaryActionButton),
                new LinkPersistInfo(helpItem),
                new LinkPersistInfo(exportItem),
                new LinkPersistInfo(saveLayoutItem),
                new LinkPersistInfo(AssociateDevicesButton, true),

                new LinkPersistInfo(editFilterItem),
                new LinkPersistInfo(associatedDevicesEntry),
                new LinkPersistInfo(copyItem, true),

                new LinkPersistInfo(pasteItem),
                new LinkPersistInfo(columnsMenu, true),

                new LinkPersistInfo(entity2Menu),
                new LinkPersistInfo(entity3Menu),
                new LinkPersistInfo(entity4Menu),
                new LinkPersistInfo(entity5Menu),
                new LinkPersistInfo(contextObjectMenu),
                new LinkPersistInfo(otherObjectMenu),
                new LinkPersistInfo(saveItem, true),
                new LinkPersistInfo(deleteItem),

                new LinkPersistInfo(featureItem, true)

            });
        }
    }


    /// <summary>
    /// Reduced review grid: IsLimited is true, the bottom bar is hidden, and the top bar keeps only
    /// recent amount, units, show all, theme and live refresh.
    /// </summary>
    public class LimitedReviewGridView : ReviewListView
    {

        public LimitedReviewGridView()
            : base()
        { }

        public override bool IsLimited => true;

        /// <summary>
        /// Same order as the full grid: the base layout runs first, then this view's reduced
        /// toolbars and menu.
        /// </summary>
        protected override void OnInitializeLayout()
        {
            base.OnInitializeLayout();

            this.SetupToolbars();

            SetupContextMenu();
        }

        /// <summary>
        /// Leaves out the date range, print, period and investigate links of the full grid, so only
        /// a recent-amount window can be chosen here.
        /// </summary>
        private void SetupToolbars()
        {

            bottomBar.Visible = false;
            topBar.Visible = true;
            topBar.LinksPersistInfo.Add(new LinkPersistInfo(BarLinkUserDefines.PaintStyle, RecentAmountItem, BarItemPaintStyle.CaptionGlyph));
            topBar.LinksPersistInfo.Add(new LinkPersistInfo(BarLinkUserDefines.PaintStyle, RecentUnitsItem, BarItemPaintStyle.CaptionGlyph));
            topBar.LinksPersistInfo.Add(new LinkPersistInfo(BarLinkUserDefines.PaintStyle, showAllItem, BarItemPaintStyle.CaptionGlyph));
            topBar.LinksPersistInfo.Add(new LinkPersistInfo(BarLinkUserDefines.PaintStyle, DisplayThemeButton, "", true, true, true, 0, null, BarItemPaintStyle.Standard));
            topBar.LinksPersistInfo.Add(new LinkPersistInfo(BarLinkUserDefines.PaintStyle, LiveRefreshButton, BarItemPaintStyle.Standard));
        }

        /// <summary>
        /// Matches the full grid's menu except that the save and delete links are left out.
        /// </summary>
        private void SetupContextMenu()
        {
            contextMenu.LinksPersistInfo.AddRange(new LinkPersistInfo[] {

                new LinkPersistInfo(restoreLayoutItem),
                new LinkPersistInfo(primaryActionButton),
                new LinkPersistInfo(helpItem),
                new LinkPersistInfo(exportItem),
                new LinkPersistInfo(saveLayoutItem),
                new LinkPersistInfo(AssociateDevicesButton, true),

                new LinkPersistInfo(editFilterItem),
                new LinkPersistInfo(associatedDevicesEntry),
                new LinkPersistInfo(copyItem, true),

                new LinkPersistInfo(pasteItem),
                new LinkPersistInfo(columnsMenu, true),

                new LinkPersistInfo(entity2Menu),
                new LinkPersistInfo(entity3Menu),
                new LinkPersistInfo(entity4Menu),
                new LinkPersistInfo(entity5Menu),
                new LinkPersistInfo(contextObjectMenu),
                new LinkPersistInfo(otherObjectMenu),

                new LinkPersistInfo(featureItem, true)

            });
        }

        /// <summary>
        /// Runs after the base load, so the column visibility set here is applied after the base
        /// has loaded the data.
        /// </summary>
        protected override void OnLoadData()
        {
            base.OnLoadData();
            //Custom view, override target columns

            foreach (GridColumn c in GridView.Columns)
            {
                // Hides every column first, so any column the base shows or a saved layout
                // restores is cleared before the two allowed columns are shown again.
                c.Visible = false;
            }

            GridColumn d = GridView.Columns.ColumnByFieldName("Text");
            // Each column is shown again only if a column with that field name exists. If neither
            // Text nor LocalTimeGenerated is present, the grid shows no columns.
            if (d != null)
            {
                d.Visible = true;
            }

            GridColumn t = GridView.Columns.ColumnByFieldName("LocalTimeGenerated");
            if (t != null)
            {
                t.Visible = true;
            }
        }
    }
}
