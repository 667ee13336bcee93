namespace App.Schematics
{
    partial class FilteredAlertsDefaultFilter
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraEditors.RadioGroup radioGroupFinalizedAlertsOnly;
        private DevExpress.XtraEditors.SpinEdit spinFinalizedAlertsDaysAgo;
        private DevExpress.XtraEditors.PanelControl pnlDaysAgo;
        private DevExpress.XtraEditors.LabelControl lblDaysAgo;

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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.radioGroupFinalizedAlertsOnly = new DevExpress.XtraEditors.RadioGroup();
            this.spinFinalizedAlertsDaysAgo = new DevExpress.XtraEditors.SpinEdit();
            this.pnlDaysAgo = new DevExpress.XtraEditors.PanelControl();
            this.lblDaysAgo = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupFinalizedAlertsOnly.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinFinalizedAlertsDaysAgo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDaysAgo)).BeginInit();
            this.pnlDaysAgo.SuspendLayout();
            this.SuspendLayout();
            //
            // radioGroupFinalizedAlertsOnly
            //
            this.radioGroupFinalizedAlertsOnly.Dock = System.Windows.Forms.DockStyle.Fill;
            this.radioGroupFinalizedAlertsOnly.Location = new System.Drawing.Point(0, 0);
            this.radioGroupFinalizedAlertsOnly.Name = "radioGroupFinalizedAlertsOnly";
            this.radioGroupFinalizedAlertsOnly.Properties.Columns = 2;
            this.radioGroupFinalizedAlertsOnly.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(false, "Active Alerts Only"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(true, "Finalized Alerts Only")});
            this.radioGroupFinalizedAlertsOnly.Size = new System.Drawing.Size(371, 47);
            this.radioGroupFinalizedAlertsOnly.TabIndex = 0;
            this.radioGroupFinalizedAlertsOnly.EditValueChanged += new System.EventHandler(this.radioGroupFinalizedAlertsOnly_EditValueChanged);
            //
            // spinFinalizedAlertsDaysAgo
            //
            this.spinFinalizedAlertsDaysAgo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.spinFinalizedAlertsDaysAgo.EditValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spinFinalizedAlertsDaysAgo.Location = new System.Drawing.Point(96, 2);
            this.spinFinalizedAlertsDaysAgo.Name = "spinFinalizedAlertsDaysAgo";
            this.spinFinalizedAlertsDaysAgo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.spinFinalizedAlertsDaysAgo.Properties.MaxValue = new decimal(new int[] {
            3650,
            0,
            0,
            0});
            this.spinFinalizedAlertsDaysAgo.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.spinFinalizedAlertsDaysAgo.Properties.Padding = new System.Windows.Forms.Padding(2);
            this.spinFinalizedAlertsDaysAgo.Size = new System.Drawing.Size(273, 32);
            this.spinFinalizedAlertsDaysAgo.TabIndex = 1;
            //
            // pnlDaysAgo
            //
            this.pnlDaysAgo.Controls.Add(this.spinFinalizedAlertsDaysAgo);
            this.pnlDaysAgo.Controls.Add(this.lblDaysAgo);
            this.pnlDaysAgo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlDaysAgo.Location = new System.Drawing.Point(0, 47);
            this.pnlDaysAgo.Name = "pnlDaysAgo";
            this.pnlDaysAgo.Size = new System.Drawing.Size(371, 36);
            this.pnlDaysAgo.TabIndex = 2;
            //
            // lblDaysAgo
            //
            this.lblDaysAgo.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblDaysAgo.Location = new System.Drawing.Point(2, 2);
            this.lblDaysAgo.Margin = new System.Windows.Forms.Padding(5);
            this.lblDaysAgo.Name = "lblDaysAgo";
            this.lblDaysAgo.Padding = new System.Windows.Forms.Padding(5, 5, 10, 5);
            this.lblDaysAgo.Size = new System.Drawing.Size(94, 29);
            this.lblDaysAgo.TabIndex = 0;
            this.lblDaysAgo.Text = IXLAVO.Util.TS.Translate("Days Ago: ");
            //
            // FilteredAlertsDefaultFilter
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radioGroupFinalizedAlertsOnly);
            this.Controls.Add(this.pnlDaysAgo);
            this.Name = "ctlFilteredAlertsDefaultFilter";
            this.Size = new System.Drawing.Size(371, 83);
            ((System.ComponentModel.ISupportInitialize)(this.radioGroupFinalizedAlertsOnly.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spinFinalizedAlertsDaysAgo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlDaysAgo)).EndInit();
            this.pnlDaysAgo.ResumeLayout(false);
            this.pnlDaysAgo.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
