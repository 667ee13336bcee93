/*
 * Shows Review records in a grid, with toolbar editors for time period, recent count and unit,
 * date range, event investigation and text search. The constructor wires grid events, fills the
 * enum combo boxes and sets default editor values, then hooks every editor in the top and bottom
 * bars to shared change, post and key handlers. OnLoadData binds a ListQuery over Review and
 * enables refreshTimer. The time filter chosen in ApplyTimeFilter rebuilds heatmapHelper, which
 * GetCellAppearance uses to colour time cells; row colours come from GetReviewForeColor and
 * GetHighlightColor. LayoutXml saves and restores the grid layout as text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraWaitForm;
using IXLAVO.Integriti.Client.UI.Modules.ReviewList;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Permissions;
using IXLAVO.ORM.Criteria;
using IXLAVO.UI;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Review List
    /// </summary>
    public partial class ReviewListView : ReviewFilterHost
    {
        #region  Properties

        /// <summary>
        /// Only stores the value in extraCriteria; setting it does not start a refresh.
        /// </summary>
        public IXLAVO.ORM.Criteria.FilterExpression ExtraCriteria
        {
            get { return extraCriteria; }
            set { extraCriteria = value; }
        }

        public void ApplyRecentSettings(int selectedRecent, IXLAVO.Integriti.Client.UI.Modules.ReviewList.RecentReviewUnits selectedReviewUnit)
        {
            // Sets the period to RecentHistory with the given count and unit, so a call with 3 and
            // Days describes the last three days.
            TimePeriodItem.EditValue = ReviewTimePeriod.RecentHistory;
            RecentAmountItem.EditValue = selectedRecent;
            RecentUnitsItem.EditValue = selectedReviewUnit;
            // RefreshReviews goes through refreshThrottle instead of being called directly, so
            // several calls close together can lead to a single refresh.
            refreshThrottle.Debounce(() =>
            {
                RefreshReviews();
            }, false);

        }

        /// <summary>
        /// Column layout settings
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string LayoutXml
        {
            get
            {
                // The stream is disposed when the getter returns, so the layout is copied into a
                // string first.
                using (MemoryStream ms = new MemoryStream())
                {
                    GridView.SaveLayoutToStream(ms);
                    // SaveLayoutToStream leaves the position at the end of the data, and without
                    // this rewind ReadToEnd would return an empty string.
                    ms.Seek(0, SeekOrigin.Begin);
                    return new StreamReader(ms).ReadToEnd();
                }
            }
            set
            {
                // The text is encoded as UTF-8 to match the reader in the getter. A null value
                // throws in GetBytes before any layout is changed.
                MemoryStream ms = new MemoryStream(Encoding.UTF8.GetBytes(value));
                base.RestoreLayoutFromStream(ms);
                // Runs after the restore so that layouts saved with the Type column shown are
                // adjusted when loaded.
                EnsureTypeAndTransitionColumns();
            }
        }

        /// <summary>
        /// If a layout shows Type but hides Transition, it hides Type and shows Transition instead.
        /// Nothing changes if either column is missing, if both are shown or if both are hidden.
        /// </summary>
        private void EnsureTypeAndTransitionColumns()
        {
            var typeColumn = GridView.Columns["Type"];
            var transitionColumn = GridView.Columns["Transition"];

            if (typeColumn != null && typeColumn.Visible && transitionColumn != null && !transitionColumn.Visible)
            {
                typeColumn.Visible = false;
                transitionColumn.Visible = true;
            }
        }

        public override bool LiveRefreshPaused
        {
            // The getter reports whether RefreshHost is busy, and false when there is no
            // RefreshHost. It does not read back the value last passed to the setter.
            get { return RefreshHost?.IsBusy ?? false; }
            set { SetLiveRefreshState(value); }
        }

        #endregion

        #region Private Fields

        private Review selectedReview;
        private bool isUpdating;
        private bool focusLastRow;
        private bool isColumnsSorted;
        private bool isPopupVisible;
        private bool isSelectionLocked;
        private IXLAVO.ORM.Criteria.FilterExpression extraCriteria;
        private int editCounter;

        private bool focusFirstRow = true;
        private DateTime LiveStartTime = DateTime.UtcNow;

        /// <summary>
        /// Shared throttle for refresh requests, used by ApplyRecentSettings.
        /// </summary>
        private ThrottledAction refreshThrottle = new ThrottledAction(TimeSpan.FromSeconds(1), TimeSpan.FromMilliseconds(500));
        private List<BarItem> dynamicMenuItems = new List<BarItem>();
        /// <summary>
        /// Starts at construction time. OnIdleTick compares it with a point one hour back.
        /// </summary>
        private Tick lastRefreshTick = Tick.Now;
        #endregion

        #region Components

        private System.ComponentModel.IContainer components;
        private BarManager barManager;
        private BarDockControl barDockTop;
        private BarDockControl barDockBottom;
        private BarDockControl barDockLeft;
        private BarDockControl barDockRight;
        protected internal PopupMenu contextMenu;
        protected internal BarButtonItem primaryActionButton;
        protected internal BarButtonItem exportItem;
        protected internal Bar topBar;
        protected internal BarEditItem TextSearchItem;
        private RepositoryItemTextEdit searchTextEdit;
        protected internal BarEditItem DateFromItem;
        private RepositoryItemDateEdit fromDateEdit;
        protected internal BarEditItem DateToItem;
        private RepositoryItemDateEdit toDateEdit;
        protected internal Bar bottomBar;
        protected internal BarEditItem SourceNameItem;
        private RepositoryItemTextEdit timePeriodEdit;
        protected internal BarEditItem TimePeriodItem;
        protected internal BarEditItem RecentAmountItem;
        private RepositoryItemSpinEdit recentCountEdit;
        protected internal BarEditItem RecentUnitsItem;
        private RepositoryItemImageComboBox recentUnitsEdit;
        protected internal RepositoryItemImageComboBox timePeriodComboItem;
        protected internal BarButtonItem printItem;
        private RepositoryItemTextEdit filterTextEdit;
        protected internal BarButtonItem saveLayoutItem;
        private System.Windows.Forms.Timer refreshTimer;
        protected internal BarButtonItem restoreLayoutItem;
        protected internal BarSubItem columnsMenu;
        protected internal BarSubItem entity2Menu;
        protected internal BarSubItem entity3Menu;
        protected internal BarSubItem entity4Menu;
        protected internal BarSubItem entity5Menu;
        protected internal BarSubItem contextObjectMenu;
        protected internal BarSubItem otherObjectMenu;
        protected internal BarButtonItem AssociateDevicesButton;
        protected internal BarButtonItem showAllItem;
        protected internal BarButtonItem LiveRefreshButton;
        protected internal BarButtonItem DisplayThemeButton;
        protected BarEditItem InvestigateEventTimeItem;
        private RepositoryItemDateEdit dateRangeEdit;
        private PopupControlContainer filterPopupContainer;
        private EventTimeFilterControl dateRange;
        protected BarButtonItem InvestigateEventButton;
        private FlyoutPanel flyoutPanel;
        private FlyoutPanelControl flyoutPanelControl;
        private ProgressPanel progressPanel;
        protected internal BarEditItem countEditItem;
        private RepositoryItemPopupContainerEdit userPopupEdit;
        private PopupContainerControl userPopupContainer;
        private ReviewTransitionTreeControl extraFilterHolder;
        protected internal BarButtonItem saveItem;
        protected internal BarButtonItem deleteItem;
        private PictureEdit logoPicture;
        protected internal BarButtonItem featureItem;
        protected internal BarButtonItem createFilterItem;
        protected internal BarButtonItem editFilterItem;
        protected internal BarButtonItem associatedDevicesEntry;
        protected internal BarButtonItem copyItem;
        protected internal BarButtonItem pasteItem;
        private ToolTipController ToolTipController;
        protected internal BarButtonItem helpItem;

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the number of rows selected.
        /// </summary>
        public int SelectedRowCount { get; private set; }

        /// <summary>
        /// Gets the total time difference between reviews in the current selection.
        /// </summary>
        public TimeSpan SelectionTimeSpan { get; private set; }

        /// <summary>
        /// Gets the earliest selected review time.
        /// </summary>
        /// <value>
        /// The selected time.
        /// </value>
        public DateTime SelectionDateTime { get; private set; }

        private Guid selectedLayoutId = Guid.Empty;

        #endregion

        #region Constructor
        /// <summary>
        /// Default constructor
        /// </summary>
        public ReviewListView()
        {
            //Initialise components
            InitializeComponent();

            // The constructor body runs after field initializers, so this replaces the null set
            // where heatmapHelper is declared. GetCellAppearance calls heatmapHelper without a
            // null check, so a default is needed: no end and a start five days back, kept until
            // ApplyTimeFilter replaces it.
            heatmapHelper = new HeatmapHelper(null, DateTime.UtcNow - TimeSpan.FromDays(5));

            //Show the loading indicator instead of the default loading panel
            this.GridView.OptionsView.WaitAnimationOptions = WaitAnimationOptions.Indicator;

            //Remove ability for our users to filter!
            this.AllowFilter = false;

            //Don't allow our users to group!
            GridView.OptionsCustomization.AllowGroup = false;

            //Setup event handlers
            this.GridView.SelectionChanged += this.OnSelectionChanged;
            this.GridView.DoubleClick += this.OpenReviewRecord;
            this.GridView.MouseDown += this.OnGridMouseDown;
            this.GridView.MouseUp += this.OnSortHeaderMouseDown;
            this.GridView.RowCountChanged += this.QueueSelectionRefresh;
            this.GridView.TopRowChanged += this.TrackScrollPosition;

            // The combo items are filled before InitializeDateEditors assigns enum values, so
            // those values match existing items.
            ActionHelpers.PopulateEnumItems(timePeriodComboItem, typeof(ReviewTimePeriod));
            ActionHelpers.PopulateEnumItems(recentUnitsEdit, typeof(RecentReviewUnits));

            // The virtual hook runs inside the base constructor, so an override runs before the
            // derived constructor body has run.
            OnInitializeLayout();
            InitializeDateEditors();

            // The check only runs at runtime, so the designer never reads ClientContext. The
            // create-filter button is hidden outside customization when the user can neither
            // create nor view DBObjectFilter.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime && !ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(DBObjectFilter)).Create && !ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(DBObjectFilter)).View)
            {
                createFilterItem.Visibility = BarItemVisibility.OnlyInCustomizing;
            }

            //Setup event handler for the recent filters list
            this.LiveRefreshButton.Links.CollectionChanged += OnRecentLinksChanged;

            // featureItem is shown only when a client permission of type
            // ReviewLoginFilterUIPermissions is present.
            featureItem.Visibility = ClientContext.ClientSession.Permissions.HasClientPermission(p => p is ReviewLoginFilterUIPermissions) ? BarItemVisibility.Always : BarItemVisibility.Never;
        }

        /// <summary>
        /// Reacts only when a BarItemLink is added to LiveRefreshButton's links. Removals and other
        /// elements are ignored.
        /// </summary>
        private void OnRecentLinksChanged(object sender, CollectionChangeEventArgs e)
        {
            if (e.Action != CollectionChangeAction.Add || !(e.Element is BarItemLink link))
                return;

            // Calls the non-public BringToTopInRecentList method by reflection with true. With the
            // very high ClickCount, this makes the new link count as recently and often used.
            link.GetType().GetMethod("BringToTopInRecentList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(link, new object[] { true });
            link.ClickCount = 999999;

        }

        /// <summary>
        /// Empty hook for derived views. It is called after the combo items are filled and before
        /// the editor defaults are set.
        /// </summary>
        protected virtual void OnInitializeLayout()
        {

        }

        /// <summary>
        /// Gives every toolbar editor a default, then attaches the change handlers. Because the
        /// handlers are attached last, setting the defaults does not trigger OnTimePeriodChanged.
        /// </summary>
        private void InitializeDateEditors()
        {
            var localNow = DateTime.Now;
            // Drops seconds and fractions from local time, so 14:37:52 becomes 14:37:00 and the
            // date range runs from 14:37 seven days ago to 14:37 now.
            var localNowMinutes = new DateTime(localNow.Year, localNow.Month, localNow.Day, localNow.Hour, localNow.Minute, 0);

            DateToItem.EditValue = localNowMinutes;
            DateFromItem.EditValue = localNowMinutes.Subtract(TimeSpan.FromDays(7));
            InvestigateEventTimeItem.EditValue = localNowMinutes;

            // The investigate window is centred on now, from 5 minutes before to 1 hour after, and
            // the button caption shows that window's description.
            dateRange.SetFilter(new InvestigateEventTimeFilter(localNowMinutes, localNowMinutes.Subtract(TimeSpan.FromMinutes(5)), localNowMinutes.Add(TimeSpan.FromHours(1))));
            InvestigateEventButton.Caption = dateRange.DescribeRange();

            RecentAmountItem.EditValue = 1;
            TimePeriodItem.EditValue = ReviewTimePeriod.RecentHistory;
            RecentUnitsItem.EditValue = RecentReviewUnits.Days;

            // Allows any non-negative recent count, including zero.
            recentCountEdit.MinValue = 0;
            recentCountEdit.MaxValue = int.MaxValue;


            // Links from the bottom bar are collected before those from the top bar. Only items
            // linked in these two bars get the handlers below.
            var barItems = new List<LinkPersistInfo>();

            foreach (LinkPersistInfo link in bottomBar.LinksPersistInfo)
            {
                barItems.Add(link);
            }

            foreach (LinkPersistInfo link in topBar.LinksPersistInfo)
            {
                barItems.Add(link);
            }

            foreach (var linkInfo in barItems)
            {
                // Only bar edit items that have an editor are hooked. The same three handlers
                // serve every such item, whatever field it edits.
                if (linkInfo.Item is BarEditItem barEditItem)
                {
                    if (barEditItem.Edit != null)
                    {
                        barEditItem.EditValueChanged += OnTimePeriodChanged;
                        barEditItem.Edit.EditValueChanged += new EventHandler(PostEditorOnClick);
                        barEditItem.Edit.KeyDown += new KeyEventHandler(OnSearchKeyDown);
                    }
                }
            }
        }

        protected override void OnLoadData()
        {
            // The base load runs first, before the data source and columns are set up here.
            base.OnLoadData();

            SetDataSource(new App.Grid.ListQuery(typeof(Review)));
            foreach (GridColumn column in GridView.Columns)
            {
                // Sorting is allowed only on columns that Controller reports as time-generated.
                // All other columns are set to not sortable.
                column.OptionsColumn.AllowSort = Controller.IsTimeGeneratedColumn(column.FieldName) ? DefaultBoolean.True : DefaultBoolean.False;
            }

            // The timer is enabled only after the data source is bound.
            refreshTimer.Enabled = true;
        }
        #endregion

        private HeatmapHelper heatmapHelper = null;

        private void OnIdleTick(object sender, EventArgs e)
        {
            // Refreshes only when the last refresh tick is more than an hour old, so a list left
            // idle gets reloaded.
            if (lastRefreshTick < Tick.Now - TimeSpan.FromHours(1))
            {
                RefreshList();
            }
        }

        /// <summary>
        /// Sets the start and end dates used for the heatmap range colours.
        /// </summary>
        /// <param name="filterAtTime"></param>
        private void ApplyTimeFilter(ReviewTimeFilter filterAtTime)
        {
            // Unknown filter types leave the current heatmapHelper unchanged. For a recent filter
            // of 2 hours, the start becomes now minus 2 hours and no end is given.
            if(filterAtTime is RecentReviewTimeFilter)
            {
                heatmapHelper = new HeatmapHelper(null, DateTime.UtcNow - ((RecentReviewTimeFilter)filterAtTime).TimeSpan);
            }
            else if(filterAtTime is LiveReviewFilter)
            {
                // A live filter starts its range at the time live mode began.
                heatmapHelper = new HeatmapHelper(null, ((LiveReviewFilter)filterAtTime).UTCTimeStarted);
            }
            else if(filterAtTime is DateRangeReviewTimeFilter)
            {
                // A date range with no DateFrom falls back to a start one year before now.
                heatmapHelper = new HeatmapHelper(((DateRangeReviewTimeFilter)filterAtTime).DateTo, ((DateRangeReviewTimeFilter)filterAtTime).DateFrom ?? DateTime.UtcNow - TimeSpan.FromDays(365));
            }
            else if(filterAtTime is InvestigateEventTimeFilter investigateFilter)
            {
                //Centre on the event since that was probably our target date
                if(investigateFilter.EventDate - investigateFilter.DateFrom > investigateFilter.DateTo - investigateFilter.EventDate)
                {
                    heatmapHelper = new HeatmapHelper(investigateFilter.EventDate, investigateFilter.DateFrom);
                }
                else
                {
                    heatmapHelper = new HeatmapHelper(investigateFilter.EventDate, investigateFilter.DateTo);
                }
            }
        }

        protected override ActionListControl.RowStyleInfo GetCellAppearance(RowCellStyleEventArgs e)
        {
            // Negative handles are grid rows that are not data rows, and they keep the default
            // style.
            if(e.RowHandle < 0) { return null; }

            var dataRow = GridView.GetRow(e.RowHandle) as Review;

            if (dataRow == null)
            {
                return null;
            }

            // Only columns whose field name contains "Time" get the heatmap. The test is
            // case-sensitive.
            if (!e.Column.FieldName.Contains("Time"))
            {
                return null;
            }

            var cellStyle = new ActionListControl.RowStyleInfo
            {
                RowAppearanceType = ActionListControl.RowAppearanceType.Yellow
            };

            // Selected rows keep the grid's selection fore colour; other rows get black text. The
            // selection flag is also passed to the heatmap for the background.
            var isSelectedRow = GridView.IsRowSelected(e.RowHandle);
            if(!isSelectedRow)
            {
                cellStyle.ForeColour = System.Drawing.Color.Black;
            }

            // The background colour depends on where the row's UTCTimeGenerated falls in the range
            // of the current heatmapHelper.
            cellStyle.BackColour = heatmapHelper.GetHeatmapColorForTime(dataRow.UTCTimeGenerated, isSelectedRow);

            return cellStyle;
        }

        protected override ActionListControl.RowStyleInfo GetRowAppearance(RowStyleEventArgs e)
        {
            // Group and other non-data rows are skipped, and so are rows that are not a Review.
            if (e.RowHandle < 0)
                return null;

            var dataRow = GridView.GetRow(e.RowHandle) as Review;
            if (dataRow == null)
                return null;

            var cellStyle = new ActionListControl.RowStyleInfo
            {
                RowAppearanceType = ActionListControl.RowAppearanceType.None
            };

            //Set the row colour depending on the review
            var typeColour = GetReviewForeColor(dataRow);
            // If there is no type colour, the fore colour is left at its default.
            if (typeColour.HasValue)
            {
                cellStyle.ForeColour = typeColour.Value;
            }

            // A highlight colour, if any, becomes the whole row's background, and no colour leaves
            // the default background.
            var notesCellColour = GetHighlightColor(dataRow);
            if (notesCellColour.HasValue)
            {
                cellStyle.BackColour = notesCellColour.Value;
            }

            return cellStyle;

        }
    }
}
