namespace App.Schematics
{
    partial class ReviewPeriodFilterControl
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
            this.m_pnlAdd = new DevExpress.XtraEditors.PanelControl();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlAdd)).BeginInit();
            this.m_pnlAdd.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_pnlAdd
            // 
            this.m_pnlAdd.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.m_pnlAdd.Controls.Add(this.btnAdd);
            this.m_pnlAdd.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_pnlAdd.Location = new System.Drawing.Point(0, 0);
            this.m_pnlAdd.Name = "m_pnlAdd";
            this.m_pnlAdd.Size = new System.Drawing.Size(732, 30);
            this.m_pnlAdd.TabIndex = 1;
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btnAdd.ImageOptions.SvgImage = ImageResources.Icon_Plus;
            this.btnAdd.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnAdd.Location = new System.Drawing.Point(654, 3);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Text = IXLAVO.Util.TS.Translate("Add");
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // ReviewPeriodFilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScroll = true;
            this.Controls.Add(this.m_pnlAdd);
            this.Name = "ctlReviewPeriodFilter";
            this.Size = new System.Drawing.Size(732, 104);
            ((System.ComponentModel.ISupportInitialize)(this.m_pnlAdd)).EndInit();
            this.m_pnlAdd.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.PanelControl m_pnlAdd;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
    }
}
