using IXLAVO.Util;

namespace App.Schematics
{
    partial class AlertResponseForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.btnMute = new DevExpress.XtraBars.BarButtonItem();
            this.btnUnmute = new DevExpress.XtraBars.BarButtonItem();
            this.btnUnClaim = new DevExpress.XtraBars.BarButtonItem();
            this.btnFinalize = new DevExpress.XtraBars.BarButtonItem();
            this.btnResponseHistory = new DevExpress.XtraBars.BarButtonItem();
            this.btnAlertDetails = new DevExpress.XtraBars.BarButtonItem();
            this.barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.m_layoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControlTop);
            this.barManager1.DockControls.Add(this.barDockControlBottom);
            this.barManager1.DockControls.Add(this.barDockControlLeft);
            this.barManager1.DockControls.Add(this.barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnFinalize,
            this.btnUnClaim,
            this.btnMute,
            this.btnResponseHistory,
            this.btnAlertDetails,
            this.btnUnmute});
            this.barManager1.MaxItemId = 6;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnMute),
            new DevExpress.XtraBars.LinkPersistInfo(DevExpress.XtraBars.BarLinkUserDefines.PaintStyle, this.btnUnmute, DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnUnClaim),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnFinalize),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnResponseHistory, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAlertDetails)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = TS.Translate("Tools");
            // 
            // btnMute
            // 
            this.btnMute.Caption = TS.Translate("Mute");
            this.btnMute.Glyph = ImageResources.DBEdit_Alert_Mute_16x16;
            this.btnMute.Id = 2;
            this.btnMute.LargeGlyph = ImageResources.DBEdit_Alert_Mute_32x32;
            this.btnMute.Name = "btnMute";
            this.btnMute.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnMute.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnMute_ItemClick);
            // 
            // btnUnmute
            // 
            this.btnUnmute.Caption = TS.Translate("Un Mute");
            this.btnUnmute.Glyph = ImageResources.DBEdit_Alert_Unmute_16x16;
            this.btnUnmute.Id = 5;
            this.btnUnmute.LargeGlyph = ImageResources.DBEdit_Alert_Unmute_32x32;
            this.btnUnmute.Name = "btnUnmute";
            this.btnUnmute.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnUnmute_ItemClick);
            // 
            // btnUnClaim
            // 
            this.btnUnClaim.Caption = TS.Translate("Un-Claim");
            this.btnUnClaim.Glyph = ImageResources.DBEdit_Alert_Unclaim_16x16;
            this.btnUnClaim.Id = 1;
            this.btnUnClaim.LargeGlyph = ImageResources.DBEdit_Alert_Unclaim_32x32;
            this.btnUnClaim.Name = "btnUnClaim";
            this.btnUnClaim.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnUnClaim.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnUnClaim_ItemClick);
            // 
            // btnFinalize
            // 
            this.btnFinalize.Caption = TS.Translate("Finalize");
            this.btnFinalize.Glyph = ImageResources.DBEdit_Alert_Finalize_16x16;
            this.btnFinalize.Id = 0;
            this.btnFinalize.LargeGlyph = ImageResources.DBEdit_Alert_Finalize_32x32;
            this.btnFinalize.Name = "btnFinalize";
            this.btnFinalize.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnFinalize.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnFinalize_ItemClick);
            // 
            // btnResponseHistory
            // 
            this.btnResponseHistory.Caption = TS.Translate("Response History");
            this.btnResponseHistory.ImageOptions.SvgImage = ImageResources.DBEdit_ResponsePlan;
            this.btnResponseHistory.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnResponseHistory.Id = 3;
            this.btnResponseHistory.Name = "btnResponseHistory";
            this.btnResponseHistory.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnResponseHistory.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnResponseHistory_ItemClick);
            // 
            // btnAlertDetails
            // 
            this.btnAlertDetails.Caption = TS.Translate("Alert Details");
            this.btnAlertDetails.Glyph = ImageResources.DBEdit_Alert_16x16;
            this.btnAlertDetails.Id = 4;
            this.btnAlertDetails.LargeGlyph = ImageResources.DBEdit_Alert_32x32;
            this.btnAlertDetails.Name = "btnAlertDetails";
            this.btnAlertDetails.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnAlertDetails.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnAlertDetails_ItemClick);
            // 
            // barDockControlTop
            // 
            this.barDockControlTop.CausesValidation = false;
            this.barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.barDockControlTop.Size = new System.Drawing.Size(1053, 31);
            // 
            // barDockControlBottom
            // 
            this.barDockControlBottom.CausesValidation = false;
            this.barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControlBottom.Location = new System.Drawing.Point(0, 485);
            this.barDockControlBottom.Size = new System.Drawing.Size(1053, 0);
            // 
            // barDockControlLeft
            // 
            this.barDockControlLeft.CausesValidation = false;
            this.barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControlLeft.Location = new System.Drawing.Point(0, 31);
            this.barDockControlLeft.Size = new System.Drawing.Size(0, 454);
            // 
            // barDockControlRight
            // 
            this.barDockControlRight.CausesValidation = false;
            this.barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControlRight.Location = new System.Drawing.Point(1053, 31);
            this.barDockControlRight.Size = new System.Drawing.Size(0, 454);
            // 
            // m_layoutControl
            // 
            this.m_layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.m_layoutControl.Location = new System.Drawing.Point(0, 31);
            this.m_layoutControl.Name = "m_layoutControl";
            this.m_layoutControl.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInGroups;
            this.m_layoutControl.Root = this.layoutControlGroup1;
            this.m_layoutControl.Size = new System.Drawing.Size(1053, 454);
            this.m_layoutControl.TabIndex = 4;
            this.m_layoutControl.Text = TS.Translate("layoutControl1");
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.CustomizationFormText = TS.Translate("layoutControlGroup1");
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(1053, 454);
            this.layoutControlGroup1.Text = TS.Translate("layoutControlGroup1");
            this.layoutControlGroup1.TextVisible = false;
            // 
            // AlertResponseForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1053, 485);
            this.Controls.Add(this.m_layoutControl);
            this.Controls.Add(this.barDockControlLeft);
            this.Controls.Add(this.barDockControlRight);
            this.Controls.Add(this.barDockControlBottom);
            this.Controls.Add(this.barDockControlTop);
            this.Name = "frmDisplayAlertResponse";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = TS.Translate("Alert Response");
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmDisplayAlertResponse_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_layoutControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarDockControl barDockControlTop;
        private DevExpress.XtraBars.BarDockControl barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl barDockControlRight;
        private DevExpress.XtraLayout.LayoutControl m_layoutControl;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraBars.BarButtonItem btnFinalize;
        private DevExpress.XtraBars.BarButtonItem btnUnClaim;
        private DevExpress.XtraBars.BarButtonItem btnMute;
        private DevExpress.XtraBars.BarButtonItem btnResponseHistory;
        private DevExpress.XtraBars.BarButtonItem btnAlertDetails;
        private DevExpress.XtraBars.BarButtonItem btnUnmute;
    }
}
