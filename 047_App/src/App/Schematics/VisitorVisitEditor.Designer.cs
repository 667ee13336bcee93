namespace App.Schematics
{
    partial class VisitorVisitEditor
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            components = new System.ComponentModel.Container();
            this.PhotoTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.visitorManagerVisitBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.ItemForPhoto = new DevExpress.XtraLayout.LayoutControlItem();
            this.m_layout = new IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl();
            this.btnScanVisitorID = new DevExpress.XtraEditors.SimpleButton();
            this.btnFetchVisitor = new DevExpress.XtraEditors.SimpleButton();
            this.textEditCustomField = new DevExpress.XtraEditors.TextEdit();
            this.irDateTimeOffsetEditCheckOutTime = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRDateTimeOffsetEdit();
            this.irDateTimeOffsetEditCheckInTime = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRDateTimeOffsetEdit();
            this.hyperLinkEditVisitConfig = new DevExpress.XtraEditors.HyperLinkEdit();
            this.irDateTimeOffsetScheduledEnd = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRDateTimeOffsetEdit();
            this.irDateTimeOffsetScheduledStart = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRDateTimeOffsetEdit();
            this.irHyperlinkEditHostUser = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.m_propertyGrid = new SearchablePropertyGrid();
            this.FirstNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.SecondNameTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.m_pictureEdit = new PhotoEditor();
            this.memoEditVisitorNotes = new DevExpress.XtraEditors.MemoEdit();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.groupBasicDetails = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutFirstName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutSecondName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemCustomField = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemScanVisitorIDButton = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemLookupButton = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblName = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutGroupProperties = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemUserProperties = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemVisitorNotes = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutVisitSettings = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlGroupVisitorSettings = new DevExpress.XtraLayout.LayoutControlGroup();
            this.grpVisitSettings = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItemAssociatedConfig = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemHostUser = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemStartTime = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemEndTime = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemCheckinTime = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItemCheckOutTime = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutPicture = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.PhotoTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitorManagerVisitBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForPhoto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).BeginInit();
            this.m_layout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.textEditCustomField.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.irDateTimeOffsetEditCheckOutTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.irDateTimeOffsetEditCheckOutTime.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.irDateTimeOffsetEditCheckInTime.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.irDateTimeOffsetEditCheckInTime.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEditVisitConfig.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.irDateTimeOffsetScheduledEnd.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.irDateTimeOffsetScheduledEnd.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.irDateTimeOffsetScheduledStart.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.irDateTimeOffsetScheduledStart.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.irHyperlinkEditHostUser.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.FirstNameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.SecondNameTextEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureEdit.PictureProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditVisitorNotes.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBasicDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutFirstName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutSecondName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLookupButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblName)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCustomField)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemScanVisitorIDButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemVisitorNotes)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemUserProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutVisitSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupVisitorSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpVisitSettings)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAssociatedConfig)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemHostUser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemStartTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemEndTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCheckinTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCheckOutTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutPicture)).BeginInit();
            this.SuspendLayout();
            // 
            // PhotoTextEdit
            // 
            this.PhotoTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.visitorManagerVisitBindingSource, "Visitor.Photo", true));
            this.PhotoTextEdit.Location = new System.Drawing.Point(609, 437);
            this.PhotoTextEdit.Name = "PhotoTextEdit";
            this.PhotoTextEdit.Size = new System.Drawing.Size(412, 20);
            this.PhotoTextEdit.TabIndex = 48;
            // 
            // visitorManagerVisitBindingSource
            // 
            this.visitorManagerVisitBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.VisitorManagerVisit);
            // 
            // ItemForPhoto
            // 
            this.ItemForPhoto.Control = this.PhotoTextEdit;
            this.ItemForPhoto.CustomizationFormText = IXLAVO.Util.TS.Translate("Photo");
            this.ItemForPhoto.Location = new System.Drawing.Point(0, 232);
            this.ItemForPhoto.Name = "ItemForPhoto";
            this.ItemForPhoto.Size = new System.Drawing.Size(541, 24);
            this.ItemForPhoto.Text = IXLAVO.Util.TS.Translate("Photo");
            this.ItemForPhoto.TextSize = new System.Drawing.Size(50, 20);
            // 
            // m_layout
            // 
            this.m_layout.Controls.Add(this.btnScanVisitorID);
            this.m_layout.Controls.Add(this.btnFetchVisitor);
            this.m_layout.Controls.Add(this.textEditCustomField);
            this.m_layout.Controls.Add(this.irDateTimeOffsetEditCheckOutTime);
            this.m_layout.Controls.Add(this.irDateTimeOffsetEditCheckInTime);
            this.m_layout.Controls.Add(this.hyperLinkEditVisitConfig);
            this.m_layout.Controls.Add(this.irDateTimeOffsetScheduledEnd);
            this.m_layout.Controls.Add(this.irDateTimeOffsetScheduledStart);
            this.m_layout.Controls.Add(this.irHyperlinkEditHostUser);
            this.m_layout.Controls.Add(this.m_propertyGrid);
            this.m_layout.Controls.Add(this.FirstNameTextEdit);
            this.m_layout.Controls.Add(this.SecondNameTextEdit);
            this.m_layout.Controls.Add(this.m_pictureEdit);
            this.m_layout.Controls.Add(this.memoEditVisitorNotes);
            this.m_layout.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layout.IsPerformingLayoutOperation = false;
            this.m_layout.Location = new System.Drawing.Point(0, 0);
            this.m_layout.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_layout.Name = "m_layout";
            this.m_layout.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(896, 179, 379, 732);
            this.m_layout.OptionsCustomizationForm.ShowLoadButton = false;
            this.m_layout.OptionsCustomizationForm.ShowSaveButton = false;
            this.m_layout.OptionsView.UseParentAutoScaleFactor = true;
            this.m_layout.Root = this.Root;
            this.m_layout.Size = new System.Drawing.Size(1023, 598);
            this.m_layout.TabIndex = 0;
            this.m_layout.Text = IXLAVO.Util.TS.Translate("dataLayoutControl1");
            this.m_layout.DefaultLayoutLoaded += new System.EventHandler(this.HandleDefaultLayoutLoaded);
            // 
            // btnScanVisitorID
            // 
            this.btnScanVisitorID.ImageOptions.Image = ImageResources.DBEdit_IntegratedDevice_Scanner_16x16;
            this.btnScanVisitorID.Location = new System.Drawing.Point(264, 153);
            this.btnScanVisitorID.Name = "btnScanVisitorID";
            this.btnScanVisitorID.Size = new System.Drawing.Size(125, 36);
            this.btnScanVisitorID.StyleController = this.m_layout;
            this.btnScanVisitorID.TabIndex = 87;
            this.btnScanVisitorID.Text = IXLAVO.Util.TS.Translate("Scan Visitor ID");
            this.btnScanVisitorID.Click += new System.EventHandler(this.btnScanVisitorID_Click);
            // 
            // btnFetchVisitor
            // 
            this.btnFetchVisitor.ImageOptions.SvgImage = ImageResources.Icon_Search;
            this.btnFetchVisitor.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnFetchVisitor.Location = new System.Drawing.Point(135, 153);
            this.btnFetchVisitor.Margin = new System.Windows.Forms.Padding(0);
            this.btnFetchVisitor.Name = "btnFetchVisitor";
            this.btnFetchVisitor.Padding = new System.Windows.Forms.Padding(7);
            this.btnFetchVisitor.Size = new System.Drawing.Size(125, 36);
            this.btnFetchVisitor.StyleController = this.m_layout;
            this.btnFetchVisitor.TabIndex = 86;
            this.btnFetchVisitor.Text = IXLAVO.Util.TS.Translate("Lookup");
            this.btnFetchVisitor.Click += new System.EventHandler(this.btnFetchVisitor_Click);
            // 
            // textEditCustomField
            // 
            this.textEditCustomField.Location = new System.Drawing.Point(135, 131);
            this.textEditCustomField.Name = "textEditCustomField";
            this.textEditCustomField.Size = new System.Drawing.Size(254, 20);
            this.textEditCustomField.StyleController = this.m_layout;
            this.textEditCustomField.TabIndex = 85;
            // 
            // irDateTimeOffsetEditCheckOutTime
            // 
            this.irDateTimeOffsetEditCheckOutTime.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.visitorManagerVisitBindingSource, "CheckOutTime", true));
            this.irDateTimeOffsetEditCheckOutTime.EditValue = new System.DateTimeOffset(new System.DateTime(1, 1, 1, 0, 0, 0, 0), new System.TimeSpan(0, 0, 0, 0, 0));
            this.irDateTimeOffsetEditCheckOutTime.Enabled = false;
            this.irDateTimeOffsetEditCheckOutTime.Location = new System.Drawing.Point(16, 439);
            this.irDateTimeOffsetEditCheckOutTime.Name = "irDateTimeOffsetEditCheckOutTime";
            this.irDateTimeOffsetEditCheckOutTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.irDateTimeOffsetEditCheckOutTime.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.irDateTimeOffsetEditCheckOutTime.Properties.EnableOffsetEditor = true;
            this.irDateTimeOffsetEditCheckOutTime.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.irDateTimeOffsetEditCheckOutTime.Properties.MaskSettings.Set("mask", "G");
            this.irDateTimeOffsetEditCheckOutTime.Properties.ReadOnly = true;
            this.irDateTimeOffsetEditCheckOutTime.Size = new System.Drawing.Size(372, 20);
            this.irDateTimeOffsetEditCheckOutTime.StyleController = this.m_layout;
            this.irDateTimeOffsetEditCheckOutTime.TabIndex = 83;
            // 
            // irDateTimeOffsetEditCheckInTime
            // 
            this.irDateTimeOffsetEditCheckInTime.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.visitorManagerVisitBindingSource, "CheckInTime", true));
            this.irDateTimeOffsetEditCheckInTime.EditValue = new System.DateTimeOffset(new System.DateTime(1, 1, 1, 0, 0, 0, 0), new System.TimeSpan(0, 0, 0, 0, 0));
            this.irDateTimeOffsetEditCheckInTime.Enabled = false;
            this.irDateTimeOffsetEditCheckInTime.Location = new System.Drawing.Point(16, 399);
            this.irDateTimeOffsetEditCheckInTime.Name = "irDateTimeOffsetEditCheckInTime";
            this.irDateTimeOffsetEditCheckInTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.irDateTimeOffsetEditCheckInTime.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.irDateTimeOffsetEditCheckInTime.Properties.EnableOffsetEditor = true;
            this.irDateTimeOffsetEditCheckInTime.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.irDateTimeOffsetEditCheckInTime.Properties.MaskSettings.Set("mask", "G");
            this.irDateTimeOffsetEditCheckInTime.Properties.ReadOnly = true;
            this.irDateTimeOffsetEditCheckInTime.Size = new System.Drawing.Size(372, 20);
            this.irDateTimeOffsetEditCheckInTime.StyleController = this.m_layout;
            this.irDateTimeOffsetEditCheckInTime.TabIndex = 82;
            // 
            // hyperLinkEditVisitConfig
            // 
            this.hyperLinkEditVisitConfig.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.visitorManagerVisitBindingSource, "AssociatedVisitConfiguration", true));
            this.hyperLinkEditVisitConfig.Enabled = false;
            this.hyperLinkEditVisitConfig.Location = new System.Drawing.Point(16, 239);
            this.hyperLinkEditVisitConfig.Name = "hyperLinkEditVisitConfig";
            this.hyperLinkEditVisitConfig.Properties.ReadOnly = true;
            this.hyperLinkEditVisitConfig.Properties.SingleClick = false;
            this.hyperLinkEditVisitConfig.Properties.StartLinkOnClickingEmptySpace = false;
            this.hyperLinkEditVisitConfig.Size = new System.Drawing.Size(372, 20);
            this.hyperLinkEditVisitConfig.StyleController = this.m_layout;
            this.hyperLinkEditVisitConfig.TabIndex = 81;
            // 
            // irDateTimeOffsetScheduledEnd
            // 
            this.irDateTimeOffsetScheduledEnd.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.visitorManagerVisitBindingSource, "ScheduledDepatureTime", true));
            this.irDateTimeOffsetScheduledEnd.EditValue = new System.DateTimeOffset(new System.DateTime(1, 1, 1, 0, 0, 0, 0), new System.TimeSpan(0, 0, 0, 0, 0));
            this.irDateTimeOffsetScheduledEnd.Location = new System.Drawing.Point(16, 359);
            this.irDateTimeOffsetScheduledEnd.Name = "irDateTimeOffsetScheduledEnd";
            this.irDateTimeOffsetScheduledEnd.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.irDateTimeOffsetScheduledEnd.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.irDateTimeOffsetScheduledEnd.Properties.DisplayFormat.FormatString = "G";
            this.irDateTimeOffsetScheduledEnd.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.irDateTimeOffsetScheduledEnd.Properties.EditFormat.FormatString = "G";
            this.irDateTimeOffsetScheduledEnd.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.irDateTimeOffsetScheduledEnd.Properties.EnableOffsetEditor = true;
            this.irDateTimeOffsetScheduledEnd.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.irDateTimeOffsetScheduledEnd.Properties.MaskSettings.Set("mask", "G");
            this.irDateTimeOffsetScheduledEnd.Size = new System.Drawing.Size(372, 20);
            this.irDateTimeOffsetScheduledEnd.StyleController = this.m_layout;
            this.irDateTimeOffsetScheduledEnd.TabIndex = 80;
            // 
            // irDateTimeOffsetScheduledStart
            // 
            this.irDateTimeOffsetScheduledStart.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.visitorManagerVisitBindingSource, "ScheduledArrivalTime", true));
            this.irDateTimeOffsetScheduledStart.EditValue = new System.DateTimeOffset(new System.DateTime(1, 1, 1, 0, 0, 0, 0), new System.TimeSpan(0, 0, 0, 0, 0));
            this.irDateTimeOffsetScheduledStart.Location = new System.Drawing.Point(16, 319);
            this.irDateTimeOffsetScheduledStart.Name = "irDateTimeOffsetScheduledStart";
            this.irDateTimeOffsetScheduledStart.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.irDateTimeOffsetScheduledStart.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.irDateTimeOffsetScheduledStart.Properties.DisplayFormat.FormatString = "G";
            this.irDateTimeOffsetScheduledStart.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.irDateTimeOffsetScheduledStart.Properties.EditFormat.FormatString = "G";
            this.irDateTimeOffsetScheduledStart.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.irDateTimeOffsetScheduledStart.Properties.EnableOffsetEditor = true;
            this.irDateTimeOffsetScheduledStart.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.irDateTimeOffsetScheduledStart.Properties.MaskSettings.Set("mask", "G");
            this.irDateTimeOffsetScheduledStart.Size = new System.Drawing.Size(372, 20);
            this.irDateTimeOffsetScheduledStart.StyleController = this.m_layout;
            this.irDateTimeOffsetScheduledStart.TabIndex = 79;
            this.irDateTimeOffsetScheduledStart.EditValueChanged += new System.EventHandler(this.irDateTimeOffsetScheduledStart_EditValueChanged);
            // 
            // irHyperlinkEditHostUser
            // 
            this.irHyperlinkEditHostUser.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.visitorManagerVisitBindingSource, "HostUser", true));
            this.irHyperlinkEditHostUser.Location = new System.Drawing.Point(16, 279);
            this.irHyperlinkEditHostUser.Name = "irHyperlinkEditHostUser";
            this.irHyperlinkEditHostUser.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.irHyperlinkEditHostUser.Properties.ReadOnly = false;
            this.irHyperlinkEditHostUser.Size = new System.Drawing.Size(372, 20);
            this.irHyperlinkEditHostUser.StyleController = this.m_layout;
            this.irHyperlinkEditHostUser.TabIndex = 78;
            this.irHyperlinkEditHostUser.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.irHyperlinkEditHostUser_ButtonPressed);
            // 
            // m_propertyGrid
            // 
            this.m_propertyGrid.DisplayMode = IXLAVO.UI.ctlIRSearchablePropertyGrid.PropertyGridDisplayMode.Default;
            this.m_propertyGrid.EnableContextMenu = true;
            this.m_propertyGrid.Location = new System.Drawing.Point(407, 41);
            this.m_propertyGrid.Margin = new System.Windows.Forms.Padding(4, 5, 4, 5);
            this.m_propertyGrid.MultiSelectEditMode = false;
            this.m_propertyGrid.Name = "m_propertyGrid";
            this.m_propertyGrid.ShowRootCategories = true;
            this.m_propertyGrid.Size = new System.Drawing.Size(603, 375);
            this.m_propertyGrid.TabIndex = 71;
            this.m_propertyGrid.RowVisible += new System.EventHandler<IXLAVO.UI.RowVisibleEventArgs>(this.propertyGrid_PropertyGridIsRow_GetVisisble);
            // 
            // FirstNameTextEdit
            // 
            this.FirstNameTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.visitorManagerVisitBindingSource, "Visitor.FirstName", true));
            this.FirstNameTextEdit.Location = new System.Drawing.Point(135, 55);
            this.FirstNameTextEdit.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.FirstNameTextEdit.Name = "FirstNameTextEdit";
            this.FirstNameTextEdit.Size = new System.Drawing.Size(254, 20);
            this.FirstNameTextEdit.StyleController = this.m_layout;
            this.FirstNameTextEdit.TabIndex = 4;
            this.FirstNameTextEdit.Validated += new System.EventHandler(this.FirstNameTextEdit_Validated);
            // 
            // SecondNameTextEdit
            // 
            this.SecondNameTextEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.visitorManagerVisitBindingSource, "Visitor.SecondName", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.SecondNameTextEdit.Location = new System.Drawing.Point(135, 93);
            this.SecondNameTextEdit.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.SecondNameTextEdit.Name = "SecondNameTextEdit";
            this.SecondNameTextEdit.Size = new System.Drawing.Size(254, 20);
            this.SecondNameTextEdit.StyleController = this.m_layout;
            this.SecondNameTextEdit.TabIndex = 5;
            this.SecondNameTextEdit.Validated += new System.EventHandler(this.FirstNameTextEdit_Validated);
            // 
            // m_pictureEdit
            // 
            this.m_pictureEdit.Location = new System.Drawing.Point(12, 12);
            this.m_pictureEdit.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.m_pictureEdit.Name = "m_pictureEdit";
            this.m_pictureEdit.PictureProperties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.m_pictureEdit.PictureProperties.Appearance.Options.UseBackColor = true;
            this.m_pictureEdit.PictureProperties.EditMenuItemAlwaysEnabled = true;
            this.m_pictureEdit.PictureProperties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.m_pictureEdit.PictureProperties.ShowEditMenuItem = DevExpress.Utils.DefaultBoolean.True;
            this.m_pictureEdit.PictureProperties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            this.m_pictureEdit.Size = new System.Drawing.Size(116, 180);
            this.m_pictureEdit.StyleController = this.m_layout;
            this.m_pictureEdit.TabIndex = 16;
            this.m_pictureEdit.EditValueChanged += new System.EventHandler(this.m_pictureEdit_EditValueChanged);
            this.m_pictureEdit.DoubleClick += new System.EventHandler(this.m_pictureEdit_DoubleClick);
            // 
            // memoEditVisitorNotes
            // 
            this.memoEditVisitorNotes.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.visitorManagerVisitBindingSource, "VisitNotes", true));
            this.memoEditVisitorNotes.Location = new System.Drawing.Point(407, 436);
            this.memoEditVisitorNotes.Name = "memoEditVisitorNotes";
            this.memoEditVisitorNotes.Size = new System.Drawing.Size(603, 149);
            this.memoEditVisitorNotes.StyleController = this.m_layout;
            this.memoEditVisitorNotes.TabIndex = 77;
            // 
            // Root
            // 
            this.Root.AllowDrawBackground = false;
            this.Root.CustomizationFormText = IXLAVO.Util.TS.Translate("Main Layout Group");
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.splitterItem1,
            this.groupBasicDetails,
            this.layoutGroupProperties,
            this.layoutVisitSettings,
            this.layoutPicture});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(1023, 598);
            this.Root.Text = IXLAVO.Util.TS.Translate("Main Layout Group");
            this.Root.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.CustomizationFormText = IXLAVO.Util.TS.Translate("splitterItem1");
            this.splitterItem1.Location = new System.Drawing.Point(384, 0);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new System.Drawing.Size(10, 578);
            // 
            // groupBasicDetails
            // 
            this.groupBasicDetails.CustomizationFormText = IXLAVO.Util.TS.Translate("Basic Details Group");
            this.groupBasicDetails.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutFirstName,
            this.layoutSecondName,
            this.layoutControlItemCustomField,
            this.layoutControlItemScanVisitorIDButton,
            this.layoutControlItemLookupButton,
            this.lblName});
            this.groupBasicDetails.Location = new System.Drawing.Point(120, 0);
            this.groupBasicDetails.Name = "groupBasicDetails";
            this.groupBasicDetails.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.groupBasicDetails.Size = new System.Drawing.Size(264, 184);
            this.groupBasicDetails.Text = IXLAVO.Util.TS.Translate("Basic Details Group");
            this.groupBasicDetails.TextVisible = false;
            // 
            // layoutFirstName
            // 
            this.layoutFirstName.Control = this.FirstNameTextEdit;
            this.layoutFirstName.CustomizationFormText = IXLAVO.Util.TS.Translate("First Name(s)");
            this.layoutFirstName.Location = new System.Drawing.Point(0, 24);
            this.layoutFirstName.MinSize = new System.Drawing.Size(100, 38);
            this.layoutFirstName.Name = "layoutFirstName";
            this.layoutFirstName.Size = new System.Drawing.Size(258, 38);
            this.layoutFirstName.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutFirstName.Text = IXLAVO.Util.TS.Translate("First Name(s)");
            this.layoutFirstName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutFirstName.TextSize = new System.Drawing.Size(159, 13);
            // 
            // layoutSecondName
            // 
            this.layoutSecondName.Control = this.SecondNameTextEdit;
            this.layoutSecondName.CustomizationFormText = IXLAVO.Util.TS.Translate("Second Name");
            this.layoutSecondName.Location = new System.Drawing.Point(0, 62);
            this.layoutSecondName.MinSize = new System.Drawing.Size(100, 38);
            this.layoutSecondName.Name = "layoutSecondName";
            this.layoutSecondName.Size = new System.Drawing.Size(258, 38);
            this.layoutSecondName.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutSecondName.Text = IXLAVO.Util.TS.Translate("Second Name");
            this.layoutSecondName.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutSecondName.TextSize = new System.Drawing.Size(159, 13);
            // 
            // layoutControlItemLookupButton
            // 
            this.layoutControlItemLookupButton.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutControlItemLookupButton.Control = this.btnFetchVisitor;
            this.layoutControlItemLookupButton.Location = new System.Drawing.Point(0, 138);
            this.layoutControlItemLookupButton.Name = "layoutControlItemLookupButton";
            this.layoutControlItemLookupButton.Size = new System.Drawing.Size(129, 40);
            this.layoutControlItemLookupButton.Text = IXLAVO.Util.TS.Translate("Lookup");
            this.layoutControlItemLookupButton.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemLookupButton.TextVisible = false;
            // 
            // lblName
            // 
            this.lblName.AllowHotTrack = false;
            this.lblName.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 12F);
            this.lblName.AppearanceItemCaption.Options.UseFont = true;
            this.lblName.Location = new System.Drawing.Point(0, 0);
            this.lblName.MinSize = new System.Drawing.Size(100, 24);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(258, 24);
            this.lblName.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lblName.Text = IXLAVO.Util.TS.Translate("  ");
            this.lblName.TextSize = new System.Drawing.Size(159, 19);
            this.lblName.TextChanged += new System.EventHandler(this.lblName_TextChanged);
            // 
            // layoutControlItemCustomField
            // 
            this.layoutControlItemCustomField.Control = this.textEditCustomField;
            this.layoutControlItemCustomField.Location = new System.Drawing.Point(0, 100);
            this.layoutControlItemCustomField.MinSize = new System.Drawing.Size(67, 38);
            this.layoutControlItemCustomField.Name = "layoutControlItemCustomField";
            this.layoutControlItemCustomField.Size = new System.Drawing.Size(258, 38);
            this.layoutControlItemCustomField.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemCustomField.Text = IXLAVO.Util.TS.Translate("Custom Field");
            this.layoutControlItemCustomField.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemCustomField.TextSize = new System.Drawing.Size(159, 13);
            // 
            // layoutControlItemScanVisitorIDButton
            // 
            this.layoutControlItemScanVisitorIDButton.Control = this.btnScanVisitorID;
            this.layoutControlItemScanVisitorIDButton.Location = new System.Drawing.Point(129, 138);
            this.layoutControlItemScanVisitorIDButton.MinSize = new System.Drawing.Size(99, 26);
            this.layoutControlItemScanVisitorIDButton.Name = "layoutControlItemScanVisitorIDButton";
            this.layoutControlItemScanVisitorIDButton.Size = new System.Drawing.Size(129, 40);
            this.layoutControlItemScanVisitorIDButton.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemScanVisitorIDButton.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItemScanVisitorIDButton.TextVisible = false;
            // 
            // layoutGroupProperties
            // 
            this.layoutGroupProperties.CustomizationFormText = IXLAVO.Util.TS.Translate("Properties");
            this.layoutGroupProperties.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemUserProperties,
            this.layoutControlItemVisitorNotes});
            this.layoutGroupProperties.Location = new System.Drawing.Point(394, 0);
            this.layoutGroupProperties.Name = "layoutGroupProperties";
            this.layoutGroupProperties.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupProperties.Size = new System.Drawing.Size(609, 578);
            this.layoutGroupProperties.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupProperties.Text = IXLAVO.Util.TS.Translate("Properties");
            this.layoutGroupProperties.TextVisible = false;
            // 
            // layoutControlItemUserProperties
            // 
            this.layoutControlItemUserProperties.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 16F);
            this.layoutControlItemUserProperties.AppearanceItemCaption.Options.UseFont = true;
            this.layoutControlItemUserProperties.Control = this.m_propertyGrid;
            this.layoutControlItemUserProperties.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemUserProperties.MinSize = new System.Drawing.Size(163, 33);
            this.layoutControlItemUserProperties.Name = "layoutControlItemUserProperties";
            this.layoutControlItemUserProperties.Size = new System.Drawing.Size(607, 407);
            this.layoutControlItemUserProperties.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemUserProperties.Text = IXLAVO.Util.TS.Translate("Visitor Properties");
            this.layoutControlItemUserProperties.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemUserProperties.TextSize = new System.Drawing.Size(159, 25);
            // 
            // layoutControlItemVisitorNotes
            // 
            this.layoutControlItemVisitorNotes.Control = this.memoEditVisitorNotes;
            this.layoutControlItemVisitorNotes.Location = new System.Drawing.Point(0, 407);
            this.layoutControlItemVisitorNotes.MinSize = new System.Drawing.Size(163, 36);
            this.layoutControlItemVisitorNotes.Name = "layoutControlItemVisitorNotes";
            this.layoutControlItemVisitorNotes.Size = new System.Drawing.Size(607, 169);
            this.layoutControlItemVisitorNotes.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItemVisitorNotes.Text = IXLAVO.Util.TS.Translate("Visit Notes");
            this.layoutControlItemVisitorNotes.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemVisitorNotes.TextSize = new System.Drawing.Size(159, 13);
            // 
            // layoutVisitSettings
            // 
            this.layoutVisitSettings.CustomizationFormText = IXLAVO.Util.TS.Translate("Pins");
            this.layoutVisitSettings.GroupBordersVisible = false;
            this.layoutVisitSettings.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem1,
            this.layoutControlGroupVisitorSettings});
            this.layoutVisitSettings.Location = new System.Drawing.Point(0, 184);
            this.layoutVisitSettings.Name = "layoutVisitSettings";
            this.layoutVisitSettings.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutVisitSettings.Size = new System.Drawing.Size(384, 394);
            this.layoutVisitSettings.Text = IXLAVO.Util.TS.Translate("Credentials Group");
            this.layoutVisitSettings.TextVisible = false;
            // 
            // layoutControlGroupVisitorSettings
            // 
            this.layoutControlGroupVisitorSettings.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.grpVisitSettings});
            this.layoutControlGroupVisitorSettings.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroupVisitorSettings.Name = "layoutControlGroupVisitorSettings";
            this.layoutControlGroupVisitorSettings.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroupVisitorSettings.Size = new System.Drawing.Size(384, 271);
            this.layoutControlGroupVisitorSettings.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroupVisitorSettings.Text = IXLAVO.Util.TS.Translate("Visitor Settings");
            this.layoutControlGroupVisitorSettings.TextVisible = false;
            // 
            // grpVisitSettings
            // 
            this.grpVisitSettings.AppearanceGroup.Font = new System.Drawing.Font("Tahoma", 15F);
            this.grpVisitSettings.AppearanceGroup.Options.UseFont = true;
            this.grpVisitSettings.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItemAssociatedConfig,
            this.layoutControlItemHostUser,
            this.layoutControlItemStartTime,
            this.layoutControlItemEndTime,
            this.layoutControlItemCheckinTime,
            this.layoutControlItemCheckOutTime});
            this.grpVisitSettings.Location = new System.Drawing.Point(0, 0);
            this.grpVisitSettings.Name = "grpVisitSettings";
            this.grpVisitSettings.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.grpVisitSettings.Size = new System.Drawing.Size(382, 269);
            this.grpVisitSettings.Text = IXLAVO.Util.TS.Translate("Visit Settings");
            // 
            // layoutControlItemAssociatedConfig
            // 
            this.layoutControlItemAssociatedConfig.Control = this.hyperLinkEditVisitConfig;
            this.layoutControlItemAssociatedConfig.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItemAssociatedConfig.Name = "layoutControlItemAssociatedConfig";
            this.layoutControlItemAssociatedConfig.Size = new System.Drawing.Size(376, 40);
            this.layoutControlItemAssociatedConfig.Text = IXLAVO.Util.TS.Translate("Visitor Type");
            this.layoutControlItemAssociatedConfig.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemAssociatedConfig.TextSize = new System.Drawing.Size(159, 13);
            // 
            // layoutControlItemHostUser
            // 
            this.layoutControlItemHostUser.Control = this.irHyperlinkEditHostUser;
            this.layoutControlItemHostUser.Location = new System.Drawing.Point(0, 40);
            this.layoutControlItemHostUser.Name = "layoutControlItemHostUser";
            this.layoutControlItemHostUser.Size = new System.Drawing.Size(376, 40);
            this.layoutControlItemHostUser.Text = IXLAVO.Util.TS.Translate("Host");
            this.layoutControlItemHostUser.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemHostUser.TextSize = new System.Drawing.Size(159, 13);
            // 
            // layoutControlItemStartTime
            // 
            this.layoutControlItemStartTime.Control = this.irDateTimeOffsetScheduledStart;
            this.layoutControlItemStartTime.Location = new System.Drawing.Point(0, 80);
            this.layoutControlItemStartTime.Name = "layoutControlItemStartTime";
            this.layoutControlItemStartTime.Size = new System.Drawing.Size(376, 40);
            this.layoutControlItemStartTime.Text = IXLAVO.Util.TS.Translate("Scheduled Arrival Time");
            this.layoutControlItemStartTime.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemStartTime.TextSize = new System.Drawing.Size(159, 13);
            // 
            // layoutControlItemEndTime
            // 
            this.layoutControlItemEndTime.Control = this.irDateTimeOffsetScheduledEnd;
            this.layoutControlItemEndTime.Location = new System.Drawing.Point(0, 120);
            this.layoutControlItemEndTime.Name = "layoutControlItemEndTime";
            this.layoutControlItemEndTime.Size = new System.Drawing.Size(376, 40);
            this.layoutControlItemEndTime.Text = IXLAVO.Util.TS.Translate("Scheduled Departure Time");
            this.layoutControlItemEndTime.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemEndTime.TextSize = new System.Drawing.Size(159, 13);
            // 
            // layoutControlItemCheckinTime
            // 
            this.layoutControlItemCheckinTime.Control = this.irDateTimeOffsetEditCheckInTime;
            this.layoutControlItemCheckinTime.Location = new System.Drawing.Point(0, 160);
            this.layoutControlItemCheckinTime.Name = "layoutControlItemCheckinTime";
            this.layoutControlItemCheckinTime.Size = new System.Drawing.Size(376, 40);
            this.layoutControlItemCheckinTime.Text = IXLAVO.Util.TS.Translate("Check In Time");
            this.layoutControlItemCheckinTime.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemCheckinTime.TextSize = new System.Drawing.Size(159, 13);
            // 
            // layoutControlItemCheckOutTime
            // 
            this.layoutControlItemCheckOutTime.Control = this.irDateTimeOffsetEditCheckOutTime;
            this.layoutControlItemCheckOutTime.Location = new System.Drawing.Point(0, 200);
            this.layoutControlItemCheckOutTime.Name = "layoutControlItemCheckOutTime";
            this.layoutControlItemCheckOutTime.Size = new System.Drawing.Size(376, 40);
            this.layoutControlItemCheckOutTime.Text = IXLAVO.Util.TS.Translate("Check Out Time");
            this.layoutControlItemCheckOutTime.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutControlItemCheckOutTime.TextSize = new System.Drawing.Size(159, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 271);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(384, 123);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutPicture
            // 
            this.layoutPicture.Control = this.m_pictureEdit;
            this.layoutPicture.CustomizationFormText = IXLAVO.Util.TS.Translate("Picture");
            this.layoutPicture.Location = new System.Drawing.Point(0, 0);
            this.layoutPicture.MinSize = new System.Drawing.Size(16, 16);
            this.layoutPicture.Name = "layoutPicture";
            this.layoutPicture.Size = new System.Drawing.Size(120, 184);
            this.layoutPicture.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutPicture.Text = IXLAVO.Util.TS.Translate("Picture");
            this.layoutPicture.TextLocation = DevExpress.Utils.Locations.Top;
            this.layoutPicture.TextSize = new System.Drawing.Size(0, 0);
            this.layoutPicture.TextVisible = false;
            // 
            // VisitorVisitEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_layout);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "EditVisitVisitor";
            this.Size = new System.Drawing.Size(1023, 598);
            ((System.ComponentModel.ISupportInitialize)(this.PhotoTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.visitorManagerVisitBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ItemForPhoto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layout)).EndInit();
            this.m_layout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.textEditCustomField.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.irDateTimeOffsetEditCheckOutTime.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.irDateTimeOffsetEditCheckOutTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.irDateTimeOffsetEditCheckInTime.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.irDateTimeOffsetEditCheckInTime.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyperLinkEditVisitConfig.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.irDateTimeOffsetScheduledEnd.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.irDateTimeOffsetScheduledEnd.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.irDateTimeOffsetScheduledStart.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.irDateTimeOffsetScheduledStart.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.irHyperlinkEditHostUser.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.FirstNameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.SecondNameTextEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_pictureEdit.PictureProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.memoEditVisitorNotes.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBasicDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutFirstName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutSecondName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemLookupButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblName)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCustomField)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemScanVisitorIDButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemVisitorNotes)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemUserProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutVisitSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroupVisitorSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grpVisitSettings)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemAssociatedConfig)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemHostUser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemStartTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemEndTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCheckinTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItemCheckOutTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutPicture)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraEditors.TextEdit PhotoTextEdit;
        private DevExpress.XtraLayout.LayoutControlItem ItemForPhoto;
        private System.Windows.Forms.BindingSource visitorManagerVisitBindingSource;
        private DevExpress.XtraEditors.MemoEdit memoEditVisitorNotes;
        private IXLAVO.Integriti.Client.UI.Editing.IRDataLayoutControl m_layout;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRDateTimeOffsetEdit irDateTimeOffsetEditCheckOutTime;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRDateTimeOffsetEdit irDateTimeOffsetEditCheckInTime;
        private DevExpress.XtraEditors.HyperLinkEdit hyperLinkEditVisitConfig;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRDateTimeOffsetEdit irDateTimeOffsetScheduledEnd;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRDateTimeOffsetEdit irDateTimeOffsetScheduledStart;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit irHyperlinkEditHostUser;
        private SearchablePropertyGrid m_propertyGrid;
        private DevExpress.XtraEditors.TextEdit FirstNameTextEdit;
        private DevExpress.XtraEditors.TextEdit SecondNameTextEdit;
        private PhotoEditor m_pictureEdit;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraLayout.LayoutControlGroup groupBasicDetails;
        private DevExpress.XtraLayout.LayoutControlItem layoutFirstName;
        private DevExpress.XtraLayout.LayoutControlItem layoutSecondName;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupProperties;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemUserProperties;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemVisitorNotes;
        private DevExpress.XtraLayout.LayoutControlGroup layoutVisitSettings;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroupVisitorSettings;
        private DevExpress.XtraLayout.LayoutControlGroup grpVisitSettings;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemAssociatedConfig;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemHostUser;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemStartTime;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemEndTime;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCheckinTime;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCheckOutTime;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraEditors.SimpleButton btnScanVisitorID;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemLookupButton;
        private DevExpress.XtraEditors.SimpleButton btnFetchVisitor;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemScanVisitorIDButton;
        private DevExpress.XtraLayout.SimpleLabelItem lblName;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItemCustomField;
        private DevExpress.XtraLayout.LayoutControlItem layoutPicture;
        private DevExpress.XtraEditors.TextEdit textEditCustomField;
    }
}
