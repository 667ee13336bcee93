/*
 * A dialog that edits one QualificationTrigger in place. The constructor fills the combo boxes and
 * loads a default trigger, and a caller may then call LoadTrigger with its own trigger, which
 * copies the trigger's values into the controls. On OK, SaveTrigger writes the control values back
 * onto that same object and the dialog closes with DialogResult.OK. Cancel closes through the
 * button's DialogResult without writing anything back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.Utils;
using IXLAVO.Integriti.Common.Qualification;
using IXLAVO.ORM.Criteria;
using IXLAVO.Util;

namespace App.Schematics
{
    public class TriggerEditorForm : DevExpress.XtraEditors.XtraForm
    {
        private QualificationTrigger trigger;

        private IContainer components;
        private SimpleButton btnOk;
        private SimpleButton btnCancel;
        private PanelControl pnlEditor;
        private FilterEditorControl ctlEditFilter1;
        private PanelControl panelControl1;
        private LabelControl lblChangeAmount;
        private BindingSource bindingSource;
        private SpinEdit spnChangeAmount;
        private ImageComboBoxEdit cmbEnabledType;
        private LabelControl lblColon;
        private ImageComboBoxEdit cboChangeDirection;

        public TriggerEditorForm()
        {
            InitializeComponent();
            // Enum items are filled only at run time, not while the form is open in the designer.
            if (LicenseManager.UsageMode == LicenseUsageMode.Runtime)
            {
                ActionHelpers.PopulateEnumItems(cmbEnabledType, typeof(EnabledMode));
            }

            // Trigger is still null here, so this sets up a new enabled trigger with an empty
            // filter stack.
            LoadTrigger(Trigger);

            ImageCollection imageCollection = new ImageCollection();
            imageCollection.AddImage(ImageResources.DBEdit_GreenArrowDown_16x16);
            imageCollection.AddImage(ImageResources.DBEdit_GreenArrowUp_16x16);
            cboChangeDirection.Properties.SmallImages = imageCollection;
            // Image indexes 0 and 1 match the order the arrows were added above: down for
            // Decrement, up for Increment.
            cboChangeDirection.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Misc.Description(QualificationChangeDirection.Decrement), QualificationChangeDirection.Decrement, 0));
            cboChangeDirection.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(Misc.Description(QualificationChangeDirection.Increment), QualificationChangeDirection.Increment, 1));
        }

        public QualificationTrigger Trigger
        {
            get { return trigger; }
            private set { trigger = value; }
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                // An exception from SaveTrigger is shown in a message box and the dialog stays
                // open; fields assigned before the failure stay changed on Trigger.
                SaveTrigger();

                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Invalid Value");
            }
        }

        public void LoadTrigger(QualificationTrigger trigger)
        {
            Trigger = trigger;
            // A null argument is replaced by a new trigger, so Trigger is never null once this has
            // run.
            if (Trigger == null)
            {
                Trigger = new QualificationTrigger
                {
                    EnabledMode = EnabledMode.Enabled
                };
            }
            if (Trigger.FilterStack == null)
            {
                Trigger.FilterStack = new AggregateExpression();
            }

            // A null ChangeAmount gives null text, which clears the spin editor.
            spnChangeAmount.Text = Trigger.ChangeAmount?.ToString();
            cboChangeDirection.EditValue = Trigger.ChangeDirection;
            cmbEnabledType.EditValue = Trigger.EnabledMode;
            ctlEditFilter1.TargetType = typeof(IXLAVO.Integriti.DbObjects.Review);
            ctlEditFilter1.DataSource = Trigger.FilterStack;
            ctlEditFilter1.DbFilterIds = Trigger.TriggerDBFilterIDs;
        }

        private void SaveTrigger()
        {
            // Unboxing throws if nothing is selected, and btnOk_Click reports that.
            Trigger.EnabledMode = (EnabledMode)this.cmbEnabledType.EditValue;
            Trigger.FilterStack = ctlEditFilter1.DataSource;
            Trigger.TriggerDBFilterIDs = ctlEditFilter1.DbFilterIds;
            Trigger.ChangeAmount = this.spnChangeAmount.Text;
            // If no direction is selected, EditValue is not a QualificationChangeDirection, so the
            // enum's default value is stored.
            Trigger.ChangeDirection = (this.cboChangeDirection.EditValue as QualificationChangeDirection?).GetValueOrDefault();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.btnOk = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.pnlEditor = new PanelControl();
            this.panelControl1 = new PanelControl();
            this.cmbEnabledType = new ImageComboBoxEdit();
            this.lblChangeAmount = new LabelControl();
            this.spnChangeAmount = new SpinEdit();
            this.cboChangeDirection = new ImageComboBoxEdit();
            this.lblColon = new LabelControl();
            this.ctlEditFilter1 = new FilterEditorControl();
            this.bindingSource = new BindingSource(this.components);
            ((ISupportInitialize)(this.pnlEditor)).BeginInit();
            this.pnlEditor.SuspendLayout();
            ((ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((ISupportInitialize)(this.cmbEnabledType.Properties)).BeginInit();
            ((ISupportInitialize)(this.spnChangeAmount.Properties)).BeginInit();
            ((ISupportInitialize)(this.cboChangeDirection.Properties)).BeginInit();
            ((ISupportInitialize)(this.bindingSource)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOk.Location = new System.Drawing.Point(536, 542);
            this.btnOk.Margin = new Padding(4, 4, 4, 4);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(112, 34);
            this.btnOk.TabIndex = 8;
            this.btnOk.Text = TS.Translate("OK");
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(657, 542);
            this.btnCancel.Margin = new Padding(4, 4, 4, 4);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(112, 34);
            this.btnCancel.TabIndex = 7;
            this.btnCancel.Text = TS.Translate("Cancel");
            // 
            // pnlEditor
            // 
            this.pnlEditor.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pnlEditor.Controls.Add(this.ctlEditFilter1);
            this.pnlEditor.Controls.Add(this.panelControl1);
            this.pnlEditor.Location = new System.Drawing.Point(18, 18);
            this.pnlEditor.Margin = new Padding(4, 4, 4, 4);
            this.pnlEditor.Name = "pnlEditor";
            this.pnlEditor.Size = new System.Drawing.Size(752, 516);
            this.pnlEditor.TabIndex = 9;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.lblColon);
            this.panelControl1.Controls.Add(this.cboChangeDirection);
            this.panelControl1.Controls.Add(this.cmbEnabledType);
            this.panelControl1.Controls.Add(this.lblChangeAmount);
            this.panelControl1.Controls.Add(this.spnChangeAmount);
            this.panelControl1.Dock = DockStyle.Top;
            this.panelControl1.Location = new System.Drawing.Point(2, 2);
            this.panelControl1.Margin = new Padding(4, 4, 4, 4);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(748, 45);
            this.panelControl1.TabIndex = 3;
            // 
            // cmbEnabledType
            // 
            this.cmbEnabledType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.cmbEnabledType.DataBindings.Add(new Binding("EditValue", this.bindingSource, "EnabledMode", true));
            this.cmbEnabledType.Location = new System.Drawing.Point(8, 7);
            this.cmbEnabledType.Margin = new Padding(4, 4, 4, 4);
            this.cmbEnabledType.Name = "cmbEnabledType";
            this.cmbEnabledType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbEnabledType.Size = new System.Drawing.Size(322, 28);
            this.cmbEnabledType.TabIndex = 3;
            // 
            // lblChangeAmount
            // 
            this.lblChangeAmount.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblChangeAmount.Location = new System.Drawing.Point(388, 11);
            this.lblChangeAmount.Margin = new Padding(4, 4, 4, 4);
            this.lblChangeAmount.Name = "lblChangeAmount";
            this.lblChangeAmount.Size = new System.Drawing.Size(81, 19);
            this.lblChangeAmount.TabIndex = 2;
            this.lblChangeAmount.Text = TS.Translate("Amount to ");
            // 
            // spnChangeAmount
            // 
            this.spnChangeAmount.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.spnChangeAmount.DataBindings.Add(new Binding("EditValue", this.bindingSource, "ChangeAmount", true));
            this.spnChangeAmount.EditValue = new decimal(new int[] { 0, 0, 0, 0 });
            this.spnChangeAmount.Location = new System.Drawing.Point(637, 7);
            this.spnChangeAmount.Margin = new Padding(4, 4, 4, 4);
            this.spnChangeAmount.Name = "spnChangeAmount";
            this.spnChangeAmount.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spnChangeAmount.Properties.EditValueChangedFiringMode = DevExpress.XtraEditors.Controls.EditValueChangedFiringMode.Default;
            this.spnChangeAmount.Properties.Mask.EditMask = "n";
            this.spnChangeAmount.Size = new System.Drawing.Size(105, 28);
            this.spnChangeAmount.TabIndex = 1;
            // 
            // cboChangeDirection
            // 
            this.cboChangeDirection.Location = new System.Drawing.Point(476, 7);
            this.cboChangeDirection.Name = "cboChangeDirection";
            this.cboChangeDirection.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboChangeDirection.Size = new System.Drawing.Size(140, 28);
            this.cboChangeDirection.TabIndex = 4;
            // 
            // lblColon
            // 
            this.lblColon.Location = new System.Drawing.Point(622, 11);
            this.lblColon.Name = "lblColon";
            this.lblColon.Size = new System.Drawing.Size(6, 19);
            this.lblColon.TabIndex = 5;
            this.lblColon.Text = TS.Translate(":");
            // 
            // ctlEditFilter1
            // 
            this.ctlEditFilter1.AutoScroll = true;
            this.ctlEditFilter1.Dock = DockStyle.Fill;
            this.ctlEditFilter1.Location = new System.Drawing.Point(2, 47);
            this.ctlEditFilter1.Margin = new Padding(4);
            this.ctlEditFilter1.Name = "ctlEditFilter1";
            this.ctlEditFilter1.AskAtRuntime = false;
            this.ctlEditFilter1.Size = new System.Drawing.Size(748, 467);
            this.ctlEditFilter1.TabIndex = 4;
            // 
            // bindingSource
            // 
            this.bindingSource.DataSource = typeof(QualificationTrigger);
            // 
            // TriggerEditorForm
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 19F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(788, 593);
            this.Controls.Add(this.pnlEditor);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.IconOptions.ShowIcon = false;
            this.Margin = new Padding(4, 4, 4, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(527, 445);
            this.Name = "frmEditQualificationTrigger";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = TS.Translate("Configure Trigger");
            ((ISupportInitialize)(this.pnlEditor)).EndInit();
            this.pnlEditor.ResumeLayout(false);
            ((ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.panelControl1.PerformLayout();
            ((ISupportInitialize)(this.cmbEnabledType.Properties)).EndInit();
            ((ISupportInitialize)(this.spnChangeAmount.Properties)).EndInit();
            ((ISupportInitialize)(this.cboChangeDirection.Properties)).EndInit();
            ((ISupportInitialize)(this.bindingSource)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
