/*
 * Modal dialog that asks the operator to re-enter a username and password, and closes with OK only
 * when both match the operator logged in to the client session. The OK handler runs the check and
 * either sets the dialog result or shows a translated reason and leaves the dialog open. Cancel
 * closes the dialog through its preset dialog result.
 */
namespace App.Schematics
{
    using DevExpress.XtraEditors;
    using IXLAVO.Util;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    public class ValidateCredentialsDialog : XtraForm
    {
        private IContainer components;
        private TextEdit txtUsername;
        private TextEdit txtPassword;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        public ValidateCredentialsDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// The password is encrypted first because IsCurrentOperatorPassword is given the encrypted
        /// form. The username is checked before the password, so a wrong name reports a mismatch
        /// without any password lookup.
        /// </summary>
        private ValidationResult ValidateCredentials(string userName, string password)
        {
            password = new EasyCrypto().Encrypt(password, "ENCRYPTION_KEY_PLACEHOLDER", null);
            IXLAVO.Integriti.DbObjects.Operator operator2 = ClientContext.ClientSession.Services.OperatorAdmin.GetCurrentOperator();
            if (userName != operator2.UserName)
            {
                return ValidationResult.CredentialsMismatch;
            }
            if (!ClientContext.ClientSession.Services.OperatorAdmin.IsCurrentOperatorPassword(operator2.ID, password))
            {
                return ValidationResult.IncorrectPassword;
            }
            return ValidationResult.Valid;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string text = "";
            switch(this.ValidateCredentials(this.txtUsername.Text, this.txtPassword.Text))
            {
                case ValidationResult.IncorrectPassword:
                    text = TS.Translate("Password was incorrect");
                    break;
                case ValidationResult.CredentialsMismatch:
                    text = TS.Translate("Credentials do not belong to the currently logged in Operator");
                    break;
                case ValidationResult.Valid:
                    // Setting DialogResult on a modal form closes it and returns OK to the caller;
                    // the other results fall through to the message box.
                    base.DialogResult = DialogResult.OK;
                    return;
            }
            MessageBox.Show(text, TS.Translate("Validation Failed"));
        }

        protected override void Dispose(bool disposing)
        {
            if(disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtUsername = new TextEdit();
            this.txtPassword = new TextEdit();
            this.labelControl1 = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.btnOK = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.txtUsername.Properties.BeginInit();
            this.txtPassword.Properties.BeginInit();
            base.SuspendLayout();
            this.txtUsername.Location = new System.Drawing.Point(0x5b, 12);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(0xbb, 20);
            this.txtUsername.TabIndex = 0;
            this.txtPassword.Location = new System.Drawing.Point(0x5b, 0x27);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Properties.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(0xbb, 20);
            this.txtPassword.TabIndex = 1;
            this.labelControl1.Location = new System.Drawing.Point(0x19, 15);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(0x30, 13);
            this.labelControl1.TabIndex = 2;
            this.labelControl1.Text = TS.Translate("Username");
            this.labelControl2.Location = new System.Drawing.Point(0x19, 0x2a);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(0x2e, 13);
            this.labelControl2.TabIndex = 3;
            this.labelControl2.Text = TS.Translate("Password");
            this.btnOK.Location = new System.Drawing.Point(0x67, 0x41);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(0x4b, 0x17);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = TS.Translate("OK");
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(0xb8, 0x41);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(0x4b, 0x17);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = TS.Translate("Cancel");
            base.AcceptButton = this.btnOK;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.CancelButton = this.btnCancel;
            base.ClientSize = new System.Drawing.Size(0x13f, 0x61);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.labelControl2);
            base.Controls.Add(this.labelControl1);
            base.Controls.Add(this.txtPassword);
            base.Controls.Add(this.txtUsername);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmValidateOperatorCredentials";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = TS.Translate("Validate Operator Credentials");
            this.txtUsername.Properties.EndInit();
            this.txtPassword.Properties.EndInit();
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        private enum ValidationResult
        {
            CredentialsMismatch = 0,
            IncorrectPassword = 1,
            Valid = 2
        }
    }
}
