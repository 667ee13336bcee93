namespace App.Schematics
{
    partial class TransformNameLookupControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevExpress.XtraEditors.LabelControl lblSite;
        private DevExpress.XtraEditors.LabelControl lblDefaultController;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit EditDefaultController;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboCastAsType;
        private DevExpress.XtraEditors.LabelControl lblCastAsType;
        private DevExpress.XtraEditors.LabelControl lblActionIfNotFound;
        private DevExpress.XtraEditors.TextEdit txtRegexAddFilter;
        private DevExpress.XtraEditors.LabelControl label4;
        private DevExpress.XtraEditors.ImageComboBoxEdit cboActionIfNotFound;
        private IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit EditDefaultSite;
        private DevExpress.XtraEditors.CheckEdit chkLimitToSite;
        private DevExpress.XtraEditors.LabelControl lblLimitToSite;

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
            this.lblSite = new DevExpress.XtraEditors.LabelControl();
            this.lblDefaultController = new DevExpress.XtraEditors.LabelControl();
            this.cboCastAsType = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.lblCastAsType = new DevExpress.XtraEditors.LabelControl();
            this.lblActionIfNotFound = new DevExpress.XtraEditors.LabelControl();
            this.txtRegexAddFilter = new DevExpress.XtraEditors.TextEdit();
            this.label4 = new DevExpress.XtraEditors.LabelControl();
            this.cboActionIfNotFound = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.EditDefaultController = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.EditDefaultSite = new IXLAVO.Integriti.Client.UI.RepositoryItems.IRHyperlinkEdit();
            this.chkLimitToSite = new DevExpress.XtraEditors.CheckEdit();
            this.lblLimitToSite = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.cboCastAsType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRegexAddFilter.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboActionIfNotFound.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditDefaultController.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditDefaultSite.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLimitToSite.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // lblSite
            // 
            this.lblSite.Location = new System.Drawing.Point(12, 56);
            this.lblSite.Name = "labelControl1";
            this.lblSite.Size = new System.Drawing.Size(25, 13);
            this.lblSite.TabIndex = 2;
            this.lblSite.Text = IXLAVO.Util.TS.Translate("Site: ");
            // 
            // lblDefaultController
            // 
            this.lblDefaultController.Location = new System.Drawing.Point(12, 82);
            this.lblDefaultController.Name = "labelControl2";
            this.lblDefaultController.Size = new System.Drawing.Size(92, 13);
            this.lblDefaultController.TabIndex = 4;
            this.lblDefaultController.Text = IXLAVO.Util.TS.Translate("Default Controller: ");
            // 
            // cboCastAsType
            // 
            this.cboCastAsType.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.cboCastAsType.Location = new System.Drawing.Point(116, 105);
            this.cboCastAsType.Name = "cboCastAsType";
            this.cboCastAsType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboCastAsType.Size = new System.Drawing.Size(182, 20);
            this.cboCastAsType.TabIndex = 5;
            this.cboCastAsType.SelectedValueChanged += new System.EventHandler(this.cboCastAsType_SelectedValueChanged);
            // 
            // lblCastAsType
            // 
            this.lblCastAsType.Location = new System.Drawing.Point(12, 108);
            this.lblCastAsType.Name = "labelControl3";
            this.lblCastAsType.Size = new System.Drawing.Size(68, 13);
            this.lblCastAsType.TabIndex = 6;
            this.lblCastAsType.Text = IXLAVO.Util.TS.Translate("Cast As Type:");
            // 
            // lblActionIfNotFound
            // 
            this.lblActionIfNotFound.Location = new System.Drawing.Point(12, 6);
            this.lblActionIfNotFound.Name = "lblActionIfNotFound";
            this.lblActionIfNotFound.Size = new System.Drawing.Size(98, 13);
            this.lblActionIfNotFound.TabIndex = 8;
            this.lblActionIfNotFound.Text = IXLAVO.Util.TS.Translate("Action If Not Found:");
            // 
            // txtRegexAddFilter
            // 
            this.txtRegexAddFilter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.txtRegexAddFilter.Location = new System.Drawing.Point(116, 131);
            this.txtRegexAddFilter.Name = "txtRegexAddFilter";
            this.txtRegexAddFilter.Size = new System.Drawing.Size(182, 20);
            this.txtRegexAddFilter.TabIndex = 9;
            this.txtRegexAddFilter.EditValueChanged += new System.EventHandler(this.txtRegexAddFilter_EditValueChanged);
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 134);
            this.label4.Name = "labelControl4";
            this.label4.Size = new System.Drawing.Size(84, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = IXLAVO.Util.TS.Translate("Regex Add Filter:");
            // 
            // cboActionIfNotFound
            // 
            this.cboActionIfNotFound.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.cboActionIfNotFound.Location = new System.Drawing.Point(116, 3);
            this.cboActionIfNotFound.Name = "cboActionIfNotFound";
            this.cboActionIfNotFound.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cboActionIfNotFound.Size = new System.Drawing.Size(182, 20);
            this.cboActionIfNotFound.TabIndex = 11;
            this.cboActionIfNotFound.SelectedIndexChanged += new System.EventHandler(this.cboActionIfNotFound_SelectedIndexChanged);
            // 
            // EditDefaultController
            // 
            this.EditDefaultController.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditDefaultController.EditValue = "";
            this.EditDefaultController.Location = new System.Drawing.Point(116, 79);
            this.EditDefaultController.Name = "EditDefaultController";
            this.EditDefaultController.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.EditDefaultController.Properties.ReadOnly = false;
            this.EditDefaultController.Size = new System.Drawing.Size(182, 20);
            this.EditDefaultController.TabIndex = 3;
            this.EditDefaultController.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.EditDefaultController_ButtonPressed);
            // 
            // EditDefaultSite
            // 
            this.EditDefaultSite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.EditDefaultSite.EditValue = "";
            this.EditDefaultSite.Location = new System.Drawing.Point(116, 53);
            this.EditDefaultSite.Name = "EditDefaultSite";
            this.EditDefaultSite.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
            this.EditDefaultSite.Properties.ReadOnly = false;
            this.EditDefaultSite.Size = new System.Drawing.Size(182, 20);
            this.EditDefaultSite.TabIndex = 1;
            this.EditDefaultSite.ButtonPressed += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.EditDefaultSite_ButtonPressed);
            // 
            // chkLimitToSite
            // 
            this.chkLimitToSite.Location = new System.Drawing.Point(116, 29);
            this.chkLimitToSite.Name = "chkLimitToSite";
            this.chkLimitToSite.Properties.Caption = IXLAVO.Util.TS.Translate("");
            this.chkLimitToSite.Size = new System.Drawing.Size(75, 20);
            this.chkLimitToSite.TabIndex = 12;
            this.chkLimitToSite.CheckedChanged += new System.EventHandler(this.chkLimitToSite_CheckedChanged);
            // 
            // lblLimitToSite
            // 
            this.lblLimitToSite.Location = new System.Drawing.Point(12, 32);
            this.lblLimitToSite.Name = "lblLimitToSite";
            this.lblLimitToSite.Size = new System.Drawing.Size(99, 13);
            this.lblLimitToSite.TabIndex = 13;
            this.lblLimitToSite.Text = IXLAVO.Util.TS.Translate("Limit Results To Site:");
            // 
            // TransformNameLookupControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblLimitToSite);
            this.Controls.Add(this.chkLimitToSite);
            this.Controls.Add(this.cboActionIfNotFound);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtRegexAddFilter);
            this.Controls.Add(this.lblActionIfNotFound);
            this.Controls.Add(this.lblCastAsType);
            this.Controls.Add(this.cboCastAsType);
            this.Controls.Add(this.lblDefaultController);
            this.Controls.Add(this.EditDefaultController);
            this.Controls.Add(this.lblSite);
            this.Controls.Add(this.EditDefaultSite);
            this.Name = "ctlTransformNameLookup";
            this.Size = new System.Drawing.Size(306, 158);
            ((System.ComponentModel.ISupportInitialize)(this.cboCastAsType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtRegexAddFilter.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboActionIfNotFound.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditDefaultController.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.EditDefaultSite.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLimitToSite.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
