namespace App.Schematics
{
    using System.ComponentModel;
    using System.Drawing;
    using DevExpress.LookAndFeel;
    using DevExpress.Utils;
    using DevExpress.XtraBars;
    using IXLAVO.Util;
    using Image = System.Drawing.Image;

    partial class AlertView2
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar m_barTools;
        private DevExpress.XtraBars.BarButtonItem btnHideClaimedByOthers;
        private DevExpress.XtraBars.BarDockControl m_barDockControlTop;
        private DevExpress.XtraBars.BarDockControl m_barDockControlBottom;
        private DevExpress.XtraBars.BarDockControl m_barDockControlLeft;
        private DevExpress.XtraBars.BarDockControl m_barDockControlRight;
        private System.Windows.Forms.BindingSource aggregateDiagnosticDataBindingSource;
        private DevExpress.XtraBars.BarButtonItem btnClaim;
        private DevExpress.XtraBars.BarButtonItem btnUnmute;
        private PopupMenu m_contextMenu;
        private BarButtonItem btnAction;
        private BarButtonItem btnForceFinalize;
        private BarButtonItem btnUnclaim;
        private BarButtonItem btnMuteAlert;
        private BarButtonItem btnClaimNextAlert;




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
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem1 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem2 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem3 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem4 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip5 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem5 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem5 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip6 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipTitleItem toolTipTitleItem6 = new DevExpress.Utils.ToolTipTitleItem();
            DevExpress.Utils.ToolTipItem toolTipItem6 = new DevExpress.Utils.ToolTipItem();
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.m_barTools = new DevExpress.XtraBars.Bar();
            this.btnClaimNextAlert = new DevExpress.XtraBars.BarButtonItem();
            this.btnAction = new DevExpress.XtraBars.BarButtonItem();
            this.btnClaim = new DevExpress.XtraBars.BarButtonItem();
            this.btnForceFinalize = new DevExpress.XtraBars.BarButtonItem();
            this.btnUnmute = new DevExpress.XtraBars.BarButtonItem();
            this.btnMuteAlert = new DevExpress.XtraBars.BarButtonItem();
            this.btnUnclaim = new DevExpress.XtraBars.BarButtonItem();
            this.btnHideClaimedByOthers = new DevExpress.XtraBars.BarButtonItem();
            this.m_barDockControlTop = new DevExpress.XtraBars.BarDockControl();
            this.m_barDockControlBottom = new DevExpress.XtraBars.BarDockControl();
            this.m_barDockControlLeft = new DevExpress.XtraBars.BarDockControl();
            this.m_barDockControlRight = new DevExpress.XtraBars.BarDockControl();
            this.aggregateDiagnosticDataBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.m_contextMenu = new DevExpress.XtraBars.PopupMenu(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.aggregateDiagnosticDataBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_contextMenu)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.m_barTools});
            this.barManager1.DockControls.Add(this.m_barDockControlTop);
            this.barManager1.DockControls.Add(this.m_barDockControlBottom);
            this.barManager1.DockControls.Add(this.m_barDockControlLeft);
            this.barManager1.DockControls.Add(this.m_barDockControlRight);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnHideClaimedByOthers,
            this.btnClaim,
            this.btnUnmute,
            this.btnAction,
            this.btnForceFinalize,
            this.btnUnclaim,
            this.btnMuteAlert,
            this.btnClaimNextAlert});
            this.barManager1.MaxItemId = 14;
            // 
            // m_barTools
            // 
            this.m_barTools.BarName = "Tools";
            this.m_barTools.DockCol = 0;
            this.m_barTools.DockRow = 0;
            this.m_barTools.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.m_barTools.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnClaimNextAlert, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAction, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnClaim),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnForceFinalize),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnUnmute, true),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnUnclaim),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnHideClaimedByOthers, true)});
            this.m_barTools.OptionsBar.AllowQuickCustomization = false;
            this.m_barTools.OptionsBar.DrawDragBorder = false;
            this.m_barTools.OptionsBar.UseWholeRow = true;
            this.m_barTools.Text = TS.Translate("Tools");
            // 
            // btnClaimNextAlert
            // 
            this.btnClaimNextAlert.Caption = TS.Translate("Claim Next");
            this.btnClaimNextAlert.Id = 13;
            this.btnClaimNextAlert.ImageOptions.Image = ImageResources.DBEdit_Alert_ClaimNext_16x16;
            this.btnClaimNextAlert.ImageOptions.LargeImage = ImageResources.DBEdit_Alert_ClaimNext_32x32;
            this.btnClaimNextAlert.Name = "btnClaimNextAlert";
            this.btnClaimNextAlert.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipTitleItem1.Text = TS.Translate("Claim Next");
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = TS.Translate("Claim and Action the next available highest priority Alert");
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            this.btnClaimNextAlert.SuperTip = superToolTip1;
            this.btnClaimNextAlert.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnClaimNextAlert_ItemClick);
            // 
            // btnAction
            // 
            this.btnAction.Caption = TS.Translate("Action");
            this.btnAction.Id = 9;
            this.btnAction.ImageOptions.Image = ImageResources.DBEdit_Alert_Action_16x16;
            this.btnAction.ImageOptions.LargeImage = ImageResources.DBEdit_Alert_Action_32x32;
            this.btnAction.Name = "btnAction";
            this.btnAction.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipTitleItem2.Text = TS.Translate("Action/Finalize Alert");
            toolTipItem2.LeftIndent = 6;
            toolTipItem2.Text = TS.Translate("Actions the alert, taking you to the next step required for finalization. Actioning an alert automatically claims it if it is unclaimed");
            superToolTip2.Items.Add(toolTipTitleItem2);
            superToolTip2.Items.Add(toolTipItem2);
            this.btnAction.SuperTip = superToolTip2;
            this.btnAction.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnOpen_ItemClick);
            // 
            // btnClaim
            // 
            this.btnClaim.Caption = TS.Translate("Claim");
            this.btnClaim.Id = 3;
            this.btnClaim.ImageOptions.Image = ImageResources.DBEdit_Alert_Claim_16x16;
            this.btnClaim.ImageOptions.LargeImage = ImageResources.DBEdit_Alert_Claim_32x32;
            this.btnClaim.Name = "btnClaim";
            this.btnClaim.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipTitleItem3.Text = TS.Translate("Claim Alert");
            toolTipItem3.LeftIndent = 6;
            toolTipItem3.Text = TS.Translate("Claiming an alert means you take responsibility for actioning and finalizing the alert. Claimed alerts are removed from other operators screens.");
            superToolTip3.Items.Add(toolTipTitleItem3);
            superToolTip3.Items.Add(toolTipItem3);
            this.btnClaim.SuperTip = superToolTip3;
            this.btnClaim.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnClaim_ItemClick);
            // 
            // btnForceFinalize
            // 
            this.btnForceFinalize.Caption = TS.Translate("Force Finalize");
            this.btnForceFinalize.Id = 10;
            this.btnForceFinalize.ImageOptions.Image = ImageResources.DBEdit_Alert_Finalize_16x16;
            this.btnForceFinalize.ImageOptions.LargeImage = ImageResources.DBEdit_Alert_Finalize_32x32;
            this.btnForceFinalize.Name = "btnForceFinalize";
            this.btnForceFinalize.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipTitleItem4.Text = TS.Translate("Force Finalize");
            toolTipItem4.LeftIndent = 6;
            toolTipItem4.Text = TS.Translate("Used when finalization of multiple alerts at once with the same message is required or when overriding a condition. Forcing finalization is logged differently.");
            superToolTip4.Items.Add(toolTipTitleItem4);
            superToolTip4.Items.Add(toolTipItem4);
            this.btnForceFinalize.SuperTip = superToolTip4;
            this.btnForceFinalize.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnForceFinalize_ItemClick);
            // 
            // btnUnmute
            // 
            this.btnUnmute.Caption = TS.Translate("Un Mute");
            this.btnUnmute.Id = 6;
            this.btnUnmute.ImageOptions.Image = ImageResources.DBEdit_Alert_Unmute_16x16;
            this.btnUnmute.ImageOptions.LargeImage = ImageResources.DBEdit_Alert_Unmute_32x32;
            this.btnUnmute.Name = "btnUnmute";
            this.btnUnmute.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnUnmute.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnMute_ItemClick);
            // 
            // btnMuteAlert
            // 
            this.btnMuteAlert.Caption = TS.Translate("Mute...");
            this.btnMuteAlert.Id = 12;
            this.btnMuteAlert.ImageOptions.Image = ImageResources.DBEdit_Alert_Mute_16x16;
            this.btnMuteAlert.ImageOptions.LargeImage = ImageResources.DBEdit_Alert_Mute_32x32;
            this.btnMuteAlert.Name = "btnMuteAlert";
            this.btnMuteAlert.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            this.btnMuteAlert.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnMuteAlert_ItemClick);
            // 
            // btnUnclaim
            // 
            this.btnUnclaim.Caption = TS.Translate("Un Claim");
            this.btnUnclaim.Id = 11;
            this.btnUnclaim.ImageOptions.Image = ImageResources.DBEdit_Alert_Unclaim_16x16;
            this.btnUnclaim.ImageOptions.LargeImage = ImageResources.DBEdit_Alert_Unclaim_32x32;
            this.btnUnclaim.Name = "btnUnclaim";
            this.btnUnclaim.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipTitleItem5.Text = TS.Translate("Un Claim");
            toolTipItem5.LeftIndent = 6;
            toolTipItem5.Text = TS.Translate("Releases the alert if you have claimed it, allowing other operators to claim and process the alert.");
            superToolTip5.Items.Add(toolTipTitleItem5);
            superToolTip5.Items.Add(toolTipItem5);
            this.btnUnclaim.SuperTip = superToolTip5;
            this.btnUnclaim.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.btnUnClaim_ItemClick);
            // 
            // btnHideClaimedByOthers
            // 
            this.btnHideClaimedByOthers.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
            this.btnHideClaimedByOthers.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
            this.btnHideClaimedByOthers.Caption = TS.Translate("Hide Alerts Claimed by Other Operators");
            this.btnHideClaimedByOthers.Id = 1;
            this.btnHideClaimedByOthers.ImageOptions.SvgImage = ImageResources.DBEdit_Operator;
            this.btnHideClaimedByOthers.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnHideClaimedByOthers.Name = "btnHideClaimedByOthers";
            this.btnHideClaimedByOthers.PaintStyle = DevExpress.XtraBars.BarItemPaintStyle.CaptionGlyph;
            toolTipTitleItem6.Text = TS.Translate("Show Other Operators");
            toolTipItem6.LeftIndent = 6;
            toolTipItem6.Text = TS.Translate("Allows you to see un-finalized alerts that have been claimed by other operators in your list.");
            superToolTip6.Items.Add(toolTipTitleItem6);
            superToolTip6.Items.Add(toolTipItem6);
            this.btnHideClaimedByOthers.SuperTip = superToolTip6;
            this.btnHideClaimedByOthers.DownChanged += new DevExpress.XtraBars.ItemClickEventHandler(this.btnHideClaimedByOthers_ItemClick);
            // 
            // m_barDockControlTop
            // 
            this.m_barDockControlTop.CausesValidation = false;
            this.m_barDockControlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_barDockControlTop.Location = new System.Drawing.Point(0, 0);
            this.m_barDockControlTop.Manager = this.barManager1;
            this.m_barDockControlTop.Margin = new System.Windows.Forms.Padding(4);
            this.m_barDockControlTop.Size = new System.Drawing.Size(1246, 46);
            // 
            // m_barDockControlBottom
            // 
            this.m_barDockControlBottom.CausesValidation = false;
            this.m_barDockControlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.m_barDockControlBottom.Location = new System.Drawing.Point(0, 488);
            this.m_barDockControlBottom.Manager = this.barManager1;
            this.m_barDockControlBottom.Margin = new System.Windows.Forms.Padding(4);
            this.m_barDockControlBottom.Size = new System.Drawing.Size(1246, 0);
            // 
            // m_barDockControlLeft
            // 
            this.m_barDockControlLeft.CausesValidation = false;
            this.m_barDockControlLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.m_barDockControlLeft.Location = new System.Drawing.Point(0, 46);
            this.m_barDockControlLeft.Manager = this.barManager1;
            this.m_barDockControlLeft.Margin = new System.Windows.Forms.Padding(4);
            this.m_barDockControlLeft.Size = new System.Drawing.Size(0, 442);
            // 
            // m_barDockControlRight
            // 
            this.m_barDockControlRight.CausesValidation = false;
            this.m_barDockControlRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.m_barDockControlRight.Location = new System.Drawing.Point(1246, 46);
            this.m_barDockControlRight.Manager = this.barManager1;
            this.m_barDockControlRight.Margin = new System.Windows.Forms.Padding(4);
            this.m_barDockControlRight.Size = new System.Drawing.Size(0, 442);
            // 
            // aggregateDiagnosticDataBindingSource
            // 
            this.aggregateDiagnosticDataBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.Alert.Alert);
            // 
            // m_contextMenu
            // 
            this.m_contextMenu.Manager = this.barManager1;
            this.m_contextMenu.Name = "m_contextMenu";
            this.m_contextMenu.BeforePopup += new System.ComponentModel.CancelEventHandler(this.M_contextMenu_BeforePopup);
            // 
            // AlertView2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_barDockControlLeft);
            this.Controls.Add(this.m_barDockControlRight);
            this.Controls.Add(this.m_barDockControlBottom);
            this.Controls.Add(this.m_barDockControlTop);
            this.Margin = new System.Windows.Forms.Padding(6);
            this.Name = "ctlAlertView";
            this.Size = new System.Drawing.Size(1246, 488);
            this.Load += new System.EventHandler(this.ctlAlertView_Load);
            this.Controls.SetChildIndex(this.m_barDockControlTop, 0);
            this.Controls.SetChildIndex(this.m_barDockControlBottom, 0);
            this.Controls.SetChildIndex(this.m_barDockControlRight, 0);
            this.Controls.SetChildIndex(this.m_barDockControlLeft, 0);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.aggregateDiagnosticDataBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_contextMenu)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
