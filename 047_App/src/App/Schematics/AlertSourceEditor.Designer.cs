namespace App.Schematics
{
    partial class AlertSourceEditor
    {
        private void InitializeComponent()
        {
            this.m_panelSelectType = new DevExpress.XtraEditors.PanelControl();
            this.lblSourceType = new DevExpress.XtraEditors.LabelControl();
            this.m_cboAlertSoruce = new DevExpress.XtraEditors.ImageComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.m_panelSelectType)).BeginInit();
            this.m_panelSelectType.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboAlertSoruce.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // m_panelSelectType
            // 
            this.m_panelSelectType.Controls.Add(this.lblSourceType);
            this.m_panelSelectType.Controls.Add(this.m_cboAlertSoruce);
            this.m_panelSelectType.Dock = System.Windows.Forms.DockStyle.Top;
            this.m_panelSelectType.Location = new System.Drawing.Point(0, 0);
            this.m_panelSelectType.Margin = new System.Windows.Forms.Padding(4);
            this.m_panelSelectType.Name = "m_panelSelectType";
            this.m_panelSelectType.Size = new System.Drawing.Size(675, 45);
            this.m_panelSelectType.TabIndex = 0;
            // 
            // lblSourceType
            // 
            this.lblSourceType.Location = new System.Drawing.Point(8, 12);
            this.lblSourceType.Margin = new System.Windows.Forms.Padding(4);
            this.lblSourceType.Name = "lblSourceType";
            this.lblSourceType.Size = new System.Drawing.Size(87, 19);
            this.lblSourceType.TabIndex = 1;
            this.lblSourceType.Text = IXLAVO.Util.TS.Translate("Alert Source");
            // 
            // m_cboAlertSoruce
            // 
            this.m_cboAlertSoruce.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_cboAlertSoruce.Location = new System.Drawing.Point(111, 7);
            this.m_cboAlertSoruce.Margin = new System.Windows.Forms.Padding(4);
            this.m_cboAlertSoruce.Name = "m_cboAlertSoruce";
            this.m_cboAlertSoruce.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.m_cboAlertSoruce.Size = new System.Drawing.Size(557, 26);
            this.m_cboAlertSoruce.TabIndex = 0;
            this.m_cboAlertSoruce.EditValueChanged += new System.EventHandler(this.m_cboAlertSoruce_EditValueChanged);
            // 
            // AlertSourceEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.m_panelSelectType);
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ctlEditAlertSource";
            this.Size = new System.Drawing.Size(675, 589);
            ((System.ComponentModel.ISupportInitialize)(this.m_panelSelectType)).EndInit();
            this.m_panelSelectType.ResumeLayout(false);
            this.m_panelSelectType.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.m_cboAlertSoruce.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        private DevExpress.XtraEditors.PanelControl m_panelSelectType;
        private DevExpress.XtraEditors.LabelControl lblSourceType;
        private DevExpress.XtraEditors.ImageComboBoxEdit m_cboAlertSoruce;
    }
}
