namespace App.Schematics
{
    using global::DevExpress.XtraEditors;
    using global::DevExpress.XtraLayout;
    partial class LicenseManagerForm
    {
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.TextEdit m_txtProductKey;
        private DevExpress.XtraEditors.SimpleButton btnClose;
        private ControllerLicensesControl ctlControllerLicenses;
        private DevExpress.XtraEditors.PanelControl panelControl2;
        private ClientSeatLicensesControl ctlClientSeatLicenses1;
        private FeatureLicenseTotalsControl ctlFeatureLicenseTotals1;
        private LicenseKeysControl ctlLicenseKeys1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.TabbedControlGroup tabbedControlGroup1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupHardwareLicenses;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupSoftwareLicenses;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupRegistrationDetails;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemProductKey;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupFeatureSummary;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupClientSeatUsage;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlGroup layoutGroupLicenseKeys;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.SplitterItem splitterItem1;
        private DevExpress.XtraLayout.SplitterItem splitterItem2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.m_txtProductKey = new DevExpress.XtraEditors.TextEdit();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.ctlLicenseKeys1 = new LicenseKeysControl();
            this.ctlClientSeatLicenses1 = new ClientSeatLicensesControl();
            this.ctlFeatureLicenseTotals1 = new FeatureLicenseTotalsControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.tabbedControlGroup1 = new DevExpress.XtraLayout.TabbedControlGroup();
            this.layoutGroupHardwareLicenses = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutGroupSoftwareLicenses = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutGroupRegistrationDetails = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutItemProductKey = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupFeatureSummary = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupClientSeatUsage = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutGroupLicenseKeys = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.ctlControllerLicenses = new ControllerLicensesControl();
            this.panelControl2 = new DevExpress.XtraEditors.PanelControl();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.splitterItem1 = new DevExpress.XtraLayout.SplitterItem();
            this.splitterItem2 = new DevExpress.XtraLayout.SplitterItem();
            ((System.ComponentModel.ISupportInitialize)(this.m_txtProductKey.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupHardwareLicenses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupSoftwareLicenses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupRegistrationDetails)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemProductKey)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupFeatureSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupClientSeatUsage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupLicenseKeys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).BeginInit();
            this.panelControl2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // m_txtProductKey
            // 
            this.m_txtProductKey.Anchor = global::System.Windows.Forms.AnchorStyles.Right | global::System.Windows.Forms.AnchorStyles.Left
                        | global::System.Windows.Forms.AnchorStyles.Top;
            this.m_txtProductKey.Location = new global::System.Drawing.Point(127, 96);
            this.m_txtProductKey.Margin = new global::System.Windows.Forms.Padding(4);
            this.m_txtProductKey.Name = "m_txtProductKey";
            this.m_txtProductKey.Properties.ReadOnly = true;
            this.m_txtProductKey.Size = new global::System.Drawing.Size(1786, 26);
            this.m_txtProductKey.StyleController = this.layoutControl1;
            this.m_txtProductKey.TabIndex = 1;
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.ctlControllerLicenses);
            this.layoutControl1.Controls.Add(this.ctlLicenseKeys1);
            this.layoutControl1.Controls.Add(this.ctlClientSeatLicenses1);
            this.layoutControl1.Controls.Add(this.ctlFeatureLicenseTotals1);
            this.layoutControl1.Controls.Add(this.m_txtProductKey);
            this.layoutControl1.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new global::System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new global::System.Drawing.Size(1944, 1132);
            this.layoutControl1.TabIndex = 9;
            this.layoutControl1.Text = global::IXLAVO.Util.TS.Translate("layoutControl1");
            // 
            // ctlLicenseKeys1
            // 
            this.ctlLicenseKeys1.Location = new global::System.Drawing.Point(31, 708);
            this.ctlLicenseKeys1.Margin = new global::System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ctlLicenseKeys1.Name = "ctlLicenseKeys1";
            this.ctlLicenseKeys1.Size = new global::System.Drawing.Size(1882, 393);
            this.ctlLicenseKeys1.TabIndex = 1;
            // 
            // ctlClientSeatLicenses1
            // 
            this.ctlClientSeatLicenses1.Location = new global::System.Drawing.Point(1001, 182);
            this.ctlClientSeatLicenses1.Margin = new global::System.Windows.Forms.Padding(4);
            this.ctlClientSeatLicenses1.Name = "ctlClientSeatLicenses1";
            this.ctlClientSeatLicenses1.Size = new global::System.Drawing.Size(912, 451);
            this.ctlClientSeatLicenses1.TabIndex = 0;
            // 
            // ctlFeatureLicenseTotals1
            // 
            this.ctlFeatureLicenseTotals1.Location = new global::System.Drawing.Point(31, 182);
            this.ctlFeatureLicenseTotals1.Name = "ctlFeatureLicenseTotals1";
            this.ctlFeatureLicenseTotals1.Size = new global::System.Drawing.Size(927, 451);
            this.ctlFeatureLicenseTotals1.TabIndex = 0;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = global::DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new global::DevExpress.XtraLayout.BaseLayoutItem[] {
            this.tabbedControlGroup1});
            this.Root.Name = "Root";
            this.Root.Padding = new global::DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            this.Root.Size = new global::System.Drawing.Size(1944, 1132);
            this.Root.TextVisible = false;
            // 
            // tabbedControlGroup1
            // 
            this.tabbedControlGroup1.Location = new global::System.Drawing.Point(0, 0);
            this.tabbedControlGroup1.Name = "tabbedControlGroup1";
            this.tabbedControlGroup1.SelectedTabPage = this.layoutGroupSoftwareLicenses;
            this.tabbedControlGroup1.Size = new global::System.Drawing.Size(1934, 1122);
            this.tabbedControlGroup1.TabPages.AddRange(new global::DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutGroupSoftwareLicenses,
            this.layoutGroupHardwareLicenses});
            // 
            // layoutGroupHardwareLicenses
            // 
            this.layoutGroupHardwareLicenses.Items.AddRange(new global::DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem4});
            this.layoutGroupHardwareLicenses.Location = new global::System.Drawing.Point(0, 0);
            this.layoutGroupHardwareLicenses.Name = "layoutGroupHardwareLicenses";
            this.layoutGroupHardwareLicenses.Size = new global::System.Drawing.Size(1910, 1065);
            this.layoutGroupHardwareLicenses.Text = global::IXLAVO.Util.TS.Translate("Hardware Licenses");
            // 
            // layoutGroupSoftwareLicenses
            // 
            this.layoutGroupSoftwareLicenses.Items.AddRange(new global::DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutGroupRegistrationDetails,
            this.layoutGroupFeatureSummary,
            this.layoutGroupClientSeatUsage,
            this.layoutGroupLicenseKeys,
            this.splitterItem1,
            this.splitterItem2});
            this.layoutGroupSoftwareLicenses.Location = new global::System.Drawing.Point(0, 0);
            this.layoutGroupSoftwareLicenses.Name = "layoutGroupSoftwareLicenses";
            this.layoutGroupSoftwareLicenses.Size = new global::System.Drawing.Size(1910, 1065);
            this.layoutGroupSoftwareLicenses.Text = global::IXLAVO.Util.TS.Translate("Software Licenses");
            // 
            // layoutGroupRegistrationDetails
            // 
            this.layoutGroupRegistrationDetails.Items.AddRange(new global::DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutItemProductKey});
            this.layoutGroupRegistrationDetails.Location = new global::System.Drawing.Point(0, 0);
            this.layoutGroupRegistrationDetails.Name = "layoutGroupRegistrationDetails";
            this.layoutGroupRegistrationDetails.Size = new global::System.Drawing.Size(1910, 86);
            this.layoutGroupRegistrationDetails.Text = global::IXLAVO.Util.TS.Translate("Registration Details");
            // 
            // layoutItemProductKey
            // 
            this.layoutItemProductKey.Control = this.m_txtProductKey;
            this.layoutItemProductKey.Location = new global::System.Drawing.Point(0, 0);
            this.layoutItemProductKey.Name = "layoutItemProductKey";
            this.layoutItemProductKey.Size = new global::System.Drawing.Size(1886, 30);
            this.layoutItemProductKey.Text = global::IXLAVO.Util.TS.Translate("Product Key");
            this.layoutItemProductKey.TextSize = new global::System.Drawing.Size(84, 19);
            // 
            // layoutGroupFeatureSummary
            // 
            this.layoutGroupFeatureSummary.Items.AddRange(new global::DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.layoutGroupFeatureSummary.Location = new global::System.Drawing.Point(0, 86);
            this.layoutGroupFeatureSummary.Name = "layoutGroupFeatureSummary";
            this.layoutGroupFeatureSummary.Size = new global::System.Drawing.Size(955, 511);
            this.layoutGroupFeatureSummary.Text = global::IXLAVO.Util.TS.Translate("Feature Summary");
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.ctlFeatureLicenseTotals1;
            this.layoutControlItem1.Location = new global::System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new global::System.Drawing.Size(931, 455);
            this.layoutControlItem1.TextSize = new global::System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutGroupClientSeatUsage
            // 
            this.layoutGroupClientSeatUsage.Items.AddRange(new global::DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem2});
            this.layoutGroupClientSeatUsage.Location = new global::System.Drawing.Point(970, 86);
            this.layoutGroupClientSeatUsage.Name = "layoutGroupClientSeatUsage";
            this.layoutGroupClientSeatUsage.Size = new global::System.Drawing.Size(940, 511);
            this.layoutGroupClientSeatUsage.Text = global::IXLAVO.Util.TS.Translate("Client Seat Usage");
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.ctlClientSeatLicenses1;
            this.layoutControlItem2.Location = new global::System.Drawing.Point(0, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new global::System.Drawing.Size(916, 455);
            this.layoutControlItem2.TextSize = new global::System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutGroupLicenseKeys
            // 
            this.layoutGroupLicenseKeys.Items.AddRange(new global::DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3});
            this.layoutGroupLicenseKeys.Location = new global::System.Drawing.Point(0, 612);
            this.layoutGroupLicenseKeys.Name = "layoutGroupLicenseKeys";
            this.layoutGroupLicenseKeys.Size = new global::System.Drawing.Size(1910, 453);
            this.layoutGroupLicenseKeys.Text = global::IXLAVO.Util.TS.Translate("License Keys");
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.ctlLicenseKeys1;
            this.layoutControlItem3.Location = new global::System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new global::System.Drawing.Size(1886, 397);
            this.layoutControlItem3.TextSize = new global::System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // btnClose
            // 
            this.btnClose.Anchor = (global::System.Windows.Forms.AnchorStyles.Bottom | global::System.Windows.Forms.AnchorStyles.Right);
            this.btnClose.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new global::System.Drawing.Point(1810, 11);
            this.btnClose.Margin = new global::System.Windows.Forms.Padding(4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new global::System.Drawing.Size(112, 34);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = global::IXLAVO.Util.TS.Translate("Close");
            // 
            // ctlControllerLicenses
            // 
            this.ctlControllerLicenses.Location = new global::System.Drawing.Point(19, 52);
            this.ctlControllerLicenses.Margin = new global::System.Windows.Forms.Padding(6);
            this.ctlControllerLicenses.Name = "ctlControllerLicenses";
            this.ctlControllerLicenses.Padding = new global::System.Windows.Forms.Padding(8, 7, 8, 7);
            this.ctlControllerLicenses.Size = new global::System.Drawing.Size(1906, 1061);
            this.ctlControllerLicenses.TabIndex = 8;
            // 
            // panelControl2
            // 
            this.panelControl2.Controls.Add(this.btnClose);
            this.panelControl2.Dock = global::System.Windows.Forms.DockStyle.Bottom;
            this.panelControl2.Location = new global::System.Drawing.Point(0, 1132);
            this.panelControl2.Margin = new global::System.Windows.Forms.Padding(4);
            this.panelControl2.Name = "panelControl2";
            this.panelControl2.Size = new global::System.Drawing.Size(1944, 62);
            this.panelControl2.TabIndex = 8;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.ctlControllerLicenses;
            this.layoutControlItem4.Location = new global::System.Drawing.Point(0, 0);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new global::System.Drawing.Size(1910, 1065);
            this.layoutControlItem4.TextSize = new global::System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // splitterItem1
            // 
            this.splitterItem1.AllowHotTrack = true;
            this.splitterItem1.Location = new global::System.Drawing.Point(955, 86);
            this.splitterItem1.Name = "splitterItem1";
            this.splitterItem1.Size = new global::System.Drawing.Size(15, 511);
            // 
            // splitterItem2
            // 
            this.splitterItem2.AllowHotTrack = true;
            this.splitterItem2.Location = new global::System.Drawing.Point(0, 597);
            this.splitterItem2.Name = "splitterItem2";
            this.splitterItem2.Size = new global::System.Drawing.Size(1910, 15);
            // 
            // LicenseManagerForm
            // 
            this.AcceptButton = this.btnClose;
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new global::System.Drawing.Size(1944, 1194);
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.panelControl2);
            this.IconOptions.SvgImage = global::App.Schematics.ImageResources.DBEdit_LicenseManager;
            this.KeyPreview = true;
            this.Margin = new global::System.Windows.Forms.Padding(4);
            this.MinimumSize = new global::System.Drawing.Size(630, 470);
            this.Name = "frmLicenseManager";
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = global::IXLAVO.Util.TS.Translate("License Manager");
            this.FormClosed += this.frmLicenseManager_FormClosed;
            this.KeyUp += this.frmLicenseManager_KeyUp;
            ((System.ComponentModel.ISupportInitialize)(this.m_txtProductKey.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabbedControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupHardwareLicenses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupSoftwareLicenses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupRegistrationDetails)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemProductKey)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupFeatureSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupClientSeatUsage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupLicenseKeys)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl2)).EndInit();
            this.panelControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitterItem2)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
