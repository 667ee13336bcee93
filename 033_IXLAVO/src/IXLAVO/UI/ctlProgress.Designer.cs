using System;

namespace IXLAVO.UI
{
    partial class ctlProgress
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
            this.progressPanelEx1 = new DevExpress.XtraWaitForm.ProgressPanel();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.tLabels = new System.Windows.Forms.TableLayoutPanel();
            this.lblCaption = new DevExpress.XtraEditors.LabelControl();
            this.lblDesc = new DevExpress.XtraEditors.LabelControl();
            this.imShield = new DevExpress.XtraEditors.LabelControl();
            this.btnFinish = new DevExpress.XtraEditors.SimpleButton();
            this.pButtons = new DevExpress.XtraEditors.PanelControl();
            this.pBar = new DevExpress.XtraEditors.ProgressBarControl();
            this.pBorderRight = new DevExpress.XtraEditors.PanelControl();
            this.tLabels.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pButtons)).BeginInit();
            this.pButtons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pBar.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBorderRight)).BeginInit();
            this.SuspendLayout();
            //
            // progressPanelEx1
            //
            this.progressPanelEx1.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.progressPanelEx1.Appearance.Options.UseBackColor = true;
            this.progressPanelEx1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 12F);
            this.progressPanelEx1.AppearanceCaption.Options.UseFont = true;
            this.progressPanelEx1.AppearanceDescription.Font = new System.Drawing.Font("Tahoma", 8.25F);
            this.progressPanelEx1.AppearanceDescription.Options.UseFont = true;
            this.progressPanelEx1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressPanelEx1.Location = new System.Drawing.Point(6, 6);
            this.progressPanelEx1.Margin = new System.Windows.Forms.Padding(4);
            this.progressPanelEx1.Name = "progressPanelEx1";
            this.progressPanelEx1.Padding = new System.Windows.Forms.Padding(25, 0, 0, 0);
            this.progressPanelEx1.Size = new System.Drawing.Size(946, 93);
            this.progressPanelEx1.TabIndex = 1;
            //
            // btnCancel
            //
            this.btnCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnCancel.Location = new System.Drawing.Point(722, 0);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(112, 43);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = IXLAVO.Util.TS.Translate("Hủy bỏ");
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            //
            // tLabels
            //
            this.tLabels.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.tLabels.ColumnCount = 2;
            this.tLabels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tLabels.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tLabels.Controls.Add(this.lblCaption, 1, 0);
            this.tLabels.Controls.Add(this.lblDesc, 1, 1);
            this.tLabels.Controls.Add(this.imShield, 0, 0);
            this.tLabels.Location = new System.Drawing.Point(28, 12);
            this.tLabels.Margin = new System.Windows.Forms.Padding(4);
            this.tLabels.Name = "tLabels";
            this.tLabels.RowCount = 2;
            this.tLabels.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tLabels.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tLabels.Size = new System.Drawing.Size(899, 77);
            this.tLabels.TabIndex = 5;
            //
            // lblCaption
            //
            this.lblCaption.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCaption.Location = new System.Drawing.Point(84, 4);
            this.lblCaption.Margin = new System.Windows.Forms.Padding(4);
            this.lblCaption.Name = "lblCaption";
            this.lblCaption.Size = new System.Drawing.Size(129, 19);
            this.lblCaption.TabIndex = 0;
            this.lblCaption.Text = IXLAVO.Util.TS.Translate("Đăng nhập thành công!");
            this.lblCaption.Visible = false;
            //
            // lblDesc
            //
            this.lblDesc.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDesc.Location = new System.Drawing.Point(84, 31);
            this.lblDesc.Margin = new System.Windows.Forms.Padding(4);
            this.lblDesc.Name = "lblDesc";
            this.lblDesc.Size = new System.Drawing.Size(154, 19);
            this.lblDesc.TabIndex = 1;
            this.lblDesc.Text = IXLAVO.Util.TS.Translate("Đang tải dữ liệu...");
            this.lblDesc.Visible = false;
            //
            // imShield
            //
            this.imShield.Dock = System.Windows.Forms.DockStyle.Left;
            this.imShield.ImageOptions.SvgImage = Core.Resources2.Icon_Tick;
            this.imShield.ImageOptions.SvgImageSize = new System.Drawing.Size(48, 48);
            this.imShield.Location = new System.Drawing.Point(4, 0);
            this.imShield.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.imShield.Name = "imShield";
            this.tLabels.SetRowSpan(this.imShield, 2);
            this.imShield.Size = new System.Drawing.Size(72, 72);
            this.imShield.TabIndex = 3;
            //
            // btnFinish
            //
            this.btnFinish.Dock = System.Windows.Forms.DockStyle.Right;
            this.btnFinish.Location = new System.Drawing.Point(834, 0);
            this.btnFinish.Margin = new System.Windows.Forms.Padding(4);
            this.btnFinish.Name = "btnFinish";
            this.btnFinish.Size = new System.Drawing.Size(112, 43);
            this.btnFinish.TabIndex = 6;
            this.btnFinish.Text = IXLAVO.Util.TS.Translate("Hoàn thành");
            this.btnFinish.Click += new System.EventHandler(this.btnFinish_Click);
            this.btnFinish.Visible = false;
            //
            // pButtons
            //
            this.pButtons.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pButtons.Controls.Add(this.pBar);
            this.pButtons.Controls.Add(this.pBorderRight);
            this.pButtons.Controls.Add(this.btnCancel);
            this.pButtons.Controls.Add(this.btnFinish);
            this.pButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pButtons.Location = new System.Drawing.Point(6, 99);
            this.pButtons.Name = "pButtons";
            this.pButtons.Padding = new System.Windows.Forms.Padding(25, 0, 0, 0);
            this.pButtons.Size = new System.Drawing.Size(946, 43);
            this.pButtons.TabIndex = 7;
            //
            // pBar
            //
            this.pBar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pBar.Location = new System.Drawing.Point(25, 0);
            this.pBar.Margin = new System.Windows.Forms.Padding(4);
            this.pBar.MaximumSize = new System.Drawing.Size(0, 30);
            this.pBar.Name = "pBar";
            this.pBar.Size = new System.Drawing.Size(652, 30);
            this.pBar.TabIndex = 0;
            //
            // pBorderRight
            //
            this.pBorderRight.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pBorderRight.Dock = System.Windows.Forms.DockStyle.Right;
            this.pBorderRight.Location = new System.Drawing.Point(677, 0);
            this.pBorderRight.Name = "pBorderRight";
            this.pBorderRight.Size = new System.Drawing.Size(45, 43);
            this.pBorderRight.TabIndex = 7;
            //
            // ctlProgress
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressPanelEx1);
            this.Controls.Add(this.pButtons);
            this.Controls.Add(this.tLabels);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ctlProgress";
            this.Padding = new System.Windows.Forms.Padding(6);
            this.Size = new System.Drawing.Size(958, 148);
            this.Resize += new System.EventHandler(this.ctlProgress_Resize);
            this.tLabels.ResumeLayout(false);
            this.tLabels.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pButtons)).EndInit();
            this.pButtons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pBar.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pBorderRight)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraWaitForm.ProgressPanel progressPanelEx1;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraEditors.LabelControl imShield;
        private DevExpress.XtraEditors.LabelControl lblDesc;
        private DevExpress.XtraEditors.LabelControl lblCaption;
        private System.Windows.Forms.TableLayoutPanel tLabels;
        private DevExpress.XtraEditors.SimpleButton btnFinish;
        private DevExpress.XtraEditors.PanelControl pButtons;
        private DevExpress.XtraEditors.PanelControl pBorderRight;
        private DevExpress.XtraEditors.ProgressBarControl pBar;
    }
}
