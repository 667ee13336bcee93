namespace App.Schematics
{
    partial class DoorsEditorControl
    {
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.XtraScrollableControl scrollPanel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            this.scrollPanel = new DevExpress.XtraEditors.XtraScrollableControl();
            this.SuspendLayout();
            // 
            // scrollPanel
            // 
            this.scrollPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scrollPanel.Location = new System.Drawing.Point(0, 0);
            this.scrollPanel.Margin = new System.Windows.Forms.Padding(22);
            this.scrollPanel.Name = "scrollPanel";
            this.scrollPanel.Padding = new System.Windows.Forms.Padding(22);
            this.scrollPanel.Size = new System.Drawing.Size(911, 383);
            this.scrollPanel.TabIndex = 0;
            // 
            // ctlDoorsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.scrollPanel);
            this.Name = "ctlDoorsEditor";
            this.Size = new System.Drawing.Size(911, 383);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
