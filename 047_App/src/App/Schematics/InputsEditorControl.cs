/*
 * A grid editor for a module's Input rows. The control binds to the "Inputs" member of whichever
 * CacheBindingSource is assigned, colours the State cells by their display hint, and runs toolbar
 * actions on every selected row. Isolate, Sticky Isolate and De-Isolate send an IsolateAction for
 * each input. Set Input Type edits the input objects in memory. Assign Inputs To Area links the
 * inputs to a chosen area, saves that area, and asks Query to update them. ModuleCache,
 * CacheBindingSource and Query must be assigned before the grid shows rows and before the area
 * assignment can run.
 */
namespace App.Schematics
{
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Integriti.DbObjects.Permissions;
    using IXLAVO.Integriti.SharedTypes.DTO;
    using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
    using IXLAVO.ORM;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.Data.Filtering;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using IXLAVO.Util;

    public class InputsEditorControl : XtraUserControl, IModuleEditor
    {
        private ModuleComponentCache moduleCache;
        private BindingSource cacheBindingSource;
        private IModuleDashboardQuery query;
        private IContainer components;
        private BindingSource inputsBindingSource;
        private GridControl gridControl;
        private GridView linkedItemsView;
        private GridColumn colInputType;
        private GridColumn colName;
        private GridColumn colAddress;
        private GridColumn colInputProcessing;
        private GridColumn colNoTestOnExit;
        private GridColumn colSwapSealAlarm;
        private GridColumn colNoReview;
        private PanelControl panelControl;
        private SimpleButton btnSetInputType;
        private SimpleButton btnInputsToArea;
        private SimpleButton btnIsolate;
        private SimpleButton btnStickyIsolate;
        private SimpleButton btnDeIsolate;
        private GridColumn colState;
        private RepositoryItemHyperLinkEdit hypInputLink;

        public InputsEditorControl()
        {
            this.InitializeComponent();

            // With no client session, the three isolation buttons keep the visibility the designer
            // gave them; otherwise they show only if SendAction is permitted.
            if (ClientContext.ClientSession != null)
            {
                var p = ClientContext.ClientSession.Permissions.IsFeaturePermitted(FeaturePermissions => FeaturePermissions.SendAction);
                this.btnIsolate.Visible = p;
                this.btnStickyIsolate.Visible = p;
                this.btnDeIsolate.Visible = p;
            }
        }

        public ModuleComponentCache ModuleCache { get { return this.moduleCache; } set { this.moduleCache = value; } }

        /// <summary>
        /// A null assignment is stored but leaves inputsBindingSource bound to its previous source;
        /// a non-null one rebinds the grid to that source's "Inputs" list.
        /// </summary>
        public BindingSource CacheBindingSource { get { return this.cacheBindingSource; } set { if ((this.cacheBindingSource = value) != null) { this.inputsBindingSource.DataSource = this.cacheBindingSource; this.inputsBindingSource.DataMember = "Inputs"; } } }

        public IModuleDashboardQuery Query { get { return this.query; } set { this.query = value; } }

        private void linkedItemsView_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            // Negative handles are non-data rows, such as the auto-filter row, which have no Input
            // behind them.
            if (e.RowHandle < 0) return;

            // Only the State column, bound to "State.Summary", is coloured.
            if (!e.Column.FieldName.Equals("State.Summary")) return;

            var selected = this.linkedItemsView.IsRowSelected(e.RowHandle);

            var prov = this.linkedItemsView.GetRow(e.RowHandle) as IProvideDisplayHint;
            if (prov == null) return;
            var sum = prov.DisplayHint(e.Column.FieldName);
            if (sum == null) return;

            var color = RowColors.GetStatusColor(sum.Intensity, e.Appearance.ForeColor);
            if (!color.HasValue) return;

            // Example: for an unselected row with PercentComplete 0, the alpha is 255, an opaque
            // status colour; selection or any progress lowers the alpha to 120.
            var isActive = selected || sum.PercentComplete > 0;
            e.Appearance.BackColor = Color.FromArgb(isActive ? 120 : 255, color.Value);
            if (!selected)
            {
                RowColors.ApplyAppearance(e.Appearance);
            }
        }

        private void hypInputLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            // The link opens the focused row's Input by ID; Handled is then set in every case, so
            // the hyperlink editor does no default link handling.
            var item = this.linkedItemsView.GetFocusedRow() as Input;
            if (item != null && !e.Handled)
            {
                ClientMetadataHolder.Instance.EditEntityItem(typeof(Input), item.ID, true);
            }

            e.Handled = true;
        }

        private void btnIsolate_Click(object sender, EventArgs e)
        {
            var action = new IsolateAction { OnAssert = ActionPredicate.TurnOn };
            // The default edge type is passed for all three isolation buttons.
            this.InvokeActionOnSelected(action, default(ActionEdgeType));
        }

        private void btnStickyIsolate_Click(object sender, EventArgs e)
        {
            var action = new IsolateAction { OnAssert = ActionPredicate.TurnOn, Sticky = true };
            this.InvokeActionOnSelected(action, default(ActionEdgeType));
        }

        private void btnDeIsolate_Click(object sender, EventArgs e)
        {
            var action = new IsolateAction { OnAssert = ActionPredicate.TurnOff };
            this.InvokeActionOnSelected(action, default(ActionEdgeType));
        }

        /// <summary>
        /// One action object is reused: SetAffectedObject retargets it before each InvokeAction
        /// call, and rows that are not Input are skipped.
        /// </summary>
        private void InvokeActionOnSelected(IsolateAction action, ActionEdgeType edgeType)
        {
            int[] selectedRows = this.linkedItemsView.GetSelectedRows();
            if (selectedRows.Length == 0) return;

            foreach (var input in selectedRows.Select(rowHandle => this.linkedItemsView.GetRow(rowHandle)).OfType<Input>())
            {
                action.SetAffectedObject(input);
                ClientContext.ClientSession.Services.ControlContext.InvokeAction(action, edgeType);
            }
        }

        private void btnSetInputType_Click(object sender, EventArgs e)
        {
            var frmInputType = SetInputTypeForm.Prompt();

            // A null result from the prompt ends the handler with nothing changed.
            if (frmInputType == null) return;

            int[] selectedRows = this.linkedItemsView.GetSelectedRows();
            if (selectedRows.Length == 0) return;

            foreach (var input in selectedRows.Select(rowHandle => this.linkedItemsView.GetRow(rowHandle)).OfType<Input>())
            {
                // Only the bound objects are modified here; no save is issued.
                input.InputType = frmInputType.InputType;

                // A Normal type sets only InputType. Analog writes the calibration to
                // AnalogCalibration plus the hysteresis, and every other type writes it to
                // CountCalibration.
                if (frmInputType.InputType != InputType.Normal)
                {
                    if (frmInputType.InputType == InputType.Analog)
                    {
                        input.AnalogCalibration = frmInputType.Calibration;
                        input.LogInterval = frmInputType.LogInterval;
                        input.AnalogHysteresis = frmInputType.AnalogHysteresis;
                    }
                    else
                    {
                        input.CountCalibration = frmInputType.Calibration;
                        input.LogInterval = frmInputType.LogInterval;
                    }
                }
            }
        }

        private void btnInputsToArea_Click(object sender, EventArgs e)
        {
            int[] selectedRows = this.linkedItemsView.GetSelectedRows();
            if (selectedRows.Length == 0) return;

            // The selection is captured into a list before the dialogs open, and that list is used
            // both for linking and for the update request.
            var inputs = selectedRows.Select(rowHandle => this.linkedItemsView.GetRow(rowHandle)).OfType<Input>().ToList();

            var group = FindEntityForm.SelectObject<ProcessGroup>(null, FindEntityForm.CategoryLoadMode.Combined, null, 0);
            if (group == null) return;

            // The area search is scoped to ModuleCache.Controller, so ModuleCache must be set;
            // cancelling either dialog leaves everything unchanged.
            var area = FindEntityForm.SelectObject<Area>(null, FindEntityForm.CategoryLoadMode.Combined, this.ModuleCache.Controller, 0);
            if (area == null) return;

            foreach (var input in inputs)
            {
                area.Inputs.Add(new RefInputArea(area, input, group));
            }

            // The area is saved once, after all its new links are added; then Query is asked to
            // update the Input components by identity.
            ClientContext.ClientSession.DataServices.SaveEntity(area);
            this.Query.RequestComponentUpdate(typeof(Input), inputs.Select(input => input.GetIdentity()).ToList());
        }

        protected override void Dispose(bool disposing)
        {
            // The components container owns inputsBindingSource, so disposing it releases that
            // binding too.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Visible column order is ID (Address) 0, Name 1, State 2, Areas 3, InputType 4,
        /// SwapSealAlarm 5, NoTestOnExit 6, NoReview 7. The typeof(Input) data source supplies the
        /// schema until CacheBindingSource is set.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.inputsBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.linkedItemsView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colInputType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.hypInputLink = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.colInputProcessing = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNoTestOnExit = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSwapSealAlarm = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNoReview = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colState = new DevExpress.XtraGrid.Columns.GridColumn();
            this.panelControl = new DevExpress.XtraEditors.PanelControl();
            this.btnSetInputType = new DevExpress.XtraEditors.SimpleButton();
            this.btnInputsToArea = new DevExpress.XtraEditors.SimpleButton();
            this.btnIsolate = new DevExpress.XtraEditors.SimpleButton();
            this.btnStickyIsolate = new DevExpress.XtraEditors.SimpleButton();
            this.btnDeIsolate = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.inputsBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedItemsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hypInputLink)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl)).BeginInit();
            this.panelControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // inputsBindingSource
            // 
            this.inputsBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.Input);
            // 
            // gridControl
            // 
            this.gridControl.DataSource = this.inputsBindingSource;
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl.Location = new System.Drawing.Point(0, 39);
            this.gridControl.MainView = this.linkedItemsView;
            this.gridControl.Name = "gridControl1";
            this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.hypInputLink});
            this.gridControl.Size = new System.Drawing.Size(1018, 505);
            this.gridControl.TabIndex = 0;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.linkedItemsView});
            // 
            // linkedItemsView
            // 
            this.linkedItemsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colInputType,
            this.colName,
            this.colAddress,
            this.colInputProcessing,
            this.colNoTestOnExit,
            this.colSwapSealAlarm,
            this.colNoReview,
            this.colState});
            this.linkedItemsView.GridControl = this.gridControl;
            this.linkedItemsView.Name = "gridView1";
            this.linkedItemsView.OptionsCustomization.AllowColumnMoving = false;
            this.linkedItemsView.OptionsDetail.EnableMasterViewMode = false;
            this.linkedItemsView.OptionsSelection.MultiSelect = true;
            this.linkedItemsView.OptionsView.ShowAutoFilterRow = true;
            this.linkedItemsView.OptionsView.ShowGroupPanel = false;
            this.linkedItemsView.RowCellStyle += new DevExpress.XtraGrid.Views.Grid.RowCellStyleEventHandler(this.linkedItemsView_RowCellStyle);
            // 
            // colInputType
            // 
            this.colInputType.FieldName = "InputType";
            this.colInputType.MaxWidth = 120;
            this.colInputType.MinWidth = 100;
            this.colInputType.Name = "colInputType";
            this.colInputType.OptionsColumn.AllowEdit = false;
            this.colInputType.Visible = true;
            this.colInputType.VisibleIndex = 4;
            this.colInputType.Width = 108;
            // 
            // colName
            // 
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 1;
            this.colName.Width = 213;
            // 
            // colAddress
            // 
            this.colAddress.Caption = IXLAVO.Util.TS.Translate(@"ID");
            this.colAddress.ColumnEdit = this.hypInputLink;
            this.colAddress.FieldName = "Address";
            this.colAddress.MaxWidth = 70;
            this.colAddress.MinWidth = 70;
            this.colAddress.Name = "colAddress";
            this.colAddress.Visible = true;
            this.colAddress.VisibleIndex = 0;
            this.colAddress.Width = 70;
            // 
            // hypInputLink
            // 
            this.hypInputLink.AutoHeight = false;
            this.hypInputLink.Name = "hypInputLink";
            this.hypInputLink.SingleClick = true;
            this.hypInputLink.OpenLink += new DevExpress.XtraEditors.Controls.OpenLinkEventHandler(this.hypInputLink_OpenLink);
            // 
            // colInputProcessing
            // 
            this.colInputProcessing.Caption = IXLAVO.Util.TS.Translate(@"Areas");
            this.colInputProcessing.FieldName = "InputProcessing";
            this.colInputProcessing.Name = "colInputProcessing";
            this.colInputProcessing.OptionsColumn.AllowEdit = false;
            this.colInputProcessing.Visible = true;
            this.colInputProcessing.VisibleIndex = 3;
            this.colInputProcessing.Width = 205;
            // 
            // colNoTestOnExit
            // 
            this.colNoTestOnExit.FieldName = "NoTestOnExit";
            this.colNoTestOnExit.MaxWidth = 86;
            this.colNoTestOnExit.MinWidth = 86;
            this.colNoTestOnExit.Name = "colNoTestOnExit";
            this.colNoTestOnExit.Visible = true;
            this.colNoTestOnExit.VisibleIndex = 6;
            this.colNoTestOnExit.Width = 86;
            // 
            // colSwapSealAlarm
            // 
            this.colSwapSealAlarm.FieldName = "SwapSealAlarm";
            this.colSwapSealAlarm.MaxWidth = 115;
            this.colSwapSealAlarm.MinWidth = 115;
            this.colSwapSealAlarm.Name = "colSwapSealAlarm";
            this.colSwapSealAlarm.Visible = true;
            this.colSwapSealAlarm.VisibleIndex = 5;
            this.colSwapSealAlarm.Width = 115;
            // 
            // colNoReview
            // 
            this.colNoReview.FieldName = "NoReview";
            this.colNoReview.MaxWidth = 70;
            this.colNoReview.MinWidth = 70;
            this.colNoReview.Name = "colNoReview";
            this.colNoReview.Visible = true;
            this.colNoReview.VisibleIndex = 7;
            this.colNoReview.Width = 70;
            // 
            // colState
            // 
            this.colState.Caption = TS.Translate("State");
            this.colState.FieldName = "State.Summary";
            this.colState.MaxWidth = 120;
            this.colState.MinWidth = 120;
            this.colState.Name = "colState";
            this.colState.OptionsColumn.AllowEdit = false;
            this.colState.Visible = true;
            this.colState.VisibleIndex = 2;
            this.colState.Width = 120;
            // 
            // panelControl
            // 
            this.panelControl.Controls.Add(this.btnSetInputType);
            this.panelControl.Controls.Add(this.btnInputsToArea);
            this.panelControl.Controls.Add(this.btnIsolate);
            this.panelControl.Controls.Add(this.btnStickyIsolate);
            this.panelControl.Controls.Add(this.btnDeIsolate);
            this.panelControl.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl.Location = new System.Drawing.Point(0, 0);
            this.panelControl.Name = "panelControl1";
            this.panelControl.Size = new System.Drawing.Size(1018, 39);
            this.panelControl.TabIndex = 1;
            // 
            // btnSetInputType
            // 
            this.btnSetInputType.Appearance.Options.UseTextOptions = true;
            this.btnSetInputType.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnSetInputType.Image = global::App.Schematics.ImageResources.DBEdit_Analog_Compare_16x16;
            this.btnSetInputType.Location = new System.Drawing.Point(165, 8);
            this.btnSetInputType.Name = "btnSetInputType";
            this.btnSetInputType.Size = new System.Drawing.Size(147, 23);
            this.btnSetInputType.TabIndex = 4;
            this.btnSetInputType.Text = IXLAVO.Util.TS.Translate(@"Set Input Type");
            this.btnSetInputType.Click += new System.EventHandler(this.btnSetInputType_Click);
            // 
            // btnInputsToArea
            // 
            this.btnInputsToArea.Appearance.Options.UseTextOptions = true;
            this.btnInputsToArea.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.btnInputsToArea.ImageOptions.SvgImage = global::App.Schematics.ImageResources.DBEdit_Area;
            this.btnInputsToArea.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnInputsToArea.Location = new System.Drawing.Point(12, 8);
            this.btnInputsToArea.Name = "btnInputsToArea";
            this.btnInputsToArea.Size = new System.Drawing.Size(147, 23);
            this.btnInputsToArea.TabIndex = 3;
            this.btnInputsToArea.Text = IXLAVO.Util.TS.Translate(@"Assign Inputs To Area");
            this.btnInputsToArea.Click += new System.EventHandler(this.btnInputsToArea_Click);
            // 
            // btnIsolate
            // 
            this.btnIsolate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnIsolate.ImageOptions.SvgImage = global::App.Schematics.ImageResources.DBEdit_Input;
            this.btnIsolate.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnIsolate.Location = new System.Drawing.Point(671, 8);
            this.btnIsolate.Name = "btnIsolate";
            this.btnIsolate.Size = new System.Drawing.Size(109, 23);
            this.btnIsolate.TabIndex = 2;
            this.btnIsolate.Text = IXLAVO.Util.TS.Translate(@"Isolate");
            this.btnIsolate.Click += new System.EventHandler(this.btnIsolate_Click);
            // 
            // btnStickyIsolate
            // 
            this.btnStickyIsolate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnStickyIsolate.ImageOptions.SvgImage = global::App.Schematics.ImageResources.DBEdit_Input;
            this.btnStickyIsolate.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnStickyIsolate.Location = new System.Drawing.Point(786, 8);
            this.btnStickyIsolate.Name = "btnStickyIsolate";
            this.btnStickyIsolate.Size = new System.Drawing.Size(109, 23);
            this.btnStickyIsolate.TabIndex = 1;
            this.btnStickyIsolate.Text = IXLAVO.Util.TS.Translate(@"Sticky Isolate");
            this.btnStickyIsolate.Click += new System.EventHandler(this.btnStickyIsolate_Click);
            // 
            // btnDeIsolate
            // 
            this.btnDeIsolate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeIsolate.ImageOptions.SvgImage = global::App.Schematics.ImageResources.DBEdit_Input;
            this.btnDeIsolate.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnDeIsolate.Location = new System.Drawing.Point(901, 8);
            this.btnDeIsolate.Name = "btnDeIsolate";
            this.btnDeIsolate.Size = new System.Drawing.Size(109, 23);
            this.btnDeIsolate.TabIndex = 0;
            this.btnDeIsolate.Text = IXLAVO.Util.TS.Translate(@"De-Isolate");
            this.btnDeIsolate.Click += new System.EventHandler(this.btnDeIsolate_Click);
            // 
            // ctlInputsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControl);
            this.Controls.Add(this.panelControl);
            this.Name = "ctlInputsEditor";
            this.Size = new System.Drawing.Size(1018, 544);
            ((System.ComponentModel.ISupportInitialize)(this.inputsBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedItemsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hypInputLink)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl)).EndInit();
            this.panelControl.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
