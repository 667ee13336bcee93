using System;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Util;
using IXLAVO.UI;
using IXLAVO.RPC;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using System.Runtime.CompilerServices;

namespace App.Schematics
{
    public class AuxiliariesEditor : DevExpress.XtraEditors.XtraUserControl, IModuleEditor
    {

        public AuxiliariesEditor()
        {
            InitializeComponent();

            if (ClientContext.ClientSession != null)
            {
                bool bPermission = ClientContext.ClientSession.Permissions.IsFeaturePermitted(iPermission => iPermission.SendAction);
                btnAuxOn.Visible = bPermission;
                btnAuxOff.Visible = bPermission;
            }
        }
        #region Properties
        public ModuleComponentCache ModuleCache { get; set; }

        public BindingSource CacheBindingSource
        {
            get
            {
                return myCacheBindingSource;

            }
            set
            {
                myCacheBindingSource = value;
                if (myCacheBindingSource != null)
                {
                    AuxBindingSource.DataSource = myCacheBindingSource;
                    AuxBindingSource.DataMember = "Auxiliaries";
                }

            }
        }

        public IModuleDashboardQuery Query { get; set; }

        #endregion
        #region Methods

        void BtnAuxOn_Click(object sender, EventArgs e)
        {
            AuxAction act = new AuxAction();
            act.OnAssert = ActionPredicate.On;
            PerformAuxAction(act);
        }

        void btnLogout_Click(object sender, EventArgs e)
        {
            AuxAction act = new AuxAction();
            act.OnAssert = ActionPredicate.Off;
            PerformAuxAction(act);
        }

        void PerformAuxAction(AuxAction act, ActionEdgeType type = ActionEdgeType.Assert)
        {
            int[] rowHandles = linkedItemsView.GetSelectedRows();

            if (rowHandles.Length == 0)
                return;

            foreach (var or in rowHandles.Select(rh => linkedItemsView.GetRow(rh)).OfType<Auxiliary>())
            {
                act.SetAffectedObject(or);
                ClientContext.ClientSession.Services.ControlContext.InvokeAction(act, type);
            }

        }
       
        void gridView1_RowCellStyle(object sender, RowCellStyleEventArgs e)
        {
            if (e.RowHandle < 0)
                return;

            if (!e.Column.FieldName.Equals("State.Summary"))
                return;

            bool rowIsSelected = linkedItemsView.IsRowSelected(e.RowHandle);

            if (!(linkedItemsView.GetRow(e.RowHandle) is IProvideDisplayHint prov))
                return;

            var hint = prov.DisplayHint(e.Column.FieldName);

            if (hint == null) return;

            var intensityColor = RowColors.GetStatusColor(hint.Intensity, e.Appearance.ForeColor);

            if (intensityColor == null)
                return;

            var shouldHighlight = rowIsSelected || hint.PercentComplete > 0;

            e.Appearance.BackColor = System.Drawing.Color.FromArgb(shouldHighlight ? 120 : 255, intensityColor.Value);

            if (!rowIsSelected)
                RowColors.ApplyAppearance(e.Appearance);


        }
        void hypEntityLink_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            var aux = linkedItemsView.GetFocusedRow() as Auxiliary;
            if (aux != null && !e.Handled)
            {
                ClientMetadataHolder.Instance.EditEntityItem(typeof(Auxiliary), aux.ID, true);
            }
            e.Handled = true;
        }
        #endregion


        #region Component Designer generated code

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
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
            this.AuxBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnAuxOn = new DevExpress.XtraEditors.SimpleButton();
            this.btnAuxOff = new DevExpress.XtraEditors.SimpleButton();
            this.gridControl1 = new DevExpress.XtraGrid.GridControl();
            this.linkedItemsView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colAddress = new DevExpress.XtraGrid.Columns.GridColumn();
            this.hypEntityLink = new DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit();
            this.colNoReview = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colState = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDontAlterOnReset = new DevExpress.XtraGrid.Columns.GridColumn();
            ((System.ComponentModel.ISupportInitialize)(this.AuxBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedItemsView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hypEntityLink)).BeginInit();
            this.SuspendLayout();
            // 
            // AuxBindingSource
            // 
            this.AuxBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.Auxiliary);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnAuxOn);
            this.panelControl1.Controls.Add(this.btnAuxOff);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(1120, 39);
            this.panelControl1.TabIndex = 2;
            // 
            // btnAuxOn
            // 
            this.btnAuxOn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAuxOn.ImageOptions.SvgImage = ImageResources.DBEdit_Auxiliary;
            this.btnAuxOn.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnAuxOn.Location = new System.Drawing.Point(887, 8);
            this.btnAuxOn.Name = "btnAuxOn";
            this.btnAuxOn.Size = new System.Drawing.Size(109, 23);
            this.btnAuxOn.TabIndex = 1;
            this.btnAuxOn.Text = IXLAVO.Util.TS.Translate("Turn On");
            this.btnAuxOn.Click += new System.EventHandler(this.BtnAuxOn_Click);
            // 
            // btnAuxOff
            // 
            this.btnAuxOff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAuxOff.ImageOptions.SvgImage = ImageResources.DBEdit_Auxiliary;
            this.btnAuxOff.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnAuxOff.Location = new System.Drawing.Point(1002, 8);
            this.btnAuxOff.Name = "btnAuxOff";
            this.btnAuxOff.Size = new System.Drawing.Size(109, 23);
            this.btnAuxOff.TabIndex = 0;
            this.btnAuxOff.Text = IXLAVO.Util.TS.Translate("Turn Off");
            this.btnAuxOff.Click += new System.EventHandler(this.btnLogout_Click);
            // 
            // gridControl1
            // 
            this.gridControl1.DataSource = this.AuxBindingSource;
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.Location = new System.Drawing.Point(0, 39);
            this.gridControl1.MainView = this.linkedItemsView;
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.hypEntityLink});
            this.gridControl1.Size = new System.Drawing.Size(1120, 462);
            this.gridControl1.TabIndex = 3;
            this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.linkedItemsView});
            // 
            // gridView1
            // 
            this.linkedItemsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName,
            this.colAddress,
            this.colNoReview,
            this.colState,
            this.colDontAlterOnReset});
            this.linkedItemsView.GridControl = this.gridControl1;
            this.linkedItemsView.Name = "gridView1";
            this.linkedItemsView.OptionsCustomization.AllowColumnMoving = false;
            this.linkedItemsView.OptionsDetail.EnableMasterViewMode = false;
            this.linkedItemsView.OptionsSelection.MultiSelect = true;
            this.linkedItemsView.OptionsView.ShowAutoFilterRow = true;
            this.linkedItemsView.OptionsView.ShowGroupPanel = false;
            this.linkedItemsView.RowCellStyle += new RowCellStyleEventHandler(gridView1_RowCellStyle);
            // 
            // colName
            // 
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.Visible = true;
            this.colName.VisibleIndex = 1;
            this.colName.Width = 458;
            // 
            // colAddress
            // 
            this.colAddress.Caption = IXLAVO.Util.TS.Translate("ID");
            this.colAddress.ColumnEdit = this.hypEntityLink;
            this.colAddress.FieldName = "Address";
            this.colAddress.MaxWidth = 70;
            this.colAddress.MinWidth = 70;
            this.colAddress.Name = "colAddress";
            this.colAddress.Visible = true;
            this.colAddress.VisibleIndex = 0;
            this.colAddress.Width = 70;
            // 
            // hypEntityLink
            // 
            this.hypEntityLink.AutoHeight = false;
            this.hypEntityLink.Name = "hypEntityLink";
            this.hypEntityLink.SingleClick = true;
            this.hypEntityLink.OpenLink += hypEntityLink_OpenLink;
            // 
            // colNoReview
            // 
            this.colNoReview.FieldName = "NoReview";
            this.colNoReview.MaxWidth = 130;
            this.colNoReview.MinWidth = 85;
            this.colNoReview.Name = "colNoReview";
            this.colNoReview.Visible = true;
            this.colNoReview.VisibleIndex = 3;
            this.colNoReview.Width = 85;
            // 
            // colState
            // 
            this.colState.Caption = IXLAVO.Util.TS.Translate("State");
            this.colState.FieldName = "State.Summary";
            this.colState.MaxWidth = 200;
            this.colState.MinWidth = 120;
            this.colState.Name = "colState";
            this.colState.OptionsColumn.AllowEdit = false;
            this.colState.Visible = true;
            this.colState.VisibleIndex = 2;
            this.colState.Width = 150;
            // 
            // colDontAlterOnReset
            // 
            this.colDontAlterOnReset.Caption = IXLAVO.Util.TS.Translate("Maintain State On Reset");
            this.colDontAlterOnReset.FieldName = "DontAlterOnReset";
            this.colDontAlterOnReset.MaxWidth = 200;
            this.colDontAlterOnReset.MinWidth = 150;
            this.colDontAlterOnReset.Name = "colDontAlterOnReset";
            this.colDontAlterOnReset.Visible = true;
            this.colDontAlterOnReset.VisibleIndex = 4;
            this.colDontAlterOnReset.Width = 170;
            // 
            // ctlAuxiliariesEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.panelControl1);
            this.Name = "ctlAuxiliariesEditor";
            this.Size = new System.Drawing.Size(1120, 501);
            ((System.ComponentModel.ISupportInitialize)(this.AuxBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.linkedItemsView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hypEntityLink)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private System.Windows.Forms.BindingSource myCacheBindingSource;
        private System.Windows.Forms.BindingSource AuxBindingSource;
        private PanelControl panelControl1;
        private SimpleButton btnAuxOn;
        private SimpleButton btnAuxOff;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private GridView linkedItemsView;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colAddress;
        private DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit hypEntityLink;
        private DevExpress.XtraGrid.Columns.GridColumn colNoReview;
        private DevExpress.XtraGrid.Columns.GridColumn colState;
        private DevExpress.XtraGrid.Columns.GridColumn colDontAlterOnReset;
        #endregion
    }
}
