/*
 * Shows a module's Unibus modules in a read-only grid, with a toolbar docked on the left for
 * adding and deleting them. Rows arrive only after a host sets CacheBindingSource: the inner
 * binding source then follows that source's "UnibusModules" member, and the grid reads from the
 * inner source. RowCellStyle tints the Status cell from each row's display hint. Add needs
 * ModuleCache to be set first, because it reads the module ID from it. Remove deletes every
 * selected row through the client session's data services.
 */
namespace App.Schematics
{
    #region

    using System;
    using System.Drawing;
    using System.Windows.Forms;

    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;

    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.SharedTypes.DTO;
    using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
    using IXLAVO.Util;

    #endregion

    public class UnibusViewer : DevExpress.XtraEditors.XtraUserControl, IModuleEditor
    {
        private ModuleComponentCache _moduleCache;
        private BindingSource _cacheBindingSource;
        private IModuleDashboardQuery query;
        private System.ComponentModel.IContainer components;
        private BindingSource _unibusBindingSource;
        private DevExpress.XtraGrid.GridControl _gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView linkedItemsView;
        private DevExpress.XtraGrid.Columns.GridColumn colUnibusType;
        private DevExpress.XtraGrid.Columns.GridColumn colUnibusNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colSerialNumber;
        private DevExpress.XtraGrid.Columns.GridColumn colFirmwareVersion;
        private DevExpress.XtraGrid.Columns.GridColumn colMacAddress;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit hypEntityLink;
        private DevExpress.XtraGrid.Columns.GridColumn colStatus;
        private DevExpress.XtraGrid.Columns.GridColumn colFeatureSummary;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox cmbModuleType;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraBars.BarButtonItem btnAddUnibus;
        private DevExpress.XtraBars.BarButtonItem btnRemoveUnibus;

        public UnibusViewer()
        {
            this.InitializeComponent();
            // Fills the combo editor with the UnibusType enum values, so the Module Type column
            // shows each value through that editor.
            ActionHelpers.PopulateEnumItems(cmbModuleType, typeof(UnibusType));
        }

        public ModuleComponentCache ModuleCache
        {
            get => _moduleCache;
            set => _moduleCache = value;
        }

        public BindingSource CacheBindingSource
        {
            get => _cacheBindingSource;
            set
            {
                // Setting null only stores the null. The inner source keeps whatever it was bound
                // to before.
                _cacheBindingSource = value;

                if (_cacheBindingSource != null)
                {
                    _unibusBindingSource.DataSource = _cacheBindingSource;
                    // The grid's rows come from this chain: the cache source, then its
                    // "UnibusModules" list, then the inner source, then the grid.
                    _unibusBindingSource.DataMember = "UnibusModules";
                }
            }
        }

        public IModuleDashboardQuery Query
        {
            get => query;
            set => query = value;
        }

        private  void gridView1_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Negative handles are not data rows, so they are left with the default style.
            if (e.RowHandle < 0)
                return;
            // ignore columns that aren't Status
            if (!e.Column.FieldName.Equals("Status"))
                return;

            var highlighted = linkedItemsView.IsRowSelected(e.RowHandle);
            var record = linkedItemsView.GetRow(e.RowHandle) as IProvideDisplayHint;
            if (record == null)
                return;
            var displayHint = record.DisplayHint(e.Column.FieldName);
            if (displayHint == null)
                return;

            // A null result means the status has no color, and the cell keeps its default
            // appearance.
            var tc = RowColors.GetStatusColor(displayHint.Intensity, e.Appearance.ForeColor);
            if (!tc.HasValue)
                return;

            // A row that is not selected and has PercentComplete 0 gets alpha 255, which is fully
            // opaque. A selected row, or one with progress above 0, gets 120, which is about 47%
            // opaque.
            var highlightAlpha = displayHint.PercentComplete > 0 || highlighted ? 120 : 255;
            e.Appearance.BackColor = Color.FromArgb(highlightAlpha, tc.Value);

            // Selected rows skip this step, so their own selection appearance stays in place.
            if (!highlighted)
                RowColors.ApplyAppearance(e.Appearance);
        }

        private void btnAddUnibus_ItemClick(object sender, ItemClickEventArgs e)
        {
            // ModuleCache and its Module must be non-null here. RefreshData then re-reads the
            // bound list so the grid picks up any new rows.
            AddUnibusModuleForm.AddUnibusModule(ModuleCache.Module.ID);
            linkedItemsView.RefreshData();
        }

        private void btnRemoveUnibus_ItemClick(object sender, ItemClickEventArgs e)
        {
            // MultiSelect is on, so several rows can be deleted in one click, one DeleteObject
            // call per row.
            foreach (int rowhandle in linkedItemsView.GetSelectedRows())
                {
                    object row = linkedItemsView.GetRow(rowhandle);
                    ClientContext.ClientSession.DataServices.DeleteObject(row);
                }
        }

        protected override void Dispose(bool disposing)
        {
            // components owns the inner binding source and the bar manager, so both are disposed
            // here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The 31-pixel left dock holds the toolbar, and the grid fills the rest. Every column is
        /// non-editable. Display order comes from VisibleIndex (type, number, status, feature
        /// summary, serial, firmware, MAC), not from the order the columns are added.
        /// </summary>
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            _unibusBindingSource = new System.Windows.Forms.BindingSource(components);
            _gridControl = new DevExpress.XtraGrid.GridControl();
            linkedItemsView = new DevExpress.XtraGrid.Views.Grid.GridView();
            colUnibusType = new DevExpress.XtraGrid.Columns.GridColumn();
            cmbModuleType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            colUnibusNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            colSerialNumber = new DevExpress.XtraGrid.Columns.GridColumn();
            colFirmwareVersion = new DevExpress.XtraGrid.Columns.GridColumn();
            colMacAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            colStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            colFeatureSummary = new DevExpress.XtraGrid.Columns.GridColumn();
            hypEntityLink = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            barManager1 = new DevExpress.XtraBars.BarManager(components);
            bar1 = new DevExpress.XtraBars.Bar();
            btnAddUnibus = new DevExpress.XtraBars.BarButtonItem();
            btnRemoveUnibus = new DevExpress.XtraBars.BarButtonItem();
            barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            ((System.ComponentModel.ISupportInitialize)_unibusBindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)_gridControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)linkedItemsView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cmbModuleType).BeginInit();
            ((System.ComponentModel.ISupportInitialize)hypEntityLink).BeginInit();
            ((System.ComponentModel.ISupportInitialize)barManager1).BeginInit();
            this.SuspendLayout();
            //
            // _unibusBindingSource
            //
            _unibusBindingSource.DataSource = typeof(UnibusModule);
            //
            // _gridControl
            //
            _gridControl.DataSource = _unibusBindingSource;
            _gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            _gridControl.Location = new System.Drawing.Point(31, 0);
            _gridControl.MainView = linkedItemsView;
            _gridControl.Name = "gridControl1";
            _gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            hypEntityLink,
            cmbModuleType});
            _gridControl.Size = new System.Drawing.Size(1102, 263);
            _gridControl.TabIndex = 4;
            _gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            linkedItemsView});
            //
            // linkedItemsView
            //
            linkedItemsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            colUnibusType,
            colUnibusNumber,
            colSerialNumber,
            colFirmwareVersion,
            colMacAddress,
            colStatus,
            colFeatureSummary});
            linkedItemsView.GridControl = _gridControl;
            linkedItemsView.Name = "gridView1";
            linkedItemsView.OptionsCustomization.AllowColumnMoving = false;
            linkedItemsView.OptionsDetail.EnableMasterViewMode = false;
            linkedItemsView.OptionsSelection.MultiSelect = true;
            linkedItemsView.OptionsView.ShowGroupPanel = false;
            linkedItemsView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(gridView1_RowCellStyle);
            //
            // colUnibusType
            //
            colUnibusType.Caption = TS.Translate("Module Type");
            colUnibusType.ColumnEdit = cmbModuleType;
            colUnibusType.FieldName = "UnibusType";
            colUnibusType.Name = "colUnibusType";
            colUnibusType.OptionsColumn.AllowEdit = false;
            colUnibusType.OptionsColumn.ReadOnly = true;
            colUnibusType.Visible = true;
            colUnibusType.VisibleIndex = 0;
            colUnibusType.Width = 129;
            //
            // cmbModuleType
            //
            cmbModuleType.AutoHeight = false;
            cmbModuleType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cmbModuleType.Name = "cmbModuleType";
            //
            // colUnibusNumber
            //
            colUnibusNumber.Caption = TS.Translate("Number");
            colUnibusNumber.FieldName = "UnibusNumber";
            colUnibusNumber.MaxWidth = 65;
            colUnibusNumber.MinWidth = 65;
            colUnibusNumber.Name = "colUnibusNumber";
            colUnibusNumber.OptionsColumn.AllowEdit = false;
            colUnibusNumber.OptionsColumn.ReadOnly = true;
            colUnibusNumber.Visible = true;
            colUnibusNumber.VisibleIndex = 1;
            colUnibusNumber.Width = 65;
            //
            // colSerialNumber
            //
            colSerialNumber.FieldName = "SerialNumber";
            colSerialNumber.MaxWidth = 100;
            colSerialNumber.MinWidth = 100;
            colSerialNumber.Name = "colSerialNumber";
            colSerialNumber.OptionsColumn.AllowEdit = false;
            colSerialNumber.OptionsColumn.ReadOnly = true;
            colSerialNumber.Visible = true;
            colSerialNumber.VisibleIndex = 4;
            colSerialNumber.Width = 100;
            //
            // colFirmwareVersion
            //
            colFirmwareVersion.Caption = TS.Translate("Firmware Version");
            colFirmwareVersion.FieldName = "FirmwareVersion";
            colFirmwareVersion.MaxWidth = 110;
            colFirmwareVersion.MinWidth = 110;
            colFirmwareVersion.Name = "colFirmwareVersion";
            colFirmwareVersion.OptionsColumn.AllowEdit = false;
            colFirmwareVersion.OptionsColumn.ReadOnly = true;
            colFirmwareVersion.Visible = true;
            colFirmwareVersion.VisibleIndex = 5;
            colFirmwareVersion.Width = 110;
            //
            // colMacAddress
            //
            colMacAddress.FieldName = "MacAddress";
            colMacAddress.MaxWidth = 130;
            colMacAddress.MinWidth = 130;
            colMacAddress.Name = "colMacAddress";
            colMacAddress.OptionsColumn.AllowEdit = false;
            colMacAddress.Visible = true;
            colMacAddress.VisibleIndex = 6;
            colMacAddress.Width = 130;
            //
            // colStatus
            //
            colStatus.FieldName = "Status";
            colStatus.MaxWidth = 110;
            colStatus.MinWidth = 110;
            colStatus.Name = "colStatus";
            colStatus.OptionsColumn.AllowEdit = false;
            colStatus.Visible = true;
            colStatus.VisibleIndex = 2;
            colStatus.Width = 110;
            //
            // colFeatureSummary
            //
            colFeatureSummary.FieldName = "FeatureSummary";
            colFeatureSummary.Name = "colFeatureSummary";
            colFeatureSummary.OptionsColumn.AllowEdit = false;
            colFeatureSummary.Visible = true;
            colFeatureSummary.VisibleIndex = 3;
            colFeatureSummary.Width = 471;
            //
            // hypEntityLink
            //
            hypEntityLink.AutoHeight = false;
            hypEntityLink.Name = "hypEntityLink";
            hypEntityLink.SingleClick = true;
            //
            // barManager1
            //
            barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            bar1});
            barManager1.DockControls.Add(barDockControlTop);
            barManager1.DockControls.Add(barDockControlBottom);
            barManager1.DockControls.Add(barDockControlLeft);
            barManager1.DockControls.Add(barDockControlRight);
            barManager1.Form = this;
            barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            btnAddUnibus,
            btnRemoveUnibus});
            barManager1.MaxItemId = 2;
            //
            // bar1
            //
            bar1.BarName = "Tools";
            bar1.DockCol = 0;
            bar1.DockRow = 0;
            bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Left;
            bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(btnAddUnibus),
            new DevExpress.XtraBars.LinkPersistInfo(btnRemoveUnibus)});
            bar1.OptionsBar.AllowQuickCustomization = false;
            bar1.OptionsBar.DisableClose = true;
            bar1.OptionsBar.DisableCustomization = true;
            bar1.OptionsBar.DrawDragBorder = false;
            bar1.OptionsBar.UseWholeRow = true;
            bar1.Text = TS.Translate("Tools");
            //
            // btnAddUnibus
            //
            btnAddUnibus.Caption = TS.Translate("btnAddUnibus");
            btnAddUnibus.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            btnAddUnibus.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            btnAddUnibus.Id = 0;
            btnAddUnibus.Name = "btnAddUnibus";
            btnAddUnibus.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnAddUnibus_ItemClick);
            //
            // btnRemoveUnibus
            //
            btnRemoveUnibus.Caption = TS.Translate("btnRemoveUnibus");
            btnRemoveUnibus.ImageOptions.SvgImage = ImageResources.Icon_Minus;
            btnRemoveUnibus.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            btnRemoveUnibus.Id = 1;
            btnRemoveUnibus.Name = "btnRemoveUnibus";
            btnRemoveUnibus.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(btnRemoveUnibus_ItemClick);
            //
            // barDockControlTop
            //
            barDockControlTop.CausesValidation = false;
            barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            barDockControlTop.Location = new System.Drawing.Point(0, 0);
            barDockControlTop.Size = new System.Drawing.Size(1133, 0);
            //
            // barDockControlBottom
            //
            barDockControlBottom.CausesValidation = false;
            barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            barDockControlBottom.Location = new System.Drawing.Point(0, 263);
            barDockControlBottom.Size = new System.Drawing.Size(1133, 0);
            //
            // barDockControlLeft
            //
            barDockControlLeft.CausesValidation = false;
            barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            barDockControlLeft.Location = new System.Drawing.Point(0, 0);
            barDockControlLeft.Size = new System.Drawing.Size(31, 263);
            //
            // barDockControlRight
            //
            barDockControlRight.CausesValidation = false;
            barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            barDockControlRight.Location = new System.Drawing.Point(1133, 0);
            barDockControlRight.Size = new System.Drawing.Size(0, 263);
            //
            // ctlUnibusViewer
            //
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(_gridControl);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            Name = "ctlUnibusViewer";
            Size = new System.Drawing.Size(1133, 263);
            ((System.ComponentModel.ISupportInitialize)_unibusBindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)_gridControl).EndInit();
            ((System.ComponentModel.ISupportInitialize)linkedItemsView).EndInit();
            ((System.ComponentModel.ISupportInitialize)cmbModuleType).EndInit();
            ((System.ComponentModel.ISupportInitialize)hypEntityLink).EndInit();
            ((System.ComponentModel.ISupportInitialize)barManager1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
