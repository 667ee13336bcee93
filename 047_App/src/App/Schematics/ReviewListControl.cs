/*
 * A WinForms user control that lists review records in a grid and lets the user narrow them from a
 * toolbar, either to a recent window (a count plus a unit) or to an explicit from/to range.
 * Toolbar edits are committed at once by Period_EditValueChanged, then debounced by
 * delayedUpdate_EditValueChanged into BuildORMCriteria. BuildORMCriteria ANDs the time filter with
 * a door-timeout type filter and any ExtraCriteria, and assigns the result to the list. Grid
 * selection keeps the selected row count, the first row's local time and the span between the
 * first and last selected rows up to date. The throttle is released when the control is disposed.
 */
using IXLAVO.ORM.Criteria;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using ORM = IXLAVO.ORM.Criteria;
using Filter = IXLAVO.ORM.Filter;

namespace App.Schematics
{
    public class ReviewListControl : DevExpress.XtraEditors.XtraUserControl
    {
        #region Class Variables

        /// <summary>
        /// Number of grid rows currently selected; written only by View_SelectionChanged.
        /// </summary>
        int m_selectedRowCount = 0;
        /// <summary>
        /// Non-negative span between the first and last selected rows, reset to zero when fewer
        /// than two rows are selected.
        /// </summary>
        TimeSpan m_selectionTimeSpan;
        DateTime m_selectionDateTime;
        /// <summary>
        /// Caller-supplied filter ANDed into the type filter; a change takes effect only at the
        /// next BuildORMCriteria.
        /// </summary>
        IXLAVO.ORM.Criteria.FilterExpression m_extraCriteria = null;

        BarManager barManager;
        BarDockControl barDockControlTop;
        BarDockControl barDockControlBottom;
        BarDockControl barDockControlLeft;
        BarDockControl barDockControlRight;
        BarEditItem itemPeriod;
        RepositoryItemComboBox m_editReviewPeriod;
        BarEditItem itemFrom;
        RepositoryItemDateEdit m_editFromDate;
        BarEditItem itemTo;
        RepositoryItemDateEdit m_editToDate;
        BarEditItem itemRecentValue;
        RepositoryItemSpinEdit m_editRecentValue;
        private BarEditItem itemRecentUnits;
        private RepositoryItemComboBox m_editRecentUnits;
        ChangeBarMenuCompact m_list;
        Bar bar3;
        BarButtonItem btnPrintExport;
        /// <summary>
        /// Collapses bursts of toolbar edits into a single filter rebuild, using a one-second
        /// interval.
        /// </summary>
        ThrottledAction m_refreshThrottle = new ThrottledAction(TimeSpan.FromSeconds(1));

        private System.ComponentModel.IContainer components;

        #endregion

        #region Constructor

        public ReviewListControl()
        {
            // InitializeComponent must run first because InitializeDateTime writes to the toolbar
            // items it creates.
            InitializeComponent();
            InitializeDateTime();
            // Without a registry the list gets no query, no sort and no selection or double-click
            // handlers.
            if (EntityInfo.HasRegistry == true)
                ReviewSetup();
        }

        #endregion

        #region Properties

        public int SelectedRowCount
        {
            get { return m_selectedRowCount; }
            private set { m_selectedRowCount = value; }
        }

        public TimeSpan SelectionTimeSpan
        {
            get { return m_selectionTimeSpan; }
            private set { m_selectionTimeSpan = value; }
        }
        public DateTime SelectionDateTime
        {
            get { return m_selectionDateTime; }
            private set { m_selectionDateTime = value; }
        }


        /// <summary>
        /// Passes straight through to the inner list; ReviewSetup turns it off.
        /// </summary>
        public bool AllowSelection
        {
            get { return m_list.AllowSelection; }
            set { m_list.AllowSelection = value; }
        }


        #endregion

        #region Methods

        /// <summary>
        /// Sets the defaults to Recent History, 1 Days (index 2 of Minutes/Hours/Days/Weeks), with
        /// the date-range editors prefilled to the last 24 hours. The spin editor accepts 0 through
        /// int.MaxValue.
        /// </summary>
        void InitializeDateTime()
        {
            itemRecentValue.EditValue = 1;
            itemPeriod.EditValue = m_editReviewPeriod.Items[0];
            itemRecentUnits.EditValue = m_editRecentUnits.Items[2];
            m_editRecentValue.MinValue = 0;
            m_editRecentValue.MaxValue = int.MaxValue;
            itemFrom.EditValue = DateTime.Now - TimeSpan.FromDays(1);
            itemTo.EditValue = DateTime.Now;
        }


        /// <summary>
        /// Setup for a Review
        /// </summary>
        void ReviewSetup()
        {
            // The initial query covers the last day in UTC, which matches the toolbar default of 1
            // Days.
            int days = 1;

            AllowSelection = false;

            //set up the list first
            m_list.ApplyItemPermissions(new App.Grid.ListQuery(typeof(ReviewJoinEntities), Filter.GreaterOrEqual("UTCTimeGenerated", DateTime.UtcNow.AddDays(-days))));

            //set up events
            
            m_list.View.SelectionChanged += View_SelectionChanged;
            // Double-clicking a data row opens it in an editor form.
            m_list.View.DoubleClick += View_DoubleClick;
            // Start us off with the most recent first
            m_list.SortByDescending("UTCTimeGenerated");
        }

        /// <summary>
        /// Create an ORM filter given what has been selected on the toolbar
        /// </summary>
        void BuildORMCriteria()
        {
            // Check if we're invoking from a thread
            if (InvokeRequired)
            {
                // When called off the UI thread, runs itself again on the UI thread through a
                // blocking Invoke, then returns so that the body runs only once.
                Invoke(new MethodInvoker(BuildORMCriteria));
                return;
            }

            List<ORM.FilterExpression> expressions = new List<ORM.FilterExpression>();

            // One of the filters below must have criteria
            ORM.FilterExpression criteria = BuildTimePeriodFilter();
            if (criteria != null)
                expressions.Add(criteria);

            criteria = BuildReviewTypeFilter();
            if (criteria != null)
                expressions.Add(criteria);

            // BuildReviewTypeFilter never returns null, so this always replaces the list's filter.
            if (expressions.Count > 0)
                m_list.FilterExpression = Filter.And(expressions.ToArray());
        }

        /// <summary>
        /// Builds Type == DoorTimeout, ANDed with ExtraCriteria when that is set; the result is
        /// never null.
        /// </summary>
        IXLAVO.ORM.Criteria.FilterExpression BuildReviewTypeFilter()
        {
            List<ORM.FilterExpression> expressions = new List<ORM.FilterExpression>();
            expressions.Add(Filter.Equal("Type", ReviewBase.ReviewTypes.DoorTimeout));
            // Add the preset criteria, if there is one
            if (ExtraCriteria != null)
                expressions.Add(ExtraCriteria);

            // Combine the expressions
            if (expressions.Count > 0)
                return Filter.And(expressions.ToArray());

            return null;
        }

        IXLAVO.ORM.Criteria.FilterExpression BuildTimePeriodFilter()
        {
            List<ORM.FilterExpression> expressions = new List<ORM.FilterExpression>();

            // Index 0 is Recent History and 1 is Date Range. Any other index, such as -1 for a
            // value not in the list, adds nothing, and the method returns null.
            int periodIndex = m_editReviewPeriod.Items.IndexOf(itemPeriod.EditValue);
            switch (periodIndex)
            {
                case 0:         // Recent history

                    // Get the period units index
                    int unitsIndex = m_editRecentUnits.Items.IndexOf(itemRecentUnits.EditValue);
                    // Convert accepts whatever numeric type the spin editor boxed, as well as the
                    // int set by SelectRecentPeriod.
                    int unitsValue = Convert.ToInt32(itemRecentValue.EditValue);


                    DateTime? itemFromValue = DateTime.Now;
                    DateTime? itemToValue = DateTime.Now;

                    // Moves the start back from now and leaves the end at now. Example: 2 Hours at
                    // local 14:00 gives 12:00 to 14:00 local, which is then converted to UTC. An
                    // unknown unit index leaves an almost zero-length window.
                    switch (unitsIndex)
                    {
                        case 0:     // Minutes before from
                            itemFromValue -= TimeSpan.FromMinutes(unitsValue);
                            break;
                        case 1:     // Hours before from
                            itemFromValue -= TimeSpan.FromHours(unitsValue);
                            break;
                        case 2:     // Days before from
                            itemFromValue -= TimeSpan.FromDays(unitsValue);
                            break;
                        case 3:     // Weeks before from
                            itemFromValue -= TimeSpan.FromDays(unitsValue * 7);
                            break;
                    }
                    // Both bounds are converted because the compared column holds UTC times.
                    if (itemFromValue.HasValue)
                        itemFromValue = itemFromValue.Value.ToUniversalTime();
                    if (itemToValue.HasValue)
                        itemToValue = itemToValue.Value.ToUniversalTime();

                    expressions.Add(Filter.GreaterOrEqual("UTCTimeGenerated", itemFromValue));
                    expressions.Add(Filter.LessOrEqual("UTCTimeGenerated", itemToValue));



                    break;
                case 1:         // Date range
                    // An empty editor falls back to the current time.
                    DateTime? from = (DateTime?)itemFrom.EditValue;
                    DateTime? to = (DateTime?)itemTo.EditValue;
                    if (from != null)
                        from = from.Value.ToUniversalTime();
                    else from = DateTime.Now;
                    if (to != null)
                        to = to.Value.ToUniversalTime();
                    else to = DateTime.Now;

                    expressions.Add(Filter.GreaterOrEqual("UTCTimeGenerated", from));
                    expressions.Add(Filter.LessOrEqual("UTCTimeGenerated", to));
                    break;
            }

        

            // Finally, combine all the expressions that are valid
            if (expressions.Count > 0)
                return Filter.And(expressions.ToArray());

            return null;
        }


        /// <summary>
        /// Read on every BuildReviewTypeFilter call; setting it does not refresh the list by
        /// itself.
        /// </summary>
        public ORM.FilterExpression ExtraCriteria
        {
            get { return m_extraCriteria; }
            set { m_extraCriteria = value; }
        }


        /// <summary>
        /// Set up and refresh the list
        /// </summary>
        public void SelectRecentPeriod(int CRecent, int CType, int CUnits)
        {
            // Example: SelectRecentPeriod(3, 0, 1) selects Recent History, last 3 Hours. An
            // out-of-range index into Items throws. BuildORMCriteria is called directly, so the
            // filter applies without waiting for the throttle.
            itemRecentValue.EditValue = CRecent;
            itemRecentUnits.EditValue = m_editRecentUnits.Items[CUnits];
            itemPeriod.EditValue = m_editReviewPeriod.Items[CType];
           
            BuildORMCriteria();
       
        }



        #endregion

        #region Event Handlers

        private void View_DoubleClick(object sender, EventArgs e)
        {
            // Hit-tests the current mouse position after converting it to grid client coordinates.
            GridHitInfo hitInfo = m_list.View.CalcHitInfo(m_list.View.GridControl.PointToClient(Control.MousePosition));
            // Negative handles, such as group rows or empty space, are ignored.
            if (hitInfo.RowHandle >= 0) // row's handle >= 0 when it's in view's row collection
            {
                ReviewJoinEntities reviewDetails = (m_list.View.GetRow(hitInfo.RowHandle) as ReviewJoinEntities);
                new ItemEditorForm( new ObjectEditorProvider()){ DataSource= reviewDetails}.Show(ClientMetadataHolder.Instance.MainForm);
            }
        }
        void View_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int[] selectedRows = m_list.View.GetSelectedRows();
            SelectedRowCount = selectedRows.Length;

            // At least one row selected
            if (selectedRows.Length >= 1)
            {
                // A row that is not a Review ends the handler early, so the time properties keep
                // their earlier values.
                Review firstReview = m_list.View.GetRow(selectedRows[0]) as Review;
                if (firstReview == null)
                    return;
                SelectionDateTime = firstReview.UTCTimeGenerated.ToLocalTime();
            }
            // The first and last entries are taken in the order that GetSelectedRows returns them,
            // so the raw difference can be negative.
            if (selectedRows.Length >= 2)
            {
                Review firstReview = m_list.View.GetRow(selectedRows[0]) as Review;
                Review lastReview = m_list.View.GetRow(selectedRows[selectedRows.Length - 1]) as Review;


                if (firstReview == null || lastReview == null)
                    return;

                if (firstReview != null && lastReview != null)
                {

                    // Make time difference valid (there's no negative timespan)
                    SelectionTimeSpan = TimeSpan.FromTicks(Math.Abs((lastReview.UTCTimeGenerated - firstReview.UTCTimeGenerated).Ticks));
                    return;
                }
            }

            // Reached with zero or one selected row.
            SelectionTimeSpan = TimeSpan.Zero;


        }








        void Period_EditValueChanged(object sender, EventArgs e)
        {
            // Commits the in-place editor's value to its bar item right away, so the item's
            // EditValueChanged, and with it the debounced rebuild, fires while the user is still
            // editing.
            barManager.ActiveEditItemLink.PostEditor();
        }

        void delayedUpdate_EditValueChanged(object sender, EventArgs e)
        {
            // Each edit restarts the debounce, so only the last edit within the interval rebuilds
            // the filter.
            m_refreshThrottle.Debounce(() => BuildORMCriteria(), false);
        }

        private void delayedUpdateComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var comboBoxSender = sender as ComboBoxEdit;
            if (comboBoxSender == null)
                return;

            // Batches the visibility changes into one toolbar layout pass. The finally block makes
            // sure EndUpdate runs even if an exception occurs.
            barManager.BeginUpdate();
            try
            {
                // Hide all the items first
                foreach (BarItemLink link in bar3.ItemLinks)
                {
                    // The period selector and the print button always stay visible. All other
                    // items are hidden, then the pair for the selected mode is shown again.
                    if (link.Item != itemPeriod && link.Item != btnPrintExport)
                    {
                        link.Item.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
                    }
                }

                // With index -1, only the selector and the print button stay visible.
                switch (comboBoxSender.SelectedIndex)
                {
                    case 0: // Recent
                        itemRecentUnits.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                        itemRecentValue.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                        break;
                    case 1: // Between
                        itemFrom.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                        itemTo.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;
                        break;

                }
            }
            finally
            {
                barManager.EndUpdate();
            }
        }
        #endregion

        private void btnPrintExport_ItemClick(object sender, ItemClickEventArgs e)
        {
            PrintReviewListing();
        }

        #region Reports

        /// <summary>
        /// Opens the print/ export window for the review list
        /// </summary>
        public void PrintReviewListing()
        {
            DBObjectTypeInfo info = DBObjectTypeInfo.Get(typeof(Review));
            // Builds the report title from the display name of the Review type, using a translated
            // format string.
            string reportTitle = TS.TranslateFS("DorteVio Integriti {0} Listing", info.DisplayName);
            ActionHelpers.ResetGridView(m_list.View.GridControl, LookAndFeel.ActiveLookAndFeel, reportTitle);
        }
        #endregion

        #region Cleanup code
        /// <summary>
        /// Release the refresh throttle
        /// </summary>
        public void ReleaseDebouncer()
        {
            // Also called from Dispose on both the disposing and the finalizer paths.
            m_refreshThrottle.Dispose();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The throttle is released before the designer components and the base control.
            ReleaseDebouncer();

            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.itemPeriod = new DevExpress.XtraBars.BarEditItem();
            this.m_editReviewPeriod = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.itemFrom = new DevExpress.XtraBars.BarEditItem();
            this.m_editFromDate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.itemTo = new DevExpress.XtraBars.BarEditItem();
            this.m_editToDate = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.itemRecentValue = new DevExpress.XtraBars.BarEditItem();
            this.m_editRecentValue = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.itemRecentUnits = new DevExpress.XtraBars.BarEditItem();
            this.m_editRecentUnits = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.btnPrintExport = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.m_list = new ChangeBarMenuCompact();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editReviewPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editFromDate.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editFromDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editToDate.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editToDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editRecentValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editRecentUnits)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar3});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.itemPeriod,
            this.itemFrom,
            this.itemTo,
            this.itemRecentValue,
            this.itemRecentUnits,
            this.btnPrintExport});
            this.barManager.MaxItemId = 8;
            this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_editReviewPeriod,
            this.m_editFromDate,
            this.m_editToDate,
            this.m_editRecentValue,
            this.m_editRecentUnits});
            // 
            // bar3
            // 
            this.bar3.BarName = "Custom 3";
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar3.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.itemPeriod),
            new DevExpress.XtraBars.LinkPersistInfo(this.itemFrom),
            new DevExpress.XtraBars.LinkPersistInfo(this.itemTo),
            new DevExpress.XtraBars.LinkPersistInfo(this.itemRecentValue),
            new DevExpress.XtraBars.LinkPersistInfo(this.itemRecentUnits),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnPrintExport, "", true, true, true, 0, null, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph)});
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DisableCustomization = true;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.Text = TS.Translate("Custom 3");
            // 
            // itemPeriod
            // 
            this.itemPeriod.Caption = TS.Translate("Period");
            this.itemPeriod.Edit = this.m_editReviewPeriod;
            this.itemPeriod.Id = 1;
            this.itemPeriod.Name = "itemPeriod";
            this.itemPeriod.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            this.itemPeriod.Width = 97;
            this.itemPeriod.EditValueChanged += new System.EventHandler(this.delayedUpdate_EditValueChanged);
            // 
            // m_editReviewPeriod
            // 
            this.m_editReviewPeriod.AutoHeight = false;
            this.m_editReviewPeriod.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editReviewPeriod.Items.AddRange(new object[] {
            "Recent History",
            "Date Range"});
            this.m_editReviewPeriod.Name = "m_editReviewPeriod";
            this.m_editReviewPeriod.SelectedIndexChanged += new System.EventHandler(this.delayedUpdateComboBox_SelectedIndexChanged);
            this.m_editReviewPeriod.EditValueChanged += new System.EventHandler(this.Period_EditValueChanged);
            // 
            // itemFrom
            // 
            this.itemFrom.Caption = TS.Translate("From");
            this.itemFrom.Edit = this.m_editFromDate;
            this.itemFrom.Id = 3;
            this.itemFrom.Name = "itemFrom";
            this.itemFrom.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            this.itemFrom.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.itemFrom.Width = 147;
            this.itemFrom.EditValueChanged += new System.EventHandler(this.delayedUpdate_EditValueChanged);
            // 
            // m_editFromDate
            // 
            this.m_editFromDate.AutoHeight = false;
            this.m_editFromDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editFromDate.DisplayFormat.FormatString = "g";
            this.m_editFromDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.m_editFromDate.EditFormat.FormatString = "g";
            this.m_editFromDate.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.m_editFromDate.Name = "m_editFromDate";
            this.m_editFromDate.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editFromDate.EditValueChanged += new System.EventHandler(this.Period_EditValueChanged);
            // 
            // itemTo
            // 
            this.itemTo.Caption = TS.Translate("To");
            this.itemTo.Edit = this.m_editToDate;
            this.itemTo.Id = 4;
            this.itemTo.Name = "itemTo";
            this.itemTo.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            this.itemTo.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.itemTo.Width = 145;
            this.itemTo.EditValueChanged += new System.EventHandler(this.delayedUpdate_EditValueChanged);
            // 
            // m_editToDate
            // 
            this.m_editToDate.AutoHeight = false;
            this.m_editToDate.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editToDate.DisplayFormat.FormatString = "g";
            this.m_editToDate.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.m_editToDate.EditFormat.FormatString = "g";
            this.m_editToDate.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.m_editToDate.Name = "m_editToDate";
            this.m_editToDate.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editToDate.EditValueChanged += new System.EventHandler(this.Period_EditValueChanged);
            // 
            // itemRecentValue
            // 
            this.itemRecentValue.Caption = TS.Translate("Last");
            this.itemRecentValue.Edit = this.m_editRecentValue;
            this.itemRecentValue.Id = 5;
            this.itemRecentValue.Name = "itemRecentValue";
            this.itemRecentValue.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.Caption;
            this.itemRecentValue.EditValueChanged += new System.EventHandler(this.delayedUpdate_EditValueChanged);
            // 
            // m_editRecentValue
            // 
            this.m_editRecentValue.AutoHeight = false;
            this.m_editRecentValue.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editRecentValue.Mask.EditMask = "N00";
            this.m_editRecentValue.Name = "m_editRecentValue";
            this.m_editRecentValue.EditValueChanged += new System.EventHandler(this.Period_EditValueChanged);
            // 
            // itemRecentUnits
            // 
            this.itemRecentUnits.Caption = TS.Translate("Duration Units");
            this.itemRecentUnits.Edit = this.m_editRecentUnits;
            this.itemRecentUnits.Id = 6;
            this.itemRecentUnits.Name = "itemRecentUnits";
            this.itemRecentUnits.Width = 80;
            this.itemRecentUnits.EditValueChanged += new System.EventHandler(this.delayedUpdate_EditValueChanged);
            // 
            // m_editRecentUnits
            // 
            this.m_editRecentUnits.AutoHeight = false;
            this.m_editRecentUnits.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editRecentUnits.Items.AddRange(new object[] {
            "Minutes",
            "Hours",
            "Days",
            "Weeks"});
            this.m_editRecentUnits.Name = "m_editRecentUnits";
            this.m_editRecentUnits.EditValueChanged += new System.EventHandler(this.Period_EditValueChanged);
            // 
            // btnPrintExport
            // 
            this.btnPrintExport.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnPrintExport.Caption = TS.Translate("Print / Export");
            this.btnPrintExport.Glyph = ImageResources.DBEdit_Print_16x16;
            this.btnPrintExport.Id = 7;
            this.btnPrintExport.Name = "btnPrintExport";
            this.btnPrintExport.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnPrintExport_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(954, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 150);
            this.barDockControlBottom.Size = new System.Drawing.Size(954, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 119);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(954, 31);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 119);
            // 
            // m_list
            // 
            this.m_list.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_list.Location = new System.Drawing.Point(0, 31);
            this.m_list.Name = "m_list";
            this.m_list.Size = new System.Drawing.Size(954, 119);
            this.m_list.TabIndex = 4;
            // 
            // ReviewListControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_list);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "ctlSortableReview";
            this.Size = new System.Drawing.Size(954, 150);
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editReviewPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editFromDate.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editFromDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editToDate.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editToDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editRecentValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editRecentUnits)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
