/*
 * A WinForms user control that shows one controller's name and serial number in read-only fields
 * and lists that controller's license keys in a grid. Assigning Controller loads the fields and
 * grid from the licensing service. Once the control loads, it also reloads them whenever that
 * service raises LicenseKeysChanged. The add button applies the keys picked in a search dialog to
 * the controller's serial number, then reloads. Disposal unsubscribes from the event and unbinds
 * the grid.
 */
using System.Linq;

namespace Singletons {
    public class ControllerEditorControl : DevExpress.XtraEditors.XtraUserControl {
        private IXLAVO.Integriti.DbObjects.Controller controller;
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.TextEdit serialTextEdit;
        private DevExpress.XtraEditors.TextEdit nameTextEdit;
        private DevExpress.XtraGrid.GridControl gridControl;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;
        private DevExpress.XtraGrid.Columns.GridColumn gridColumn3;
        private DevExpress.XtraEditors.SimpleButton addButton;
        private System.Windows.Forms.BindingSource bindingSource;
        private DevExpress.XtraEditors.PanelControl buttonPanel;
        private DevExpress.XtraLayout.LayoutControl layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup rootGroup;
        private DevExpress.XtraLayout.LayoutControlGroup detailsGroup;
        private DevExpress.XtraLayout.LayoutControlItem nameItem;
        private DevExpress.XtraLayout.LayoutControlItem serialItem;
        private DevExpress.XtraLayout.LayoutControlGroup listGroup;
        private DevExpress.XtraLayout.LayoutControlItem gridItem;
        public ControllerEditorControl() {
            InitializeComponent();
        }
        private void ControllerEditorControl_Load(object sender, System.EventArgs e) {
            // In the designer the session is not touched, so the control can be shown there
            // without a live service.
            if (DesignMode) {
                return;
            }
            ClientSession.Current.Services.LicensingServices.LicenseKeysChanged += OnEntriesChanged;
        }
        public IXLAVO.Integriti.DbObjects.Controller Controller {
            get {
                return controller;
            }
            set {
                // A null assignment is ignored, so the previous controller and its displayed data
                // remain.
                if (value != null) {
                    controller = value;
                    RefreshData();
                }
            }
        }
        private void RefreshData() {
            if (controller == null) {
                return;
            }
            nameTextEdit.Text = controller.Name;
            serialTextEdit.Text = controller.SerialNumber;
            // Each refresh asks the service again and binds a new list built by ToList, so the
            // grid shows a snapshot of the keys at that moment rather than a live collection.
            bindingSource.DataSource = ClientSession.Current.Services.LicensingServices.GetControllerLicenses(controller.ID).LicenseKeys.ToList();
            gridView.BestFitColumns();
        }
        private void addButton_Click(object sender, System.EventArgs e) {
            try {
                using (SearchDialog dialog = new SearchDialog()) {
                    // Cancel or closing the dialog returns without applying anything or
                    // refreshing.
                    if (System.Windows.Forms.DialogResult.OK != dialog.ShowDialog()) {
                        return;
                    }
                    foreach (string item in dialog.Items) {
                        ClientSession.Current.Services.LicensingServices.ApplySmartCardLicenseKey(controller.SerialNumber, item);
                    }
                }
                RefreshData();
            } catch (System.Exception ex) {
                System.Windows.Forms.MessageBox.Show(ex.Message, IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(12629)), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
            }
        }
        private void OnEntriesChanged(object sender, System.EventArgs e) {
            // The event may arrive on a worker thread. BeginInvoke re-posts the same handler to
            // the UI thread without blocking the sender, and that second call falls through to
            // RefreshData.
            if (InvokeRequired) {
                BeginInvoke(new System.EventHandler(OnEntriesChanged), new object[]{sender, e});
                return;
            }
            RefreshData();
        }
        private void DetachData() {
            if (!DesignMode) {
                // Removing the handler ends the service's reference to this control, so later key
                // changes no longer reach a disposed control.
                ClientSession.Current.Services.LicensingServices.LicenseKeysChanged -= OnEntriesChanged;
            }
            bindingSource.DataSource = null;
        }
        protected override void Dispose(bool disposing) {
            DetachData();
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent() {
            components = new System.ComponentModel.Container();
            serialTextEdit = new DevExpress.XtraEditors.TextEdit();
            nameTextEdit = new DevExpress.XtraEditors.TextEdit();
            gridControl = new DevExpress.XtraGrid.GridControl();
            bindingSource = new System.Windows.Forms.BindingSource(components);
            gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
            gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
            gridColumn3 = new DevExpress.XtraGrid.Columns.GridColumn();
            addButton = new DevExpress.XtraEditors.SimpleButton();
            buttonPanel = new DevExpress.XtraEditors.PanelControl();
            layoutControl = new DevExpress.XtraLayout.LayoutControl();
            rootGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            nameItem = new DevExpress.XtraLayout.LayoutControlItem();
            serialItem = new DevExpress.XtraLayout.LayoutControlItem();
            gridItem = new DevExpress.XtraLayout.LayoutControlItem();
            detailsGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            listGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            ((System.ComponentModel.ISupportInitialize)serialTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nameTextEdit.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridControl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)bindingSource).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridView).BeginInit();
            ((System.ComponentModel.ISupportInitialize)buttonPanel).BeginInit();
            buttonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)layoutControl).BeginInit();
            layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)rootGroup).BeginInit();
            ((System.ComponentModel.ISupportInitialize)nameItem).BeginInit();
            ((System.ComponentModel.ISupportInitialize)serialItem).BeginInit();
            ((System.ComponentModel.ISupportInitialize)gridItem).BeginInit();
            ((System.ComponentModel.ISupportInitialize)detailsGroup).BeginInit();
            ((System.ComponentModel.ISupportInitialize)listGroup).BeginInit();
            SuspendLayout();
            serialTextEdit.Location = new System.Drawing.Point(217, 81);
            serialTextEdit.Margin = new System.Windows.Forms.Padding(4);
            serialTextEdit.Name = ResourceStrings.ReadString(12680);
            serialTextEdit.Properties.ReadOnly = true;
            serialTextEdit.Size = new System.Drawing.Size(772, 26);
            serialTextEdit.StyleController = layoutControl;
            serialTextEdit.TabIndex = 3;
            nameTextEdit.Location = new System.Drawing.Point(217, 51);
            nameTextEdit.Margin = new System.Windows.Forms.Padding(4);
            nameTextEdit.Name = ResourceStrings.ReadString(12733);
            nameTextEdit.Properties.ReadOnly = true;
            nameTextEdit.Size = new System.Drawing.Size(772, 26);
            nameTextEdit.StyleController = layoutControl;
            nameTextEdit.TabIndex = 1;
            gridControl.DataSource = bindingSource;
            gridControl.EmbeddedNavigator.Margin = new System.Windows.Forms.Padding(4);
            gridControl.Location = new System.Drawing.Point(19, 167);
            gridControl.MainView = gridView;
            gridControl.Margin = new System.Windows.Forms.Padding(4);
            gridControl.Name = ResourceStrings.ReadString(12788);
            gridControl.Size = new System.Drawing.Size(970, 550);
            gridControl.TabIndex = 0;
            gridControl.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[]{gridView});
            gridView.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[]{gridColumn1, gridColumn2, gridColumn3});
            gridView.DetailHeight = 512;
            gridView.FixedLineWidth = 3;
            gridView.GridControl = gridControl;
            gridView.Name = ResourceStrings.ReadString(12843);
            gridView.OptionsBehavior.Editable = false;
            gridView.OptionsView.ShowGroupPanel = false;
            gridView.OptionsView.ShowHorizontalLines = DevExpress.Utils.DefaultBoolean.False;
            gridView.OptionsView.ShowIndicator = false;
            gridView.OptionsView.ShowVerticalLines = DevExpress.Utils.DefaultBoolean.False;
            gridColumn1.FieldName = ResourceStrings.ReadString(12886);
            gridColumn1.MinWidth = 30;
            gridColumn1.Name = ResourceStrings.ReadString(12907);
            gridColumn1.Visible = true;
            gridColumn1.VisibleIndex = 0;
            gridColumn1.Width = 397;
            gridColumn2.FieldName = ResourceStrings.ReadString(12934);
            gridColumn2.MinWidth = 30;
            gridColumn2.Name = ResourceStrings.ReadString(12957);
            gridColumn2.Visible = true;
            gridColumn2.VisibleIndex = 1;
            gridColumn2.Width = 493;
            gridColumn3.Caption = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(12986));
            gridColumn3.FieldName = ResourceStrings.ReadString(12999);
            gridColumn3.MinWidth = 30;
            gridColumn3.Name = ResourceStrings.ReadString(13020);
            gridColumn3.Visible = true;
            gridColumn3.VisibleIndex = 2;
            gridColumn3.Width = 127;
            addButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            addButton.Location = new System.Drawing.Point(816, 9);
            addButton.Margin = new System.Windows.Forms.Padding(4);
            addButton.Name = ResourceStrings.ReadString(13039);
            addButton.Size = new System.Drawing.Size(192, 34);
            addButton.TabIndex = 7;
            addButton.Text = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(13072));
            addButton.Click += new System.EventHandler(addButton_Click);
            buttonPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            buttonPanel.Controls.Add(addButton);
            buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            buttonPanel.Location = new System.Drawing.Point(8, 743);
            buttonPanel.Margin = new System.Windows.Forms.Padding(4);
            buttonPanel.Name = ResourceStrings.ReadString(13103);
            buttonPanel.Size = new System.Drawing.Size(1008, 47);
            buttonPanel.TabIndex = 8;
            layoutControl.AllowCustomization = false;
            layoutControl.Controls.Add(gridControl);
            layoutControl.Controls.Add(serialTextEdit);
            layoutControl.Controls.Add(nameTextEdit);
            layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl.Location = new System.Drawing.Point(8, 7);
            layoutControl.Name = ResourceStrings.ReadString(971);
            layoutControl.Root = rootGroup;
            layoutControl.Size = new System.Drawing.Size(1008, 736);
            layoutControl.TabIndex = 9;
            layoutControl.Text = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(971));
            rootGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            rootGroup.GroupBordersVisible = false;
            rootGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]{detailsGroup, listGroup});
            rootGroup.Name = ResourceStrings.ReadString(1293);
            rootGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            rootGroup.Size = new System.Drawing.Size(1008, 736);
            rootGroup.TextVisible = false;
            nameItem.Control = nameTextEdit;
            nameItem.Location = new System.Drawing.Point(0, 0);
            nameItem.Name = ResourceStrings.ReadString(13130);
            nameItem.Size = new System.Drawing.Size(974, 30);
            nameItem.Text = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(13195));
            nameItem.TextSize = new System.Drawing.Size(186, 19);
            serialItem.Control = serialTextEdit;
            serialItem.Location = new System.Drawing.Point(0, 30);
            serialItem.Name = ResourceStrings.ReadString(13244);
            serialItem.Size = new System.Drawing.Size(974, 30);
            serialItem.Text = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(13307));
            serialItem.TextSize = new System.Drawing.Size(186, 19);
            gridItem.Control = gridControl;
            gridItem.Location = new System.Drawing.Point(0, 0);
            gridItem.Name = ResourceStrings.ReadString(13356);
            gridItem.Size = new System.Drawing.Size(974, 554);
            gridItem.TextSize = new System.Drawing.Size(0, 0);
            gridItem.TextVisible = false;
            detailsGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]{nameItem, serialItem});
            detailsGroup.Location = new System.Drawing.Point(0, 0);
            detailsGroup.Name = ResourceStrings.ReadString(13393);
            detailsGroup.Size = new System.Drawing.Size(998, 116);
            detailsGroup.Text = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(13450));
            listGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[]{gridItem});
            listGroup.Location = new System.Drawing.Point(0, 116);
            listGroup.Name = ResourceStrings.ReadString(13487);
            listGroup.Size = new System.Drawing.Size(998, 610);
            listGroup.Text = IXLAVO.Util.TS.Translate(ResourceStrings.ReadString(13532));
            AutoScaleDimensions = new System.Drawing.SizeF(9f, 19f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(layoutControl);
            Controls.Add(buttonPanel);
            Margin = new System.Windows.Forms.Padding(4);
            Name = ResourceStrings.ReadString(13557);
            Padding = new System.Windows.Forms.Padding(8, 7, 8, 7);
            Size = new System.Drawing.Size(1024, 797);
            Load += new System.EventHandler(ControllerEditorControl_Load);
            ((System.ComponentModel.ISupportInitialize)serialTextEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)nameTextEdit.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridControl).EndInit();
            ((System.ComponentModel.ISupportInitialize)bindingSource).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridView).EndInit();
            ((System.ComponentModel.ISupportInitialize)buttonPanel).EndInit();
            buttonPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)layoutControl).EndInit();
            layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)rootGroup).EndInit();
            ((System.ComponentModel.ISupportInitialize)nameItem).EndInit();
            ((System.ComponentModel.ISupportInitialize)serialItem).EndInit();
            ((System.ComponentModel.ISupportInitialize)gridItem).EndInit();
            ((System.ComponentModel.ISupportInitialize)detailsGroup).EndInit();
            ((System.ComponentModel.ISupportInitialize)listGroup).EndInit();
            ResumeLayout(false);
        }
    }
}
