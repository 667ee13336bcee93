namespace App.Schematics
{
    using DevExpress.XtraEditors;
    using IXLAVO.Util;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// Asks for the user name and password a web site wants (the browser's sign-in prompt). The
    /// browser shows it without waiting and reads Username and Password when it closes with OK.
    /// </summary>
    public class SetLoginDetailsForm : XtraForm
    {
        private LabelControl lblMessage;
        private TextEdit txtUsername;
        private TextEdit txtPassword;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        public SetLoginDetailsForm(string message)
        {
            this.InitializeComponent();
            this.lblMessage.Text = message;
        }

        public string Username => this.txtUsername.Text;

        public string Password => this.txtPassword.Text;

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Shown modeless, so the result is set and the form closed here.
            base.DialogResult = DialogResult.OK;
            base.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            base.DialogResult = DialogResult.Cancel;
            base.Close();
        }

        private void InitializeComponent()
        {
            this.lblMessage = new LabelControl();
            this.txtUsername = new TextEdit();
            this.txtPassword = new TextEdit();
            this.labelControl1 = new LabelControl();
            this.labelControl2 = new LabelControl();
            this.btnOK = new SimpleButton();
            this.btnCancel = new SimpleButton();
            base.SuspendLayout();
            this.lblMessage.Location = new System.Drawing.Point(12, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(0x127, 0x1a);
            this.txtUsername.Location = new System.Drawing.Point(0x5b, 0x30);
            this.txtUsername.Name = "txtUsername";
            this.txtUsername.Size = new System.Drawing.Size(0xbb, 20);
            this.txtUsername.TabIndex = 0;
            this.txtPassword.Location = new System.Drawing.Point(0x5b, 0x4b);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Properties.PasswordChar = '*';
            this.txtPassword.Size = new System.Drawing.Size(0xbb, 20);
            this.txtPassword.TabIndex = 1;
            this.labelControl1.Location = new System.Drawing.Point(0x19, 0x33);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Text = TS.Translate("Username");
            this.labelControl2.Location = new System.Drawing.Point(0x19, 0x4e);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Text = TS.Translate("Password");
            this.btnOK.Location = new System.Drawing.Point(0x67, 0x65);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(0x4b, 0x17);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = TS.Translate("OK");
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Location = new System.Drawing.Point(0xb8, 0x65);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(0x4b, 0x17);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = TS.Translate("Cancel");
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            base.AcceptButton = this.btnOK;
            base.CancelButton = this.btnCancel;
            base.ClientSize = new System.Drawing.Size(0x13f, 0x85);
            base.Controls.Add(this.lblMessage);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnOK);
            base.Controls.Add(this.labelControl2);
            base.Controls.Add(this.labelControl1);
            base.Controls.Add(this.txtPassword);
            base.Controls.Add(this.txtUsername);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "SetLoginDetailsForm";
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = TS.Translate("Login Details");
            base.ResumeLayout(false);
        }
    }
}
