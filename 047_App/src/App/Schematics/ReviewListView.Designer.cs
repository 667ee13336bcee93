namespace App.Schematics
{
    partial class ReviewListView
    {
        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager( typeof( ReviewListView ) );
            DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions buttonImageOptions1 = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
            DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions buttonImageOptions2 = new DevExpress.XtraEditors.ButtonsPanelControl.ButtonImageOptions();
            this.barManager = new DevExpress.XtraBars.BarManager( this.components );
            this.topBar = new DevExpress.XtraBars.Bar();
            this.bottomBar = new DevExpress.XtraBars.Bar();
            this.barDockTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockRight = new DevExpress.XtraBars.BarDockControl();
            this.LiveRefreshButton = new DevExpress.XtraBars.BarButtonItem();
            this.DisplayThemeButton = new DevExpress.XtraBars.BarButtonItem();
            this.primaryActionButton = new DevExpress.XtraBars.BarButtonItem();
            this.exportItem = new DevExpress.XtraBars.BarButtonItem();
            this.TextSearchItem = new DevExpress.XtraBars.BarEditItem();
            this.searchTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.DateFromItem = new DevExpress.XtraBars.BarEditItem();
            this.fromDateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.DateToItem = new DevExpress.XtraBars.BarEditItem();
            this.toDateEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.SourceNameItem = new DevExpress.XtraBars.BarEditItem();
            this.timePeriodEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.TimePeriodItem = new DevExpress.XtraBars.BarEditItem();
            this.timePeriodComboItem = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.RecentAmountItem = new DevExpress.XtraBars.BarEditItem();
            this.recentCountEdit = new DevExpress.XtraEditors.Repository.RepositoryItemSpinEdit();
            this.RecentUnitsItem = new DevExpress.XtraBars.BarEditItem();
            this.recentUnitsEdit = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.printItem = new DevExpress.XtraBars.BarButtonItem();
            this.saveLayoutItem = new DevExpress.XtraBars.BarButtonItem();
            this.restoreLayoutItem = new DevExpress.XtraBars.BarButtonItem();
            this.AssociateDevicesButton = new DevExpress.XtraBars.BarButtonItem();
            this.showAllItem = new DevExpress.XtraBars.BarButtonItem();
            this.columnsMenu = new DevExpress.XtraBars.BarSubItem();
            this.entity2Menu = new DevExpress.XtraBars.BarSubItem();
            this.entity3Menu = new DevExpress.XtraBars.BarSubItem();
            this.entity4Menu = new DevExpress.XtraBars.BarSubItem();
            this.entity5Menu = new DevExpress.XtraBars.BarSubItem();
            this.contextObjectMenu = new DevExpress.XtraBars.BarSubItem();
            this.otherObjectMenu = new DevExpress.XtraBars.BarSubItem();
            this.InvestigateEventTimeItem = new DevExpress.XtraBars.BarEditItem();
            this.dateRangeEdit = new DevExpress.XtraEditors.Repository.RepositoryItemDateEdit();
            this.InvestigateEventButton = new DevExpress.XtraBars.BarButtonItem();
            this.countEditItem = new DevExpress.XtraBars.BarEditItem();
            this.userPopupEdit = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.userPopupContainer = new DevExpress.XtraEditors.PopupContainerControl();
            this.extraFilterHolder = new ReviewTransitionTreeControl();
            this.saveItem = new DevExpress.XtraBars.BarButtonItem();
            this.deleteItem = new DevExpress.XtraBars.BarButtonItem();
            this.featureItem = new DevExpress.XtraBars.BarButtonItem();
            this.createFilterItem = new DevExpress.XtraBars.BarButtonItem();
            this.editFilterItem = new DevExpress.XtraBars.BarButtonItem();
            this.associatedDevicesEntry = new DevExpress.XtraBars.BarButtonItem();
            this.copyItem = new DevExpress.XtraBars.BarButtonItem();
            this.pasteItem = new DevExpress.XtraBars.BarButtonItem();
            this.filterTextEdit = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.contextMenu = new DevExpress.XtraBars.PopupMenu( this.components );
            this.refreshTimer = new System.Windows.Forms.Timer( this.components );
            this.filterPopupContainer = new DevExpress.XtraBars.PopupControlContainer( this.components );
            this.dateRange = new EventTimeFilterControl();
            this.flyoutPanel = new DevExpress.Utils.FlyoutPanel();
            this.flyoutPanelControl = new DevExpress.Utils.FlyoutPanelControl();
            this.logoPicture = new DevExpress.XtraEditors.PictureEdit();
            this.progressPanel = new DevExpress.XtraWaitForm.ProgressPanel();
            this.ToolTipController = new DevExpress.Utils.ToolTipController( this.components );
            this.helpItem = new DevExpress.XtraBars.BarButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fromDateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fromDateEdit.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toDateEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toDateEdit.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timePeriodEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timePeriodComboItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recentCountEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.recentUnitsEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeEdit.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.userPopupEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.userPopupContainer)).BeginInit();
            this.userPopupContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.filterTextEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterPopupContainer)).BeginInit();
            this.filterPopupContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flyoutPanel)).BeginInit();
            this.flyoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flyoutPanelControl)).BeginInit();
            this.flyoutPanelControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager
            // 
            this.barManager.AllowCustomization = false;
            this.barManager.AllowMoveBarOnToolbar = false;
            this.barManager.AllowQuickCustomization = false;
            this.barManager.AllowShowToolbarsPopup = false;
            this.barManager.Bars.AddRange( new DevExpress.XtraBars.Bar[] {
            this.topBar,
            this.bottomBar} );
            this.barManager.DockControls.Add( this.barDockTop );
            this.barManager.DockControls.Add( this.barDockBottom );
            this.barManager.DockControls.Add( this.barDockLeft );
            this.barManager.DockControls.Add( this.barDockRight );
            this.barManager.Form = this;
            this.barManager.Items.AddRange( new DevExpress.XtraBars.BarItem[] {
            this.LiveRefreshButton,
            this.DisplayThemeButton,
            this.primaryActionButton,
            this.exportItem,
            this.TextSearchItem,
            this.DateFromItem,
            this.DateToItem,
            this.SourceNameItem,
            this.TimePeriodItem,
            this.RecentAmountItem,
            this.RecentUnitsItem,
            this.printItem,
            this.saveLayoutItem,
            this.restoreLayoutItem,
            this.AssociateDevicesButton,
            this.showAllItem,
            this.columnsMenu,
            this.entity2Menu,
            this.entity3Menu,
            this.entity4Menu,
            this.entity5Menu,
            this.contextObjectMenu,
            this.otherObjectMenu,
            this.InvestigateEventTimeItem,
            this.InvestigateEventButton,
            this.countEditItem,
            this.saveItem,
            this.deleteItem,
            this.featureItem,
            this.createFilterItem,
            this.editFilterItem,
            this.associatedDevicesEntry,
            this.copyItem,
            this.pasteItem,
            this.helpItem} );
            this.barManager.MaxItemId = 58;
            this.barManager.RepositoryItems.AddRange( new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.searchTextEdit,
            this.fromDateEdit,
            this.toDateEdit,
            this.timePeriodEdit,
            this.recentCountEdit,
            this.recentUnitsEdit,
            this.timePeriodComboItem,
            this.filterTextEdit,
            this.dateRangeEdit,
            this.userPopupEdit} );
            // 
            // topBar
            // 
            this.topBar.BarName = "Review Filter Period";
            this.topBar.DockCol = 0;
            this.topBar.DockRow = 1;
            this.topBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.topBar.OptionsBar.AllowQuickCustomization = false;
            this.topBar.OptionsBar.DisableClose = true;
            this.topBar.OptionsBar.DisableCustomization = true;
            this.topBar.OptionsBar.UseWholeRow = true;
            this.topBar.Text = IXLAVO.Util.TS.Translate( "Review Options" );
            // 
            // bottomBar
            // 
            this.bottomBar.BarName = "Review Filter Options";
            this.bottomBar.DockCol = 0;
            this.bottomBar.DockRow = 0;
            this.bottomBar.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bottomBar.OptionsBar.AllowQuickCustomization = false;
            this.bottomBar.OptionsBar.DisableClose = true;
            this.bottomBar.OptionsBar.DisableCustomization = true;
            this.bottomBar.OptionsBar.UseWholeRow = true;
            this.bottomBar.Text = IXLAVO.Util.TS.Translate( "Custom 3" );
            // 
            // barDockTop
            // 
            this.barDockTop.CausesValidation = false;
            this.barDockTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockTop.Location = new System.Drawing.Point( 0, 0 );
            this.barDockTop.Manager = this.barManager;
            this.barDockTop.Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            this.barDockTop.Size = new System.Drawing.Size( 1281, 41 );
            // 
            // barDockBottom
            // 
            this.barDockBottom.CausesValidation = false;
            this.barDockBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockBottom.Location = new System.Drawing.Point( 0, 370 );
            this.barDockBottom.Manager = this.barManager;
            this.barDockBottom.Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            this.barDockBottom.Size = new System.Drawing.Size( 1281, 0 );
            // 
            // barDockLeft
            // 
            this.barDockLeft.CausesValidation = false;
            this.barDockLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockLeft.Location = new System.Drawing.Point( 0, 41 );
            this.barDockLeft.Manager = this.barManager;
            this.barDockLeft.Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            this.barDockLeft.Size = new System.Drawing.Size( 0, 329 );
            // 
            // barDockRight
            // 
            this.barDockRight.CausesValidation = false;
            this.barDockRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockRight.Location = new System.Drawing.Point( 1281, 41 );
            this.barDockRight.Manager = this.barManager;
            this.barDockRight.Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            this.barDockRight.Size = new System.Drawing.Size( 0, 329 );
            // 
            // LiveRefreshButton
            // 
            this.LiveRefreshButton.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.LiveRefreshButton.Caption = IXLAVO.Util.TS.Translate( "Live Refresh Pause/Enable" );
            this.LiveRefreshButton.Id = 43;
            this.LiveRefreshButton.ImageOptions.Image = ImageResources.DBEdit_Pause_16x16;
            this.LiveRefreshButton.Name = "btnPauseLiveRefresh";
            this.LiveRefreshButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.ToggleLiveRefresh );
            // 
            // DisplayThemeButton
            // 
            this.DisplayThemeButton.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.DisplayThemeButton.Caption = IXLAVO.Util.TS.Translate( "Edit Current Display Theme" );
            this.DisplayThemeButton.Id = 44;
            this.DisplayThemeButton.ImageOptions.SvgImage = ImageResources.DBEdit_DisplayTheme;
            this.DisplayThemeButton.Name = "btnCurrentDisplayTheme";
            this.DisplayThemeButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.ViewDisplayTheme );
            // 
            // primaryActionButton
            // 
            this.primaryActionButton.Caption = IXLAVO.Util.TS.Translate( "Copy Card Number" );
            this.primaryActionButton.Id = 0;
            this.primaryActionButton.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject( "btnCopyCardNumber.ImageOptions.Image" )));
            this.primaryActionButton.Name = "btnCopyCardNumber";
            this.primaryActionButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.CopyCardNumber );
            // 
            // exportItem
            // 
            this.exportItem.Caption = IXLAVO.Util.TS.Translate( "Enrol Sensor" );
            this.exportItem.Id = 0;
            this.exportItem.Name = "btnEnrolSensor";
            this.exportItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.EnrollRfSensor );
            // 
            // TextSearchItem
            // 
            this.TextSearchItem.AutoFillWidth = true;
            this.TextSearchItem.Caption = IXLAVO.Util.TS.Translate( "Text" );
            this.TextSearchItem.Edit = this.searchTextEdit;
            this.TextSearchItem.EditWidth = 225;
            this.TextSearchItem.Id = 6;
            this.TextSearchItem.Name = "itemMessage";
            // 
            // searchTextEdit
            // 
            this.searchTextEdit.AutoHeight = false;
            this.searchTextEdit.Name = "m_editMessage";
            // 
            // DateFromItem
            // 
            this.DateFromItem.Caption = IXLAVO.Util.TS.Translate( "From" );
            this.DateFromItem.Edit = this.fromDateEdit;
            this.DateFromItem.EditWidth = 250;
            this.DateFromItem.Id = 7;
            this.DateFromItem.Name = "itemFrom";
            this.DateFromItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // fromDateEdit
            // 
            this.fromDateEdit.AutoHeight = false;
            this.fromDateEdit.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)} );
            this.fromDateEdit.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            this.fromDateEdit.CalendarTimeProperties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
            this.fromDateEdit.DisplayFormat.FormatString = "g";
            this.fromDateEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.fromDateEdit.EditFormat.FormatString = "g";
            this.fromDateEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.fromDateEdit.Mask.EditMask = "g";
            this.fromDateEdit.Name = "m_editFromDate";
            // 
            // DateToItem
            // 
            this.DateToItem.Caption = IXLAVO.Util.TS.Translate( "To" );
            this.DateToItem.Edit = this.toDateEdit;
            this.DateToItem.EditWidth = 250;
            this.DateToItem.Id = 8;
            this.DateToItem.Name = "itemTo";
            this.DateToItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // toDateEdit
            // 
            this.toDateEdit.AutoHeight = false;
            this.toDateEdit.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)} );
            this.toDateEdit.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            this.toDateEdit.CalendarTimeProperties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
            this.toDateEdit.DisplayFormat.FormatString = "g";
            this.toDateEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.toDateEdit.EditFormat.FormatString = "g";
            this.toDateEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.toDateEdit.Mask.EditMask = "g";
            this.toDateEdit.Name = "m_editToDate";
            // 
            // SourceNameItem
            // 
            this.SourceNameItem.Caption = IXLAVO.Util.TS.Translate( "Source" );
            this.SourceNameItem.Edit = this.timePeriodEdit;
            this.SourceNameItem.EditWidth = 133;
            this.SourceNameItem.Id = 10;
            this.SourceNameItem.Name = "itemSource";
            // 
            // timePeriodEdit
            // 
            this.timePeriodEdit.AutoHeight = false;
            this.timePeriodEdit.Name = "m_editSource";
            // 
            // TimePeriodItem
            // 
            this.TimePeriodItem.Caption = IXLAVO.Util.TS.Translate( "Period" );
            this.TimePeriodItem.Edit = this.timePeriodComboItem;
            this.TimePeriodItem.EditWidth = 250;
            this.TimePeriodItem.Id = 11;
            this.TimePeriodItem.Name = "itemPeriod";
            // 
            // timePeriodComboItem
            // 
            this.timePeriodComboItem.AutoHeight = false;
            this.timePeriodComboItem.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)} );
            this.timePeriodComboItem.Name = "m_editReviewPeriod";
            this.timePeriodComboItem.SelectedIndexChanged += new System.EventHandler( this.OnTimePeriodSelected );
            this.timePeriodComboItem.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler( this.OnTimePeriodChanging );
            // 
            // RecentAmountItem
            // 
            this.RecentAmountItem.Caption = IXLAVO.Util.TS.Translate( "Last" );
            this.RecentAmountItem.Edit = this.recentCountEdit;
            this.RecentAmountItem.EditWidth = 100;
            this.RecentAmountItem.Id = 25;
            this.RecentAmountItem.Name = "itemRecentValue";
            // 
            // recentCountEdit
            // 
            this.recentCountEdit.AutoHeight = false;
            this.recentCountEdit.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
            this.recentCountEdit.IsFloatValue = false;
            this.recentCountEdit.Mask.EditMask = "N00";
            this.recentCountEdit.Name = "m_editRecentValue";
            // 
            // RecentUnitsItem
            // 
            this.RecentUnitsItem.Caption = IXLAVO.Util.TS.Translate( "Duration Units" );
            this.RecentUnitsItem.Edit = this.recentUnitsEdit;
            this.RecentUnitsItem.EditWidth = 150;
            this.RecentUnitsItem.Id = 26;
            this.RecentUnitsItem.Name = "itemRecentUnits";
            // 
            // recentUnitsEdit
            // 
            this.recentUnitsEdit.AutoHeight = false;
            this.recentUnitsEdit.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)} );
            this.recentUnitsEdit.Name = "m_editRecentUnits";
            // 
            // printItem
            // 
            this.printItem.Caption = IXLAVO.Util.TS.Translate( "Refresh Live" );
            this.printItem.Id = 27;
            this.printItem.Name = "itemRefreshLive";
            this.printItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.printItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.OnRefreshClicked );
            // 
            // saveLayoutItem
            // 
            this.saveLayoutItem.Caption = IXLAVO.Util.TS.Translate( "Create New User" );
            this.saveLayoutItem.Id = 32;
            this.saveLayoutItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject( "btnNewUser.ImageOptions.Image" )));
            this.saveLayoutItem.Name = "btnNewUser";
            this.saveLayoutItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.AddCardFromReview );
            // 
            // restoreLayoutItem
            // 
            this.restoreLayoutItem.Caption = IXLAVO.Util.TS.Translate( "Details..." );
            this.restoreLayoutItem.Id = 34;
            this.restoreLayoutItem.Name = "btnDetails";
            this.restoreLayoutItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.OpenReviewForm );
            // 
            // AssociateDevicesButton
            // 
            this.AssociateDevicesButton.Caption = IXLAVO.Util.TS.Translate( "Show CCTV Footage" );
            this.AssociateDevicesButton.Id = 41;
            this.AssociateDevicesButton.ImageOptions.SvgImage = ImageResources.DBEdit_IntegratedDevice_CCTVCamera;
            this.AssociateDevicesButton.Name = "btnShowCCTVFootage";
            this.AssociateDevicesButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.AssociateDevices );
            // 
            // showAllItem
            // 
            this.showAllItem.Caption = IXLAVO.Util.TS.Translate( "Print / Export CSV" );
            this.showAllItem.Id = 42;
            this.showAllItem.ImageOptions.Image = ImageResources.DBEdit_Print_16x16;
            this.showAllItem.Name = "btnPrintExport";
            this.showAllItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.ExportListing );
            // 
            // columnsMenu
            // 
            this.columnsMenu.Caption = IXLAVO.Util.TS.Translate( "Entity 1" );
            this.columnsMenu.Id = 36;
            this.columnsMenu.Name = "itemEntity1";
            // 
            // entity2Menu
            // 
            this.entity2Menu.Caption = IXLAVO.Util.TS.Translate( "Entity 2" );
            this.entity2Menu.Id = 37;
            this.entity2Menu.Name = "itemEntity2";
            // 
            // entity3Menu
            // 
            this.entity3Menu.Caption = IXLAVO.Util.TS.Translate( "Entity 3" );
            this.entity3Menu.Id = 38;
            this.entity3Menu.Name = "itemEntity3";
            // 
            // entity4Menu
            // 
            this.entity4Menu.Caption = IXLAVO.Util.TS.Translate( "Entity 4" );
            this.entity4Menu.Id = 39;
            this.entity4Menu.Name = "itemEntity4";
            // 
            // entity5Menu
            // 
            this.entity5Menu.Caption = IXLAVO.Util.TS.Translate( "Entity 5" );
            this.entity5Menu.Id = 40;
            this.entity5Menu.Name = "itemEntity5";
            // 
            // contextObjectMenu
            // 
            this.contextObjectMenu.Caption = IXLAVO.Util.TS.Translate( "Object 1" );
            this.contextObjectMenu.Id = 55;
            this.contextObjectMenu.Name = "itemObject1";
            // 
            // otherObjectMenu
            // 
            this.otherObjectMenu.Caption = IXLAVO.Util.TS.Translate( "Object 2" );
            this.otherObjectMenu.Id = 56;
            this.otherObjectMenu.Name = "itemObject2";
            // 
            // InvestigateEventTimeItem
            // 
            this.InvestigateEventTimeItem.Caption = IXLAVO.Util.TS.Translate( "Event Time: " );
            this.InvestigateEventTimeItem.Edit = this.dateRangeEdit;
            this.InvestigateEventTimeItem.EditWidth = 250;
            this.InvestigateEventTimeItem.Id = 44;
            this.InvestigateEventTimeItem.Name = "itemEventTime";
            this.InvestigateEventTimeItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            // 
            // dateRangeEdit
            // 
            this.dateRangeEdit.AutoHeight = false;
            this.dateRangeEdit.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)} );
            this.dateRangeEdit.CalendarTimeEditing = DevExpress.Utils.DefaultBoolean.True;
            this.dateRangeEdit.CalendarTimeProperties.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()} );
            this.dateRangeEdit.DisplayFormat.FormatString = "G";
            this.dateRangeEdit.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateRangeEdit.EditFormat.FormatString = "G";
            this.dateRangeEdit.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.dateRangeEdit.Mask.EditMask = "G";
            this.dateRangeEdit.Name = "m_editEventTime";
            // 
            // InvestigateEventButton
            // 
            this.InvestigateEventButton.Caption = IXLAVO.Util.TS.Translate( "-5 Minutes, +1 Hour" );
            this.InvestigateEventButton.Id = 47;
            this.InvestigateEventButton.Name = "itemEventOffsets";
            this.InvestigateEventButton.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            this.InvestigateEventButton.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.ShowDatePopup );
            // 
            // countEditItem
            // 
            this.countEditItem.Caption = IXLAVO.Util.TS.Translate( "Categories" );
            this.countEditItem.Edit = this.userPopupEdit;
            this.countEditItem.EditWidth = 200;
            this.countEditItem.Id = 48;
            this.countEditItem.Name = "itemTransition";
            // 
            // userPopupEdit
            // 
            this.userPopupEdit.AutoHeight = false;
            this.userPopupEdit.Buttons.AddRange( new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)} );
            this.userPopupEdit.Name = "popupContainerTransitions";
            this.userPopupEdit.NullText = "All Categories";
            this.userPopupEdit.PopupControl = this.userPopupContainer;
            this.userPopupEdit.ShowPopupCloseButton = false;
            this.userPopupEdit.QueryResultValue += new DevExpress.XtraEditors.Controls.QueryResultValueEventHandler( this.OnCountQueryValue );
            this.userPopupEdit.QueryDisplayText += new DevExpress.XtraEditors.Controls.QueryDisplayTextEventHandler( this.OnCountQueryDisplayText );
            // 
            // userPopupContainer
            // 
            this.userPopupContainer.Controls.Add( this.extraFilterHolder );
            this.userPopupContainer.Location = new System.Drawing.Point( 927, 32 );
            this.userPopupContainer.Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            this.userPopupContainer.Name = "popupContainerControlTransitions";
            this.userPopupContainer.Size = new System.Drawing.Size( 500, 500 );
            this.userPopupContainer.TabIndex = 10;
            // 
            // extraFilterHolder
            // 
            this.extraFilterHolder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.extraFilterHolder.Location = new System.Drawing.Point( 0, 0 );
            this.extraFilterHolder.Margin = new System.Windows.Forms.Padding( 6, 6, 6, 6 );
            this.extraFilterHolder.Name = "ctlReviewTransitionTree1";
            this.extraFilterHolder.ReloadDisplayText = true;
            this.extraFilterHolder.Size = new System.Drawing.Size( 500, 500 );
            this.extraFilterHolder.TabIndex = 0;
            // 
            // saveItem
            // 
            this.saveItem.Caption = IXLAVO.Util.TS.Translate( "Filter Results to Selected Categories" );
            this.saveItem.Id = 49;
            this.saveItem.Name = "btnIncludeTransition";
            this.saveItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.AddSelectedTransitions );
            // 
            // deleteItem
            // 
            this.deleteItem.Caption = IXLAVO.Util.TS.Translate( "Exclude Categories From Results" );
            this.deleteItem.Id = 50;
            this.deleteItem.Name = "btnExcludeTransition";
            this.deleteItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.RemoveSelectedTransitions );
            // 
            // featureItem
            // 
            this.featureItem.Caption = IXLAVO.Util.TS.Translate( "Investigate Event In All Review" );
            this.featureItem.Id = 51;
            this.featureItem.Name = "btnInvestigateInAllReview";
            this.featureItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.OpenInvestigation );
            // 
            // createFilterItem
            // 
            this.createFilterItem.Caption = IXLAVO.Util.TS.Translate( "Create Filter" );
            this.createFilterItem.Id = 52;
            this.createFilterItem.ImageOptions.SvgImage = ImageResources.DBEdit_Filter;
            this.createFilterItem.ImageOptions.SvgImageSize = new System.Drawing.Size( 16, 16 );
            this.createFilterItem.Name = "btnCreateFilter";
            this.createFilterItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.OpenTimeFilter );
            // 
            // editFilterItem
            // 
            this.editFilterItem.Caption = IXLAVO.Util.TS.Translate( "Show On Map" );
            this.editFilterItem.Id = 53;
            this.editFilterItem.ImageOptions.SvgImage = ImageResources.DBEdit_SchematicMap;
            this.editFilterItem.Name = "btnShowOnMap";
            this.editFilterItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.ShowReviewsInReport );
            // 
            // associatedDevicesEntry
            // 
            this.associatedDevicesEntry.Caption = IXLAVO.Util.TS.Translate( "Show On Map and Show Video" );
            this.associatedDevicesEntry.Id = 54;
            this.associatedDevicesEntry.ImageOptions.Image = ImageResources.DBEdit_SchematicAndCCTV_16x16;
            this.associatedDevicesEntry.Name = "btnShowOnMapAndShowCCTV";
            this.associatedDevicesEntry.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.AssociateAndReport );
            // 
            // copyItem
            // 
            this.copyItem.Caption = IXLAVO.Util.TS.Translate( "Save Evidence To Vault" );
            this.copyItem.Id = 53;
            this.copyItem.ImageOptions.SvgImage = ImageResources.DBEdit_EvidenceItem;
            this.copyItem.Name = "btnSaveEvidenceToVault";
            this.copyItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.PrintReview );
            // 
            // pasteItem
            // 
            this.pasteItem.Caption = IXLAVO.Util.TS.Translate( "Show Associated Evidence" );
            this.pasteItem.Id = 56;
            this.pasteItem.ImageOptions.SvgImage = ImageResources.DBEdit_EvidenceItem;
            this.pasteItem.Name = "btnShowEvidence";
            this.pasteItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.OpenEvidenceItem );
            // 
            // filterTextEdit
            // 
            this.filterTextEdit.AutoHeight = false;
            this.filterTextEdit.Name = "repositoryItemTextEdit1";
            // 
            // contextMenu
            // 
            this.contextMenu.Manager = this.barManager;
            this.contextMenu.Name = "m_contextMenu";
            this.contextMenu.CloseUp += new System.EventHandler( this.OnPopupHidden );
            // 
            // refreshTimer
            // 
            this.refreshTimer.Interval = 120000;
            this.refreshTimer.Tick += new System.EventHandler( this.OnIdleTick );
            // 
            // filterPopupContainer
            // 
            this.filterPopupContainer.AutoSize = true;
            this.filterPopupContainer.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.filterPopupContainer.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.filterPopupContainer.Controls.Add( this.dateRange );
            this.filterPopupContainer.Location = new System.Drawing.Point( 72, 64 );
            this.filterPopupContainer.Manager = this.barManager;
            this.filterPopupContainer.Name = "popupControlEventTimeFilter";
            this.filterPopupContainer.Size = new System.Drawing.Size( 498, 149 );
            this.filterPopupContainer.TabIndex = 5;
            this.filterPopupContainer.Visible = false;
            this.filterPopupContainer.CloseUp += new System.EventHandler( this.RefreshCaption );
            // 
            // dateRange
            // 
            this.dateRange.AutoSize = true;
            this.dateRange.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.dateRange.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dateRange.Location = new System.Drawing.Point( 0, 0 );
            this.dateRange.Margin = new System.Windows.Forms.Padding( 4 );
            this.dateRange.Name = "ctlReviewEventTimeFilter1";
            this.dateRange.Size = new System.Drawing.Size( 498, 149 );
            this.dateRange.TabIndex = 0;
            //
            // flyoutPanel
            //
            this.flyoutPanel.AutoSize = true;
            this.flyoutPanel.Controls.Add( this.flyoutPanelControl );
            this.flyoutPanel.Location = new System.Drawing.Point( 28, 221 );
            this.flyoutPanel.Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            this.flyoutPanel.Name = "flyoutQueryProgress";
            this.flyoutPanel.Options.AnchorType = DevExpress.Utils.Win.PopupToolWindowAnchor.Center;
            this.flyoutPanel.Options.AnimationType = DevExpress.Utils.Win.PopupToolWindowAnimation.Slide;
            this.flyoutPanel.OptionsBeakPanel.BeakLocation = DevExpress.Utils.BeakPanelBeakLocation.Left;
            this.flyoutPanel.OptionsBeakPanel.CloseOnOuterClick = false;
            this.flyoutPanel.OptionsButtonPanel.ButtonPanelContentAlignment = System.Drawing.ContentAlignment.MiddleCenter;
            this.flyoutPanel.OptionsButtonPanel.ButtonPanelHeight = 29;
            this.flyoutPanel.OptionsButtonPanel.ButtonPanelLocation = DevExpress.Utils.FlyoutPanelButtonPanelLocation.Bottom;
            buttonImageOptions1.SvgImage = ImageResources.Icon_Cross;
            buttonImageOptions1.SvgImageSize = new System.Drawing.Size( 16, 16 );
            buttonImageOptions2.SvgImage = ImageResources.Icon_Cross;
            buttonImageOptions2.SvgImageSize = new System.Drawing.Size( 16, 16 );
            this.flyoutPanel.OptionsButtonPanel.Buttons.AddRange( new DevExpress.XtraEditors.ButtonPanel.IBaseButton[] {
                new DevExpress.Utils.PeekFormButton( "Cancel", true, buttonImageOptions1, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "", -1, true, null, true, false, true, "cancel", -1, false ),
                new DevExpress.Utils.PeekFormButton( "Close", true, buttonImageOptions2, DevExpress.XtraBars.Docking2010.ButtonStyle.PushButton, "", -1, true, null, true, false, false, "close", -1, false )
                } );
            this.flyoutPanel.OptionsButtonPanel.ShowButtonPanel = true;
            this.flyoutPanel.OwnerControl = this;
            this.flyoutPanel.Padding = new System.Windows.Forms.Padding( 0, 0, 0, 29 );
            this.flyoutPanel.Size = new System.Drawing.Size( 440, 111 );
            this.flyoutPanel.TabIndex = 5;
            this.flyoutPanel.ButtonClick += new DevExpress.Utils.FlyoutPanelButtonClickEventHandler( this.OnFlyoutButtonClick );
            // 
            // flyoutPanelControl
            // 
            this.flyoutPanelControl.AutoSize = true;
            this.flyoutPanelControl.Controls.Add( this.logoPicture );
            this.flyoutPanelControl.Controls.Add( this.progressPanel );
            this.flyoutPanelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flyoutPanelControl.FlyoutPanel = this.flyoutPanel;
            this.flyoutPanelControl.Location = new System.Drawing.Point( 0, 0 );
            this.flyoutPanelControl.Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            this.flyoutPanelControl.Name = "flyoutQueryProgressPanel";
            this.flyoutPanelControl.Size = new System.Drawing.Size( 440, 82 );
            this.flyoutPanelControl.TabIndex = 0;
            //
            // logoPicture
            // 
            this.logoPicture.BackgroundImage = ImageResources.DBEdit_Config_Warning_48x48;
            this.logoPicture.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.logoPicture.Location = new System.Drawing.Point( 4, 15 );
            this.logoPicture.Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            this.logoPicture.MenuManager = this.barManager;
            this.logoPicture.Name = "pictureQueryProgressError";
            this.logoPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.logoPicture.Properties.Appearance.Options.UseBackColor = true;
            this.logoPicture.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.logoPicture.Properties.NullText = " ";
            this.logoPicture.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.logoPicture.Size = new System.Drawing.Size( 56, 54 );
            this.logoPicture.TabIndex = 1;
            this.logoPicture.Visible = false;
            //
            // progressPanel
            // 
            this.progressPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.progressPanel.Appearance.Options.UseBackColor = true;
            this.progressPanel.AppearanceCaption.Font = new System.Drawing.Font( "Microsoft Sans Serif", 12F );
            this.progressPanel.AppearanceCaption.Options.UseFont = true;
            this.progressPanel.AppearanceDescription.Font = new System.Drawing.Font( "Microsoft Sans Serif", 8.25F );
            this.progressPanel.AppearanceDescription.Options.UseFont = true;
            this.progressPanel.AutoHeight = true;
            this.progressPanel.AutoWidth = true;
            this.progressPanel.Caption = IXLAVO.Util.TS.Translate( "Updating Review Filter" );
            this.progressPanel.Description = IXLAVO.Util.TS.Translate( "0 Review Records Loaded" );
            this.progressPanel.Location = new System.Drawing.Point( 6, 6 );
            this.progressPanel.Margin = new System.Windows.Forms.Padding( 4, 4, 4, 4 );
            this.progressPanel.Name = "progressPanelQuery";
            this.progressPanel.Size = new System.Drawing.Size( 307, 51 );
            this.progressPanel.TabIndex = 0;
            this.progressPanel.Text = IXLAVO.Util.TS.Translate( "progressPanel1" );
            // 
            // helpItem
            // 
            this.helpItem.Caption = IXLAVO.Util.TS.Translate( "Copy Card Data" );
            this.helpItem.Id = 57;
            this.helpItem.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject( "btnCopyCardNumber.ImageOptions.Image" )));
            this.helpItem.Name = "btnCopyCardData";
            this.helpItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler( this.CopyCardData );
            // 
            // ReviewListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 9F, 19F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.userPopupContainer );
            this.Controls.Add( this.flyoutPanel );
            this.Controls.Add( this.barDockLeft );
            this.Controls.Add( this.barDockRight );
            this.Controls.Add( this.barDockBottom );
            this.Controls.Add( this.barDockTop );
            this.Margin = new System.Windows.Forms.Padding( 6, 6, 6, 6 );
            this.Name = "ctlReview";
            this.Size = new System.Drawing.Size( 1281, 370 );
            this.Controls.SetChildIndex( this.barDockTop, 0 );
            this.Controls.SetChildIndex( this.barDockBottom, 0 );
            this.Controls.SetChildIndex( this.barDockRight, 0 );
            this.Controls.SetChildIndex( this.barDockLeft, 0 );
            this.Controls.SetChildIndex( this.flyoutPanel, 0 );
            this.Controls.SetChildIndex( this.userPopupContainer, 0 );
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.searchTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fromDateEdit.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fromDateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toDateEdit.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toDateEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timePeriodEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timePeriodComboItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recentCountEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.recentUnitsEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeEdit.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dateRangeEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.userPopupEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.userPopupContainer)).EndInit();
            this.userPopupContainer.ResumeLayout( false );
            ((System.ComponentModel.ISupportInitialize)(this.filterTextEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.filterPopupContainer)).EndInit();
            this.filterPopupContainer.ResumeLayout( false );
            this.filterPopupContainer.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flyoutPanel)).EndInit();
            this.flyoutPanel.ResumeLayout( false );
            this.flyoutPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.flyoutPanelControl)).EndInit();
            this.flyoutPanelControl.ResumeLayout( false );
            ((System.ComponentModel.ISupportInitialize)(this.logoPicture.Properties)).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();
        }

        #endregion
    }
}
