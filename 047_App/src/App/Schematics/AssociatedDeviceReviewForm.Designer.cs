using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Util;

namespace App.Schematics
{
    partial class AssociatedDeviceReviewForm
    {
        private System.ComponentModel.IContainer components = null;
        private FullReviewGridView ctlReviewFullView1;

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
            this.ctlReviewFullView1 = new FullReviewGridView();
            this.SuspendLayout();
            // 
            // ctlReviewFullView1
            // 
            this.ctlReviewFullView1.ActiveDisplayTheme = null;
            this.ctlReviewFullView1.RefreshType = EntityRefreshTypes.None;
            this.ctlReviewFullView1.AllowFilter = false;
            this.ctlReviewFullView1.AllowModifyColumns = true;
            this.ctlReviewFullView1.AllowSort = true;
            this.ctlReviewFullView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlReviewFullView1.ExtraCriteria = null;
            this.ctlReviewFullView1.ListEmptyText = null;
            this.ctlReviewFullView1.Location = new System.Drawing.Point(0, 0);
            this.ctlReviewFullView1.Margin = new System.Windows.Forms.Padding(6);
            this.ctlReviewFullView1.Name = "ctlReviewFullView1";
            this.ctlReviewFullView1.LiveRefreshPaused = false;
            this.ctlReviewFullView1.Size = new System.Drawing.Size(857, 528);
            this.ctlReviewFullView1.TabIndex = 0;
            // 
            // AssociatedDeviceReviewForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(857, 528);
            this.Controls.Add(this.ctlReviewFullView1);
            this.Name = "frmIntegratedDeviceReview";
            this.ShowIcon = false;
            this.Text = TS.Translate("Associated Integrated Device Review");
            this.Load += new System.EventHandler(this.frmReferralReview_Load);
            this.ResumeLayout(false);
        }
    }
}
