namespace App.Schematics
{
    using System;
    
    
    /// <summary>
    ///Provides a user interface for Task Action Editor.
    ///</summary>
    public class EditActionForm : DevExpress.XtraEditors.XtraForm
    {
        
        private System.Windows.Forms.Control editControl;
        
        private System.Type contextType;
        
        private IXLAVO.Integriti.Scheduler.Actions.TaskAction dataSource;
        
        private System.ComponentModel.IContainer components;
        
        private DevExpress.XtraEditors.LabelControl labelControl1;
        
        private DevExpress.XtraEditors.ImageComboBoxEdit cmbActionType;
        
        private DevExpress.XtraEditors.SimpleButton btnOk;
        
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        
        private DevExpress.XtraEditors.PanelControl pnlEditor;
        
        /// <summary>
        ///Initializes a new instance of the EditActionForm class.
        ///</summary>
        public EditActionForm()
        {
            this.InitializeComponent();
            ActionHelpers.PopulateEnumItems<IXLAVO.Integriti.Scheduler.Actions.TaskActionType>(this.cmbActionType.Properties, (Func<IXLAVO.Integriti.Scheduler.Actions.TaskActionType, bool>)((IXLAVO.Integriti.Scheduler.Actions.TaskActionType taskActionType) => !ActionHelpers.IsObsoleteMember(typeof(IXLAVO.Integriti.Scheduler.Actions.TaskActionType), taskActionType.ToString())));
            this.cmbActionType.SelectedIndex = 0;
        }
        
        /// <summary>
        ///Gets or sets a control that is used for editing value.
        ///</summary>
        public System.Windows.Forms.Control EditControl
        {
            get
            {
                return this.editControl;
            }
            private set
            {
                this.editControl = value;
            }
        }
        
        /// <summary>
        ///Gets or sets a context Type.
        ///</summary>
        public System.Type ContextType
        {
            get
            {
                return this.contextType;
            }
            set
            {
                this.contextType = value;
            }
        }
        
        /// <summary>
        ///Gets or sets a TaskAction object.
        ///</summary>
        public IXLAVO.Integriti.Scheduler.Actions.TaskAction DataSource
        {
            get
            {
                return this.dataSource;
            }
            set
            {
                this.dataSource = (object)value != null ? value.Clone() : value;
                this.RefreshEditor();
            }
        }
        
        private void RefreshEditor()
        {
            if ((object)this.dataSource == null)
            {
                this.SetEditControl(null);
                return;
            }
            this.dataSource.ContextType = this.ContextType;
            this.cmbActionType.EditValue = (object)this.dataSource.ActionType;
            System.Windows.Forms.Control control = null;
            switch (this.dataSource.ActionType)
            {
                case IXLAVO.Integriti.Scheduler.Actions.TaskActionType.ControllerAction:
                    control = new ControllerActionEditor();
                    break;
                case IXLAVO.Integriti.Scheduler.Actions.TaskActionType.DBBackup:
                    control = new DBBackupActionEditor();
                    break;
                case IXLAVO.Integriti.Scheduler.Actions.TaskActionType.ParallelList:
                case IXLAVO.Integriti.Scheduler.Actions.TaskActionType.SequentialList:
                    control = new ScheduleActionsEditor();
                    break;
                case IXLAVO.Integriti.Scheduler.Actions.TaskActionType.SyncTime:
                    control = new SyncTimeActionEditor();
                    break;
                case IXLAVO.Integriti.Scheduler.Actions.TaskActionType.SendCommunicationMessage:
                    control = new SendCommunicationMessageControl();
                    break;
                case IXLAVO.Integriti.Scheduler.Actions.TaskActionType.ControlWorkstation:
                    control = new ControlWorkstationActionEditor();
                    break;
                case IXLAVO.Integriti.Scheduler.Actions.TaskActionType.EscalateAlert:
                    control = new EscalateAlertTaskControl();
                    break;
                case IXLAVO.Integriti.Scheduler.Actions.TaskActionType.InvokeIntegratedDeviceCommand:
                    control = new IntegratedInvokeCommandControl();
                    break;
                case IXLAVO.Integriti.Scheduler.Actions.TaskActionType.ExecuteCode:
                    control = new ExecuteCodeActionEditor();
                    break;
                case IXLAVO.Integriti.Scheduler.Actions.TaskActionType.ExecuteReport:
                    control = new ExecuteReportTaskControl();
                    break;
                case IXLAVO.Integriti.Scheduler.Actions.TaskActionType.CleanupDatabase:
                    control = new CleanupDatabaseActionEditor();
                    break;
                case IXLAVO.Integriti.Scheduler.Actions.TaskActionType.SetCustomItemValue:
                    control = new GenericActionEditor2();
                    break;
                case IXLAVO.Integriti.Scheduler.Actions.TaskActionType.ChangeSystemProgramming:
                    control = new ChangeSystemProgrammingActionEditor();
                    break;
                default:
                    control = new GenericActionEditor();
                    break;
            }
            this.SetEditControl(control);
            if (this.EditControl is ITaskActionEditor)
            {
                ((ITaskActionEditor)this.EditControl).DataSource = this.dataSource;
            }
        }
        
        private void btnOk_Click(object sender, System.EventArgs e)
        {
            try
            {
                if (this.EditControl != null && this.EditControl is ITaskActionEditor)
                {
                    if (!((ITaskActionEditor)this.EditControl).ValidateInput())
                    {
                        return;
                    }
                    this.DataSource = ((ITaskActionEditor)this.EditControl).DataSource;
                    this.DataSource.Validate();
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.Close();
                }
            }
            catch (System.Exception exc)
            {
                DevExpress.XtraEditors.XtraMessageBox.Show(exc.Message, IXLAVO.Util.TS.Translate("Task Action Invalid"), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
        }
        
        private void cmbActionType_SelectedValueChanged(object sender, System.EventArgs e)
        {
            if ((object)this.DataSource != null && this.DataSource.ActionType == (IXLAVO.Integriti.Scheduler.Actions.TaskActionType)this.cmbActionType.EditValue)
            {
                return;
            }
            this.DataSource = IXLAVO.Integriti.Scheduler.Actions.TaskAction.CreateInstance((IXLAVO.Integriti.Scheduler.Actions.TaskActionType)this.cmbActionType.EditValue);
        }
        
        private void SetEditControl(System.Windows.Forms.Control control)
        {
            this.SuspendLayout();
            try
            {
                if (control != null)
                {
                    control.Dock = System.Windows.Forms.DockStyle.Fill;
                    this.pnlEditor.Controls.Add(control);
                    control.Visible = true;
                }
                if (this.EditControl != null)
                {
                    this.EditControl.Visible = false;
                    this.pnlEditor.Controls.Remove(this.EditControl);
                }
                this.EditControl = control;
                this.LookAndFeel.Reset();
            }
            finally
            {
                this.ResumeLayout();
            }
        }
        
        /// <summary>
        ///Clean up any resources being used.
        ///</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        ///Required method for Designer support - do not modify the contents of this method with the code editor.
        ///</summary>
        private void InitializeComponent()
        {
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.cmbActionType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.btnOk = new DevExpress.XtraEditors.SimpleButton();
            this.btnCancel = new DevExpress.XtraEditors.SimpleButton();
            this.pnlEditor = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.cmbActionType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlEditor)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 15);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(61, 13);
            this.labelControl1.TabIndex = 3;
            this.labelControl1.Text = IXLAVO.Util.TS.Translate("Action Type:");
            // 
            // cmbActionType
            // 
            this.cmbActionType.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cmbActionType.Location = new System.Drawing.Point(79, 12);
            this.cmbActionType.Name = "cmbActionType";
            this.cmbActionType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbActionType.Size = new System.Drawing.Size(358, 20);
            this.cmbActionType.TabIndex = 2;
            this.cmbActionType.SelectedValueChanged += new System.EventHandler(this.cmbActionType_SelectedValueChanged);
            // 
            // btnOk
            // 
            this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnOk.Location = new System.Drawing.Point(281, 511);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(75, 23);
            this.btnOk.TabIndex = 10;
            this.btnOk.Text = IXLAVO.Util.TS.Translate("OK");
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(362, 511);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 9;
            this.btnCancel.Text = IXLAVO.Util.TS.Translate("Cancel");
            // 
            // pnlEditor
            // 
            this.pnlEditor.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.pnlEditor.Location = new System.Drawing.Point(12, 38);
            this.pnlEditor.Name = "pnlEditor";
            this.pnlEditor.Size = new System.Drawing.Size(425, 467);
            this.pnlEditor.TabIndex = 11;
            // 
            // EditActionForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(449, 546);
            this.Controls.Add(this.pnlEditor);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.cmbActionType);
            this.Name = "frmEditAction";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = IXLAVO.Util.TS.Translate("Configure Task Action");
            ((System.ComponentModel.ISupportInitialize)(this.cmbActionType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlEditor)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
