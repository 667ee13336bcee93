/*
 * Shows a fixed-size modal dialog where the user either types a code or follows a link to enter a
 * backup code in a second InputDialog, and returns the outcome through the Result property as a
 * CodeResult. Each accepting path builds a new CodeResult, stores it in Result, sets DialogResult
 * to OK and closes the form. The Cancel button and Escape leave Result untouched, so callers
 * should read it only after ShowDialog returns OK.
 */
using System;
using System.ComponentModel;
namespace Singletons
{
    public class CodeEntryForm : global::System.Windows.Forms.Form {
        /// <summary>
        /// Stays null until an accepting path or an outside caller assigns it.
        /// </summary>
        private CodeResult result;
        private IContainer components = null;
        private DevExpress.XtraEditors.LabelControl descriptionLabel;
        private DevExpress.XtraEditors.TextEdit codeTextEdit;
        private DevExpress.XtraEditors.SimpleButton okButton;
        private DevExpress.XtraEditors.HyperlinkLabelControl backupCodeLink;
        private DevExpress.XtraEditors.SimpleButton cancelButton;

        public CodeEntryForm () {
            InitializeComponent();
        }

        public CodeResult Result { 
            get { 
                return this.result; 
            } set { 
                this.result = value;
            } 
        }

        /// <summary>
        /// The using block disposes the nested dialog whatever its outcome. Any result other than
        /// OK returns early, so this form stays open and Result keeps its earlier value.
        /// </summary>
        private void backupCodeLink_Click(object sender, EventArgs e) {
            using (var inputDialog = new InputDialog())
            {
                if (inputDialog.ShowDialog(this) != global::System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                var form = this;
                var codeResult = new CodeResult
                {
                    UseBackupCode = true,
                    Data = inputDialog.Value
                };
                form.Result = codeResult;
                this.DialogResult = global::System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Every occurrence of the string from ResourceStrings.ReadString(1491) is removed from the
        /// typed text before it is stored, and an empty box gives empty Data rather than null.
        /// DialogResult is set here as well as on the button itself, and Close then ends the modal
        /// loop.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e) {
            var form = this;
            var codeResult = new CodeResult
            {
                UseBackupCode = false,
                Data = this.codeTextEdit.Text.Replace(ResourceStrings.ReadString(1491), "")
            };
            form.Result = codeResult;
            this.DialogResult = global::System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CodeEntryForm));
            this.descriptionLabel = new DevExpress.XtraEditors.LabelControl();
            this.codeTextEdit = new DevExpress.XtraEditors.TextEdit();
            this.okButton = new DevExpress.XtraEditors.SimpleButton();
            this.backupCodeLink = new DevExpress.XtraEditors.HyperlinkLabelControl();
            this.cancelButton = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.codeTextEdit.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // descriptionLabel
            // 
            this.descriptionLabel.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.descriptionLabel.Location = new System.Drawing.Point(12, 24);
            this.descriptionLabel.Name = ResourceStrings.ReadString(799);
            this.descriptionLabel.Size = new System.Drawing.Size(373, 52);
            this.descriptionLabel.TabIndex = 0;
            this.descriptionLabel.Text = resources.GetString(ResourceStrings.ReadString(6418));
            // 
            // codeTextEdit
            // 
            this.codeTextEdit.Location = new System.Drawing.Point(12, 91);
            this.codeTextEdit.Name = ResourceStrings.ReadString(736);
            this.codeTextEdit.Size = new System.Drawing.Size(373, 20);
            this.codeTextEdit.TabIndex = 1;
            // 
            // okButton
            // 
            this.okButton.DialogResult = global::System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(229, 117);
            this.okButton.Name = ResourceStrings.ReadString(783);
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 2;
            this.okButton.Text = InstanceHolder014.Translate(ResourceStrings.ReadString(794));
            this.okButton.Click += new EventHandler(this.okButton_Click);
            // 
            // backupCodeLink
            // 
            this.backupCodeLink.Location = new System.Drawing.Point(12, 120);
            this.backupCodeLink.Name = ResourceStrings.ReadString(6455);
            this.backupCodeLink.Size = new System.Drawing.Size(91, 13);
            this.backupCodeLink.TabIndex = 3;
            this.backupCodeLink.Text = InstanceHolder014.Translate(ResourceStrings.ReadString(936));
            this.backupCodeLink.Click += new EventHandler(this.backupCodeLink_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = global::System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(310, 117);
            this.cancelButton.Name = ResourceStrings.ReadString(751);
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 4;
            this.cancelButton.Text = InstanceHolder014.Translate(ResourceStrings.ReadString(770));
            // 
            // CodeEntryForm
            // 
            this.AcceptButton = this.okButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(397, 152);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.backupCodeLink);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.codeTextEdit);
            this.Controls.Add(this.descriptionLabel);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = ResourceStrings.ReadString(6482);
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = InstanceHolder014.Translate(ResourceStrings.ReadString(6525));
            ((System.ComponentModel.ISupportInitialize)(this.codeTextEdit.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
    /// <summary>
    /// Plain holder whose UseBackupCode flag tells which path filled Data: true for text from
    /// InputDialog, false for the cleaned text from the code box. New instances start as false and
    /// null.
    /// </summary>
    public class CodeResult {
        private bool useBackupCode;
        private string data;

        public CodeResult()
        {
        }

        public bool UseBackupCode {
            get {
                return this.useBackupCode;
            }
            set {
                this.useBackupCode = value;
            }
        }

        public string Data {
            get {
                return this.data;
            }
            set {
                this.data = value;
            }
        }
    }
}
