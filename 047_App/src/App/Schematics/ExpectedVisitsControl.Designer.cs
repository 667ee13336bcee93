using IXLAVO.Util;

namespace App.Schematics
{
    partial class ExpectedVisitsControl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            DevExpress.Utils.SuperToolTip superToolTip1 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem1 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip2 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem2 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip3 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem3 = new DevExpress.Utils.ToolTipItem();
            DevExpress.Utils.SuperToolTip superToolTip4 = new DevExpress.Utils.SuperToolTip();
            DevExpress.Utils.ToolTipItem toolTipItem4 = new DevExpress.Utils.ToolTipItem();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExpectedVisitsControl));
            this.barManager1 = new DevExpress.XtraBars.BarManager(this.components);
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.btnAddVisit = new DevExpress.XtraBars.BarLargeButtonItem();
            this.btnRemoveVisit = new DevExpress.XtraBars.BarLargeButtonItem();
            this.btnEditVisit = new DevExpress.XtraBars.BarLargeButtonItem();
            this.btnCheckInVisitor = new DevExpress.XtraBars.BarLargeButtonItem();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.bsExpectedVisit = new System.Windows.Forms.BindingSource(this.components);
            this.ctlEntityListExpectedVisit = new EntityListView();
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsExpectedVisit)).BeginInit();
            this.SuspendLayout();
            // 
            // barManager1
            // 
            this.barManager1.AllowMoveBarOnToolbar = false;
            this.barManager1.Bars.AddRange(new DevExpress.XtraBars.Bar[] {
            this.bar1});
            this.barManager1.DockControls.Add(this.barDockControl3);
            this.barManager1.DockControls.Add(this.barDockControl4);
            this.barManager1.DockControls.Add(this.barDockControl1);
            this.barManager1.DockControls.Add(this.barDockControl2);
            this.barManager1.Form = this;
            this.barManager1.Items.AddRange(new DevExpress.XtraBars.BarItem[] {
            this.btnAddVisit,
            this.btnRemoveVisit,
            this.btnEditVisit,
            this.btnCheckInVisitor});
            this.barManager1.MaxItemId = 5;
            // 
            // bar1
            // 
            this.bar1.BarName = "Main menu";
            this.bar1.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Top;
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Top;
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.btnAddVisit),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnRemoveVisit),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnEditVisit),
            new DevExpress.XtraBars.LinkPersistInfo(this.btnCheckInVisitor)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.MultiLine = true;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = TS.Translate("Main menu");
            // 
            // btnAddVisit
            // 
            this.btnAddVisit.Caption = TS.Translate("Add Visit");
            this.btnAddVisit.Id = 0;
            this.btnAddVisit.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            this.btnAddVisit.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
            this.btnAddVisit.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAddVisit.ItemAppearance.Normal.Options.UseFont = true;
            this.btnAddVisit.Name = "btnAddVisit";
            toolTipItem1.Text = TS.Translate("Add a new Visit.\r\nThis will open the Edit Visit window that allows you to Create a" +
    " new Visit for a Visitor.");
            superToolTip1.Items.Add(toolTipItem1);
            this.btnAddVisit.SuperTip = superToolTip1;
            this.btnAddVisit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnAddVisit_ItemClick);
            // 
            // btnRemoveVisit
            // 
            this.btnRemoveVisit.Caption = TS.Translate("Remove Visit");
            this.btnRemoveVisit.Id = 1;
            this.btnRemoveVisit.ImageOptions.SvgImage = ImageResources.Icon_Minus;
            this.btnRemoveVisit.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
            this.btnRemoveVisit.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRemoveVisit.ItemAppearance.Normal.Options.UseFont = true;
            this.btnRemoveVisit.Name = "btnRemoveVisit";
            toolTipItem2.AllowHtmlText = DevExpress.Utils.DefaultBoolean.True;
            toolTipItem2.Text = TS.Translate("Remove a Visit based on the Visit Selected.");
            superToolTip2.Items.Add(toolTipItem2);
            this.btnRemoveVisit.SuperTip = superToolTip2;
            this.btnRemoveVisit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnRemoveVisit_ItemClick);
            // 
            // btnEditVisit
            // 
            this.btnEditVisit.Caption = TS.Translate("Edit Visit");
            this.btnEditVisit.Id = 2;
            this.btnEditVisit.ImageOptions.SvgImage = ImageResources.DBEdit_ManageSystemSettings;
            this.btnEditVisit.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
            this.btnEditVisit.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEditVisit.ItemAppearance.Normal.Options.UseFont = true;
            this.btnEditVisit.Name = "btnEditVisit";
            toolTipItem3.Text = TS.Translate("Edit a pre-existing Visit based on the selected Visit.\r\nThis will open the Edit V" +
    "isit window that allows you to Modify a Visit for a Visitor.");
            superToolTip3.Items.Add(toolTipItem3);
            this.btnEditVisit.SuperTip = superToolTip3;
            this.btnEditVisit.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnEditVisit_ItemClick);
            // 
            // btnCheckInVisitor
            // 
            this.btnCheckInVisitor.Caption = TS.Translate("Check In Visitor");
            this.btnCheckInVisitor.Id = 3;
            this.btnCheckInVisitor.ImageOptions.SvgImage = ImageResources.Icon_Check_In;
            this.btnCheckInVisitor.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
            this.btnCheckInVisitor.ItemAppearance.Normal.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnCheckInVisitor.ItemAppearance.Normal.Options.UseFont = true;
            this.btnCheckInVisitor.Name = "btnCheckInVisitor";
            toolTipItem4.Text = resources.GetString("toolTipItem4.Text");
            superToolTip4.Items.Add(toolTipItem4);
            this.btnCheckInVisitor.SuperTip = superToolTip4;
            this.btnCheckInVisitor.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.BtnCheckInVisitor_ItemClick);
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Top;
            this.barDockControl3.Location = new System.Drawing.Point(0, 0);
            this.barDockControl3.Manager = this.barManager1;
            this.barDockControl3.Size = new System.Drawing.Size(846, 59);
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.barDockControl4.Location = new System.Drawing.Point(0, 457);
            this.barDockControl4.Manager = this.barManager1;
            this.barDockControl4.Size = new System.Drawing.Size(846, 0);
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Left;
            this.barDockControl1.Location = new System.Drawing.Point(0, 59);
            this.barDockControl1.Manager = this.barManager1;
            this.barDockControl1.Size = new System.Drawing.Size(0, 398);
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Right;
            this.barDockControl2.Location = new System.Drawing.Point(846, 59);
            this.barDockControl2.Manager = this.barManager1;
            this.barDockControl2.Size = new System.Drawing.Size(0, 398);
            // 
            // bsExpectedVisit
            // 
            this.bsExpectedVisit.DataSource = typeof(IXLAVO.Integriti.DbObjects.VisitorManagerVisit);
            // 
            // ctlEntityListExpectedVisit
            // 
            this.ctlEntityListExpectedVisit.AllowFilter = true;
            this.ctlEntityListExpectedVisit.AllowModifyColumns = true;
            this.ctlEntityListExpectedVisit.AllowSort = true;
            this.ctlEntityListExpectedVisit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEntityListExpectedVisit.LayoutXml = resources.GetString("ctlEntityListExpectedVisit.GridViewLayout");
            this.ctlEntityListExpectedVisit.ListEmptyText = null;
            this.ctlEntityListExpectedVisit.Location = new System.Drawing.Point(0, 59);
            this.ctlEntityListExpectedVisit.Margin = new System.Windows.Forms.Padding(6);
            this.ctlEntityListExpectedVisit.Name = "ctlEntityListExpectedVisit";
            this.ctlEntityListExpectedVisit.CurrentIndex = -1;
            this.ctlEntityListExpectedVisit.LiveRefreshPaused = false;
            this.ctlEntityListExpectedVisit.Size = new System.Drawing.Size(846, 398);
            this.ctlEntityListExpectedVisit.TabIndex = 14;
            this.ctlEntityListExpectedVisit.Load += new System.EventHandler(this.CtlEntityListExpectedVisits_Load);
            this.ctlEntityListExpectedVisit.GridView.OptionsSelection.MultiSelect = false;
            // 
            // ExpectedVisitsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ctlEntityListExpectedVisit);
            this.Controls.Add(this.barDockControl1);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl4);
            this.Controls.Add(this.barDockControl3);
            this.Name = "CtlExpectedVisits";
            this.Size = new System.Drawing.Size(846, 457);
            ((System.ComponentModel.ISupportInitialize)(this.barManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsExpectedVisit)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.BindingSource bsExpectedVisit;
        private DevExpress.XtraBars.BarManager barManager1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarLargeButtonItem btnAddVisit;
        private DevExpress.XtraBars.BarLargeButtonItem btnRemoveVisit;
        private DevExpress.XtraBars.BarLargeButtonItem btnEditVisit;
        private DevExpress.XtraBars.BarLargeButtonItem btnCheckInVisitor;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private EntityListView ctlEntityListExpectedVisit;
    }
}
