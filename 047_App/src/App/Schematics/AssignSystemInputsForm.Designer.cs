namespace App.Schematics
{
    partial class AssignSystemInputsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.chkTamper = new DevExpress.XtraEditors.CheckEdit();
            this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
            this.m_modules = new UnibusModuleListPanel();
            this.btnRefreshLanModules = new DevExpress.XtraEditors.SimpleButton();
            this.rdoModules = new DevExpress.XtraEditors.RadioGroup();
            this.btnDetect = new DevExpress.XtraEditors.SimpleButton();
            this.btnAnalyse = new DevExpress.XtraEditors.SimpleButton();
            this.hyp_T_pg = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.tblGroups = new System.Windows.Forms.TableLayoutPanel();
            this.lblInputCount = new DevExpress.XtraEditors.LabelControl();
            this.chkUpdateExisting = new DevExpress.XtraEditors.CheckEdit();
            this.chkExcludeAlarm = new DevExpress.XtraEditors.CheckEdit();
            this.btnOK = new DevExpress.XtraEditors.SimpleButton();
            this.btnDefaults = new DevExpress.XtraEditors.SimpleButton();
            this.btnClearSelection = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.chkTamper.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
            this.splitContainerControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rdoModules.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyp_T_pg.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUpdateExisting.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExcludeAlarm.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // chkTamper
            // 
            this.chkTamper.EditValue = true;
            this.chkTamper.Location = new System.Drawing.Point(16, 28);
            this.chkTamper.Name = "chkTamper";
            this.chkTamper.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.chkTamper.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkTamper.Properties.Appearance.Options.UseFont = true;
            this.chkTamper.Properties.Caption = IXLAVO.Util.TS.Translate("<b><color=red>C</color></b>ode Generated");
            this.chkTamper.Size = new System.Drawing.Size(124, 20);
            this.chkTamper.TabIndex = 0;
            this.chkTamper.Visible = false;
            // 
            // splitContainerControl1
            // 
            this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.Panel2;
            this.splitContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.splitContainerControl1.Name = "splitContainerControl1";
            this.splitContainerControl1.Panel1.Controls.Add(this.btnClearSelection);
            this.splitContainerControl1.Panel1.Controls.Add(this.m_modules);
            this.splitContainerControl1.Panel1.Controls.Add(this.btnRefreshLanModules);
            this.splitContainerControl1.Panel1.Controls.Add(this.rdoModules);
            this.splitContainerControl1.Panel1.Text = IXLAVO.Util.TS.Translate("Panel1");
            this.splitContainerControl1.Panel2.Controls.Add(this.btnDetect);
            this.splitContainerControl1.Panel2.Controls.Add(this.btnAnalyse);
            this.splitContainerControl1.Panel2.Controls.Add(this.hyp_T_pg);
            this.splitContainerControl1.Panel2.Controls.Add(this.chkTamper);
            this.splitContainerControl1.Panel2.Controls.Add(this.tblGroups);
            this.splitContainerControl1.Panel2.Controls.Add(this.lblInputCount);
            this.splitContainerControl1.Panel2.Controls.Add(this.chkUpdateExisting);
            this.splitContainerControl1.Panel2.Controls.Add(this.chkExcludeAlarm);
            this.splitContainerControl1.Panel2.Controls.Add(this.btnOK);
            this.splitContainerControl1.Panel2.Controls.Add(this.btnDefaults);
            this.splitContainerControl1.Panel2.Text = IXLAVO.Util.TS.Translate("Panel2");
            this.splitContainerControl1.Size = new System.Drawing.Size(937, 558);
            this.splitContainerControl1.SplitterPosition = 317;
            this.splitContainerControl1.TabIndex = 1;
            this.splitContainerControl1.Text = IXLAVO.Util.TS.Translate("splitContainerControl1");
            // 
            // m_modules
            // 
            this.m_modules.RefreshType = IXLAVO.Integriti.SharedTypes.RPCInterfaces.EntityRefreshTypes.None;
            this.m_modules.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.m_modules.ListEmptyText = null;
            this.m_modules.Location = new System.Drawing.Point(12, 42);
            this.m_modules.Name = "m_modules";
            this.m_modules.Size = new System.Drawing.Size(592, 504);
            this.m_modules.TabIndex = 3;
            // 
            // btnRefreshLanModules
            // 
            this.btnRefreshLanModules.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnRefreshLanModules.Location = new System.Drawing.Point(526, 12);
            this.btnRefreshLanModules.Name = "btnRefreshLanModules";
            this.btnRefreshLanModules.Size = new System.Drawing.Size(78, 24);
            this.btnRefreshLanModules.TabIndex = 2;
            this.btnRefreshLanModules.Text = IXLAVO.Util.TS.Translate("Select All");
            this.btnRefreshLanModules.Click += new System.EventHandler(this.rdoModuleChanged);
            // 
            // rdoModules
            // 
            this.rdoModules.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rdoModules.EditValue = ((long)(0));
            this.rdoModules.Location = new System.Drawing.Point(12, 12);
            this.rdoModules.Name = "rdoModules";
            this.rdoModules.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((long)(0)), "All Modules"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((long)(1)), "Online Modules"),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(((long)(2)), "Secured Modules")});
            this.rdoModules.Size = new System.Drawing.Size(410, 24);
            this.rdoModules.TabIndex = 0;
            this.rdoModules.SelectedIndexChanged += new System.EventHandler(this.rdoModules_SelectedIndexChanged);
            // 
            // btnDetect
            // 
            this.btnDetect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDetect.Location = new System.Drawing.Point(60, 369);
            this.btnDetect.Name = "btnDetect";
            this.btnDetect.Size = new System.Drawing.Size(127, 23);
            this.btnDetect.TabIndex = 30;
            this.btnDetect.Text = IXLAVO.Util.TS.Translate("Detect from existing");
            this.btnDetect.Click += new System.EventHandler(this.DetectFromSelection);
            // 
            // btnAnalyse
            // 
            this.btnAnalyse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnAnalyse.Location = new System.Drawing.Point(8, 523);
            this.btnAnalyse.Name = "btnAnalyse";
            this.btnAnalyse.Size = new System.Drawing.Size(100, 23);
            this.btnAnalyse.TabIndex = 29;
            this.btnAnalyse.Text = IXLAVO.Util.TS.Translate("Analyse");
            this.btnAnalyse.Click += new System.EventHandler(this.AnalyseSelectedModules);
            // 
            // hyp_T_pg
            // 
            this.hyp_T_pg.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.hyp_T_pg.Location = new System.Drawing.Point(154, 29);
            this.hyp_T_pg.Name = "hyp_T_pg";
            this.hyp_T_pg.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Right),
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.hyp_T_pg.Properties.ReadOnly = false;
            this.hyp_T_pg.Size = new System.Drawing.Size(140, 20);
            this.hyp_T_pg.TabIndex = 10;
            this.hyp_T_pg.Visible = false;
            // 
            // tblGroups
            // 
            this.tblGroups.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tblGroups.AutoScroll = true;
            this.tblGroups.ColumnCount = 2;
            this.tblGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 44.48161F));
            this.tblGroups.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 55.51839F));
            this.tblGroups.Location = new System.Drawing.Point(8, 12);
            this.tblGroups.Margin = new System.Windows.Forms.Padding(2);
            this.tblGroups.Name = "tblGroups";
            this.tblGroups.Padding = new System.Windows.Forms.Padding(1);
            this.tblGroups.RowCount = 1;
            this.tblGroups.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tblGroups.Size = new System.Drawing.Size(297, 351);
            this.tblGroups.TabIndex = 28;
            // 
            // lblInputCount
            // 
            this.lblInputCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblInputCount.Location = new System.Drawing.Point(8, 504);
            this.lblInputCount.Name = "lblInputCount";
            this.lblInputCount.Size = new System.Drawing.Size(100, 13);
            this.lblInputCount.TabIndex = 26;
            this.lblInputCount.Text = IXLAVO.Util.TS.Translate("2,547 System Inputs");
            this.lblInputCount.Visible = false;
            // 
            // chkUpdateExisting
            // 
            this.chkUpdateExisting.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkUpdateExisting.EditValue = true;
            this.chkUpdateExisting.Location = new System.Drawing.Point(8, 444);
            this.chkUpdateExisting.Name = "chkUpdateExisting";
            this.chkUpdateExisting.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.chkUpdateExisting.Properties.Appearance.Options.UseTextOptions = true;
            this.chkUpdateExisting.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.chkUpdateExisting.Properties.AutoHeight = false;
            this.chkUpdateExisting.Properties.Caption = IXLAVO.Util.TS.Translate("<b>Update Existing</b> - System Inputs not matching these criteria are removed from the Area, and existing ones are updated to reflect this policy");
            this.chkUpdateExisting.Size = new System.Drawing.Size(297, 54);
            this.chkUpdateExisting.TabIndex = 25;
            // 
            // chkExcludeAlarm
            // 
            this.chkExcludeAlarm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.chkExcludeAlarm.EditValue = true;
            this.chkExcludeAlarm.Location = new System.Drawing.Point(10, 398);
            this.chkExcludeAlarm.Name = "chkExcludeAlarm";
            this.chkExcludeAlarm.Properties.AllowHtmlDraw = DevExpress.Utils.DefaultBoolean.True;
            this.chkExcludeAlarm.Properties.Appearance.Options.UseTextOptions = true;
            this.chkExcludeAlarm.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.chkExcludeAlarm.Properties.AutoHeight = false;
            this.chkExcludeAlarm.Properties.Caption = IXLAVO.Util.TS.Translate("<b>Exclude Alarm</b> - Inputs currently in the alarm state will not be added to the Area");
            this.chkExcludeAlarm.Size = new System.Drawing.Size(295, 40);
            this.chkExcludeAlarm.TabIndex = 24;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(227, 523);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(87, 23);
            this.btnOK.TabIndex = 23;
            this.btnOK.Text = IXLAVO.Util.TS.Translate("OK");
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnDefaults
            // 
            this.btnDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDefaults.Location = new System.Drawing.Point(193, 369);
            this.btnDefaults.Name = "btnDefaults";
            this.btnDefaults.Size = new System.Drawing.Size(112, 23);
            this.btnDefaults.TabIndex = 3;
            this.btnDefaults.Text = IXLAVO.Util.TS.Translate("Reset to defaults");
            this.btnDefaults.Click += new System.EventHandler(this.ResetToDefaultValues);
            // 
            // btnClearSelection
            // 
            this.btnClearSelection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnClearSelection.Location = new System.Drawing.Point(428, 12);
            this.btnClearSelection.Name = "btnClearSelection";
            this.btnClearSelection.Size = new System.Drawing.Size(92, 24);
            this.btnClearSelection.TabIndex = 4;
            this.btnClearSelection.Text = IXLAVO.Util.TS.Translate("Clear Selection");
            this.btnClearSelection.Click += new System.EventHandler(this.btnClearSelection_Click);
            // 
            // AssignSystemInputsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(937, 558);
            this.Controls.Add(this.splitContainerControl1);
            this.Name = "frmAssignSystemInputs";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = IXLAVO.Util.TS.Translate("Assign System Inputs");
            this.Shown += new System.EventHandler(this.AssignSystemInputsForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.chkTamper.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
            this.splitContainerControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rdoModules.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.hyp_T_pg.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUpdateExisting.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkExcludeAlarm.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.CheckEdit chkTamper;
        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit hyp_T_pg;
        private DevExpress.XtraEditors.RadioGroup rdoModules;
        private DevExpress.XtraEditors.SimpleButton btnRefreshLanModules;
        private DevExpress.XtraEditors.SimpleButton btnDefaults;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.LabelControl lblInputCount;
        private DevExpress.XtraEditors.CheckEdit chkUpdateExisting;
        private DevExpress.XtraEditors.CheckEdit chkExcludeAlarm;
        private System.Windows.Forms.TableLayoutPanel tblGroups;
        private DevExpress.XtraEditors.SimpleButton btnAnalyse;
        private UnibusModuleListPanel m_modules;
        private DevExpress.XtraEditors.SimpleButton btnDetect;
        private DevExpress.XtraEditors.SimpleButton btnClearSelection;
    }
}
