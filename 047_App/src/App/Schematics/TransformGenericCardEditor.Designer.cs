namespace App.Schematics
{
    partial class TransformGenericCardEditor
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
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.bitLengthSpinEdit = new DevExpress.XtraEditors.SpinEdit();
            this.bindingSource1 = new System.Windows.Forms.BindingSource();
            this.radAutomatic = new System.Windows.Forms.RadioButton();
            this.radManual = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)(this.bitLengthSpinEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).BeginInit();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.labelControl1.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.None;
            this.labelControl1.Location = new System.Drawing.Point(25, 21);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(131, 23);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = IXLAVO.Util.TS.Translate("Number of significant bits");
            // 
            // bitLengthSpinEdit
            // 
            this.bitLengthSpinEdit.DataBindings.Add(new System.Windows.Forms.Binding("EditValue", this.bindingSource1, "SignificantBits", true, System.Windows.Forms.DataSourceUpdateMode.OnValidation, "0", "N0"));
            this.bitLengthSpinEdit.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.bitLengthSpinEdit.Location = new System.Drawing.Point(227, 46);
            this.bitLengthSpinEdit.Name = "bitLengthSpinEdit";
            this.bitLengthSpinEdit.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.bitLengthSpinEdit.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
            this.bitLengthSpinEdit.Properties.Increment = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.bitLengthSpinEdit.Properties.MaxLength = 2;
            this.bitLengthSpinEdit.Properties.MaxValue = new decimal(new int[] {
            88,
            0,
            0,
            0});
            this.bitLengthSpinEdit.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.bitLengthSpinEdit.Size = new System.Drawing.Size(60, 20);
            this.bitLengthSpinEdit.TabIndex = 7;
            this.bitLengthSpinEdit.EditValueChanged += new System.EventHandler(this.bitLengthSpinEdit_EditValueChanged);
            // 
            // bindingSource1
            // 
            this.bindingSource1.DataSource = typeof(IXLAVO.Integriti.Common.ImportExport.CSVTransformGenericCard);
            // 
            // radAutomatic
            // 
            this.radAutomatic.AutoSize = true;
            this.radAutomatic.Checked = true;
            this.radAutomatic.Location = new System.Drawing.Point(162, 24);
            this.radAutomatic.Name = "radAutomatic";
            this.radAutomatic.Size = new System.Drawing.Size(73, 17);
            this.radAutomatic.TabIndex = 8;
            this.radAutomatic.TabStop = true;
            this.radAutomatic.Text = IXLAVO.Util.TS.Translate("Automatic");
            this.radAutomatic.UseVisualStyleBackColor = true;
            // 
            // radManual
            // 
            this.radManual.AutoSize = true;
            this.radManual.Location = new System.Drawing.Point(162, 47);
            this.radManual.Name = "radManual";
            this.radManual.Size = new System.Drawing.Size(59, 17);
            this.radManual.TabIndex = 9;
            this.radManual.Text = IXLAVO.Util.TS.Translate("Manual");
            this.radManual.UseVisualStyleBackColor = true;
            this.radManual.CheckedChanged += new System.EventHandler(this.radAutomatic_CheckedChanged);
            // 
            // TransformGenericCardEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radManual);
            this.Controls.Add(this.radAutomatic);
            this.Controls.Add(this.bitLengthSpinEdit);
            this.Controls.Add(this.labelControl1);
            this.Name = "ctlTransformGenericCard";
            this.Size = new System.Drawing.Size(457, 98);
            ((System.ComponentModel.ISupportInitialize)(this.bitLengthSpinEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelControl1;
        private System.Windows.Forms.BindingSource bindingSource1;
        private DevExpress.XtraEditors.SpinEdit bitLengthSpinEdit;
        private System.Windows.Forms.RadioButton radAutomatic;
        private System.Windows.Forms.RadioButton radManual;
    }
}
