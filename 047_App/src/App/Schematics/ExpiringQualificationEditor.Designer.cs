namespace App.Schematics
{
    partial class ExpiringQualificationEditor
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.tabWarningAction = new DevExpress.XtraTab.XtraTabPage();
            this.ctlEditWarningAction = new ScheduleActionsEditor();
            this.expiringQualificationBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.timeSpanEditWarningTime = new DevExpress.XtraEditors.TimeSpanEdit();
            this.lblWarningValue = new DevExpress.XtraEditors.LabelControl();
            this.tabExpiryAction = new DevExpress.XtraTab.XtraTabPage();
            this.ctlEditExpiryAction = new ScheduleActionsEditor();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.tabWarningAction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.expiringQualificationBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.tabExpiryAction.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.timeSpanEditWarningTime.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 0);
            this.xtraTabControl1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.tabWarningAction;
            this.xtraTabControl1.Size = new System.Drawing.Size(780, 601);
            this.xtraTabControl1.TabIndex = 2;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabWarningAction,
            this.tabExpiryAction});
            // 
            // tabWarningAction
            // 
            this.tabWarningAction.Controls.Add(this.ctlEditWarningAction);
            this.tabWarningAction.Controls.Add(this.panelControl1);
            this.tabWarningAction.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabWarningAction.Name = "tabWarningAction";
            this.tabWarningAction.Size = new System.Drawing.Size(778, 571);
            this.tabWarningAction.Text = IXLAVO.Util.TS.Translate("Warning Action");
            // 
            // ctlEditWarningAction
            // 
            this.ctlEditWarningAction.ContextType = typeof(IXLAVO.Integriti.DbObjects.Contexts.ExpiringUserQualificationContext);
            this.ctlEditWarningAction.DataBindings.Add(new System.Windows.Forms.Binding("DataSource", this.expiringQualificationBindingSource, "WarningActions", true));
            this.ctlEditWarningAction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEditWarningAction.Location = new System.Drawing.Point(0, 0);
            this.ctlEditWarningAction.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ctlEditWarningAction.Name = "ctlEditWarningAction";
            this.ctlEditWarningAction.Size = new System.Drawing.Size(778, 532);
            this.ctlEditWarningAction.TabIndex = 0;
            // 
            // expiringQualificationBindingSource
            // 
            this.expiringQualificationBindingSource.DataSource = typeof(IXLAVO.Integriti.DbObjects.Qualifications.ExpiringQualification);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.timeSpanEditWarningTime);
            this.panelControl1.Controls.Add(this.lblWarningValue);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelControl1.Location = new System.Drawing.Point(0, 532);
            this.panelControl1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(778, 39);
            this.panelControl1.TabIndex = 29;
            // 
            // timeSpanEditWarningTime
            // 
            this.timeSpanEditWarningTime.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.expiringQualificationBindingSource, "WarningTime", true));
            this.timeSpanEditWarningTime.EditValue = System.TimeSpan.Parse("00:00:00");
            this.timeSpanEditWarningTime.Location = new System.Drawing.Point(102, 7);
            this.timeSpanEditWarningTime.Name = "timeSpanEditWarningTime";
            this.timeSpanEditWarningTime.Properties.BeepOnError = false;
            this.timeSpanEditWarningTime.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.timeSpanEditWarningTime.Properties.MaskSettings.Set("mask", "dd DD hh HH mm MM");
            this.timeSpanEditWarningTime.Properties.MaskSettings.Set("allowNegativeValues", false);
            this.timeSpanEditWarningTime.Properties.TimeEditStyle = DevExpress.XtraEditors.Repository.TimeEditStyle.TouchUI;
            this.timeSpanEditWarningTime.Properties.UseMaskAsDisplayFormat = true;
            this.timeSpanEditWarningTime.Size = new System.Drawing.Size(671, 24);
            this.timeSpanEditWarningTime.TabIndex = 3;
            // 
            // lblWarningValue
            // 
            this.lblWarningValue.Location = new System.Drawing.Point(6, 10);
            this.lblWarningValue.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lblWarningValue.Name = "lblWarningValue";
            this.lblWarningValue.Size = new System.Drawing.Size(90, 16);
            this.lblWarningValue.TabIndex = 2;
            this.lblWarningValue.Text = IXLAVO.Util.TS.Translate("Warning Time: ");
            // 
            // tabExpiryAction
            // 
            this.tabExpiryAction.Controls.Add(this.ctlEditExpiryAction);
            this.tabExpiryAction.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.tabExpiryAction.Name = "tabExpiryAction";
            this.tabExpiryAction.Size = new System.Drawing.Size(778, 571);
            this.tabExpiryAction.Text = IXLAVO.Util.TS.Translate("Expiry Action");
            // 
            // ctlEditExpiryAction
            // 
            this.ctlEditExpiryAction.ContextType = typeof(IXLAVO.Integriti.DbObjects.Contexts.ExpiringUserQualificationContext);
            this.ctlEditExpiryAction.DataBindings.Add(new System.Windows.Forms.Binding("DataSource", this.expiringQualificationBindingSource, "ExpirationActions", true));
            this.ctlEditExpiryAction.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctlEditExpiryAction.Location = new System.Drawing.Point(0, 0);
            this.ctlEditExpiryAction.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.ctlEditExpiryAction.Name = "ctlEditExpiryAction";
            this.ctlEditExpiryAction.Size = new System.Drawing.Size(778, 571);
            this.ctlEditExpiryAction.TabIndex = 3;
            // 
            // ctlEditExpiringQualification
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl1);
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "ctlEditExpiringQualification";
            this.Size = new System.Drawing.Size(780, 601);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.tabWarningAction.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.expiringQualificationBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            this.tabExpiryAction.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.timeSpanEditWarningTime.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage tabWarningAction;
        private DevExpress.XtraEditors.LabelControl lblWarningValue;
        private ScheduleActionsEditor ctlEditWarningAction;
        private DevExpress.XtraTab.XtraTabPage tabExpiryAction;
        private ScheduleActionsEditor ctlEditExpiryAction;
        private System.Windows.Forms.BindingSource expiringQualificationBindingSource;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.TimeSpanEdit timeSpanEditWarningTime;
    }
}
