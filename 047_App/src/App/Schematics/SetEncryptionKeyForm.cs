using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Asks for an Ethernet LAN encryption key, typed twice; OK only when the two entries match.
    /// </summary>
    public class SetEncryptionKeyForm : XtraForm
    {
        private LabelControl lblKey;
        private LabelControl lblConfirm;
        private TextEdit txtKey;
        private TextEdit txtConfirm;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        public SetEncryptionKeyForm()
        {
            InitializeComponent();
        }

        /// <summary>The key entered, valid once the form closed with OK.</summary>
        public string EncryptionKey { get { return txtKey.Text; } }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (!txtKey.Text.Equals(txtConfirm.Text))
            {
                MessageBox.Show(TS.Translate("The keys you entered did not match"), TS.Translate("Set Encryption Key"), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.lblKey = new LabelControl();
            this.lblConfirm = new LabelControl();
            this.txtKey = new TextEdit();
            this.txtConfirm = new TextEdit();
            this.btnOK = new SimpleButton();
            this.btnCancel = new SimpleButton();
            this.SuspendLayout();
            this.lblKey.Location = new System.Drawing.Point(12, 15);
            this.lblKey.Text = TS.Translate("Encryption Key:");
            this.lblConfirm.Location = new System.Drawing.Point(12, 41);
            this.lblConfirm.Text = TS.Translate("Confirm Key:");
            this.txtKey.Location = new System.Drawing.Point(110, 12);
            this.txtKey.Name = "txtKey";
            this.txtKey.Properties.UseSystemPasswordChar = true;
            this.txtKey.Size = new System.Drawing.Size(220, 20);
            this.txtConfirm.Location = new System.Drawing.Point(110, 38);
            this.txtConfirm.Name = "txtConfirm";
            this.txtConfirm.Properties.UseSystemPasswordChar = true;
            this.txtConfirm.Size = new System.Drawing.Size(220, 20);
            this.btnOK.Location = new System.Drawing.Point(174, 72);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = TS.Translate("OK");
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(255, 72);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Text = TS.Translate("Cancel");
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(344, 107);
            this.Controls.AddRange(new Control[] { this.lblKey, this.lblConfirm, this.txtKey, this.txtConfirm, this.btnOK, this.btnCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SetEncryptionKeyForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = TS.Translate("Set Encryption Key");
            this.ResumeLayout(false);
        }
    }
}
