#region using 

using IXLAVO.Integriti.Client.UI.RepositoryItems;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

#endregion using 

namespace App.Schematics
{
    partial class RfRemoteListControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraBars.BarManager barManager;

        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem addBarButtonItem;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarEditItem editEntityTypeBarItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemEditEntityType;
        private DevExpress.XtraBars.BarButtonItem okBarButton;
        private DevExpress.XtraBars.BarButtonItem cancelBarButton;

        private DevExpress.XtraGrid.GridControl grid;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridView;
        private RepositoryItemIRHyperlinkEdit m_editEntityLink;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit m_editRemoveItem;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit m_EditRfRemoteLink;
        private DevExpress.XtraGrid.Columns.GridColumn colFobData;
        private DevExpress.XtraGrid.Columns.GridColumn colFobDataHex;
        private DevExpress.XtraGrid.Columns.GridColumn colTemplate;
        private DevExpress.XtraGrid.Columns.GridColumn colID;
        private DevExpress.XtraGrid.Columns.GridColumn colUser;
        private DevExpress.XtraGrid.Columns.GridColumn colState;
        private DevExpress.XtraGrid.Columns.GridColumn colSite;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colNotes;
        private DevExpress.XtraGrid.Columns.GridColumn colCreationDate;
        private DevExpress.XtraGrid.Columns.GridColumn colModifiedDate;
        private DevExpress.XtraGrid.Columns.GridColumn colModifiedBy;
        private DevExpress.XtraGrid.Columns.GridColumn colTrash;
        private DevExpress.XtraBars.BarButtonItem btnFromReview;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox m_EditRfRemoteStatus;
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
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            bindingSource1 = new System.Windows.Forms.BindingSource();
            barManager = new DevExpress.XtraBars.BarManager();
            bar1 = new DevExpress.XtraBars.Bar();
            addBarButtonItem = new DevExpress.XtraBars.BarButtonItem();
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            editEntityTypeBarItem = new DevExpress.XtraBars.BarEditItem();
            repositoryItemEditEntityType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
            okBarButton = new DevExpress.XtraBars.BarButtonItem();
            cancelBarButton = new DevExpress.XtraBars.BarButtonItem();
            grid = new DevExpress.XtraGrid.GridControl();
            m_gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            colFobData = new DevExpress.XtraGrid.Columns.GridColumn();
            colFobDataHex = new DevExpress.XtraGrid.Columns.GridColumn();
            m_EditRfRemoteLink = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            colTemplate = new DevExpress.XtraGrid.Columns.GridColumn();
            colID = new DevExpress.XtraGrid.Columns.GridColumn();
            colUser = new DevExpress.XtraGrid.Columns.GridColumn();
            colState = new DevExpress.XtraGrid.Columns.GridColumn();
            colSite = new DevExpress.XtraGrid.Columns.GridColumn();
            colName = new DevExpress.XtraGrid.Columns.GridColumn();
            colNotes = new DevExpress.XtraGrid.Columns.GridColumn();
            colCreationDate = new DevExpress.XtraGrid.Columns.GridColumn();
            colModifiedDate = new DevExpress.XtraGrid.Columns.GridColumn();
            colModifiedBy = new DevExpress.XtraGrid.Columns.GridColumn();
            colTrash = new DevExpress.XtraGrid.Columns.GridColumn();
            m_editRemoveItem = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            m_editEntityLink = new RepositoryItemIRHyperlinkEdit();
            btnFromReview = new DevExpress.XtraBars.BarButtonItem();
            m_EditRfRemoteStatus = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            ((System.ComponentModel.ISupportInitialize)bindingSource1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)barManager).BeginInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemEditEntityType).BeginInit();
            ((System.ComponentModel.ISupportInitialize)grid).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_gridView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_EditRfRemoteLink).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_editRemoveItem).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_editEntityLink).BeginInit();
            ((System.ComponentModel.ISupportInitialize)m_EditRfRemoteStatus).BeginInit();
            SuspendLayout();
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(RfRemote);
            // 
            // barManager
            // 
            barManager.Bars.AddRange(new DevExpress.XtraBars.Bar[] { bar1 });
            barManager.DockControls.Add(barDockControlTop);
            barManager.DockControls.Add(barDockControlBottom);
            barManager.DockControls.Add(barDockControlLeft);
            barManager.DockControls.Add(barDockControlRight);
            barManager.Form = this;
            barManager.Items.AddRange(new DevExpress.XtraBars.BarItem[] { editEntityTypeBarItem, okBarButton, cancelBarButton, addBarButtonItem, btnFromReview });
            barManager.MaxItemId = 7;
            barManager.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { repositoryItemEditEntityType });
            // 
            // bar1
            // 
            bar1.BarName = "Tools";
            bar1.DockCol = 0;
            bar1.DockRow = 0;
            bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            bar1.FloatLocation = new System.Drawing.Point(78, 135);
            bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(btnFromReview), new DevExpress.XtraBars.LinkPersistInfo(addBarButtonItem) });
            bar1.OptionsBar.AllowQuickCustomization = false;
            bar1.OptionsBar.DrawDragBorder = false;
            bar1.OptionsBar.UseWholeRow = true;
            bar1.Text = TS.Translate("Tools");
            // 
            // addBarButtonItem
            // 
            addBarButtonItem.Caption = TS.Translate("Existing Remote...");
            addBarButtonItem.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            addBarButtonItem.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            addBarButtonItem.Id = 3;
            addBarButtonItem.Name = "btnAdd";
            addBarButtonItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            addBarButtonItem.ItemClick += OnAddButtonClick;
            // 
            // barDockControlTop
            // 
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            barDockControlTop.Location = new System.Drawing.Point(0, 0);
            barDockControlTop.Margin = new System.Windows.Forms.Padding(2);
            barDockControlTop.Size = new System.Drawing.Size(477, 31);
            // 
            // barDockControlBottom
            // 
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            barDockControlBottom.Location = new System.Drawing.Point(0, 295);
            barDockControlBottom.Margin = new System.Windows.Forms.Padding(2);
            barDockControlBottom.Size = new System.Drawing.Size(477, 0);
            // 
            // barDockControlLeft
            // 
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            barDockControlLeft.Margin = new System.Windows.Forms.Padding(2);
            barDockControlLeft.Size = new System.Drawing.Size(0, 264);
            // 
            // barDockControlRight
            // 
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            barDockControlRight.Location = new System.Drawing.Point(477, 31);
            barDockControlRight.Margin = new System.Windows.Forms.Padding(2);
            barDockControlRight.Size = new System.Drawing.Size(0, 264);
            // 
            // editEntityTypeBarItem
            // 
            editEntityTypeBarItem.Border = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            editEntityTypeBarItem.Caption = TS.Translate("Add");
            editEntityTypeBarItem.Edit = repositoryItemEditEntityType;
            editEntityTypeBarItem.Id = 0;
            editEntityTypeBarItem.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            editEntityTypeBarItem.ItemAppearance.Normal.Options.UseFont = true;
            editEntityTypeBarItem.Name = "AddEntityEditItem";
            editEntityTypeBarItem.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // repositoryItemEditEntityType
            // 
            repositoryItemEditEntityType.AutoHeight = false;
            repositoryItemEditEntityType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[]
                    { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo, "Add Item", -1, true, true, false, DevExpress.XtraEditors.ImageLocation.MiddleLeft, null, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, "", null, null, true) });
            repositoryItemEditEntityType.Name = "ValidEntitiesComboBoxEditItem";
            // 
            // okBarButton
            // 
            okBarButton.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            okBarButton.Border = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            okBarButton.Caption = TS.Translate("OK");
            okBarButton.Id = 1;
            okBarButton.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            okBarButton.ItemAppearance.Normal.Options.UseFont = true;
            okBarButton.Name = "OkButton";
            okBarButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // cancelBarButton
            // 
            cancelBarButton.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            cancelBarButton.Border = DevExpress.XtraEditors.Controls.BorderStyles.Office2003;
            cancelBarButton.Caption = TS.Translate("Cancel");
            cancelBarButton.Id = 2;
            cancelBarButton.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 7.8F, System.Drawing.FontStyle.Bold);
            cancelBarButton.ItemAppearance.Normal.Options.UseFont = true;
            cancelBarButton.Name = "CancelButton";
            cancelBarButton.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            // 
            // grid
            // 
            grid.AllowDrop = true;
            grid.DataSource = bindingSource1;
            grid.Dock = System.Windows.Forms.DockStyle.Fill;
            grid.Location = new System.Drawing.Point(0, 31);
            grid.MainView = m_gridView;
            grid.MenuManager = barManager;
            grid.Name = "grid";
            grid.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { m_editEntityLink, m_editRemoveItem, m_EditRfRemoteLink, m_EditRfRemoteStatus });
            grid.Size = new System.Drawing.Size(477, 264);
            grid.TabIndex = 4;
            grid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { m_gridView });
            grid.DragDrop += OnControl_DragDrop;
            grid.DragOver += OnControl_DragOver;
            // 
            // m_gridView
            // 
            m_gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colFobData, colFobDataHex, colTemplate, colID, colUser, colState, colSite, colName, colNotes, colCreationDate, colModifiedDate, colModifiedBy, colTrash });
            m_gridView.GridControl = grid;
            m_gridView.Name = "m_gridView";
            m_gridView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.True;
            m_gridView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.True;
            m_gridView.OptionsSelection.MultiSelect = true;
            m_gridView.OptionsView.ShowGroupPanel = false;
            m_gridView.SelectionChanged += OnGridView_SelectionChanged;
            m_gridView.CellValueChanged += OnGridCellValueChanged;
            // 
            // colFobData
            // 
            colFobData.FieldName = "FobData";
            colFobData.Name = "colFobData";
            // 
            // colFobDataHex
            // 
            colFobDataHex.ColumnEdit = m_EditRfRemoteLink;
            colFobDataHex.FieldName = "FobDataHex";
            colFobDataHex.Name = "colFobDataHex";
            colFobDataHex.Visible = true;
            colFobDataHex.VisibleIndex = 1;
            colFobDataHex.Width = 159;
            // 
            // m_EditRfRemoteLink
            // 
            m_EditRfRemoteLink.AutoHeight = false;
            m_EditRfRemoteLink.Name = "m_EditRfRemoteLink";
            m_EditRfRemoteLink.OpenLink += OnOpenRfidNumberLinkCliked;
            // 
            // colTemplate
            // 
            colTemplate.FieldName = "Template";
            colTemplate.Name = "colTemplate";
            colTemplate.Visible = true;
            colTemplate.VisibleIndex = 0;
            colTemplate.Width = 152;
            // 
            // colID
            // 
            colID.FieldName = "ID";
            colID.Name = "colID";
            // 
            // colUser
            // 
            colUser.FieldName = "User";
            colUser.Name = "colUser";
            colUser.OptionsColumn.ReadOnly = true;
            // 
            // colState
            // 
            colState.ColumnEdit = m_EditRfRemoteStatus;
            colState.FieldName = "State";
            colState.Name = "colState";
            colState.Visible = true;
            colState.VisibleIndex = 2;
            colState.Width = 113;
            // 
            // colSite
            // 
            colSite.FieldName = "Site";
            colSite.Name = "colSite";
            // 
            // colName
            // 
            colName.FieldName = "Name";
            colName.Name = "colName";
            // 
            // colNotes
            // 
            colNotes.FieldName = "Notes";
            colNotes.Name = "colNotes";
            // 
            // colCreationDate
            // 
            colCreationDate.FieldName = "CreationDate";
            colCreationDate.Name = "colCreationDate";
            colCreationDate.OptionsColumn.ReadOnly = true;
            // 
            // colModifiedDate
            // 
            colModifiedDate.FieldName = "ModifiedDate";
            colModifiedDate.Name = "colModifiedDate";
            colModifiedDate.OptionsColumn.ReadOnly = true;
            // 
            // colModifiedBy
            // 
            colModifiedBy.FieldName = "ModifiedBy";
            colModifiedBy.Name = "colModifiedBy";
            colModifiedBy.OptionsColumn.ReadOnly = true;
            // 
            // colTrash
            // 
            colTrash.ColumnEdit = m_editRemoveItem;
            colTrash.Name = "colTrash";
            colTrash.Visible = true;
            colTrash.VisibleIndex = 3;
            colTrash.Width = 35;
            // 
            // m_editRemoveItem
            // 
            m_editRemoveItem.AutoHeight = false;
            m_editRemoveItem.Image = ImageResources.DBEdit_Trashcan_16x16;
            m_editRemoveItem.ImageAlignment = DevExpress.Utils.HorzAlignment.Center;
            m_editRemoveItem.Name = "m_editRemoveItem";
            m_editRemoveItem.OpenLink += OnOpenAssignedCredentialLinkEditPressed;
            // 
            // m_editEntityLink
            // 
            m_editEntityLink.AutoHeight = false;
            m_editEntityLink.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton() });
            m_editEntityLink.Name = "m_editEntityLink";
            m_editEntityLink.ReadOnly = false;
            m_editEntityLink.ButtonPressed += OnRemoveRepositoryItemButtonPressed;
            // 
            // btnFromReview
            // 
            btnFromReview.Caption = TS.Translate("From Review...");
            btnFromReview.Glyph = ImageResources.DBEdit_RF_Remote_16x16;
            btnFromReview.Id = 6;
            btnFromReview.Name = "btnFromReview";
            btnFromReview.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            btnFromReview.ItemClick += this.FromReviewItemClick;
            // 
            // m_EditRfRemoteStatus
            // 
            m_EditRfRemoteStatus.AutoHeight = false;
            m_EditRfRemoteStatus.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            m_EditRfRemoteStatus.Name = "m_EditRfRemoteStatus";
            // 
            // RfRemoteListControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(grid);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Name = "ctlRfRemotes";
            Size = new System.Drawing.Size(477, 295);
            ((System.ComponentModel.ISupportInitialize)bindingSource1).EndInit();
            ((System.ComponentModel.ISupportInitialize)barManager).EndInit();
            ((System.ComponentModel.ISupportInitialize)repositoryItemEditEntityType).EndInit();
            ((System.ComponentModel.ISupportInitialize)grid).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_gridView).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_EditRfRemoteLink).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_editRemoveItem).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_editEntityLink).EndInit();
            ((System.ComponentModel.ISupportInitialize)m_EditRfRemoteStatus).EndInit();
            ResumeLayout(false);
        }

        #endregion Component Designer generated code
    }
}
