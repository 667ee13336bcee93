using System;

namespace App.Schematics
{
    partial class ArmAreaForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ArmAreaForm));
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            btnArm = new DevExpress.XtraEditors.SimpleButton();
            btnIsolateAndAlarm = new DevExpress.XtraEditors.SimpleButton();
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            btnRefreshPaused = new DevExpress.XtraEditors.SimpleButton();
            ctlInputList = new EntityListView();
            Root = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutItemNonSealedInputs = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            lblSealedInputs = new DevExpress.XtraLayout.SimpleLabelItem();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)Root).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lblSealedInputs).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemNonSealedInputs).BeginInit();
            SuspendLayout();
            // 
            // btnCancel
            // 
            btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            btnCancel.Location = new System.Drawing.Point(7, 459);
            btnCancel.Margin = new System.Windows.Forms.Padding(4);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(203, 32);
            btnCancel.StyleController = layoutControl1;
            btnCancel.TabIndex = 1;
            btnCancel.Text = IXLAVO.Util.TS.Translate("Cancel");
            btnCancel.Click += new System.EventHandler(SkipButton_Click);
            // 
            // btnArm
            // 
            btnArm.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnArm.Location = new System.Drawing.Point(630, 459);
            btnArm.Margin = new System.Windows.Forms.Padding(4);
            btnArm.Name = "btnArm";
            btnArm.Size = new System.Drawing.Size(206, 32);
            btnArm.StyleController = layoutControl1;
            btnArm.TabIndex = 2;
            btnArm.Text = IXLAVO.Util.TS.Translate("Arm");
            btnArm.Click += new System.EventHandler(ArmButton_Click);
            // 
            // btnIsolateAndAlarm
            // 
            btnIsolateAndAlarm.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            btnIsolateAndAlarm.Location = new System.Drawing.Point(422, 459);
            btnIsolateAndAlarm.Margin = new System.Windows.Forms.Padding(4);
            btnIsolateAndAlarm.Name = "btnIsolateAndAlarm";
            btnIsolateAndAlarm.Size = new System.Drawing.Size(204, 32);
            btnIsolateAndAlarm.StyleController = layoutControl1;
            btnIsolateAndAlarm.TabIndex = 3;
            btnIsolateAndAlarm.Text = IXLAVO.Util.TS.Translate("Isolate && Arm");
            btnIsolateAndAlarm.Click += new System.EventHandler(ArmAndIsolateButton_Click);
            // 
            // layoutControl1
            // 
            layoutControl1.Controls.Add(btnRefreshPaused);
            layoutControl1.Controls.Add(ctlInputList);
            layoutControl1.Controls.Add(btnArm);
            layoutControl1.Controls.Add(btnIsolateAndAlarm);
            layoutControl1.Controls.Add(btnCancel);
            layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = Root;
            layoutControl1.Size = new System.Drawing.Size(843, 498);
            layoutControl1.TabIndex = 5;
            layoutControl1.Text = IXLAVO.Util.TS.Translate("layoutControl1");
            // 
            // btnRefreshPaused
            // 
            btnRefreshPaused.ImageOptions.Image = ImageResources.DBEdit_Pause_16x16;
            btnRefreshPaused.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            btnRefreshPaused.Location = new System.Drawing.Point(802, 421);
            btnRefreshPaused.MinimumSize = new System.Drawing.Size(34, 34);
            btnRefreshPaused.Name = "btnRefreshPaused";
            btnRefreshPaused.Size = new System.Drawing.Size(34, 34);
            btnRefreshPaused.StyleController = layoutControl1;
            btnRefreshPaused.TabIndex = 4;
            btnRefreshPaused.Click += new System.EventHandler(btnRefreshPaused_Click);
            layoutControlItem1.Control = btnRefreshPaused;
            layoutControlItem1.Location = new System.Drawing.Point(795, 414);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(38, 38);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // ctlInputList
            // 
            ctlInputList.EntityRefreshType = default(IXLAVO.Integriti.SharedTypes.RPCInterfaces.EntityRefreshTypes);
            ctlInputList.AllowFilter = true;
            ctlInputList.AllowModifyColumns = true;
            ctlInputList.AllowSort = true;
            ctlInputList.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            ctlInputList.LayoutXml = resources.GetString("ctlInputList.GridViewLayout");
            ctlInputList.ListEmptyText = null;
            ctlInputList.Location = new System.Drawing.Point(7, 29);
            ctlInputList.Margin = new System.Windows.Forms.Padding(6);
            ctlInputList.Name = "ctlInputList";
            ctlInputList.CurrentIndex = -1;
            ctlInputList.LiveRefreshPaused = false;
            ctlInputList.Size = new System.Drawing.Size(829, 388);
            ctlInputList.TabIndex = 2;
            layoutItemNonSealedInputs.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            layoutItemNonSealedInputs.AppearanceItemCaption.Options.UseFont = true;
            layoutItemNonSealedInputs.Control = ctlInputList;
            layoutItemNonSealedInputs.Location = new System.Drawing.Point(0, 0);
            layoutItemNonSealedInputs.Name = "layoutItemNonSealedInputs";
            layoutItemNonSealedInputs.Size = new System.Drawing.Size(833, 414);
            layoutItemNonSealedInputs.Text = IXLAVO.Util.TS.Translate("Non-sealed Inputs");
            layoutItemNonSealedInputs.TextLocation = DevExpress.Utils.Locations.Top;
            layoutItemNonSealedInputs.TextSize = new System.Drawing.Size(149, 19);
            // 
            // Root
            // 
            Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutItemNonSealedInputs, layoutControlItem2, layoutControlItem3, layoutControlItem4, emptySpaceItem1, lblSealedInputs, layoutControlItem1 });
            Root.Name = "Root";
            Root.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            Root.Size = new System.Drawing.Size(843, 498);
            Root.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = btnCancel;
            layoutControlItem2.Location = new System.Drawing.Point(0, 452);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(207, 36);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = btnIsolateAndAlarm;
            layoutControlItem3.Location = new System.Drawing.Point(415, 452);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(208, 36);
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = btnArm;
            layoutControlItem4.Location = new System.Drawing.Point(623, 452);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(210, 36);
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(207, 452);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(208, 36);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lblSealedInputs
            // 
            lblSealedInputs.AllowHotTrack = false;
            lblSealedInputs.Location = new System.Drawing.Point(0, 414);
            lblSealedInputs.Name = "lblSealedInputs";
            lblSealedInputs.Size = new System.Drawing.Size(795, 38);
            lblSealedInputs.Text = IXLAVO.Util.TS.Translate("999 Sealed Inputs");
            lblSealedInputs.TextSize = new System.Drawing.Size(149, 19);
            // 
            // frmArmArea
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(843, 498);
            Controls.Add(layoutControl1);
            IconOptions.ShowIcon = false;
            Margin = new System.Windows.Forms.Padding(4);
            Name = "frmArmArea";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = IXLAVO.Util.TS.Translate("frmArmArea");
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)Root).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)lblSealedInputs).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutItemNonSealedInputs).EndInit();
            ResumeLayout(false);
        }

        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.SimpleButton btnArm;
        private DevExpress.XtraEditors.SimpleButton btnIsolateAndAlarm;
        private EntityListView ctlInputList;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraLayout.LayoutControlItem layoutItemNonSealedInputs;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.SimpleLabelItem lblSealedInputs;
        private DevExpress.XtraEditors.SimpleButton btnRefreshPaused;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
    }
}
