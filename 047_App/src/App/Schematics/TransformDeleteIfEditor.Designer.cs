namespace App.Schematics
{
    partial class TransformDeleteIfEditor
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.bindingSource1 = new System.Windows.Forms.BindingSource();
            this.ctlEditStringsList1 = new StringListEditor();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(IXLAVO.Integriti.Common.ImportExport.CSVTransformDeleteIf);
            // 
            // ctlEditStringsList1
            // 
            this.ctlEditStringsList1.DataBindings.Add(new System.Windows.Forms.Binding("DataSource", this.bindingSource1, "DeleteMarkers", true));
            this.ctlEditStringsList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEditStringsList1.Location = new System.Drawing.Point(0, 0);
            this.ctlEditStringsList1.Name = "ctlEditStringsList1";
            this.ctlEditStringsList1.Size = new System.Drawing.Size(392, 391);
            this.ctlEditStringsList1.TabIndex = 0;
            // 
            // TransformDeleteIfEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ctlEditStringsList1);
            this.Name = "ctlTransformDeleteIf";
            this.Size = new System.Drawing.Size(392, 391);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.BindingSource bindingSource1;
        private StringListEditor ctlEditStringsList1;
    }
}
