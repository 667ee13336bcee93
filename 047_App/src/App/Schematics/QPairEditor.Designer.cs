using IXLAVO.Util;
namespace App.Schematics
{
    partial class QPairEditor
    {

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(QPairEditor));
            this.m_grid = new DevExpress.XtraGrid.GridControl();
            this.m_binding = new System.Windows.Forms.BindingSource(this.components);
            this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colAllowDeny = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editAllowDeny = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.m_images = new DevExpress.Utils.ImageCollection(this.components);
            this.colWhat = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editEntityLink = new IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit();
            this.colOptions = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colWhen = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editQualifierLink = new IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit();
            this.colInvert = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editEntityState = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.colTrash = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_editRemoveItem = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.m_editAreaOptions = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.m_popupAreaQPairParameters = new DevExpress.XtraEditors.PopupContainerControl();
            this.m_chkDisarm = new DevExpress.XtraEditors.CheckEdit();
            this.m_barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barMain = new DevExpress.XtraBars.Bar();
            this.btnAdd = new DevExpress.XtraBars.BarButtonItem();
            this.btnRemove = new DevExpress.XtraBars.BarButtonItem();
            this.btnMoveUp = new DevExpress.XtraBars.BarButtonItem();
            this.btnMoveDown = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.btnExtractPermissionGroup = new DevExpress.XtraBars.BarButtonItem();
            this.btnAlways = new DevExpress.XtraBars.BarButtonItem();
            this.btnSetQualifier = new DevExpress.XtraBars.BarButtonItem();
            this.btnRemoveQualifier = new DevExpress.XtraBars.BarButtonItem();
            this.btnSetStartEndDate = new DevExpress.XtraBars.BarButtonItem();
            this.btnRemoveStartEndDate = new DevExpress.XtraBars.BarButtonItem();
            this.m_chkArm = new DevExpress.XtraEditors.CheckEdit();
            this.m_chkCanAccessArea = new DevExpress.XtraEditors.CheckEdit();
            this.lblAccessControl = new DevExpress.XtraEditors.LabelControl();
            this.lblArmingOptions = new DevExpress.XtraEditors.LabelControl();
            this.m_editDoorOptions = new DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit();
            this.m_popupDoorQPairParameters = new DevExpress.XtraEditors.PopupContainerControl();
            this.m_chk2BadgeControl = new DevExpress.XtraEditors.CheckEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.m_chkDoorExit = new DevExpress.XtraEditors.CheckEdit();
            this.m_chkDoorEntry = new DevExpress.XtraEditors.CheckEdit();
            this.m_contextMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            this.m_whenDropdown = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_binding)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editAllowDeny)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_images)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntityLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editQualifierLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntityState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editRemoveItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editAreaOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_popupAreaQPairParameters)).BeginInit();
            this.m_popupAreaQPairParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkDisarm.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkArm.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkCanAccessArea.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDoorOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_popupDoorQPairParameters)).BeginInit();
            this.m_popupDoorQPairParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_chk2BadgeControl.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkDoorExit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkDoorEntry.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_contextMenu)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_whenDropdown)).BeginInit();
            this.SuspendLayout();
            // 
            // m_grid
            // 
            this.m_grid.AllowDrop = true;
            this.m_grid.DataSource = this.m_binding;
            this.m_grid.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // m_grid.EmbeddedNavigator
            // 
            this.m_grid.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            this.m_grid.Location = new System.Drawing.Point(0, 34);
            this.m_grid.MainView = this.m_gridView;
            this.m_grid.Margin = new System.Windows.Forms.Padding(4);
            this.m_grid.Name = "m_grid";
            this.m_grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_editEntityLink,
            this.m_editAllowDeny,
            this.m_editEntityState,
            this.m_editRemoveItem,
            this.m_editQualifierLink,
            this.m_editAreaOptions,
            this.m_editDoorOptions});
            this.m_grid.Size = new System.Drawing.Size(1032, 410);
            this.m_grid.TabIndex = 0;
            this.m_grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridView});
            this.m_grid.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
            this.m_grid.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOver);
            // 
            // m_binding
            // 
            this.m_binding.DataSource = typeof(IXLAVO.Integriti.DbObjects.QPair);
            this.m_binding.AddingNew += new System.ComponentModel.AddingNewEventHandler(this.m_binding_AddingNew);
            // 
            // m_gridView
            // 
            this.m_gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colAllowDeny,
            this.colWhat,
            this.colOptions,
            this.colWhen,
            this.colInvert,
            this.colTrash});
            this.m_gridView.GridControl = this.m_grid;
            this.m_gridView.Name = "m_gridView";
            this.m_gridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.m_gridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.m_gridView.OptionsBehavior.EditorShowMode = DevExpress.Utils.EditorShowMode.MouseDown;
            this.m_gridView.OptionsCustomization.AllowColumnMoving = false;
            this.m_gridView.OptionsCustomization.AllowGroup = false;
            this.m_gridView.OptionsCustomization.AllowSort = false;
            this.m_gridView.OptionsSelection.MultiSelect = true;
            this.m_gridView.OptionsSelection.ResetSelectionClickOutsideCheckboxSelector = true;
            this.m_gridView.OptionsView.ShowGroupPanel = false;
            this.m_gridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.OnMainViewRowCellStyle);
            this.m_gridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.m_gridView_RowStyle);
            this.m_gridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.ctlEditQPair_CustomRowCellEdit);
            this.m_gridView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.OnMainViewPopupMenuShowing);
            this.m_gridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.m_gridView_SelectionChanged);
            this.m_gridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.OnValueChanged);
            this.m_gridView.CustomColumnSort += new DevExpress.XtraGrid.Views.Base.CustomColumnSortEventHandler(this.OnMainViewCustomColumnSort);
            this.m_gridView.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.OnMainViewCustomUnboundColumnData);
            this.m_gridView.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.OnMainViewCustomColumnDisplayText);
            this.m_gridView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.m_gridView_MouseDown);
            this.m_gridView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMainViewMouseUp);
            this.m_gridView.MouseMove += new System.Windows.Forms.MouseEventHandler(this.m_gridView_MouseMove);
            // 
            // colAllowDeny
            // 
            this.colAllowDeny.Caption = TS.Translate(" ");
            this.colAllowDeny.ColumnEdit = this.m_editAllowDeny;
            this.colAllowDeny.FieldName = "Deny";
            this.colAllowDeny.Name = "colAllowDeny";
            this.colAllowDeny.OptionsColumn.FixedWidth = true;
            this.colAllowDeny.Visible = true;
            this.colAllowDeny.VisibleIndex = 0;
            this.colAllowDeny.Width = 65;
            // 
            // m_editAllowDeny
            // 
            this.m_editAllowDeny.AutoHeight = false;
            this.m_editAllowDeny.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editAllowDeny.Name = "m_editAllowDeny";
            this.m_editAllowDeny.SmallImages = this.m_images;
            // 
            // m_images
            // 
            this.m_images.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("m_images.ImageStream")));
            this.m_images.Images.SetKeyName(0, "DBEdit_QPair_Deny_16x16.png");
            this.m_images.Images.SetKeyName(1, "DBEdit_QPair_Allow_16x16.png");
            this.m_images.Images.SetKeyName(2, "DBEdit_Connection_Disconnected_16x16.png");
            this.m_images.Images.SetKeyName(3, "DBEdit_Connection_OK_16x16.png");
            // 
            // colWhat
            // 
            this.colWhat.Caption = TS.Translate("What");
            this.colWhat.ColumnEdit = this.m_editEntityLink;
            this.colWhat.FieldName = "What";
            this.colWhat.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.colWhat.Name = "colWhat";
            this.colWhat.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWhat.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedCell;
            this.colWhat.SortMode = DevExpress.XtraGrid.ColumnSortMode.Custom;
            this.colWhat.Visible = true;
            this.colWhat.VisibleIndex = 1;
            this.colWhat.Width = 215;
            // 
            // m_editEntityLink
            // 
            this.m_editEntityLink.AutoHeight = false;
            this.m_editEntityLink.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editEntityLink.Name = "m_editEntityLink";
            this.m_editEntityLink.ReadOnly = false;
            this.m_editEntityLink.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.dropEdit_ButtonPressed);
            // 
            // colOptions
            // 
            this.colOptions.Caption = TS.Translate("Options");
            this.colOptions.FieldName = "colOptions";
            this.colOptions.Name = "colOptions";
            this.colOptions.UnboundType = DevExpress.Data.UnboundColumnType.Object;
            this.colOptions.Visible = true;
            this.colOptions.VisibleIndex = 2;
            this.colOptions.Width = 68;
            // 
            // colWhen
            // 
            this.colWhen.Caption = TS.Translate("When");
            this.colWhen.ColumnEdit = this.m_editQualifierLink;
            this.colWhen.FieldName = "When";
            this.colWhen.Name = "colWhen";
            this.colWhen.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.colWhen.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedCell;
            this.colWhen.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            this.colWhen.Visible = true;
            this.colWhen.VisibleIndex = 3;
            this.colWhen.Width = 227;
            // 
            // m_editQualifierLink
            // 
            this.m_editQualifierLink.AutoHeight = false;
            this.m_editQualifierLink.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editQualifierLink.Name = "m_editQualifierLink";
            this.m_editQualifierLink.ReadOnly = false;
            this.m_editQualifierLink.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.whenSelect_ButtonPressed);
            this.m_editQualifierLink.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.m_editQualifierLink_CustomDisplayText);
            // 
            // colInvert
            // 
            this.colInvert.Caption = TS.Translate("Is");
            this.colInvert.ColumnEdit = this.m_editEntityState;
            this.colInvert.FieldName = "Invert";
            this.colInvert.Name = "colInvert";
            this.colInvert.Visible = true;
            this.colInvert.VisibleIndex = 4;
            this.colInvert.Width = 64;
            // 
            // m_editEntityState
            // 
            this.m_editEntityState.AutoHeight = false;
            this.m_editEntityState.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editEntityState.Name = "m_editEntityState";
            this.m_editEntityState.SmallImages = this.m_images;
            // 
            // colTrash
            // 
            this.colTrash.Caption = TS.Translate(" ");
            this.colTrash.ColumnEdit = this.m_editRemoveItem;
            this.colTrash.FieldName = "colTrash";
            this.colTrash.Name = "colTrash";
            this.colTrash.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.False;
            this.colTrash.OptionsColumn.AllowIncrementalSearch = false;
            this.colTrash.OptionsColumn.AllowMove = false;
            this.colTrash.OptionsColumn.AllowShowHide = false;
            this.colTrash.OptionsColumn.AllowSize = false;
            this.colTrash.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.False;
            this.colTrash.OptionsColumn.FixedWidth = true;
            this.colTrash.OptionsFilter.AllowAutoFilter = false;
            this.colTrash.OptionsFilter.AllowFilter = false;
            this.colTrash.UnboundType = DevExpress.Data.UnboundColumnType.Boolean;
            this.colTrash.Width = 20;
            // 
            // m_editRemoveItem
            // 
            this.m_editRemoveItem.AutoHeight = false;
            this.m_editRemoveItem.Image = ImageResources.DBEdit_Trashcan_16x16;
            this.m_editRemoveItem.ImageAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.m_editRemoveItem.Name = "m_editRemoveItem";
            this.m_editRemoveItem.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.OnTrashCan);
            // 
            // m_editAreaOptions
            // 
            this.m_editAreaOptions.AutoHeight = false;
            this.m_editAreaOptions.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editAreaOptions.Name = "m_editAreaOptions";
            this.m_editAreaOptions.PopupControl = this.m_popupAreaQPairParameters;
            this.m_editAreaOptions.QueryResultValue += new DevExpress.XtraEditors.Controls.QueryResultValueEventHandler(this.m_editAreaOptions_QueryResultValue);
            this.m_editAreaOptions.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.m_editAreaOptions_QueryPopUp);
            // 
            // m_popupAreaQPairParameters
            // 
            this.m_popupAreaQPairParameters.Controls.Add(this.m_chkDisarm);
            this.m_popupAreaQPairParameters.Controls.Add(this.m_chkArm);
            this.m_popupAreaQPairParameters.Controls.Add(this.m_chkCanAccessArea);
            this.m_popupAreaQPairParameters.Controls.Add(this.lblAccessControl);
            this.m_popupAreaQPairParameters.Controls.Add(this.lblArmingOptions);
            this.m_popupAreaQPairParameters.Location = new System.Drawing.Point(0, 357);
            this.m_popupAreaQPairParameters.Margin = new System.Windows.Forms.Padding(4);
            this.m_popupAreaQPairParameters.Name = "m_popupAreaQPairParameters";
            this.m_popupAreaQPairParameters.Size = new System.Drawing.Size(400, 85);
            this.m_popupAreaQPairParameters.TabIndex = 0;
            // 
            // m_chkDisarm
            // 
            this.m_chkDisarm.Location = new System.Drawing.Point(255, 6);
            this.m_chkDisarm.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkDisarm.MenuManager = this.m_barManager;
            this.m_chkDisarm.Name = "m_chkDisarm";
            this.m_chkDisarm.Properties.Caption = TS.Translate("Disarm");
            this.m_chkDisarm.Size = new System.Drawing.Size(112, 29);
            this.m_chkDisarm.TabIndex = 2;
            // 
            // m_barManager
            // 
            this.m_barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barMain});
            this.m_barManager.DockControls.Add(this.barDockControl1);
            this.m_barManager.DockControls.Add(this.barDockControl2);
            this.m_barManager.DockControls.Add(this.barDockControl3);
            this.m_barManager.DockControls.Add(this.barDockControl4);
            this.m_barManager.Form = this;
            this.m_barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnAdd,
            this.btnRemove,
            this.btnExtractPermissionGroup,
            this.btnAlways,
            this.btnSetQualifier,
            this.btnRemoveQualifier,
            this.btnSetStartEndDate,
            this.btnRemoveStartEndDate,
            this.btnMoveDown,
            this.btnMoveUp});
            this.m_barManager.MaxItemId = 12;
            // 
            // barMain
            // 
            this.barMain.BarName = "Tools";
            this.barMain.DockCol = 0;
            this.barMain.DockRow = 0;
            this.barMain.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barMain.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAdd),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRemove),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnMoveUp),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnMoveDown)});
            this.barMain.OptionsBar.AllowQuickCustomization = false;
            this.barMain.OptionsBar.DrawDragBorder = false;
            this.barMain.OptionsBar.UseWholeRow = true;
            this.barMain.Text = TS.Translate("Tools");
            // 
            // btnAdd
            // 
            this.btnAdd.Caption = TS.Translate("Add");
            this.btnAdd.Id = 0;
            this.btnAdd.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            this.btnAdd.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.onAdd);
            // 
            // btnRemove
            // 
            this.btnRemove.Caption = TS.Translate("Remove");
            this.btnRemove.Id = 1;
            this.btnRemove.ImageOptions.SvgImage = ImageResources.Icon_Minus;
            this.btnRemove.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnRemove.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.onRemove);
            // 
            // btnMoveUp
            // 
            this.btnMoveUp.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnMoveUp.Caption = TS.Translate("Move Up");
            this.btnMoveUp.Id = 11;
            this.btnMoveUp.ImageOptions.SvgImage = ImageResources.Icon_MoveUp;
            this.btnMoveUp.Name = "btnMoveUp";
            this.btnMoveUp.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MoveUp);
            // 
            // btnMoveDown
            // 
            this.btnMoveDown.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnMoveDown.Caption = TS.Translate("Move Down");
            this.btnMoveDown.Id = 10;
            this.btnMoveDown.ImageOptions.SvgImage = ImageResources.Icon_MoveDown;
            this.btnMoveDown.Name = "btnMoveDown";
            this.btnMoveDown.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.MoveDown);
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl1.Location = new System.Drawing.Point(0, 0);
            this.barDockControl1.Manager = this.m_barManager;
            this.barDockControl1.Margin = new System.Windows.Forms.Padding(4);
            this.barDockControl1.Size = new System.Drawing.Size(1032, 34);
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl2.Location = new System.Drawing.Point(0, 444);
            this.barDockControl2.Manager = this.m_barManager;
            this.barDockControl2.Margin = new System.Windows.Forms.Padding(4);
            this.barDockControl2.Size = new System.Drawing.Size(1032, 0);
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl3.Location = new System.Drawing.Point(0, 34);
            this.barDockControl3.Manager = this.m_barManager;
            this.barDockControl3.Margin = new System.Windows.Forms.Padding(4);
            this.barDockControl3.Size = new System.Drawing.Size(0, 410);
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl4.Location = new System.Drawing.Point(1032, 34);
            this.barDockControl4.Manager = this.m_barManager;
            this.barDockControl4.Margin = new System.Windows.Forms.Padding(4);
            this.barDockControl4.Size = new System.Drawing.Size(0, 410);
            // 
            // btnExtractPermissionGroup
            // 
            this.btnExtractPermissionGroup.Caption = TS.Translate("Move To New Permission Group");
            this.btnExtractPermissionGroup.Id = 2;
            this.btnExtractPermissionGroup.ImageOptions.SvgImage = ImageResources.DBEdit_PermissionGroup;
            this.btnExtractPermissionGroup.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnExtractPermissionGroup.Name = "btnExtractPermissionGroup";
            this.btnExtractPermissionGroup.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnExtractPermissionGroup.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.onContextMenu_MoveToNewPermissionGroup);
            // 
            // btnAlways
            // 
            this.btnAlways.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnAlways.Caption = TS.Translate("Always");
            this.btnAlways.Id = 3;
            this.btnAlways.ImageOptions.Image = ImageResources.DBEdit_OK_16x16;
            this.btnAlways.Name = "btnAlways";
            this.btnAlways.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.onContextMenu_DoubleClickSetWhenAlways);
            // 
            // btnSetQualifier
            // 
            this.btnSetQualifier.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnSetQualifier.Caption = TS.Translate("Choose When...");
            this.btnSetQualifier.Id = 4;
            this.btnSetQualifier.ImageOptions.Image = ImageResources.DBEdit_QPairChooseWhen_16x16;
            this.btnSetQualifier.Name = "btnSetQualifier";
            this.btnSetQualifier.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.onContextMenu_DoubleClickSetWhen);
            // 
            // btnRemoveQualifier
            // 
            this.btnRemoveQualifier.Caption = TS.Translate("Remove When");
            this.btnRemoveQualifier.Id = 5;
            this.btnRemoveQualifier.ImageOptions.Image = ImageResources.DBEdit_QPairRemoveWhen_16x16;
            this.btnRemoveQualifier.Name = "btnRemoveQualifier";
            this.btnRemoveQualifier.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.onContextMenu_DoubleClickRemoveWhen);
            // 
            // btnSetStartEndDate
            // 
            this.btnSetStartEndDate.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnSetStartEndDate.Caption = TS.Translate("Set Start/End Date...");
            this.btnSetStartEndDate.Id = 6;
            this.btnSetStartEndDate.ImageOptions.Image = ImageResources.DBEdit_DateTimeRangeSet_16x16;
            this.btnSetStartEndDate.Name = "btnSetStartEndDate";
            this.btnSetStartEndDate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnEditStartEndTime);
            // 
            // btnRemoveStartEndDate
            // 
            this.btnRemoveStartEndDate.Caption = TS.Translate("Clear Start/End Date");
            this.btnRemoveStartEndDate.Id = 7;
            this.btnRemoveStartEndDate.ImageOptions.Image = ImageResources.DBEdit_DateTimeRangeRemove_16x16_png;
            this.btnRemoveStartEndDate.Name = "btnRemoveStartEndDate";
            this.btnRemoveStartEndDate.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnRemoveStartEndTime);
            // 
            // m_chkArm
            // 
            this.m_chkArm.Location = new System.Drawing.Point(134, 6);
            this.m_chkArm.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkArm.MenuManager = this.m_barManager;
            this.m_chkArm.Name = "m_chkArm";
            this.m_chkArm.Properties.Caption = TS.Translate("Arm");
            this.m_chkArm.Size = new System.Drawing.Size(112, 29);
            this.m_chkArm.TabIndex = 1;
            // 
            // m_chkCanAccessArea
            // 
            this.m_chkCanAccessArea.Location = new System.Drawing.Point(134, 42);
            this.m_chkCanAccessArea.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkCanAccessArea.MenuManager = this.m_barManager;
            this.m_chkCanAccessArea.Name = "m_chkCanAccessArea";
            this.m_chkCanAccessArea.Properties.Caption = TS.Translate("Grant Access to Area");
            this.m_chkCanAccessArea.Size = new System.Drawing.Size(196, 29);
            this.m_chkCanAccessArea.TabIndex = 4;
            // 
            // lblAccessControl
            // 
            this.lblAccessControl.Location = new System.Drawing.Point(4, 47);
            this.lblAccessControl.Margin = new System.Windows.Forms.Padding(4);
            this.lblAccessControl.Name = "lblAccessControl";
            this.lblAccessControl.Size = new System.Drawing.Size(115, 19);
            this.lblAccessControl.TabIndex = 3;
            this.lblAccessControl.Text = TS.Translate("Access Control: ");
            // 
            // lblArmingOptions
            // 
            this.lblArmingOptions.Location = new System.Drawing.Point(4, 9);
            this.lblArmingOptions.Margin = new System.Windows.Forms.Padding(4);
            this.lblArmingOptions.Name = "lblArmingOptions";
            this.lblArmingOptions.Size = new System.Drawing.Size(64, 19);
            this.lblArmingOptions.TabIndex = 0;
            this.lblArmingOptions.Text = TS.Translate("Arming: ");
            // 
            // m_editDoorOptions
            // 
            this.m_editDoorOptions.AutoHeight = false;
            this.m_editDoorOptions.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_editDoorOptions.Name = "m_editDoorOptions";
            this.m_editDoorOptions.PopupControl = this.m_popupDoorQPairParameters;
            this.m_editDoorOptions.QueryResultValue += new DevExpress.XtraEditors.Controls.QueryResultValueEventHandler(this.m_editDoorOptions_QueryResultValue);
            this.m_editDoorOptions.QueryPopUp += new System.ComponentModel.CancelEventHandler(this.m_editDoorOptions_QueryPopUp);
            // 
            // m_popupDoorQPairParameters
            // 
            this.m_popupDoorQPairParameters.Controls.Add(this.m_chk2BadgeControl);
            this.m_popupDoorQPairParameters.Controls.Add(this.labelControl1);
            this.m_popupDoorQPairParameters.Controls.Add(this.m_chkDoorExit);
            this.m_popupDoorQPairParameters.Controls.Add(this.m_chkDoorEntry);
            this.m_popupDoorQPairParameters.Location = new System.Drawing.Point(4, 239);
            this.m_popupDoorQPairParameters.Margin = new System.Windows.Forms.Padding(4);
            this.m_popupDoorQPairParameters.Name = "m_popupDoorQPairParameters";
            this.m_popupDoorQPairParameters.Size = new System.Drawing.Size(396, 109);
            this.m_popupDoorQPairParameters.TabIndex = 5;
            // 
            // m_chk2BadgeControl
            // 
            this.m_chk2BadgeControl.Location = new System.Drawing.Point(129, 71);
            this.m_chk2BadgeControl.Margin = new System.Windows.Forms.Padding(4);
            this.m_chk2BadgeControl.MenuManager = this.m_barManager;
            this.m_chk2BadgeControl.Name = "m_chk2BadgeControl";
            this.m_chk2BadgeControl.Properties.Caption = TS.Translate("2 Badge Control");
            this.m_chk2BadgeControl.Size = new System.Drawing.Size(218, 29);
            this.m_chk2BadgeControl.TabIndex = 5;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(4, 13);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(115, 19);
            this.labelControl1.TabIndex = 4;
            this.labelControl1.Text = TS.Translate("Access Control: ");
            // 
            // m_chkDoorExit
            // 
            this.m_chkDoorExit.Location = new System.Drawing.Point(129, 40);
            this.m_chkDoorExit.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkDoorExit.MenuManager = this.m_barManager;
            this.m_chkDoorExit.Name = "m_chkDoorExit";
            this.m_chkDoorExit.Properties.Caption = TS.Translate("Permit Exit");
            this.m_chkDoorExit.Size = new System.Drawing.Size(218, 29);
            this.m_chkDoorExit.TabIndex = 2;
            // 
            // m_chkDoorEntry
            // 
            this.m_chkDoorEntry.Location = new System.Drawing.Point(129, 9);
            this.m_chkDoorEntry.Margin = new System.Windows.Forms.Padding(4);
            this.m_chkDoorEntry.MenuManager = this.m_barManager;
            this.m_chkDoorEntry.Name = "m_chkDoorEntry";
            this.m_chkDoorEntry.Properties.Caption = TS.Translate("Permit Entry");
            this.m_chkDoorEntry.Size = new System.Drawing.Size(147, 29);
            this.m_chkDoorEntry.TabIndex = 1;
            // 
            // m_contextMenu
            // 
            this.m_contextMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnExtractPermissionGroup, true)});
            this.m_contextMenu.Manager = this.m_barManager;
            this.m_contextMenu.Name = "m_contextMenu";
            // 
            // m_whenDropdown
            // 
            this.m_whenDropdown.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSetQualifier, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRemoveQualifier),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSetStartEndDate, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRemoveStartEndDate),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAlways, true)});
            this.m_whenDropdown.Manager = this.m_barManager;
            this.m_whenDropdown.Name = "m_whenDropdown";
            // 
            // ctlEditQPair
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_popupDoorQPairParameters);
            this.Controls.Add(this.m_popupAreaQPairParameters);
            this.Controls.Add(this.m_grid);
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl1);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ctlEditQPair";
            this.Size = new System.Drawing.Size(1032, 444);
            ((System.ComponentModel.ISupportInitialize)(this.m_grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_binding)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editAllowDeny)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_images)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntityLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editQualifierLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntityState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editRemoveItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editAreaOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_popupAreaQPairParameters)).EndInit();
            this.m_popupAreaQPairParameters.ResumeLayout(false);
            this.m_popupAreaQPairParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkDisarm.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkArm.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkCanAccessArea.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editDoorOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_popupDoorQPairParameters)).EndInit();
            this.m_popupDoorQPairParameters.ResumeLayout(false);
            this.m_popupDoorQPairParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_chk2BadgeControl.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkDoorExit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_chkDoorEntry.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_contextMenu)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_whenDropdown)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl m_grid;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
        private System.Windows.Forms.BindingSource m_binding;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit m_editEntityLink;
        private DevExpress.XtraGrid.Columns.GridColumn colAllowDeny;
        private DevExpress.XtraGrid.Columns.GridColumn colWhat;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_editAllowDeny;
        private DevExpress.XtraGrid.Columns.GridColumn colOptions;
        private DevExpress.XtraGrid.Columns.GridColumn colWhen;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_editEntityState;
        private DevExpress.XtraGrid.Columns.GridColumn colInvert;
        private DevExpress.Utils.ImageCollection m_images;
        private DevExpress.XtraGrid.Columns.GridColumn colTrash;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit m_editRemoveItem;
        private DevExpress.XtraBars.BarManager m_barManager;
        private DevExpress.XtraBars.Bar barMain;
        private DevExpress.XtraBars.BarButtonItem btnAdd;
        private DevExpress.XtraBars.BarButtonItem btnRemove;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit m_editQualifierLink;
        private DevExpress.XtraEditors.PopupContainerControl m_popupAreaQPairParameters;
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit m_editAreaOptions;
        private DevExpress.XtraEditors.CheckEdit m_chkArm;
        private DevExpress.XtraEditors.LabelControl lblAccessControl;
        private DevExpress.XtraEditors.LabelControl lblArmingOptions;
        private DevExpress.XtraEditors.CheckEdit m_chkCanAccessArea;
        private DevExpress.XtraBars.BarButtonItem btnExtractPermissionGroup;
        private DevExpress.XtraEditors.CheckEdit m_chkDisarm;
        private DevExpress.XtraBars.BarButtonItem btnAlways;
        private DevExpress.XtraBars.BarButtonItem btnSetQualifier;
        private DevExpress.XtraBars.BarButtonItem btnRemoveQualifier;
        private DevExpress.XtraEditors.Repository.RepositoryItemPopupContainerEdit m_editDoorOptions;
        private DevExpress.XtraEditors.PopupContainerControl m_popupDoorQPairParameters;
        private DevExpress.XtraEditors.CheckEdit m_chkDoorExit;
        private DevExpress.XtraEditors.CheckEdit m_chkDoorEntry;
        private DevExpress.XtraEditors.CheckEdit m_chk2BadgeControl;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraBars.BarButtonItem btnSetStartEndDate;
        private DevExpress.XtraBars.BarButtonItem btnRemoveStartEndDate;
        private DevExpress.XtraBars.PopupMenu m_contextMenu;
        private DevExpress.XtraBars.PopupMenu m_whenDropdown;
        private DevExpress.XtraBars.BarButtonItem btnMoveUp;
        private DevExpress.XtraBars.BarButtonItem btnMoveDown;
    }
}
