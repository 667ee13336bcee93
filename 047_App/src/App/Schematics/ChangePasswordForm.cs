using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Changes a password on the server: the signed-in operator's own (old password asked for),
    /// or, opened for another operator, that operator's (no old password). With forceChange the
    /// operator must change it: closing the form without doing so answers Abort.
    /// </summary>
    public class ChangePasswordForm : XtraForm
    {
        private readonly Operator m_otherOperator;
        private readonly bool m_forceChange;
        private LabelControl lblOld;
        private LabelControl lblNew;
        private LabelControl lblConfirm;
        private TextEdit txtOld;
        private TextEdit txtNew;
        private TextEdit txtConfirm;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        public ChangePasswordForm(bool forceChange)
        {
            m_forceChange = forceChange;
            InitializeComponent();
        }

        public ChangePasswordForm(Operator otherOperator) : this(false)
        {
            m_otherOperator = otherOperator;
            lblOld.Visible = false;
            txtOld.Visible = false;
            Text = TS.TranslateFS("Change Password: {0}", otherOperator);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (m_forceChange && DialogResult != DialogResult.OK)
                DialogResult = DialogResult.Abort;
            base.OnFormClosing(e);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!txtNew.Text.Equals(txtConfirm.Text))
            {
                MessageBox.Show(TS.Translate("Your Password could not be changed:\r\n\r\nThe new passwords you entered did not match"), "Error Changing Password", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            try
            {
                if (m_otherOperator != null)
                    ClientContext.ClientSession.Services.OperatorAdmin.ChangeSomeoneElsesPassword(m_otherOperator.ID, txtNew.Text);
                else
                    ClientContext.ClientSession.Services.OperatorAdmin.ChangePassword(txtNew.Text, txtOld.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(TS.Translate("Your Password could not be changed:\r\n\r\n") + ex.Message, "Error Changing Password", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.lblOld = new LabelControl();
            this.lblNew = new LabelControl();
            this.lblConfirm = new LabelControl();
            this.txtOld = new TextEdit();
            this.txtNew = new TextEdit();
            this.txtConfirm = new TextEdit();
            this.btnOK = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.SuspendLayout();
            this.lblOld.Location = new System.Drawing.Point(12, 15);
            this.lblOld.Text = TS.Translate("Current Password:");
            this.lblNew.Location = new System.Drawing.Point(12, 41);
            this.lblNew.Text = TS.Translate("New Password:");
            this.lblConfirm.Location = new System.Drawing.Point(12, 67);
            this.lblConfirm.Text = TS.Translate("Confirm Password:");
            this.txtOld.Location = new System.Drawing.Point(130, 12);
            this.txtOld.Name = "txtOld";
            this.txtOld.Properties.UseSystemPasswordChar = true;
            this.txtOld.Size = new System.Drawing.Size(200, 20);
            this.txtNew.Location = new System.Drawing.Point(130, 38);
            this.txtNew.Name = "txtNew";
            this.txtNew.Properties.UseSystemPasswordChar = true;
            this.txtNew.Size = new System.Drawing.Size(200, 20);
            this.txtConfirm.Location = new System.Drawing.Point(130, 64);
            this.txtConfirm.Name = "txtConfirm";
            this.txtConfirm.Properties.UseSystemPasswordChar = true;
            this.txtConfirm.Size = new System.Drawing.Size(200, 20);
            this.btnOK.Location = new System.Drawing.Point(174, 98);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = TS.Translate("OK");
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(255, 98);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = TS.Translate("Cancel");
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(344, 133);
            this.Controls.AddRange(new Control[] { this.lblOld, this.lblNew, this.lblConfirm, this.txtOld, this.txtNew, this.txtConfirm, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangePasswordForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = TS.Translate("Change Password");
            this.ResumeLayout(false);
        }
    }

    /// <summary>Shows a newly generated two-factor backup code once, for the operator to note down.</summary>
    public class BackupCodeForm : XtraForm
    {
        private LabelControl lblInfo;
        private TextEdit txtCode;
        private SimpleButton btnOK;

        public BackupCodeForm(string backupCode)
        {
            InitializeComponent();
            txtCode.Text = backupCode;
        }

        private void InitializeComponent()
        {
            this.lblInfo = new LabelControl();
            this.txtCode = new TextEdit();
            this.btnOK = new SimpleButton();
            this.SuspendLayout();
            this.lblInfo.Location = new System.Drawing.Point(12, 12);
            this.lblInfo.Text = TS.Translate("Emergency backup code (it is shown only once):");
            this.txtCode.Location = new System.Drawing.Point(12, 34);
            this.txtCode.Name = "txtCode";
            this.txtCode.Properties.ReadOnly = true;
            this.txtCode.Size = new System.Drawing.Size(300, 20);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(237, 66);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = TS.Translate("OK");
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(324, 101);
            this.Controls.AddRange(new Control[] { this.lblInfo, this.txtCode, this.btnOK });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "BackupCodeForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = TS.Translate("Backup Code");
            this.ResumeLayout(false);
        }
    }
}
