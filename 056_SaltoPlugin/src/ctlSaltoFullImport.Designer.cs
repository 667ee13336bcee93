namespace SaltoPlugin {
	partial class ctlSaltoFullImport {
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlSaltoFullImport));
            this.txtResponseCode = new System.Windows.Forms.TextBox();
            this.IntegritiIntegrationConnectionBindingSource = new System.Windows.Forms.BindingSource(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.IntegritiIntegrationConnectionBindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // txtResponseCode
            // 
            this.txtResponseCode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.txtResponseCode.Location = new System.Drawing.Point(3, 3);
            this.txtResponseCode.Multiline = true;
            this.txtResponseCode.Name = "txtResponseCode";
            this.txtResponseCode.ReadOnly = true;
            this.txtResponseCode.Size = new System.Drawing.Size(349, 207);
            this.txtResponseCode.TabIndex = 0;
            this.txtResponseCode.Text = resources.GetString("txtResponseCode.Text");
            this.txtResponseCode.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // ctlSaltoFullImport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtResponseCode);
            this.Name = "ctlSaltoFullImport";
            this.Size = new System.Drawing.Size(355, 213);
            ((System.ComponentModel.ISupportInitialize)(this.IntegritiIntegrationConnectionBindingSource)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

		#endregion

		private System.Windows.Forms.TextBox txtResponseCode;
		private System.Windows.Forms.BindingSource IntegritiIntegrationConnectionBindingSource;
	}
}
