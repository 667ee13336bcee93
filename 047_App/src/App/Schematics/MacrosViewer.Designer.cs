namespace App.Schematics
{
    partial class MacrosViewer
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
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.btnEdit = new DevExpress.XtraEditors.SimpleButton();
            this.btnStopMacro = new DevExpress.XtraEditors.SimpleButton();
            this.btnStartMacro = new DevExpress.XtraEditors.SimpleButton();
            this.ctlDashboardList1 = new App.Schematics.DashboardList();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.btnEdit);
            this.panelControl1.Controls.Add(this.btnStopMacro);
            this.panelControl1.Controls.Add(this.btnStartMacro);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(0, 0);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(740, 39);
            this.panelControl1.TabIndex = 0;
            // 
            // btnEdit
            // 
            this.btnEdit.Image = global::App.Schematics.ImageResources.EditBar_DefaultEditor_16x16;
            this.btnEdit.Location = new System.Drawing.Point(8, 8);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(96, 23);
            this.btnEdit.TabIndex = 2;
            this.btnEdit.Text = IXLAVO.Util.TS.Translate("Edit");
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnStopMacro
            // 
            this.btnStopMacro.ImageOptions.SvgImage = global::App.Schematics.ImageResources.DBEdit_Macro;
            this.btnStopMacro.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnStopMacro.Location = new System.Drawing.Point(212, 8);
            this.btnStopMacro.Name = "btnStopMacro";
            this.btnStopMacro.Size = new System.Drawing.Size(96, 23);
            this.btnStopMacro.TabIndex = 1;
            this.btnStopMacro.Text = IXLAVO.Util.TS.Translate("Stop Macro");
            this.btnStopMacro.Click += new System.EventHandler(this.btnStopMacro_Click);
            // 
            // btnStartMacro
            // 
            this.btnStartMacro.ImageOptions.SvgImage = global::App.Schematics.ImageResources.DBEdit_Macro;
            this.btnStartMacro.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnStartMacro.Location = new System.Drawing.Point(110, 8);
            this.btnStartMacro.Name = "btnStartMacro";
            this.btnStartMacro.Size = new System.Drawing.Size(96, 23);
            this.btnStartMacro.TabIndex = 0;
            this.btnStartMacro.Text = IXLAVO.Util.TS.Translate("Start Macro");
            this.btnStartMacro.Click += new System.EventHandler(this.btnStartMacro_Click);
            // 
            // ctlDashboardList1
            // 
            this.ctlDashboardList1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlDashboardList1.ListEmptyText = null;
            this.ctlDashboardList1.Location = new System.Drawing.Point(0, 39);
            this.ctlDashboardList1.Name = "ctlDashboardList1";
            this.ctlDashboardList1.Size = new System.Drawing.Size(740, 294);
            this.ctlDashboardList1.TabIndex = 1;
            // 
            // MacrosViewer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ctlDashboardList1);
            this.Controls.Add(this.panelControl1);
            this.Name = "ctlDashboardMacrosViewer";
            this.Size = new System.Drawing.Size(740, 333);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton btnStopMacro;
        private DevExpress.XtraEditors.SimpleButton btnStartMacro;
        private DashboardList ctlDashboardList1;
        private DevExpress.XtraEditors.SimpleButton btnEdit;
    }
}
