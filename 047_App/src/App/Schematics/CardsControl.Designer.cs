namespace App.Schematics
{
    partial class CardsControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CardsControl));
            this.bsRows = new System.Windows.Forms.BindingSource(this.components);
            this.barManager = new DevExpress.XtraBars.BarManager(this.components);
            this.barTools = new DevExpress.XtraBars.Bar();
            this.btnAcquireCard = new DevExpress.XtraBars.BarButtonItem();
            this.btnEnterNumber = new DevExpress.XtraBars.BarButtonItem();
            this.btnAdd = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.AddEntityEditItem = new DevExpress.XtraBars.BarEditItem();
            this.ValidEntitiesComboBoxEditItem = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            this.OkButton = new DevExpress.XtraBars.BarButtonItem();
            this.CancelButton = new DevExpress.XtraBars.BarButtonItem();
            this.btnRemoveCard = new DevExpress.XtraBars.BarButtonItem();
            this.btnReplaceCard = new DevExpress.XtraBars.BarButtonItem();
            this.btnSetCardExpiry = new DevExpress.XtraBars.BarButtonItem();
            this.btnRemoveCardExpiry = new DevExpress.XtraBars.BarButtonItem();
            this.btnCardFound = new DevExpress.XtraBars.BarButtonItem();
            this.btnReSendInvitation = new DevExpress.XtraBars.BarButtonItem();
            this.btnRevokeCloudCredential = new DevExpress.XtraBars.BarButtonItem();
            this.btnSendCredential = new DevExpress.XtraBars.BarButtonItem();
            this.grid = new DevExpress.XtraGrid.GridControl();
            this.m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colID = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colUser = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCardType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCardNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_EditCardLink = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.colIssueNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCardData = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCardDataHex = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSite = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNotes = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colCreationDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colModifiedDate = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colModifiedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            this.col_ExtraOptions = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_showExtraOptions = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.col_State = new DevExpress.XtraGrid.Columns.GridColumn();
            this.m_EditCardStatus = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.m_editEntityLink = new IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit();
            this.m_editRemoveItem = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.imageCollectionExtraOptions = new DevExpress.Utils.ImageCollection(this.components);
            this.popupExtraOptions = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.bsRows)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidEntitiesComboBoxEditItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_EditCardLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_showExtraOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_EditCardStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntityLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editRemoveItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionExtraOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupExtraOptions)).BeginInit();
            this.SuspendLayout();
            // 
            // bsRows
            // 
            this.bsRows.DataSource = typeof(IXLAVO.Integriti.DbObjects.Card);
            // 
            // barManager
            // 
            this.barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.barTools});
            this.barManager.DockControls.Add(this.barDockControlTop);
            this.barManager.DockControls.Add(this.barDockControlBottom);
            this.barManager.DockControls.Add(this.barDockControlLeft);
            this.barManager.DockControls.Add(this.barDockControlRight);
            this.barManager.Form = this;
            this.barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.AddEntityEditItem,
            this.OkButton,
            this.CancelButton,
            this.btnAdd,
            this.btnAcquireCard,
            this.btnEnterNumber,
            this.btnRemoveCard,
            this.btnReplaceCard,
            this.btnSetCardExpiry,
            this.btnRemoveCardExpiry,
            this.btnCardFound,
            this.btnReSendInvitation,
            this.btnRevokeCloudCredential,
            this.btnSendCredential});
            this.barManager.MaxItemId = 15;
            this.barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.ValidEntitiesComboBoxEditItem});
            // 
            // barTools
            // 
            this.barTools.BarName = "Tools";
            this.barTools.DockCol = 0;
            this.barTools.DockRow = 0;
            this.barTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.barTools.FloatLocation = new System.Drawing.Point(78, 135);
            this.barTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAcquireCard),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnEnterNumber),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAdd)});
            this.barTools.OptionsBar.AllowQuickCustomization = false;
            this.barTools.OptionsBar.DrawDragBorder = false;
            this.barTools.OptionsBar.UseWholeRow = true;
            this.barTools.Text = IXLAVO.Util.TS.Translate("Tools");
            // 
            // btnAcquireCard
            // 
            this.btnAcquireCard.Caption = IXLAVO.Util.TS.Translate("Acquire Card...");
            this.btnAcquireCard.Id = 5;
            this.btnAcquireCard.ImageOptions.Image = ((System.Drawing.Image)(ImageResources.DBEdit_SiteCode_16x16));
            this.btnAcquireCard.Name = "btnAcquireCard";
            this.btnAcquireCard.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnAcquireCard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAcquireCard_ItemClick);
            // 
            // btnEnterNumber
            // 
            this.btnEnterNumber.Caption = IXLAVO.Util.TS.Translate("Enter Number ...");
            this.btnEnterNumber.Id = 6;
            this.btnEnterNumber.ImageOptions.Image = ((System.Drawing.Image)(ImageResources.EditBar_CustomEditor_16x16));
            this.btnEnterNumber.Name = "btnEnterNumber";
            this.btnEnterNumber.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnEnterNumber.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnEnterNumber_ItemClick);
            // 
            // btnAdd
            // 
            this.btnAdd.Caption = IXLAVO.Util.TS.Translate("Existing Card...");
            this.btnAdd.Id = 3;
            this.btnAdd.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            this.btnAdd.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAdd_ItemClick_1);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Manager = this.barManager;
            this.barDockControlTop.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.barDockControlTop.Size = new System.Drawing.Size(570, 34);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 431);
            this.barDockControlBottom.Manager = this.barManager;
            this.barDockControlBottom.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.barDockControlBottom.Size = new System.Drawing.Size(570, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 34);
            this.barDockControlLeft.Manager = this.barManager;
            this.barDockControlLeft.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 397);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(570, 34);
            this.barDockControlRight.Manager = this.barManager;
            this.barDockControlRight.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 397);
            // 
            // AddEntityEditItem
            // 
            this.AddEntityEditItem.Border = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.AddEntityEditItem.Caption = IXLAVO.Util.TS.Translate("Add");
            this.AddEntityEditItem.Edit = this.ValidEntitiesComboBoxEditItem;
            this.AddEntityEditItem.Id = 0;
            this.AddEntityEditItem.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AddEntityEditItem.ItemAppearance.Normal.Options.UseFont = true;
            this.AddEntityEditItem.Name = "AddEntityEditItem";
            this.AddEntityEditItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // ValidEntitiesComboBoxEditItem
            // 
            this.ValidEntitiesComboBoxEditItem.AutoHeight = false;
            this.ValidEntitiesComboBoxEditItem.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "Add Item", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, DevExpress.Utils.ToolTipAnchor.Default)});
            this.ValidEntitiesComboBoxEditItem.Name = "ValidEntitiesComboBoxEditItem";
            // 
            // OkButton
            // 
            this.OkButton.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.OkButton.Border = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.OkButton.Caption = IXLAVO.Util.TS.Translate("OK");
            this.OkButton.Id = 1;
            this.OkButton.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.OkButton.ItemAppearance.Normal.Options.UseFont = true;
            this.OkButton.Name = "OkButton";
            this.OkButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // CancelButton
            // 
            this.CancelButton.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Left;
            this.CancelButton.Border = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            this.CancelButton.Caption = IXLAVO.Util.TS.Translate("Cancel");
            this.CancelButton.Id = 2;
            this.CancelButton.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CancelButton.ItemAppearance.Normal.Options.UseFont = true;
            this.CancelButton.Name = "CancelButton";
            this.CancelButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // btnRemoveCard
            // 
            this.btnRemoveCard.Caption = IXLAVO.Util.TS.Translate("Remove Card");
            this.btnRemoveCard.Id = 7;
            this.btnRemoveCard.ImageOptions.Image = ((System.Drawing.Image)(ImageResources.DBEdit_Trashcan_16x16));
            this.btnRemoveCard.Name = "btnRemoveCard";
            this.btnRemoveCard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRemoveCard_ItemClick);
            // 
            // btnReplaceCard
            // 
            this.btnReplaceCard.Caption = IXLAVO.Util.TS.Translate("Replace Card...");
            this.btnReplaceCard.Id = 8;
            this.btnReplaceCard.ImageOptions.Image = ((System.Drawing.Image)(ImageResources.DBEdit_Card_16x16));
            this.btnReplaceCard.Name = "btnReplaceCard";
            this.btnReplaceCard.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnReplaceCard_ItemClick);
            // 
            // btnSetCardExpiry
            // 
            this.btnSetCardExpiry.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnSetCardExpiry.Caption = IXLAVO.Util.TS.Translate("Set Expiry...");
            this.btnSetCardExpiry.Id = 9;
            this.btnSetCardExpiry.ImageOptions.Image = ((System.Drawing.Image)(ImageResources.DBEdit_Calendar_16x16));
            this.btnSetCardExpiry.Name = "btnSetCardExpiry";
            this.btnSetCardExpiry.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSetCardExpiry_ItemClick);
            // 
            // btnRemoveCardExpiry
            // 
            this.btnRemoveCardExpiry.Caption = IXLAVO.Util.TS.Translate("Remove Expiry");
            this.btnRemoveCardExpiry.Id = 10;
            this.btnRemoveCardExpiry.ImageOptions.Image = ((System.Drawing.Image)(ImageResources.DBEdit_Calendar_16x16));
            this.btnRemoveCardExpiry.Name = "btnRemoveCardExpiry";
            this.btnRemoveCardExpiry.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRemoveCardExpiry_ItemClick);
            // 
            // btnCardFound
            // 
            this.btnCardFound.Caption = IXLAVO.Util.TS.Translate("Card Found");
            this.btnCardFound.Id = 11;
            this.btnCardFound.ImageOptions.Image = ((System.Drawing.Image)(ImageResources.DBEdit_Card_16x16));
            this.btnCardFound.Name = "btnCardFound";
            this.btnCardFound.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnCardFound_ItemClick);
            // 
            // btnReSendInvitation
            // 
            this.btnReSendInvitation.Caption = IXLAVO.Util.TS.Translate("Re-Send Invitation");
            this.btnReSendInvitation.Id = 12;
            this.btnReSendInvitation.ImageOptions.Image = ((System.Drawing.Image)(ImageResources.SendInvitation_16x16));
            this.btnReSendInvitation.Name = "btnReSendInvitation";
            this.btnReSendInvitation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnReSendInvitation_ItemClick);
            // 
            // btnRevokeCloudCredential
            // 
            this.btnRevokeCloudCredential.Caption = IXLAVO.Util.TS.Translate("Revoke Cloud Credential");
            this.btnRevokeCloudCredential.Id = 13;
            this.btnRevokeCloudCredential.ImageOptions.Image = ((System.Drawing.Image)(ImageResources.CloudCredential_Cancel_16x16));
            this.btnRevokeCloudCredential.Name = "btnRevokeCloudCredential";
            this.btnRevokeCloudCredential.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRevokeCloudCredential_ItemClick);
            // 
            // btnSendCredential
            // 
            this.btnSendCredential.Caption = IXLAVO.Util.TS.Translate("Send/Resend Credential");
            this.btnSendCredential.Id = 14;
            this.btnSendCredential.ImageOptions.Image = ((System.Drawing.Image)(ImageResources.SendInvitation_16x16));
            this.btnSendCredential.Name = "btnSendCredential";
            this.btnSendCredential.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnSendCredential_ItemClick);
            // 
            // grid
            // 
            this.grid.AllowDrop = true;
            this.grid.DataSource = this.bsRows;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            this.grid.Location = new System.Drawing.Point(0, 34);
            this.grid.MainView = this.m_gridView;
            this.grid.Margin = new System.Windows.Forms.Padding(4);
            this.grid.MenuManager = this.barManager;
            this.grid.Name = "grid";
            this.grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.m_editEntityLink,
            this.m_editRemoveItem,
            this.m_EditCardLink,
            this.m_EditCardStatus,
            this.m_showExtraOptions});
            this.grid.Size = new System.Drawing.Size(570, 397);
            this.grid.TabIndex = 4;
            this.grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.m_gridView});
            this.grid.DragDrop += new System.Windows.Forms.DragEventHandler(this.grid_DragDrop);
            this.grid.DragOver += new System.Windows.Forms.DragEventHandler(this.grid_DragOver);
            // 
            // m_gridView
            // 
            this.m_gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colID,
            this.colUser,
            this.colCardType,
            this.colCardNumber,
            this.colIssueNumber,
            this.colCardData,
            this.colCardDataHex,
            this.colSite,
            this.colName,
            this.colNotes,
            this.colCreationDate,
            this.colModifiedDate,
            this.colModifiedBy,
            this.col_ExtraOptions,
            this.col_State});
            this.m_gridView.DetailHeight = 512;
            this.m_gridView.FixedLineWidth = 3;
            this.m_gridView.GridControl = this.grid;
            this.m_gridView.Name = "m_gridView";
            this.m_gridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            this.m_gridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            this.m_gridView.OptionsDetail.EnableMasterViewMode = false;
            this.m_gridView.OptionsSelection.MultiSelect = true;
            this.m_gridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.m_gridView.OptionsView.ShowGroupPanel = false;
            this.m_gridView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.m_gridView_RowCellStyle);
            this.m_gridView.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.view_SelectionChanged);
            this.m_gridView.CellValueChanged += new DevExpress.XtraGrid.Views.Base.CellValueChangedEventHandler(this.view_CellValueChanged);
            this.m_gridView.MouseUp += new System.Windows.Forms.MouseEventHandler(this.m_gridView_MouseUp);
            // 
            // colID
            // 
            this.colID.FieldName = "ID";
            this.colID.MinWidth = 30;
            this.colID.Name = "colID";
            this.colID.OptionsColumn.AllowEdit = false;
            this.colID.Width = 112;
            // 
            // colUser
            // 
            this.colUser.FieldName = "User";
            this.colUser.MinWidth = 30;
            this.colUser.Name = "colUser";
            this.colUser.OptionsColumn.AllowEdit = false;
            this.colUser.Width = 112;
            // 
            // colCardType
            // 
            this.colCardType.FieldName = "CardType";
            this.colCardType.MinWidth = 30;
            this.colCardType.Name = "colCardType";
            this.colCardType.OptionsColumn.AllowEdit = false;
            this.colCardType.Visible = true;
            this.colCardType.VisibleIndex = 1;
            this.colCardType.Width = 138;
            // 
            // colCardNumber
            // 
            this.colCardNumber.ColumnEdit = this.m_EditCardLink;
            this.colCardNumber.FieldName = "CardNumber";
            this.colCardNumber.MinWidth = 30;
            this.colCardNumber.Name = "colCardNumber";
            this.colCardNumber.Visible = true;
            this.colCardNumber.VisibleIndex = 0;
            this.colCardNumber.Width = 195;
            // 
            // m_EditCardLink
            // 
            this.m_EditCardLink.AutoHeight = false;
            this.m_EditCardLink.Image = ((System.Drawing.Image)(ImageResources.DBEdit_Card_16x16));
            this.m_EditCardLink.Name = "m_EditCardLink";
            this.m_EditCardLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.m_EditCardLink_OpenLink_1);
            // 
            // colIssueNumber
            // 
            this.colIssueNumber.FieldName = "IssueNumber";
            this.colIssueNumber.MinWidth = 30;
            this.colIssueNumber.Name = "colIssueNumber";
            this.colIssueNumber.OptionsColumn.AllowEdit = false;
            this.colIssueNumber.Width = 67;
            // 
            // colCardData
            // 
            this.colCardData.FieldName = "CardData";
            this.colCardData.MinWidth = 30;
            this.colCardData.Name = "colCardData";
            this.colCardData.OptionsColumn.AllowEdit = false;
            this.colCardData.Width = 339;
            // 
            // colCardDataHex
            // 
            this.colCardDataHex.FieldName = "CardDataHex";
            this.colCardDataHex.MinWidth = 30;
            this.colCardDataHex.Name = "colCardDataHex";
            this.colCardDataHex.OptionsColumn.AllowEdit = false;
            this.colCardDataHex.Width = 112;
            // 
            // colSite
            // 
            this.colSite.FieldName = "Site";
            this.colSite.MinWidth = 30;
            this.colSite.Name = "colSite";
            this.colSite.OptionsColumn.AllowEdit = false;
            this.colSite.Width = 112;
            // 
            // colName
            // 
            this.colName.FieldName = "Name";
            this.colName.MinWidth = 30;
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowEdit = false;
            this.colName.Width = 112;
            // 
            // colNotes
            // 
            this.colNotes.FieldName = "Notes";
            this.colNotes.MinWidth = 30;
            this.colNotes.Name = "colNotes";
            this.colNotes.OptionsColumn.AllowEdit = false;
            this.colNotes.Width = 112;
            // 
            // colCreationDate
            // 
            this.colCreationDate.FieldName = "CreationDate";
            this.colCreationDate.MinWidth = 30;
            this.colCreationDate.Name = "colCreationDate";
            this.colCreationDate.OptionsColumn.AllowEdit = false;
            this.colCreationDate.OptionsColumn.ReadOnly = true;
            this.colCreationDate.Width = 112;
            // 
            // colModifiedDate
            // 
            this.colModifiedDate.FieldName = "ModifiedDate";
            this.colModifiedDate.MinWidth = 30;
            this.colModifiedDate.Name = "colModifiedDate";
            this.colModifiedDate.OptionsColumn.AllowEdit = false;
            this.colModifiedDate.OptionsColumn.ReadOnly = true;
            this.colModifiedDate.Width = 112;
            // 
            // colModifiedBy
            // 
            this.colModifiedBy.FieldName = "ModifiedBy";
            this.colModifiedBy.MinWidth = 30;
            this.colModifiedBy.Name = "colModifiedBy";
            this.colModifiedBy.OptionsColumn.AllowEdit = false;
            this.colModifiedBy.OptionsColumn.ReadOnly = true;
            this.colModifiedBy.Width = 112;
            // 
            // col_ExtraOptions
            // 
            this.col_ExtraOptions.ColumnEdit = this.m_showExtraOptions;
            this.col_ExtraOptions.MinWidth = 30;
            this.col_ExtraOptions.Name = "colExtraOptions";
            this.col_ExtraOptions.Visible = true;
            this.col_ExtraOptions.VisibleIndex = 3;
            this.col_ExtraOptions.Width = 33;
            // 
            // m_showExtraOptions
            // 
            this.m_showExtraOptions.AutoHeight = false;
            this.m_showExtraOptions.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_showExtraOptions.Name = "m_showExtraOptions";
            this.m_showExtraOptions.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.m_showExtraOptions.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.m_showExtraOptions_ButtonClick);
            // 
            // col_State
            // 
            this.col_State.ColumnEdit = this.m_EditCardStatus;
            this.col_State.FieldName = "State";
            this.col_State.MinWidth = 30;
            this.col_State.Name = "colState";
            this.col_State.Visible = true;
            this.col_State.VisibleIndex = 2;
            this.col_State.Width = 177;
            // 
            // m_EditCardStatus
            // 
            this.m_EditCardStatus.AutoHeight = false;
            this.m_EditCardStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_EditCardStatus.Name = "m_EditCardStatus";
            this.m_EditCardStatus.EditValueChanging += new DevExpress.XtraEditors.Controls.ChangingEventHandler(this.m_EditCardStatus_EditValueChanging);
            // 
            // m_editEntityLink
            // 
            this.m_editEntityLink.AutoHeight = false;
            this.m_editEntityLink.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.m_editEntityLink.Name = "m_editEntityLink";
            this.m_editEntityLink.ReadOnly = false;
            this.m_editEntityLink.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.m_EditCardLink_ButtonPressed);
            // 
            // m_editRemoveItem
            // 
            this.m_editRemoveItem.AutoHeight = false;
            this.m_editRemoveItem.Image = ((System.Drawing.Image)(ImageResources.DBEdit_Trashcan_16x16));
            this.m_editRemoveItem.ImageAlignment = DevExpress.Utils.HorzAlignment.Center;
            this.m_editRemoveItem.Name = "m_editRemoveItem";
            this.m_editRemoveItem.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.m_EditCardLink_OpenLink);
            // 
            // imageCollectionExtraOptions
            // 
            this.imageCollectionExtraOptions.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("imageCollectionExtraOptions.ImageStream")));
            this.imageCollectionExtraOptions.Images.SetKeyName(0, "DBEdit_Trashcan_16x16.png");
            this.imageCollectionExtraOptions.Images.SetKeyName(1, "DBEdit_Calendar_16x16.png");
            this.imageCollectionExtraOptions.Images.SetKeyName(2, "DBEdit_Duplicate_16x16.png");
            // 
            // popupExtraOptions
            // 
            this.popupExtraOptions.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRemoveCard),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnReplaceCard, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCardFound),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSetCardExpiry, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRemoveCardExpiry),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnReSendInvitation, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRevokeCloudCredential),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnSendCredential)});
            this.popupExtraOptions.Manager = this.barManager;
            this.popupExtraOptions.Name = "popupExtraOptions";
            // 
            // CardsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grid);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ctlCards";
            this.Size = new System.Drawing.Size(570, 431);
            ((System.ComponentModel.ISupportInitialize)(this.bsRows)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.barManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ValidEntitiesComboBoxEditItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_EditCardLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_showExtraOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_EditCardStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editEntityLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_editRemoveItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imageCollectionExtraOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.popupExtraOptions)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.BindingSource bsRows;
        private DevExpress.XtraBars.BarManager barManager;
        private DevExpress.XtraBars.Bar barTools;
        private DevExpress.XtraBars.BarButtonItem btnAdd;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarEditItem AddEntityEditItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox ValidEntitiesComboBoxEditItem;
        private DevExpress.XtraBars.BarButtonItem OkButton;
        private DevExpress.XtraBars.BarButtonItem CancelButton;
        private DevExpress.XtraGrid.GridControl grid;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
        private DevExpress.XtraGrid.Columns.GridColumn colID;
        private DevExpress.XtraGrid.Columns.GridColumn colUser;
        private DevExpress.XtraGrid.Columns.GridColumn colCardType;
        private DevExpress.XtraGrid.Columns.GridColumn colCardNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colIssueNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colCardData;
        private DevExpress.XtraGrid.Columns.GridColumn colCardDataHex;
        private DevExpress.XtraGrid.Columns.GridColumn colSite;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colNotes;
        private DevExpress.XtraGrid.Columns.GridColumn colCreationDate;
        private DevExpress.XtraGrid.Columns.GridColumn colModifiedDate;
        private DevExpress.XtraGrid.Columns.GridColumn colModifiedBy;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit m_editEntityLink;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit m_editRemoveItem;
        private DevExpress.XtraBars.BarButtonItem btnAcquireCard;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit m_EditCardLink;
        private DevExpress.XtraBars.BarButtonItem btnEnterNumber;
        private DevExpress.XtraGrid.Columns.GridColumn col_State;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_EditCardStatus;
        private DevExpress.XtraGrid.Columns.GridColumn col_ExtraOptions;
        private DevExpress.Utils.ImageCollection imageCollectionExtraOptions;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit m_showExtraOptions;
        private DevExpress.XtraBars.PopupMenu popupExtraOptions;
        private DevExpress.XtraBars.BarButtonItem btnRemoveCard;
        private DevExpress.XtraBars.BarButtonItem btnReplaceCard;
        private DevExpress.XtraBars.BarButtonItem btnSetCardExpiry;
        private DevExpress.XtraBars.BarButtonItem btnRemoveCardExpiry;
        private DevExpress.XtraBars.BarButtonItem btnCardFound;
        private DevExpress.XtraBars.BarButtonItem btnReSendInvitation;
        private DevExpress.XtraBars.BarButtonItem btnRevokeCloudCredential;
        private DevExpress.XtraBars.BarButtonItem btnSendCredential;
    }
}
