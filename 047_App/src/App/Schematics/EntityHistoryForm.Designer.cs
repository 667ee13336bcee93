using IXLAVO.Util;

namespace App.Schematics
{
    partial class EntityHistoryForm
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
            this.btnClose = new DevExpress.XtraEditors.SimpleButton();
            this.m_crossReferences = new CrossReferenceControl();
            this.SuspendLayout();
            // 
            // btnClose
            // 
            this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClose.Location = new System.Drawing.Point(429, 538);
            this.btnClose.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(87, 28);
            this.btnClose.TabIndex = 1;
            this.btnClose.Text = TS.Translate("Close");
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // m_crossReferences
            // 
            this.m_crossReferences.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_crossReferences.Location = new System.Drawing.Point(14, 15);
            this.m_crossReferences.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.m_crossReferences.Name = "m_crossReferences";
            this.m_crossReferences.Size = new System.Drawing.Size(503, 508);
            this.m_crossReferences.TabIndex = 0;
            // 
            // frmCrossReference
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(531, 581);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.m_crossReferences);
            this.IconOptions.ShowIcon = false;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "frmCrossReference";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = TS.Translate("Cross Reference");
            this.Load += new System.EventHandler(this.FrmCrossReferenceLoad);
            this.ResumeLayout(false);

        }

        #endregion

        private CrossReferenceControl m_crossReferences;
        private DevExpress.XtraEditors.SimpleButton btnClose;
    }
}
