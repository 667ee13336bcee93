using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace App.Schematics
{
    partial class EditListControl
    {
        #region Component Designer generated code
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private DevExpress.XtraGrid.GridControl m_gridInList;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridViewInList;
        private DevExpress.XtraGrid.GridControl m_gridNotInList;
        private DevExpress.XtraGrid.Views.Grid.GridView m_gridViewNotInList;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraGrid.Columns.GridColumn colControllerName;
        private DevExpress.XtraGrid.Columns.GridColumn colAddress;
        private DevExpress.XtraGrid.Columns.GridColumn colAddressID;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarStaticItem lblListDetail;
        private DevExpress.XtraBars.BarButtonItem btnRemove;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private VerticalLabel m_lblNotInList;
        private VerticalLabel m_lblInList;
        private DevExpress.XtraGrid.Columns.GridColumn colControllerName1;
        private DevExpress.XtraGrid.Columns.GridColumn colAddress1;
        private DevExpress.XtraGrid.Columns.GridColumn colAddressID1;
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraBars.PopupMenu m_contextMenu;
        private DevExpress.XtraBars.BarButtonItem btnAdd;
        private DevExpress.XtraGrid.Columns.GridColumn colEntity;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit repositoryItemHyperLinkEdit1;
        private DevExpress.XtraGrid.Columns.GridColumn colEntity1;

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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            m_lblInList = new VerticalLabel();
            m_gridInList = new DevExpress.XtraGrid.GridControl();
            bindingSource1 = new System.Windows.Forms.BindingSource(components);
            m_gridViewInList = new DevExpress.XtraGrid.Views.Grid.GridView();
            colControllerName = new DevExpress.XtraGrid.Columns.GridColumn();
            colAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            colAddressID = new DevExpress.XtraGrid.Columns.GridColumn();
            colEntity = new DevExpress.XtraGrid.Columns.GridColumn();
            repositoryItemHyperLinkEdit1 = new IXLAVO.Integriti.Client.UI.RepositoryItems.RepositoryItemIRHyperlinkEdit();
            m_lblNotInList = new VerticalLabel();
            m_gridNotInList = new DevExpress.XtraGrid.GridControl();
            m_gridViewNotInList = new DevExpress.XtraGrid.Views.Grid.GridView();
            colControllerName1 = new DevExpress.XtraGrid.Columns.GridColumn();
            colAddress1 = new DevExpress.XtraGrid.Columns.GridColumn();
            colAddressID1 = new DevExpress.XtraGrid.Columns.GridColumn();
            colEntity1 = new DevExpress.XtraGrid.Columns.GridColumn();
            barManager1 = new DevExpress.XtraBars.BarManager(components);
            bar1 = new DevExpress.XtraBars.Bar();
            lblListDetail = new DevExpress.XtraBars.BarStaticItem();
            btnAdd = new DevExpress.XtraBars.BarButtonItem();
            btnRemove = new DevExpress.XtraBars.BarButtonItem();
            barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            m_contextMenu = new DevExpress.XtraBars.PopupMenu(components);
            ((System.ComponentModel.ISupportInitialize)(splitContainerControl1)).BeginInit();
            splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(m_gridInList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(bindingSource1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_gridViewInList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(repositoryItemHyperLinkEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_gridNotInList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_gridViewNotInList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(m_contextMenu)).BeginInit();
            SuspendLayout();
            // 
            // splitContainerControl1
            // 
            splitContainerControl1.Dock = DockStyle.Fill;
            splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            splitContainerControl1.Horizontal = false;
            splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            splitContainerControl1.Margin = new System.Windows.Forms.Padding(4);
            splitContainerControl1.Name = "splitContainerControl1";
            splitContainerControl1.Panel1.Controls.Add(m_lblInList);
            splitContainerControl1.Panel1.Controls.Add(m_gridInList);
            splitContainerControl1.Panel1.Text = IXLAVO.Util.TS.Translate("Panel1");
            splitContainerControl1.Panel2.Controls.Add(m_lblNotInList);
            splitContainerControl1.Panel2.Controls.Add(m_gridNotInList);
            splitContainerControl1.Panel2.Text = IXLAVO.Util.TS.Translate("Panel2");
            splitContainerControl1.Size = new System.Drawing.Size(824, 516);
            splitContainerControl1.SplitterPosition = 271;
            splitContainerControl1.TabIndex = 0;
            splitContainerControl1.Text = IXLAVO.Util.TS.Translate("splitContainerControl1");
            // 
            // m_lblInList
            // 
            m_lblInList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            m_lblInList.BackColor = System.Drawing.Color.Green;
            m_lblInList.ForeColor = System.Drawing.Color.WhiteSmoke;
            m_lblInList.Location = new System.Drawing.Point(2, 70);
            m_lblInList.Margin = new System.Windows.Forms.Padding(4);
            m_lblInList.Name = "m_lblInList";
            m_lblInList.Size = new System.Drawing.Size(24, 199);
            m_lblInList.TabIndex = 3;
            m_lblInList.Text = IXLAVO.Util.TS.Translate("In List");
            // 
            // m_gridInList
            // 
            m_gridInList.DataSource = bindingSource1;
            m_gridInList.Dock = DockStyle.Fill;
            // 
            // 
            // 
            m_gridInList.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            m_gridInList.Location = new System.Drawing.Point(0, 0);
            m_gridInList.MainView = m_gridViewInList;
            m_gridInList.Margin = new System.Windows.Forms.Padding(4);
            m_gridInList.Name = "m_gridInList";
            m_gridInList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            repositoryItemHyperLinkEdit1});
            m_gridInList.Size = new System.Drawing.Size(824, 271);
            m_gridInList.TabIndex = 0;
            m_gridInList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            m_gridViewInList});
            m_gridInList.Load += new System.EventHandler(this.m_gridNotInList_Load);
            m_gridInList.Enter += new System.EventHandler(this.m_gridInList_Enter);
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(EditListControl.ListMember);
            // 
            // m_gridViewInList
            // 
            m_gridViewInList.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            colControllerName,
            colAddress,
            colAddressID,
            colEntity});
            m_gridViewInList.DetailHeight = 512;
            m_gridViewInList.FixedLineWidth = 3;
            m_gridViewInList.GridControl = m_gridInList;
            m_gridViewInList.Name = "m_gridViewInList";
            m_gridViewInList.OptionsCustomization.AllowGroup = false;
            m_gridViewInList.OptionsSelection.MultiSelect = true;
            m_gridViewInList.OptionsView.ShowAutoFilterRow = true;
            m_gridViewInList.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            m_gridViewInList.OptionsView.ShowGroupPanel = false;
            m_gridViewInList.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.GridView_PopupMenuShowing);
            m_gridViewInList.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(colControllerName, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(colAddressID, DevExpress.Data.ColumnSortOrder.Ascending)});
            m_gridViewInList.ColumnFilterChanged += new System.EventHandler(this.m_gridViewInList_ColumnFilterChanged);
            m_gridViewInList.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.m_gridViewInList_CustomRowFilter);
            m_gridViewInList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_gridViewInList_KeyDown);
            m_gridViewInList.DoubleClick += new System.EventHandler(this.m_gridViewInList_DoubleClick);
            m_gridViewInList.Layout += new System.EventHandler(this.m_gridViewInList_Layout);
            // 
            // colControllerName
            // 
            colControllerName.FieldName = "ControllerName";
            colControllerName.MinWidth = 30;
            colControllerName.Name = "colControllerName";
            colControllerName.OptionsColumn.AllowFocus = false;
            colControllerName.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            colControllerName.Visible = true;
            colControllerName.VisibleIndex = 0;
            colControllerName.Width = 112;
            // 
            // colAddress
            // 
            colAddress.FieldName = "Address";
            colAddress.MinWidth = 30;
            colAddress.Name = "colAddress";
            colAddress.OptionsColumn.AllowFocus = false;
            colAddress.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            colAddress.Visible = true;
            colAddress.VisibleIndex = 1;
            colAddress.Width = 112;
            // 
            // colAddressID
            // 
            colAddressID.FieldName = "ID";
            colAddressID.MinWidth = 30;
            colAddressID.Name = "colAddressID";
            colAddressID.Visible = false;
            // 
            // colEntity
            // 
            colEntity.Caption = IXLAVO.Util.TS.Translate("Name");
            colEntity.ColumnEdit = repositoryItemHyperLinkEdit1;
            colEntity.FieldName = "Entity";
            colEntity.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            colEntity.MinWidth = 30;
            colEntity.Name = "colEntity";
            colEntity.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            colEntity.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            colEntity.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            colEntity.Visible = true;
            colEntity.VisibleIndex = 2;
            colEntity.Width = 112;
            // 
            // repositoryItemHyperLinkEdit1
            // 
            repositoryItemHyperLinkEdit1.AutoHeight = false;
            repositoryItemHyperLinkEdit1.Name = "repositoryItemHyperLinkEdit1";
            repositoryItemHyperLinkEdit1.ReadOnly = false;
            // 
            // m_lblNotInList
            // 
            m_lblNotInList.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            m_lblNotInList.BackColor = System.Drawing.Color.DarkRed;
            m_lblNotInList.ForeColor = System.Drawing.Color.WhiteSmoke;
            m_lblNotInList.Location = new System.Drawing.Point(2, 1);
            m_lblNotInList.Margin = new System.Windows.Forms.Padding(4);
            m_lblNotInList.Name = "m_lblNotInList";
            m_lblNotInList.Size = new System.Drawing.Size(24, 240);
            m_lblNotInList.TabIndex = 2;
            m_lblNotInList.Text = IXLAVO.Util.TS.Translate("Not In List");
            // 
            // m_gridNotInList
            // 
            m_gridNotInList.DataSource = bindingSource1;
            m_gridNotInList.Dock = DockStyle.Fill;
            // 
            // 
            // 
            m_gridNotInList.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            m_gridNotInList.Location = new System.Drawing.Point(0, 0);
            m_gridNotInList.MainView = m_gridViewNotInList;
            m_gridNotInList.Margin = new System.Windows.Forms.Padding(4);
            m_gridNotInList.Name = "m_gridNotInList";
            m_gridNotInList.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            repositoryItemHyperLinkEdit1});
            m_gridNotInList.Size = new System.Drawing.Size(824, 230);
            m_gridNotInList.TabIndex = 1;
            m_gridNotInList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            m_gridViewNotInList});
            m_gridNotInList.Load += new System.EventHandler(this.m_gridNotInList_Load);
            m_gridNotInList.Enter += new System.EventHandler(this.m_gridNotInList_Enter);
            // 
            // m_gridViewNotInList
            // 
            m_gridViewNotInList.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            colControllerName1,
            colAddress1,
            colAddressID1,
            colEntity1});
            m_gridViewNotInList.DetailHeight = 512;
            m_gridViewNotInList.FixedLineWidth = 3;
            m_gridViewNotInList.GridControl = m_gridNotInList;
            m_gridViewNotInList.Name = "m_gridViewNotInList";
            m_gridViewNotInList.OptionsSelection.MultiSelect = true;
            m_gridViewNotInList.OptionsView.ShowColumnHeaders = false;
            m_gridViewNotInList.OptionsView.ShowGroupPanel = false;
            m_gridViewNotInList.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(this.GridView_PopupMenuShowing);
            m_gridViewNotInList.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(colControllerName1, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(colAddressID1, DevExpress.Data.ColumnSortOrder.Ascending)});
            m_gridViewNotInList.ColumnFilterChanged += new System.EventHandler(this.m_gridViewNotInList_ColumnFilterChanged);
            m_gridViewNotInList.CustomRowFilter += new DevExpress.XtraGrid.Views.Base.RowFilterEventHandler(this.gridViewNotInList_CustomRowFilter);
            m_gridViewNotInList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.m_gridViewInList_KeyDown);
            m_gridViewNotInList.DoubleClick += new System.EventHandler(this.m_gridViewInList_DoubleClick);
            // 
            // colControllerName1
            // 
            colControllerName1.FieldName = "ControllerName";
            colControllerName1.MinWidth = 30;
            colControllerName1.Name = "colControllerName1";
            colControllerName1.OptionsColumn.AllowFocus = false;
            colControllerName1.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            colControllerName1.Visible = true;
            colControllerName1.VisibleIndex = 0;
            colControllerName1.Width = 112;
            // 
            // colAddress1
            // 
            colAddress1.FieldName = "Address";
            colAddress1.MinWidth = 30;
            colAddress1.Name = "colAddress1";
            colAddress1.OptionsColumn.AllowFocus = false;
            colAddress1.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            colAddress1.Visible = true;
            colAddress1.VisibleIndex = 1;
            colAddress1.Width = 112;
            // 
            // colAddressID1
            // 
            colAddressID1.FieldName = "ID";
            colAddressID1.MinWidth = 30;
            colAddressID1.Name = "colAddressID1";
            colAddressID1.Visible = false;
            // 
            // colEntity1
            // 
            colEntity1.Caption = IXLAVO.Util.TS.Translate("Name");
            colEntity1.ColumnEdit = repositoryItemHyperLinkEdit1;
            colEntity1.FieldName = "Entity";
            colEntity1.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            colEntity1.MinWidth = 30;
            colEntity1.Name = "colEntity1";
            colEntity1.OptionsColumn.AllowSort = DevExpress.Utils.DefaultBoolean.True;
            colEntity1.OptionsFilter.AutoFilterCondition = DevExpress.XtraGrid.Columns.AutoFilterCondition.Contains;
            colEntity1.SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
            colEntity1.Visible = true;
            colEntity1.VisibleIndex = 2;
            colEntity1.Width = 112;
            // 
            // barManager1
            // 
            barManager1.AllowCustomization = false;
            barManager1.AllowMoveBarOnToolbar = false;
            barManager1.AllowQuickCustomization = false;
            barManager1.AllowShowToolbarsPopup = false;
            barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            bar1});
            barManager1.DockControls.Add(barDockControl1);
            barManager1.DockControls.Add(barDockControl2);
            barManager1.DockControls.Add(barDockControl3);
            barManager1.DockControls.Add(barDockControl4);
            barManager1.Form = this;
            barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            lblListDetail,
            btnAdd,
            btnRemove});
            barManager1.MaxItemId = 5;
            barManager1.StatusBar = bar1;
            // 
            // bar1
            // 
            bar1.BarName = "Status bar";
            bar1.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            bar1.DockCol = 0;
            bar1.DockRow = 0;
            bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(lblListDetail),
            new DevExpress.XtraBars.LinkPersistInfo(btnAdd),
            new DevExpress.XtraBars.LinkPersistInfo(btnRemove)});
            bar1.OptionsBar.AllowQuickCustomization = false;
            bar1.OptionsBar.DrawDragBorder = false;
            bar1.OptionsBar.UseWholeRow = true;
            bar1.Text = IXLAVO.Util.TS.Translate("Status bar");
            // 
            // lblListDetail
            // 
            lblListDetail.Id = 0;
            lblListDetail.Name = "lblListDetail";
            // 
            // btnAdd
            // 
            btnAdd.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            btnAdd.Caption = IXLAVO.Util.TS.Translate("Add");
            btnAdd.Id = 4;
            btnAdd.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            btnAdd.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            btnAdd.Name = "btnAdd";
            btnAdd.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            btnAdd.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            btnAdd.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAdd_ItemClick);
            // 
            // btnRemove
            // 
            btnRemove.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            btnRemove.Caption = IXLAVO.Util.TS.Translate("Remove");
            btnRemove.Id = 2;
            btnRemove.ImageOptions.SvgImage = ImageResources.Icon_Minus;
            btnRemove.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            btnRemove.Name = "btnRemove";
            btnRemove.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            btnRemove.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
            btnRemove.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnRemove_ItemClick);
            // 
            // barDockControl1
            // 
            barDockControl1.CausesValidation = false;
            barDockControl1.Dock = DockStyle.Top;
            barDockControl1.Location = new System.Drawing.Point(0, 0);
            barDockControl1.Manager = barManager1;
            barDockControl1.Margin = new System.Windows.Forms.Padding(4);
            barDockControl1.Size = new System.Drawing.Size(824, 0);
            // 
            // barDockControl2
            // 
            barDockControl2.CausesValidation = false;
            barDockControl2.Dock = DockStyle.Bottom;
            barDockControl2.Location = new System.Drawing.Point(0, 516);
            barDockControl2.Manager = barManager1;
            barDockControl2.Margin = new System.Windows.Forms.Padding(4);
            barDockControl2.Size = new System.Drawing.Size(824, 36);
            // 
            // barDockControl3
            // 
            barDockControl3.CausesValidation = false;
            barDockControl3.Dock = DockStyle.Left;
            barDockControl3.Location = new System.Drawing.Point(0, 0);
            barDockControl3.Manager = barManager1;
            barDockControl3.Margin = new System.Windows.Forms.Padding(4);
            barDockControl3.Size = new System.Drawing.Size(0, 516);
            // 
            // barDockControl4
            // 
            barDockControl4.CausesValidation = false;
            barDockControl4.Dock = DockStyle.Right;
            barDockControl4.Location = new System.Drawing.Point(824, 0);
            barDockControl4.Manager = barManager1;
            barDockControl4.Margin = new System.Windows.Forms.Padding(4);
            barDockControl4.Size = new System.Drawing.Size(0, 516);
            // 
            // m_contextMenu
            // 
            m_contextMenu.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(btnAdd),
            new DevExpress.XtraBars.LinkPersistInfo(btnRemove)});
            m_contextMenu.Manager = barManager1;
            m_contextMenu.Name = "m_contextMenu";
            // 
            // ctlEditList
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(splitContainerControl1);
            Controls.Add(barDockControl3);
            Controls.Add(barDockControl4);
            Controls.Add(barDockControl2);
            Controls.Add(barDockControl1);
            Margin = new System.Windows.Forms.Padding(4);
            Name = "ctlEditList";
            Size = new System.Drawing.Size(824, 552);
            ((System.ComponentModel.ISupportInitialize)(splitContainerControl1)).EndInit();
            splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(m_gridInList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(bindingSource1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_gridViewInList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(repositoryItemHyperLinkEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_gridNotInList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_gridViewNotInList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(m_contextMenu)).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion
    }
}
