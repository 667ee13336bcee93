namespace App.Schematics
{
    partial class RecentActivityForm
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
            this.ctlReview1 = new App.Schematics.LimitedReviewGridView();
            this.SuspendLayout();
            // 
            // ctlReview1
            // 
            this.ctlReview1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlReview1.ExtraCriteria = null;
            this.ctlReview1.ListEmptyText = null;
            this.ctlReview1.Location = new System.Drawing.Point(0, 0);
            this.ctlReview1.Name = "ctlReview1";
            this.ctlReview1.Size = new System.Drawing.Size(732, 177);
            this.ctlReview1.TabIndex = 0;
            // 
            // RecentActivityForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(732, 177);
            this.Controls.Add(this.ctlReview1);
            this.Name = "frmRecentEntityActivity";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = global::IXLAVO.Util.TS.Translate("Recent Activity");

            this.ResumeLayout(false);
        }

        #endregion

        private LimitedReviewGridView ctlReview1;

    }
}
