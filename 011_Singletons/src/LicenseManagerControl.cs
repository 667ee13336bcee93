/*
 * Shows the session's software license keys in a grid and lets the user add, update and remove
 * them. On load it subscribes to the licensing service's key-change event and fills the grid. Each
 * change notification is moved onto the UI thread. It then re-reads license info from the session,
 * raises LicenseInfoChanged with it, alerts on keys missing from the previous list, and rebinds
 * the grid sorted by expiry. Row colour and the per-row Delete or Destroy button both follow
 * expiry and the DoNotRecycle flag, and disposal drops the service subscription.
 */
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;

namespace Singletons
{
    public class LicenseManagerControl : DevExpress.XtraEditors.XtraUserControl
    {
        /// <summary>
        /// Backing delegate for LicenseInfoChanged; RefreshLicenseKeys raises it on every refresh,
        /// including the first one made from Load.
        /// </summary>
        private System.EventHandler<IXLAVO.Integriti.SharedTypes.RPCInterfaces.SoftwareLicenseInfo> licenseInfoChanged;
        private IContactReader contactReader;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private DevExpress.XtraGrid.Columns.GridColumn idColumn;
        private DevExpress.XtraGrid.Columns.GridColumn expireOnColumn;
        private DevExpress.XtraGrid.Columns.GridColumn licenseKeyColumn;
        private DevExpress.XtraGrid.Columns.GridColumn doNotRecycleColumn;
        private DevExpress.XtraGrid.Columns.GridColumn actionColumn;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit deleteButtonEdit;
        private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit destroyButtonEdit;
        private DevExpress.XtraEditors.PanelControl buttonPanel;
        private DevExpress.XtraEditors.SimpleButton updateButton;
        private DevExpress.XtraEditors.SimpleButton addButton;
        private System.Windows.Forms.BindingSource bindingSource;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager;

        public LicenseManagerControl()
        {
            InitializeComponent();
        }
        
        public event EventHandler<SoftwareLicenseInfo> LicenseInfoChanged 
        { add { licenseInfoChanged += value; } remove 
        { licenseInfoChanged -= value; } }

        /// <summary>
        /// Keys from the latest refresh, kept only so the next refresh can diff against them; it
        /// starts empty, and the first refresh passes false, so loading raises no alert.
        /// </summary>
        List<LicenseKeyInfo> licenseKeys = new List<LicenseKeyInfo>();

        private void LicenseManagerControl_Load(object sender, System.EventArgs e )
        {
            // In the designer there is no client session, so service access is skipped.
            if (DesignMode)
            { return; }

            // Built over the licensing services; updateButton_Click depends on it, so that button
            // works only after Load has run.
            contactReader =
                new IContactReader(ClientSession.Current.Services.LicensingServices);
            ClientSession.Current.Services.LicensingServices.LicenseKeysChanged += OnLicenseKeysChanged;
            RefreshLicenseKeys(false);
        }

        private void OnLicenseKeysChanged(object sender, System.EventArgs e )
        {
            // The event may arrive on another thread; Invoke re-enters this handler on the UI
            // thread and waits, and the return keeps the refresh from running twice.
            if (this.InvokeRequired)
            {
                this.Invoke(new System.EventHandler(OnLicenseKeysChanged), new object[] { sender, e });
                return;
            }

            RefreshLicenseKeys(true);
        }

        /// <summary>
        /// Pulls fresh license info from the session, notifies subscribers, optionally alerts on
        /// new keys, then rebinds the grid.
        /// </summary>
        private void RefreshLicenseKeys(bool notifyNewKeys)
        {
            var licenseInfo
                = ClientSession.Current.RefreshLicenseInfo();
            licenseInfoChanged?.Invoke(this, licenseInfo);

            // The old list must be captured before it is replaced. Example: previous {A,B} and
            // fresh {A,B,C,D} give newKeys {C,D}, and the alert reads "License Keys 'C','D' was
            // added."
            var previousKeys = licenseKeys;
            licenseKeys =
                licenseInfo.LicenseKeys;
            if (notifyNewKeys)
            {
                var newKeys = licenseKeys.Where(key =>
                    !previousKeys.Contains(key)).ToList();
                if (newKeys.Count > 0)
                {
                    Notifications.Alert(string.Format("License Keys '{0}' was added.", 
                        string.Join("','", newKeys.Select(key => key.LicenseKey)))
                        , TS.Translate("Success"));
                }
            }

            // Binds a sorted copy: latest expiry first, with ties ordered by key text.
            this.bindingSource.DataSource =
                licenseInfo.LicenseKeys.OrderByDescending(
                        licenseKey => licenseKey.ExpiryDate)
                    .ThenBy(licenseKey => licenseKey.LicenseKey)
                    .ToList();

            // Repaints the focused row so its style and action button match the new data.
            gridView.RefreshRow(gridView.FocusedRowHandle);
        }


        private void addButton_Click(object sender, System.EventArgs e )
        {
            try
            {
                // The dialog's Items go to the service only on OK; this handler does not refresh
                // the grid itself. Any exception from the dialog or the service is shown in a
                // message box.
                using (var dialog = new SearchDialog())
                {
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        ClientSession.Current.Services.LicensingServices.ApplySoftwareLicenseKeys(dialog.Items.ToList());
                    }
                }
            }
            catch (Exception Ex)
            {
                this.ShowUserMessage(Ex.Message, TS.Translate("License Keys"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void updateButton_Click(object sender, System.EventArgs e )
        {
            try
            {
                // The wait form stays up while UpdateLicenseKeys blocks. Both paths close it, so
                // an exception does not leave it open.
                this.splashScreenManager.ShowWaitForm();
                this.splashScreenManager.SetWaitFormCaption(TS.Translate("Please Wait"));
                this.splashScreenManager.SetWaitFormDescription(TS.Translate("Updating license keys..."));

                contactReader.UpdateLicenseKeys();

                this.splashScreenManager.CloseWaitForm();
            }
            catch (System.Exception Ex)
            {
                this.splashScreenManager.CloseWaitForm();
                this.ShowUserMessage(Ex.Message, TS.Translate("License Key Info"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        
        /// <summary>
        /// Shared by the Delete and Destroy row buttons. The second argument is true only for keys
        /// without DoNotRecycle, which also picks the word "deleted" or "destroyed". The grid is
        /// refreshed whether or not the removal succeeded.
        /// </summary>
        private void removeButton_Click(object sender, System.EventArgs e )
        {
            if(sender == null)
            { return; }

            var licenseKey = this.gridView.GetFocusedRow() as LicenseKeyInfo;
            if (ClientSession.Current.Services.LicensingServices.RemoveLicenseKey(licenseKey.Id, !licenseKey.DoNotRecycle))
            {
                Notifications.Alert(string.Format("License Key '{1}' {0} was removed.", !licenseKey.DoNotRecycle ? "deleted" : "destroyed", licenseKey.LicenseKey), string.Format("Success", !licenseKey.DoNotRecycle ? "deleted" : "destroyed"));
            }

            RefreshLicenseKeys(true);
        }

        private void gridView_CustomRowCellEdit(object sender, CustomRowCellEditEventArgs e )
        {
            if (e.Column != this.actionColumn)
            { return; }

            // Only the action column gets a per-row editor. DoNotRecycle rows show Destroy, others
            // show Delete, and both route to removeButton_Click.
            if(!(this.gridView.GetRow(e.RowHandle) is LicenseKeyInfo licenseKey))
            { return; }

            e.RepositoryItem = licenseKey.DoNotRecycle ? this.destroyButtonEdit : 
                this.deleteButtonEdit;
        }

        private void gridView_RowStyle(object sender, RowStyleEventArgs e )
        {
            if (!(this.gridView.GetRow(e.RowHandle) is LicenseKeyInfo licenseKey)) return;
            // Expiry is checked first against local time, so an expired key is red even if it is
            // DoNotRecycle. Unexpired DoNotRecycle keys are orange, and the rest keep the default
            // look.
            if (licenseKey.ExpiryDate <= DateTime.Now)
            {
                e.Appearance.BackColor = System.Drawing.Color.Red;
                StatusColors.ApplyGradientAppearance(e.Appearance);
                return;
            }

            if (licenseKey.DoNotRecycle)
            {
                e.Appearance.BackColor = System.Drawing.Color.Orange;
                StatusColors.ApplyGradientAppearance(e.Appearance);
            }
        }

        void Unsubscribe()
        {
            // Mirrors Load, which makes no subscription in design mode.
            if (DesignMode)
            { return; }

            ClientSession.Current.Services.LicensingServices.LicenseKeysChanged -= OnLicenseKeysChanged;
        }

        protected override void Dispose(bool disposing)
        {
            // Drops the service subscription first, so the service stops calling into a control
            // being torn down.
            Unsubscribe();

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The action column is unbound with no caption, and its editor comes per row from
        /// CustomRowCellEdit. The view's SortInfo repeats the ordering that RefreshLicenseKeys
        /// applies to the bound list.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            EditorButtonImageOptions editorButtonImageOptions1 = new EditorButtonImageOptions();
            SerializableAppearanceObject serializableAppearanceObject1 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject2 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject3 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject4 = new SerializableAppearanceObject();
            EditorButtonImageOptions editorButtonImageOptions2 = new EditorButtonImageOptions();
            SerializableAppearanceObject serializableAppearanceObject5 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject6 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject7 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject8 = new SerializableAppearanceObject();
            this.gridControl = new DevExpress.XtraGrid.GridControl();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.idColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.expireOnColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.licenseKeyColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.doNotRecycleColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.actionColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.deleteButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.destroyButtonEdit = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
            this.buttonPanel = new DevExpress.XtraEditors.PanelControl();
            this.updateButton = new DevExpress.XtraEditors.SimpleButton();
            this.addButton = new DevExpress.XtraEditors.SimpleButton();
            this.splashScreenManager = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(global::IXLAVO.UI.frmWaitForm), true, true, typeof(System.Windows.Forms.UserControl));
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.deleteButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.destroyButtonEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonPanel)).BeginInit();
            this.buttonPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridControl
            // 
            this.gridControl.DataSource = this.bindingSource;
            this.gridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl.Location = new System.Drawing.Point(0, 0);
            this.gridControl.MainView = this.gridView;
            this.gridControl.Name = "gridControl";
            this.gridControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.deleteButtonEdit,
            this.destroyButtonEdit});
            this.gridControl.Size = new System.Drawing.Size(882, 305);
            this.gridControl.TabIndex = 1;
            this.gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(IXLAVO.Integriti.SharedTypes.RPCInterfaces.LicenseKeyInfo);
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.idColumn,
            this.expireOnColumn,
            this.licenseKeyColumn,
            this.doNotRecycleColumn,
            this.actionColumn});
            this.gridView.DetailHeight = 431;
            this.gridView.FixedLineWidth = 3;
            this.gridView.GridControl = this.gridControl;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.AllowAddRows = DefaultBoolean.False;
            this.gridView.OptionsView.EnableAppearanceEvenRow = true;
            this.gridView.OptionsView.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.expireOnColumn, ColumnSortOrder.Descending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.licenseKeyColumn, ColumnSortOrder.Ascending)});
            this.gridView.RowStyle += new DevExpress.XtraGrid.Views.Grid.RowStyleEventHandler(this.gridView_RowStyle);
            this.gridView.CustomRowCellEdit += new DevExpress.XtraGrid.Views.Grid.CustomRowCellEditEventHandler(this.gridView_CustomRowCellEdit);
            // 
            // idColumn
            // 
            this.idColumn.Caption = TS.Translate("Id");
            this.idColumn.FieldName = "Id";
            this.idColumn.MinWidth = 23;
            this.idColumn.Name = "idColumn";
            this.idColumn.OptionsColumn.AllowEdit = false;
            this.idColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            this.idColumn.OptionsColumn.ReadOnly = true;
            this.idColumn.Visible = true;
            this.idColumn.VisibleIndex = 0;
            this.idColumn.Width = 248;
            // 
            // expireOnColumn
            // 
            this.expireOnColumn.Caption = TS.Translate("Expires On");
            this.expireOnColumn.DisplayFormat.FormatString = "g";
            this.expireOnColumn.DisplayFormat.FormatType = FormatType.DateTime;
            this.expireOnColumn.FieldName = "ExpireOn";
            this.expireOnColumn.MinWidth = 23;
            this.expireOnColumn.Name = "expireOnColumn";
            this.expireOnColumn.SortMode = DevExpress.XtraGrid.ColumnSortMode.Value;
            this.expireOnColumn.Width = 87;
            // 
            // licenseKeyColumn
            // 
            this.licenseKeyColumn.Caption = TS.Translate("LicenseKey");
            this.licenseKeyColumn.FieldName = "LicenseKey";
            this.licenseKeyColumn.MinWidth = 23;
            this.licenseKeyColumn.Name = "licenseKeyColumn";
            this.licenseKeyColumn.OptionsColumn.AllowEdit = false;
            this.licenseKeyColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            this.licenseKeyColumn.Visible = true;
            this.licenseKeyColumn.VisibleIndex = 1;
            this.licenseKeyColumn.Width = 509;
            // 
            // doNotRecycleColumn
            // 
            this.doNotRecycleColumn.Caption = TS.Translate("Do Not Recycle");
            this.doNotRecycleColumn.FieldName = "DoNotRecycle";
            this.doNotRecycleColumn.MinWidth = 23;
            this.doNotRecycleColumn.Name = "doNotRecycleColumn";
            this.doNotRecycleColumn.OptionsColumn.AllowEdit = false;
            this.doNotRecycleColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            this.doNotRecycleColumn.Visible = true;
            this.doNotRecycleColumn.VisibleIndex = 2;
            this.doNotRecycleColumn.Width = 129;
            // 
            // actionColumn
            // 
            this.actionColumn.MinWidth = 23;
            this.actionColumn.Name = "actionColumn";
            this.actionColumn.OptionsColumn.AllowSort = DefaultBoolean.False;
            this.actionColumn.OptionsFilter.AllowAutoFilter = false;
            this.actionColumn.OptionsFilter.AllowFilter = false;
            this.actionColumn.UnboundType = UnboundColumnType.Object;
            this.actionColumn.Visible = true;
            this.actionColumn.VisibleIndex = 3;
            this.actionColumn.Width = 124;
            // 
            // deleteButtonEdit
            // 
            this.deleteButtonEdit.AutoHeight = false;
            this.deleteButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(ButtonPredefines.Glyph, "Delete", -1, true, true, false, editorButtonImageOptions1, new KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", null, null, ToolTipAnchor.Default)});
            this.deleteButtonEdit.ButtonsStyle = BorderStyles.NoBorder;
            this.deleteButtonEdit.Name = "deleteButtonEdit";
            this.deleteButtonEdit.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.deleteButtonEdit.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // destroyButtonEdit
            // 
            this.destroyButtonEdit.AutoHeight = false;
            this.destroyButtonEdit.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(ButtonPredefines.Glyph, "Destroy", -1, true, true, false, editorButtonImageOptions2, new KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject5, serializableAppearanceObject6, serializableAppearanceObject7, serializableAppearanceObject8, "", null, null, ToolTipAnchor.Default)});
            this.destroyButtonEdit.ButtonsStyle = BorderStyles.NoBorder;
            this.destroyButtonEdit.Name = "destroyButtonEdit";
            this.destroyButtonEdit.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.destroyButtonEdit.Click += new System.EventHandler(this.removeButton_Click);
            // 
            // buttonPanel
            // 
            this.buttonPanel.Controls.Add(this.updateButton);
            this.buttonPanel.Controls.Add(this.addButton);
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.Location = new System.Drawing.Point(0, 305);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(882, 47);
            this.buttonPanel.TabIndex = 8;
            // 
            // updateButton
            // 
            this.updateButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.updateButton.Location = new System.Drawing.Point(745, 13);
            this.updateButton.Name = "updateButton";
            this.updateButton.Size = new System.Drawing.Size(132, 29);
            this.updateButton.TabIndex = 2;
            this.updateButton.Text = TS.Translate("Update License Keys");
            this.updateButton.Click += new System.EventHandler(this.updateButton_Click);
            // 
            // addButton
            // 
            this.addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.addButton.Location = new System.Drawing.Point(606, 13);
            this.addButton.Name = "addButton";
            this.addButton.Size = new System.Drawing.Size(132, 29);
            this.addButton.TabIndex = 1;
            this.addButton.Text = TS.Translate("Add License Keys");
            this.addButton.Click += new System.EventHandler(this.addButton_Click);
            // 
            // splashScreenManager
            // 
            this.splashScreenManager.ClosingDelay = 500;
            // 
            // LicenseManagerControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridControl);
            this.Controls.Add(this.buttonPanel);
            this.Margin = new System.Windows.Forms.Padding(2, 3, 2, 3);
            this.Name = "LicenseManagerControl";
            this.Size = new System.Drawing.Size(882, 352);
            this.Load += new System.EventHandler(this.LicenseManagerControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.deleteButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.destroyButtonEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonPanel)).EndInit();
            this.buttonPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
