namespace App.Schematics
{
    partial class DiscoverControllerForm
    {

        #region Private Members

		private System.ComponentModel.IContainer components;
		private DevExpress.XtraGrid.GridControl m_gridDiscoveredConctrollers;
		private DevExpress.XtraGrid.Views.Grid.GridView m_gridViewDiscoveredControllers;
		private DevExpress.XtraEditors.SimpleButton btnClose;
		private DevExpress.XtraEditors.TextEdit m_txtScanRangeNumHosts;
		private DevExpress.XtraEditors.TextEdit m_txtScanRangeIPAddress;
		private DevExpress.XtraGrid.GridControl m_gridScanStatus;
		private DevExpress.XtraGrid.Views.Grid.GridView m_gridViewScanStatus;
		private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar m_scanProgress;
		private System.Windows.Forms.BindingSource m_BindingSourceScanProgress;
		private DevExpress.XtraGrid.Columns.GridColumn m_colPanelServerName;
		private DevExpress.XtraGrid.Columns.GridColumn m_colProgressBar;
		private System.Windows.Forms.BindingSource m_bindingDiscoveredDevices;
		private DevExpress.XtraGrid.Columns.GridColumn m_columnServerID;
		private DevExpress.XtraGrid.Columns.GridColumn m_columnSerialNumber;
		private DevExpress.XtraGrid.Columns.GridColumn m_columnRemoteIPAddress;
		private DevExpress.XtraGrid.Columns.GridColumn m_columnIPAddress;
		private DevExpress.XtraGrid.Columns.GridColumn m_columnMACAddress;
		private DevExpress.XtraGrid.Columns.GridColumn m_columnVersionNumber;
		private DevExpress.XtraGrid.Columns.GridColumn m_columnHardwareRevision;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit m_repositoryItemEnrolButton;
		private DevExpress.XtraGrid.Columns.GridColumn m_columnEnrolled;
		private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit m_btnAlreadyEnrolled;
		private DevExpress.XtraEditors.SimpleButton btnScanRange;
		private DevExpress.XtraEditors.SimpleButton btnStandardScan;
		private System.Windows.Forms.Timer m_timerScanCompleteTimeout;
		private DevExpress.XtraLayout.LayoutControl layoutControl1;
		private DevExpress.XtraLayout.LayoutControlGroup Root;
		private DevExpress.XtraLayout.LayoutControlGroup layoutGroupDiscoveredControllers;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
		private DevExpress.XtraLayout.LayoutControlGroup layoutGroupScanStatus;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
		private DevExpress.XtraLayout.LayoutControlGroup layoutGroupControllerDiscoveryOptions;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
		private DevExpress.XtraLayout.LayoutControlItem layoutItemIPAddress;
		private DevExpress.XtraLayout.LayoutControlItem layoutItemNumberOfHosts;
		private DevExpress.XtraLayout.SimpleLabelItem lblScanIPAddressRange;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
		private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
		private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
		private DevExpress.XtraLayout.SplitterItem splitterItem1;

		#endregion
		#region Private Methods

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (this.components != null)) {
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions17 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject25 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject26 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject27 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject28 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions18 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject29 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject30 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject31 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject32 = new DevExpress.Utils.SerializableAppearanceObject();
            this.m_gridDiscoveredConctrollers = new DevExpress.XtraGrid.GridControl();
            this.m_bindingDiscoveredDevices = new System.Windows.Forms.BindingSource(this.components);
            this.m_gridViewDiscoveredControllers = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_columnServerID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_columnSerialNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_columnRemoteIPAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_columnIPAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_columnMACAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_columnVersionNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_columnHardwareRevision = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_columnEnrolled = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_repositoryItemEnrolButton = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.m_btnAlreadyEnrolled = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.m_gridScanStatus = new DevExpress.XtraGrid.GridControl();
            this.m_BindingSourceScanProgress = new System.Windows.Forms.BindingSource(this.components);
            this.m_gridViewScanStatus = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.m_colPanelServerName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_colProgressBar = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_scanProgress = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.btnScanRange = new DevExpress.XtraEditors.SimpleButton();
            this.m_txtScanRangeIPAddress = new DevExpress.XtraEditors.TextEdit();
            this.m_txtScanRangeNumHosts = new DevExpress.XtraEditors.TextEdit();
            this.btnStandardScan = new DevExpress.XtraEditors.SimpleButton();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutGroupDiscoveredControllers = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupScanStatus = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupControllerDiscoveryOptions = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemIPAddress = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemNumberOfHosts = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblScanIPAddressRange = new DevExpress.XtraLayout.SimpleLabelItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.m_timerScanCompleteTimeout = new System.Windows.Forms.Timer(this.components);
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridDiscoveredConctrollers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingDiscoveredDevices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewDiscoveredControllers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_repositoryItemEnrolButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnAlreadyEnrolled)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridScanStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_BindingSourceScanProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewScanStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_scanProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtScanRangeIPAddress.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtScanRangeNumHosts.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupDiscoveredControllers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupScanStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupControllerDiscoveryOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemIPAddress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemNumberOfHosts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScanIPAddressRange)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // m_gridDiscoveredConctrollers
            // 
            this.m_gridDiscoveredConctrollers.DataSource = this.m_bindingDiscoveredDevices;
            this.m_gridDiscoveredConctrollers.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            this.m_gridDiscoveredConctrollers.Location = new System.Drawing.Point(20, 52);
            this.m_gridDiscoveredConctrollers.MainView = this.m_gridViewDiscoveredControllers;
            this.m_gridDiscoveredConctrollers.Margin = new System.Windows.Forms.Padding(4);
            this.m_gridDiscoveredConctrollers.Name = "m_gridDiscoveredConctrollers";
            this.m_gridDiscoveredConctrollers.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_repositoryItemEnrolButton,
            this.m_btnAlreadyEnrolled});
            this.m_gridDiscoveredConctrollers.Size = new System.Drawing.Size(1743, 489);
            this.m_gridDiscoveredConctrollers.TabIndex = 0;
            this.m_gridDiscoveredConctrollers.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridViewDiscoveredControllers});
            // 
            // m_bindingDiscoveredDevices
            // 
            this.m_bindingDiscoveredDevices.DataSource = typeof(IXLAVO.Integriti.SharedTypes.RPCInterfaces.DiscoveredController);
            // 
            // m_gridViewDiscoveredControllers
            // 
            this.m_gridViewDiscoveredControllers.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_columnServerID,
            this.m_columnSerialNumber,
            this.m_columnRemoteIPAddress,
            this.m_columnIPAddress,
            this.m_columnMACAddress,
            this.m_columnVersionNumber,
            this.m_columnHardwareRevision,
            this.m_columnEnrolled});
            this.m_gridViewDiscoveredControllers.DetailHeight = 512;
            this.m_gridViewDiscoveredControllers.GridControl = this.m_gridDiscoveredConctrollers;
            this.m_gridViewDiscoveredControllers.Name = "m_gridViewDiscoveredControllers";
            this.m_gridViewDiscoveredControllers.OptionsClipboard.AllowCopy = DevExpress.Utils.DefaultBoolean.True;
            this.m_gridViewDiscoveredControllers.OptionsSelection.MultiSelect = true;
            this.m_gridViewDiscoveredControllers.OptionsView.ShowGroupPanel = false;
            this.m_gridViewDiscoveredControllers.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this._gridViewDiscoveredDevices_RowStyle);
            this.m_gridViewDiscoveredControllers.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this._gridViewDiscoveredDevices_CustomRowCellEdit);
            this.m_gridViewDiscoveredControllers.CustomUnboundColumnData += new DevExpress.XtraGrid.Views.Base.CustomColumnDataEventHandler(this.L_Discovered_Controllers_CustomUnboundColumnData);
            this.m_gridViewDiscoveredControllers.DoubleClick += new System.EventHandler(this._gridViewDiscoveredDevices_DoubleClick);
            // 
            // m_columnServerID
            // 
            this.m_columnServerID.Caption = IXLAVO.Util.TS.Translate("Server");
            this.m_columnServerID.FieldName = "Server";
            this.m_columnServerID.MinWidth = 30;
            this.m_columnServerID.Name = "colServerID";
            this.m_columnServerID.OptionsColumn.AllowFocus = false;
            this.m_columnServerID.UnboundType = DevExpress.Data.UnboundColumnType.String;
            this.m_columnServerID.Visible = true;
            this.m_columnServerID.VisibleIndex = 0;
            this.m_columnServerID.Width = 112;
            // 
            // m_columnSerialNumber
            // 
            this.m_columnSerialNumber.FieldName = "SerialNumber";
            this.m_columnSerialNumber.MinWidth = 30;
            this.m_columnSerialNumber.Name = "colSerialNumber";
            this.m_columnSerialNumber.OptionsColumn.AllowFocus = false;
            this.m_columnSerialNumber.Visible = true;
            this.m_columnSerialNumber.VisibleIndex = 1;
            this.m_columnSerialNumber.Width = 112;
            // 
            // m_columnRemoteIPAddress
            // 
            this.m_columnRemoteIPAddress.Caption = IXLAVO.Util.TS.Translate("Server IP Address");
            this.m_columnRemoteIPAddress.FieldName = "ServerPublicIP";
            this.m_columnRemoteIPAddress.MinWidth = 30;
            this.m_columnRemoteIPAddress.Name = "colRemoteIPAddress";
            this.m_columnRemoteIPAddress.OptionsColumn.AllowFocus = false;
            this.m_columnRemoteIPAddress.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.m_columnRemoteIPAddress.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            this.m_columnRemoteIPAddress.Width = 112;
            // 
            // m_columnIPAddress
            // 
            this.m_columnIPAddress.Caption = IXLAVO.Util.TS.Translate("Controller IP Address");
            this.m_columnIPAddress.FieldName = "ControllerPublicIP";
            this.m_columnIPAddress.MinWidth = 30;
            this.m_columnIPAddress.Name = "colIPAddress";
            this.m_columnIPAddress.OptionsColumn.AllowFocus = false;
            this.m_columnIPAddress.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            this.m_columnIPAddress.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            this.m_columnIPAddress.Visible = true;
            this.m_columnIPAddress.VisibleIndex = 2;
            this.m_columnIPAddress.Width = 112;
            // 
            // m_columnMACAddress
            // 
            this.m_columnMACAddress.FieldName = "MACAddress";
            this.m_columnMACAddress.MinWidth = 30;
            this.m_columnMACAddress.Name = "colMACAddress";
            this.m_columnMACAddress.OptionsColumn.AllowFocus = false;
            this.m_columnMACAddress.Visible = true;
            this.m_columnMACAddress.VisibleIndex = 3;
            this.m_columnMACAddress.Width = 112;
            // 
            // m_columnVersionNumber
            // 
            this.m_columnVersionNumber.FieldName = "Version";
            this.m_columnVersionNumber.MinWidth = 30;
            this.m_columnVersionNumber.Name = "colVersionNumber";
            this.m_columnVersionNumber.OptionsColumn.AllowFocus = false;
            this.m_columnVersionNumber.Visible = true;
            this.m_columnVersionNumber.VisibleIndex = 4;
            this.m_columnVersionNumber.Width = 112;
            // 
            // m_columnHardwareRevision
            // 
            this.m_columnHardwareRevision.FieldName = "HardwareRevision";
            this.m_columnHardwareRevision.MinWidth = 30;
            this.m_columnHardwareRevision.Name = "colHardwareRevision";
            this.m_columnHardwareRevision.OptionsColumn.AllowFocus = false;
            this.m_columnHardwareRevision.Width = 112;
            // 
            // m_columnEnrolled
            // 
            this.m_columnEnrolled.Caption = IXLAVO.Util.TS.Translate("Enrol");
            this.m_columnEnrolled.ColumnEdit = this.m_repositoryItemEnrolButton;
            this.m_columnEnrolled.MinWidth = 30;
            this.m_columnEnrolled.Name = "colEnrolButton";
            this.m_columnEnrolled.OptionsColumn.FixedWidth = true;
            this.m_columnEnrolled.Visible = true;
            this.m_columnEnrolled.VisibleIndex = 5;
            this.m_columnEnrolled.Width = 112;
            // 
            // m_repositoryItemEnrolButton
            // 
            this.m_repositoryItemEnrolButton.AutoHeight = false;
            editorButtonImageOptions17.Location = DevExpress.XtraEditors.ImageLocation.Default;
            this.m_repositoryItemEnrolButton.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "Enrol", -1, true, true, false, editorButtonImageOptions17, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject25, serializableAppearanceObject26, serializableAppearanceObject27, serializableAppearanceObject28, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.m_repositoryItemEnrolButton.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.m_repositoryItemEnrolButton.Name = "m_repositoryItemEnrolButton";
            this.m_repositoryItemEnrolButton.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.m_repositoryItemEnrolButton.Click += new System.EventHandler(this.btnEnrol_Click);
            // 
            // m_btnAlreadyEnrolled
            // 
            this.m_btnAlreadyEnrolled.AutoHeight = false;
            editorButtonImageOptions18.Location = DevExpress.XtraEditors.ImageLocation.Default;
            this.m_btnAlreadyEnrolled.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "Enrol", -1, false, true, false, editorButtonImageOptions18, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject29, serializableAppearanceObject30, serializableAppearanceObject31, serializableAppearanceObject32, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.m_btnAlreadyEnrolled.ButtonsStyle = DevExpress.XtraEditors.Controls.BorderStyles.HotFlat;
            this.m_btnAlreadyEnrolled.Name = "m_repositoryItemAlreadyEnrolled";
            this.m_btnAlreadyEnrolled.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.m_btnAlreadyEnrolled.Click += new System.EventHandler(this.btnEnrol_Click);
            // 
            // m_gridScanStatus
            // 
            this.m_gridScanStatus.DataSource = this.m_BindingSourceScanProgress;
            this.m_gridScanStatus.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            this.m_gridScanStatus.Location = new System.Drawing.Point(20, 608);
            this.m_gridScanStatus.MainView = this.m_gridViewScanStatus;
            this.m_gridScanStatus.Margin = new System.Windows.Forms.Padding(4);
            this.m_gridScanStatus.Name = "m_gridScanStatus";
            this.m_gridScanStatus.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_scanProgress});
            this.m_gridScanStatus.Size = new System.Drawing.Size(1743, 345);
            this.m_gridScanStatus.TabIndex = 0;
            this.m_gridScanStatus.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridViewScanStatus});
            // 
            // m_gridViewScanStatus
            // 
            this.m_gridViewScanStatus.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.m_colPanelServerName,
            this.m_colProgressBar});
            this.m_gridViewScanStatus.DetailHeight = 512;
            this.m_gridViewScanStatus.GridControl = this.m_gridScanStatus;
            this.m_gridViewScanStatus.Name = "m_gridViewScanStatus";
            this.m_gridViewScanStatus.OptionsBehavior.Editable = false;
            this.m_gridViewScanStatus.OptionsView.ShowGroupPanel = false;
            this.m_gridViewScanStatus.OptionsView.ShowIndicator = false;
            // 
            // m_colPanelServerName
            // 
            this.m_colPanelServerName.Caption = IXLAVO.Util.TS.Translate("Server");
            this.m_colPanelServerName.FieldName = "PanelServerName";
            this.m_colPanelServerName.MinWidth = 30;
            this.m_colPanelServerName.Name = "colPanelServerName";
            this.m_colPanelServerName.OptionsColumn.AllowFocus = false;
            this.m_colPanelServerName.OptionsColumn.FixedWidth = true;
            this.m_colPanelServerName.Visible = true;
            this.m_colPanelServerName.VisibleIndex = 0;
            this.m_colPanelServerName.Width = 316;
            // 
            // m_colProgressBar
            // 
            this.m_colProgressBar.Caption = IXLAVO.Util.TS.Translate("Progress");
            this.m_colProgressBar.ColumnEdit = this.m_scanProgress;
            this.m_colProgressBar.FieldName = "Description";
            this.m_colProgressBar.MinWidth = 30;
            this.m_colProgressBar.Name = "colDescription";
            this.m_colProgressBar.OptionsColumn.AllowFocus = false;
            this.m_colProgressBar.Visible = true;
            this.m_colProgressBar.VisibleIndex = 1;
            this.m_colProgressBar.Width = 858;
            // 
            // m_scanProgress
            // 
            this.m_scanProgress.Name = "m_scanProgress";
            this.m_scanProgress.PercentView = false;
            this.m_scanProgress.ShowTitle = true;
            this.m_scanProgress.CustomDisplayText += new DevExpress.XtraEditors.Controls.CustomDisplayTextEventHandler(this.L_repositoryItemProgress_CustomDisplayText);
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(1610, 1052);
            this.btnClose.Margin = new System.Windows.Forms.Padding(4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(153, 32);
            this.btnClose.StyleController = this.layoutControl1;
            this.btnClose.TabIndex = 7;
            this.btnClose.Text = IXLAVO.Util.TS.Translate("Close");
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.btnScanRange);
            this.layoutControl1.Controls.Add(this.btnClose);
            this.layoutControl1.Controls.Add(this.m_txtScanRangeIPAddress);
            this.layoutControl1.Controls.Add(this.m_txtScanRangeNumHosts);
            this.layoutControl1.Controls.Add(this.m_gridScanStatus);
            this.layoutControl1.Controls.Add(this.m_gridDiscoveredConctrollers);
            this.layoutControl1.Controls.Add(this.btnStandardScan);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new System.Drawing.Size(1783, 1104);
            this.layoutControl1.TabIndex = 1;
            this.layoutControl1.Text = IXLAVO.Util.TS.Translate("layoutControl1");
            // 
            // btnScanRange
            // 
            this.btnScanRange.ImageOptions.Image = ((System.Drawing.Image)(ImageResources.DBEdit_Search_Window_32x32));
            this.btnScanRange.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnScanRange.Location = new System.Drawing.Point(647, 1015);
            this.btnScanRange.Margin = new System.Windows.Forms.Padding(4);
            this.btnScanRange.Name = "btnScanRange";
            this.btnScanRange.Size = new System.Drawing.Size(236, 59);
            this.btnScanRange.StyleController = this.layoutControl1;
            this.btnScanRange.TabIndex = 6;
            this.btnScanRange.Text = IXLAVO.Util.TS.Translate("Scan Range");
            this.btnScanRange.Click += new System.EventHandler(this.m_btnScanRange_Click);
            // 
            // m_txtScanRangeIPAddress
            // 
            this.m_txtScanRangeIPAddress.Location = new System.Drawing.Point(431, 1028);
            this.m_txtScanRangeIPAddress.Margin = new System.Windows.Forms.Padding(4);
            this.m_txtScanRangeIPAddress.Name = "m_txtScanRangeIPAddress";
            this.m_txtScanRangeIPAddress.Properties.Mask.EditMask = "(([01]?[0-9]?[0-9])|(2[0-4][0-9])|(25[0-5]))\\.(([01]?[0-9]?[0-9])|(2[0-4][0-9])|(" +
    "25[0-5]))\\.(([01]?[0-9]?[0-9])|(2[0-4][0-9])|(25[0-5]))\\.(([01]?[0-9]?[0-9])|(2[" +
    "0-4][0-9])|(25[0-5]))";
            this.m_txtScanRangeIPAddress.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.m_txtScanRangeIPAddress.Size = new System.Drawing.Size(194, 26);
            this.m_txtScanRangeIPAddress.StyleController = this.layoutControl1;
            this.m_txtScanRangeIPAddress.TabIndex = 3;
            // 
            // m_txtScanRangeNumHosts
            // 
            this.m_txtScanRangeNumHosts.Location = new System.Drawing.Point(431, 1058);
            this.m_txtScanRangeNumHosts.Margin = new System.Windows.Forms.Padding(4);
            this.m_txtScanRangeNumHosts.Name = "m_txtScanRangeNumHosts";
            this.m_txtScanRangeNumHosts.Size = new System.Drawing.Size(194, 26);
            this.m_txtScanRangeNumHosts.StyleController = this.layoutControl1;
            this.m_txtScanRangeNumHosts.TabIndex = 5;
            // 
            // btnStandardScan
            // 
            this.btnStandardScan.ImageOptions.Image = ((System.Drawing.Image)(ImageResources.DBEdit_Search_Server_32x32));
            this.btnStandardScan.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnStandardScan.Location = new System.Drawing.Point(20, 1015);
            this.btnStandardScan.Margin = new System.Windows.Forms.Padding(4);
            this.btnStandardScan.Name = "btnStandardScan";
            this.btnStandardScan.Size = new System.Drawing.Size(161, 59);
            this.btnStandardScan.StyleController = this.layoutControl1;
            this.btnStandardScan.TabIndex = 0;
            this.btnStandardScan.Text = IXLAVO.Util.TS.Translate("Scan Local Network");
            this.btnStandardScan.Click += new System.EventHandler(this.m_btnStandardScan_Click);
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutGroupDiscoveredControllers,
            this.layoutGroupScanStatus,
            this.layoutGroupControllerDiscoveryOptions,
            this.splitterItem1});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(1783, 1104);
            this.Root.TextVisible = false;
            // 
            // layoutGroupDiscoveredControllers
            // 
            this.layoutGroupDiscoveredControllers.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutGroupDiscoveredControllers.Location = new System.Drawing.Point(0, 0);
            this.layoutGroupDiscoveredControllers.Name = "layoutGroupDiscoveredControllers";
            this.layoutGroupDiscoveredControllers.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            this.layoutGroupDiscoveredControllers.Size = new System.Drawing.Size(1763, 541);
            this.layoutGroupDiscoveredControllers.Text = IXLAVO.Util.TS.Translate("Discovered Controllers");
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.m_gridDiscoveredConctrollers;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(1747, 493);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutGroupScanStatus
            // 
            this.layoutGroupScanStatus.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2});
            this.layoutGroupScanStatus.Location = new System.Drawing.Point(0, 556);
            this.layoutGroupScanStatus.Name = "layoutGroupScanStatus";
            this.layoutGroupScanStatus.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            this.layoutGroupScanStatus.Size = new System.Drawing.Size(1763, 397);
            this.layoutGroupScanStatus.Text = IXLAVO.Util.TS.Translate("Scan Status");
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.m_gridScanStatus;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(1747, 349);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutGroupControllerDiscoveryOptions
            // 
            this.layoutGroupControllerDiscoveryOptions.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3,
            this.layoutItemIPAddress,
            this.layoutItemNumberOfHosts,
            this.lblScanIPAddressRange,
            this.emptySpaceItem1,
            this.layoutControlItem4,
            this.emptySpaceItem3,
            this.emptySpaceItem4,
            this.layoutControlItem5,
            this.emptySpaceItem2});
            this.layoutGroupControllerDiscoveryOptions.Location = new System.Drawing.Point(0, 953);
            this.layoutGroupControllerDiscoveryOptions.Name = "layoutGroupControllerDiscoveryOptions";
            this.layoutGroupControllerDiscoveryOptions.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            this.layoutGroupControllerDiscoveryOptions.Size = new System.Drawing.Size(1763, 131);
            this.layoutGroupControllerDiscoveryOptions.Text = IXLAVO.Util.TS.Translate("Controller Discovery Options");
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutControlItem3.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutControlItem3.Control = this.btnStandardScan;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(165, 83);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutItemIPAddress
            // 
            this.layoutItemIPAddress.Control = this.m_txtScanRangeIPAddress;
            this.layoutItemIPAddress.Location = new System.Drawing.Point(235, 23);
            this.layoutItemIPAddress.Name = "layoutItemIPAddress";
            this.layoutItemIPAddress.Size = new System.Drawing.Size(374, 30);
            this.layoutItemIPAddress.Text = IXLAVO.Util.TS.Translate("IP Address");
            this.layoutItemIPAddress.TextSize = new System.Drawing.Size(164, 19);
            // 
            // layoutItemNumberOfHosts
            // 
            this.layoutItemNumberOfHosts.Control = this.m_txtScanRangeNumHosts;
            this.layoutItemNumberOfHosts.Location = new System.Drawing.Point(235, 53);
            this.layoutItemNumberOfHosts.Name = "layoutItemNumberOfHosts";
            this.layoutItemNumberOfHosts.Size = new System.Drawing.Size(374, 30);
            this.layoutItemNumberOfHosts.Text = IXLAVO.Util.TS.Translate("Number of Hosts");
            this.layoutItemNumberOfHosts.TextSize = new System.Drawing.Size(164, 19);
            // 
            // lblScanIPAddressRange
            // 
            this.lblScanIPAddressRange.AllowHotTrack = false;
            this.lblScanIPAddressRange.Location = new System.Drawing.Point(235, 0);
            this.lblScanIPAddressRange.Name = "lblScanIPAddressRange";
            this.lblScanIPAddressRange.Size = new System.Drawing.Size(374, 23);
            this.lblScanIPAddressRange.Text = IXLAVO.Util.TS.Translate("Scan IP Address Range");
            this.lblScanIPAddressRange.TextSize = new System.Drawing.Size(164, 19);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(165, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(70, 83);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.ContentHorzAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.layoutControlItem4.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutControlItem4.Control = this.btnScanRange;
            this.layoutControlItem4.Location = new System.Drawing.Point(627, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(240, 83);
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(867, 0);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(723, 83);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.btnClose;
            this.layoutControlItem5.Location = new System.Drawing.Point(1590, 47);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(157, 36);
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(609, 0);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(18, 83);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(1590, 0);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(157, 47);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // m_timerScanCompleteTimeout
            // 
            this.m_timerScanCompleteTimeout.Tick += new System.EventHandler(this.m_timerScanCompleteTimeout_Tick);
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.Location = new System.Drawing.Point(0, 541);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(1763, 15);
            // 
            // frmDiscoverController
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(1783, 1104);
            this.Controls.Add(this.layoutControl1);
            this.IconOptions.ShowIcon = false;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmDiscoverController";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = IXLAVO.Util.TS.Translate("Discover Controllers");
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmDiscoverController_FormClosed);
            this.Shown += new System.EventHandler(this.frmDiscoverController_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.m_gridDiscoveredConctrollers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_bindingDiscoveredDevices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewDiscoveredControllers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_repositoryItemEnrolButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_btnAlreadyEnrolled)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridScanStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_BindingSourceScanProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridViewScanStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_scanProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_txtScanRangeIPAddress.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtScanRangeNumHosts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupDiscoveredControllers)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupScanStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupControllerDiscoveryOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemIPAddress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemNumberOfHosts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblScanIPAddressRange)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
		#endregion
	}
}
