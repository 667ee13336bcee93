namespace App.Schematics
{
    partial class ModulePictureControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.picModuleImage = new DevExpress.XtraEditors.PictureEdit();
            ((System.ComponentModel.ISupportInitialize)(this.picModuleImage.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // picModuleImage
            // 
            this.picModuleImage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.picModuleImage.Location = new System.Drawing.Point(0, 0);
            this.picModuleImage.Name = "picModuleImage";
            this.picModuleImage.Properties.ReadOnly = true;
            this.picModuleImage.Properties.ShowMenu = false;
            this.picModuleImage.Size = new System.Drawing.Size(150, 150);
            this.picModuleImage.TabIndex = 0;
            // 
            // ModulePictureControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.picModuleImage);
            this.Name = "ctlModulePicture";
            ((System.ComponentModel.ISupportInitialize)(this.picModuleImage.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.PictureEdit picModuleImage;

    }
}
