/*
 * A modal dialog where the user picks a Unibus device type and number for a selected LAN module,
 * then a UnibusModule is built and saved. AddUnibusModule reads the module type from the natural
 * key and fills the combo with the types that module supports. It then shows the dialog and, on
 * OK, reads Type and UnibusNumber. A single edit-value handler, shared by both controls, keeps
 * those two members in sync with the controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    public class AddUnibusModuleForm : DevExpress.XtraEditors.XtraForm
    {
        private UnibusType _type;
        /// <summary>
        /// Copied from the spinner by the edit-value handler, so it stays within the spinner's 1 to
        /// 16 range.
        /// </summary>
        public int UnibusNumber;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.SpinEdit spnNumber;
        private DevExpress.XtraEditors.LabelControl lblType;
        private DevExpress.XtraEditors.LabelControl lblNumber;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboUnibusType;
        private DevExpress.XtraEditors.LabelControl lblFeatureSummary;
        private DevExpress.XtraEditors.LabelControl labelControl1;

        public AddUnibusModuleForm()
        {
            InitializeComponent();
        }

        public UnibusType Type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// AddUnibusModule only continues on DialogResult.OK; Type and UnibusNumber were already
        /// captured by the edit-value handler.
        /// </summary>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// The choices offered depend on the module type. NKLAN gets eight types (three, then two,
        /// one and two more), LANN gets five and LANR gets four. The items are added in that order,
        /// so index 0 is always the 16-input type for these three module types.
        /// </summary>
        public void PopulateUnibusTypes(ModuleType mt)
        {
            if (mt == ModuleType.NKLAN || mt == ModuleType.LANN || mt == ModuleType.LANR)
            {
                cboUnibusType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(EnumDescriptionTypeConverter.GetEnumDescription(UnibusType.UNIBUS_16_INPUTS), UnibusType.UNIBUS_16_INPUTS));
                cboUnibusType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(EnumDescriptionTypeConverter.GetEnumDescription(UnibusType.UNIBUS_12_INPUTS), UnibusType.UNIBUS_12_INPUTS));
                cboUnibusType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(EnumDescriptionTypeConverter.GetEnumDescription(UnibusType.UNIBUS_12_OUTPUTS), UnibusType.UNIBUS_12_OUTPUTS));
            }
            if (mt == ModuleType.LANN || mt == ModuleType.NKLAN)
            {
                cboUnibusType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(EnumDescriptionTypeConverter.GetEnumDescription(UnibusType.UNIBUS_8_INPUTS), UnibusType.UNIBUS_8_INPUTS));
                cboUnibusType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(EnumDescriptionTypeConverter.GetEnumDescription(UnibusType.UNIBUS_8_OUTPUTS), UnibusType.UNIBUS_8_OUTPUTS));
            }
            if (mt == ModuleType.LANR || mt == ModuleType.NKLAN)
                cboUnibusType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(EnumDescriptionTypeConverter.GetEnumDescription(UnibusType.UNIBUS_8_MIXED), UnibusType.UNIBUS_8_MIXED));

            if (mt == ModuleType.NKLAN)
            {
                cboUnibusType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(EnumDescriptionTypeConverter.GetEnumDescription(UnibusType.UNIBUS_4_READER), UnibusType.UNIBUS_4_READER));
                cboUnibusType.Properties.Items.Add(new DevExpress.XtraEditors.Controls.ImageComboBoxItem(EnumDescriptionTypeConverter.GetEnumDescription(UnibusType.UNIBUS_4_KEYPAD), UnibusType.UNIBUS_4_KEYPAD));
            }
            cboUnibusType.SelectedIndex = 0;
        }

        /// <summary>
        /// Static entry point: it reads the module type from the key, shows the dialog, and saves
        /// the new device only if the user confirmed.
        /// </summary>
        public static void AddUnibusModule(long SelectedNaturalKey)
        {
            var info = NaturalKey.GetModuleType(SelectedNaturalKey);

            AddUnibusModuleForm frm = new AddUnibusModuleForm();
            frm.PopulateUnibusTypes(info);

            if (frm.ShowDialog() != DialogResult.OK)
                return;
         
            var partition = NaturalKey.GetPartition(SelectedNaturalKey);
            byte number = NaturalKey.GetModuleNumber(SelectedNaturalKey);
            UnibusType type = frm.Type;
            // The spinner limits the value to 1..16, so the conversion to byte fits.
            byte unibusNumber = Convert.ToByte(frm.UnibusNumber);

            // The ID combines partition, module type, module number, Unibus type and Unibus
            // number. The parent LANModule is built from the same natural key.
            var unibusModule = new UnibusModule()
            {
                ID = UnibusKey.Create(partition, info, number, type, unibusNumber),
                UnibusType = type,
                UnibusNumber = unibusNumber,
                LANModule = (LANModuleBase)EntityManager.CreateInstance(SelectedNaturalKey)
            };

            global::ClientContext.ClientSession.DataServices.SaveEntity(unibusModule);

            MessageBox.Show(
                String.Format("Unibus device added: {0}", unibusModule.FeatureSummary),
                "Unibus Device Added",  
                MessageBoxButtons.OK,
                MessageBoxIcon.Information);
        }

        /// <summary>
        /// Both the combo and the spinner raise this handler, so changing either one recomputes the
        /// feature summary. The cast expects the combo value to hold a UnibusType.
        /// </summary>
        private void cboUnibusType_EditValueChanged(object sender, EventArgs e)
        {
            Type = (UnibusType)cboUnibusType.EditValue;
            UnibusNumber = Convert.ToInt32(spnNumber.EditValue);
            lblFeatureSummary.Text = UnibusModule.FormatFeatureSummary(Type, UnibusNumber);
        }

        /// <summary>
        /// Releases designer components before the base form disposes.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The spinner starts at 1 with a range of 1 to 16, and label texts go
        /// through TS.Translate.
        /// </summary>
        private void InitializeComponent()
        {
            this.spnNumber = new DevExpress.XtraEditors.SpinEdit();
            this.lblType = new DevExpress.XtraEditors.LabelControl();
            this.lblNumber = new DevExpress.XtraEditors.LabelControl();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.cboUnibusType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.lblFeatureSummary = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.spnNumber.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboUnibusType.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // spnNumber
            // 
            this.spnNumber.EditValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.spnNumber.Location = new System.Drawing.Point(110, 38);
            this.spnNumber.Name = "spnNumber";
            this.spnNumber.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton()});
            this.spnNumber.Properties.MaxValue = new decimal(new int[] { 16, 0, 0, 0 });
            this.spnNumber.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
            this.spnNumber.Size = new System.Drawing.Size(200, 20);
            this.spnNumber.TabIndex = 1;
            this.spnNumber.EditValueChanged += new System.EventHandler(this.cboUnibusType_EditValueChanged);
            // 
            // lblType
            // 
            this.lblType.Location = new System.Drawing.Point(12, 15);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(63, 13);
            this.lblType.TabIndex = 3;
            this.lblType.Text = TS.Translate("Unibus Type:");
            // 
            // lblNumber
            // 
            this.lblNumber.Location = new System.Drawing.Point(12, 41);
            this.lblNumber.Name = "lblNumber";
            this.lblNumber.Size = new System.Drawing.Size(76, 13);
            this.lblNumber.TabIndex = 4;
            this.lblNumber.Text = TS.Translate("Unibus Number:");
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(234, 85);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(75, 23);
            this.btnAdd.TabIndex = 5;
            this.btnAdd.Text = TS.Translate("Add Module");
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // cboUnibusType
            // 
            this.cboUnibusType.Location = new System.Drawing.Point(110, 12);
            this.cboUnibusType.Name = "cboUnibusType";
            this.cboUnibusType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboUnibusType.Size = new System.Drawing.Size(200, 20);
            this.cboUnibusType.TabIndex = 0;
            this.cboUnibusType.EditValueChanged += new System.EventHandler(this.cboUnibusType_EditValueChanged);
            // 
            // lblFeatureSummary
            // 
            this.lblFeatureSummary.Location = new System.Drawing.Point(110, 64);
            this.lblFeatureSummary.Name = "lblFeatureSummary";
            this.lblFeatureSummary.Size = new System.Drawing.Size(162, 13);
            this.lblFeatureSummary.TabIndex = 6;
            this.lblFeatureSummary.Text = TS.Translate("These Auxes/Inputs will be added");
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(12, 64);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(92, 13);
            this.labelControl1.TabIndex = 7;
            this.labelControl1.Text = TS.Translate("Feature Summary: ");
            // 
            // AddUnibusModuleForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(322, 120);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.lblFeatureSummary);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.lblNumber);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.spnNumber);
            this.Controls.Add(this.cboUnibusType);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "frmAddUnibusModule";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = TS.Translate("Add Unibus Device");
            ((System.ComponentModel.ISupportInitialize)(this.spnNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboUnibusType.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
