/*
 * Shows the cloud credential pools available to the client session in a read-only grid and returns
 * the one the user double-clicks. Callers go through PickPoolDetails, which opens the dialog and
 * then reads DialogResult. The Load handler fetches the pools and binds them to the grid. If that
 * call fails or finds nothing, the handler stores the message in Error, sets Abort and closes the
 * dialog. PickPoolDetails then turns Abort into an exception, OK into the chosen pool, and any
 * other result into null.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace App.Schematics
{
    public class CloudCredentialPoolPicker : XtraForm
    {
        CloudCredentialPoolDetails _SelectedPoolDetails;
        string _Error;

        public CloudCredentialPoolPicker()
        {
            InitializeComponent();
            // Starts as Cancel so that closing the window without picking a row leads
            // PickPoolDetails to return null.
            DialogResult = DialogResult.Cancel;
        }

        public CloudCredentialPoolDetails SelectedPoolDetails { get => _SelectedPoolDetails; set => _SelectedPoolDetails = value; }
        public string Error { get => _Error; set => _Error = value; }

        private void frmSelectCloudCredentialPool_Load(object sender, EventArgs e)
        {
            // Skips the service call when the form is opened in the designer.
            if (DesignMode)
                return;

            try
            {
                // The wait form stays up while the service call runs and is disposed when the
                // using block ends, including when an exception is thrown.
                using ((new WaitFormScope(FindForm(), TS.Translate("Loading Cloud Credential Pools"), TS.Translate("Loading Pools, please wait..."))))
                {

                    var resultAvailablePools = ClientContext.ClientSession.Services.UtilityServices.GetAvailableCloudCredentialPools();
                    // An empty result is treated as a failure, so the dialog aborts with guidance
                    // instead of showing an empty grid.
                    if (!resultAvailablePools.Any())
                        throw new Exception("No Cloud Credential Pools Found: Ensure a Cloud Credential Communication Handler is configured correctly and try again");

                    bindingSource1.DataSource = resultAvailablePools;
                }

            }
            catch (Exception ex)
            {
                // The message is kept so that PickPoolDetails can rethrow it once ShowDialog
                // returns, and Abort marks this case as different from a user cancel.
                _Error = ex.Message;
                DialogResult = DialogResult.Abort;
                Close();
            }
        }

        private void gridControl1_DoubleClick(object sender, EventArgs e)
        {
            // Only a double-click on a data row picks a pool; anything else leaves the dialog open.
            var hitInfo = linkedItemsView.CalcHitInfo(gridControl1.PointToClient(MousePosition));
            if (!hitInfo.InRow)
                return;
            // The row object is checked by type before use, so a hit that does not yield a pool
            // leaves the dialog open.
            var pool = linkedItemsView.GetRow(hitInfo.RowHandle) as CloudCredentialPoolDetails;
            if (pool == null)
                return;
            SelectedPoolDetails = pool;
            DialogResult = DialogResult.OK;
            Close();
        }

        public static CloudCredentialPoolDetails PickPoolDetails()
        {
            using (var dialog = new CloudCredentialPoolPicker())
            {
                var result = dialog.ShowDialog();
                // Abort only comes from the Load handler's failure path, so callers must be ready
                // to handle an Exception carrying that message.
                if (result == DialogResult.Abort)
                    throw new Exception(dialog.Error);
                if (result != DialogResult.OK)
                    return null;
                return dialog.SelectedPoolDetails;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid columns bind to pool properties by FieldName, and VisibleIndex orders them as
        /// Name, Description, AvailableQuantity, PoolId.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            gridControl1 = new DevExpress.XtraGrid.GridControl();
            bindingSource1 = new BindingSource(components);
            linkedItemsView = new DevExpress.XtraGrid.Views.Grid.GridView();
            colName = new DevExpress.XtraGrid.Columns.GridColumn();
            colPoolId = new DevExpress.XtraGrid.Columns.GridColumn();
            colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
            colAvailableQuantity = new DevExpress.XtraGrid.Columns.GridColumn();
            ((ISupportInitialize)gridControl1).BeginInit();
            ((ISupportInitialize)bindingSource1).BeginInit();
            ((ISupportInitialize)linkedItemsView).BeginInit();
            SuspendLayout();
            // 
            // gridControl1
            // 
            gridControl1.DataSource = bindingSource1;
            gridControl1.Dock = DockStyle.Fill;
            gridControl1.Location = new System.Drawing.Point(0, 0);
            gridControl1.MainView = linkedItemsView;
            gridControl1.Name = "gridControl1";
            gridControl1.Size = new System.Drawing.Size(518, 183);
            gridControl1.TabIndex = 1;
            gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { linkedItemsView });
            gridControl1.DoubleClick += new EventHandler(gridControl1_DoubleClick);
            // 
            // bindingSource1
            // 
            bindingSource1.DataSource = typeof(CloudCredentialPoolDetails);
            // 
            // linkedItemsView
            // 
            linkedItemsView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] { colName, colPoolId, colDescription, colAvailableQuantity });
            linkedItemsView.GridControl = gridControl1;
            linkedItemsView.Name = "gridView1";
            linkedItemsView.OptionsBehavior.Editable = false;
            linkedItemsView.OptionsBehavior.ReadOnly = true;
            linkedItemsView.OptionsView.ShowGroupPanel = false;
            // 
            // colName
            // 
            colName.FieldName = "Name";
            colName.Name = "colName";
            colName.Visible = true;
            colName.VisibleIndex = 0;
            colName.Width = 124;
            // 
            // colPoolId
            // 
            colPoolId.FieldName = "PoolId";
            colPoolId.Name = "colPoolId";
            colPoolId.Visible = true;
            colPoolId.VisibleIndex = 3;
            colPoolId.Width = 82;
            // 
            // colDescription
            // 
            colDescription.FieldName = "Description";
            colDescription.Name = "colDescription";
            colDescription.Visible = true;
            colDescription.VisibleIndex = 1;
            colDescription.Width = 191;
            // 
            // colAvailableQuantity
            // 
            colAvailableQuantity.FieldName = "AvailableQuantity";
            colAvailableQuantity.Name = "colAvailableQuantity";
            colAvailableQuantity.Visible = true;
            colAvailableQuantity.VisibleIndex = 2;
            colAvailableQuantity.Width = 103;
            // 
            // CloudCredentialPoolPicker
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(518, 183);
            Controls.Add(gridControl1);
            Name = "frmSelectCloudCredentialPool";
            ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = TS.Translate("Select Cloud Credential Pool");
            Load += new EventHandler(frmSelectCloudCredentialPool_Load);
            ((ISupportInitialize)gridControl1).EndInit();
            ((ISupportInitialize)bindingSource1).EndInit();
            ((ISupportInitialize)linkedItemsView).EndInit();
            ResumeLayout(false);
        }

        private IContainer components;
        private DevExpress.XtraGrid.GridControl gridControl1;
        private DevExpress.XtraGrid.Views.Grid.GridView linkedItemsView;
        private DevExpress.XtraGrid.Columns.GridColumn colName;
        private DevExpress.XtraGrid.Columns.GridColumn colPoolId;
        private DevExpress.XtraGrid.Columns.GridColumn colDescription;
        private DevExpress.XtraGrid.Columns.GridColumn colAvailableQuantity;
        private BindingSource bindingSource1;
    }
}
