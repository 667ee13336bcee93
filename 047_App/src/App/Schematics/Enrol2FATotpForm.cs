namespace App.Schematics
{
    using DevExpress.XtraEditors;
    using Google.Authenticator;
    using IXLAVO.Integriti.DbObjects;
    using IXLAVO.Util;
    using System;
    using System.Drawing;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Enrols an operator for authenticator-app (TOTP) two-factor sign-in: shows a new key as a QR
    /// code and as text, and sends it with the code the app shows to the server, which keeps the
    /// key only when the code matches. Closes with OK once the server has stored the key.
    /// </summary>
    public class Enrol2FATotpForm : XtraForm
    {
        private readonly Operator operatorToEnrol;
        private readonly byte[] key;
        private PictureEdit imgQRCode;
        private TextEdit txtManualKey;
        private TextEdit txtCode;
        private LabelControl lblCode;
        private SimpleButton btnOK;
        private SimpleButton btnCancel;

        public Enrol2FATotpForm(Operator enrolOperator)
        {
            operatorToEnrol = enrolOperator;
            InitializeComponent();

            // The key is the text of a new GUID, passed as text (not Base32) as the other TOTP setup does.
            string secret = Guid.NewGuid().ToString("N");
            key = Encoding.UTF8.GetBytes(secret);
            SetupCode setup = new TwoFactorAuthenticator().GenerateSetupCode("Integriti", enrolOperator.Name ?? enrolOperator.ID.ToString(), secret, false);
            txtManualKey.Text = setup.ManualEntryKey;
            string png = setup.QrCodeSetupImageUrl.Substring(setup.QrCodeSetupImageUrl.IndexOf(',') + 1);
            imgQRCode.Image = Image.FromStream(new MemoryStream(Convert.FromBase64String(png)));
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                // On failure (wrong code) the dialog stays open so another code can be tried.
                ClientContext.ClientSession.Services.OperatorAdmin.EnrolSomeoneElses2FATotpData(operatorToEnrol.ID, key, txtCode.Text);
                MessageBox.Show(TS.Translate("Operator has been enrolled for 2FA successfully."), "Enrolment Successful", MessageBoxButtons.OK);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception enrolException)
            {
                MessageBox.Show(TS.TranslateFS("2FA Enrolment error:\r\n\r\n{0}", enrolException.Message), "Two-Factor Authentication Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            imgQRCode = new PictureEdit();
            txtManualKey = new TextEdit();
            txtCode = new TextEdit();
            lblCode = new LabelControl();
            btnOK = new SimpleButton();
            btnCancel = new SimpleButton();
            SuspendLayout();
            imgQRCode.Location = new Point(12, 12);
            imgQRCode.Size = new Size(256, 256);
            imgQRCode.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
            imgQRCode.Properties.ReadOnly = true;
            txtManualKey.Location = new Point(12, 276);
            txtManualKey.Size = new Size(256, 20);
            txtManualKey.Properties.ReadOnly = true;
            lblCode.Location = new Point(12, 307);
            lblCode.Text = TS.Translate("Code:");
            txtCode.Location = new Point(60, 304);
            txtCode.Size = new Size(208, 20);
            btnOK.Location = new Point(112, 336);
            btnOK.Size = new Size(75, 23);
            btnOK.Text = TS.Translate("OK");
            btnOK.Click += btnOK_Click;
            btnCancel.Location = new Point(193, 336);
            btnCancel.Size = new Size(75, 23);
            btnCancel.Text = TS.Translate("Cancel");
            btnCancel.Click += btnCancel_Click;
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(280, 371);
            Controls.AddRange(new Control[] { imgQRCode, txtManualKey, lblCode, txtCode, btnOK, btnCancel });
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmEnrol2FATotp";
            StartPosition = FormStartPosition.CenterParent;
            Text = TS.Translate("Enrol Two-Factor Authentication");
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
