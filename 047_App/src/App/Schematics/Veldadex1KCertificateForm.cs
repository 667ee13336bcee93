using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Asks for the VELDADEX activation details (company name, client ID, activation code and the
    /// expected thumbprint) that a certificate request for the given handler carries.
    /// </summary>
    public class Veldadex1KCertificateForm : XtraForm
    {
        private readonly PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false };
        private readonly SimpleButton okButton = new SimpleButton { Text = TS.Translate("OK"), DialogResult = DialogResult.OK, Dock = DockStyle.Right };
        private readonly SimpleButton cancelButton = new SimpleButton { Text = TS.Translate("Cancel"), DialogResult = DialogResult.Cancel, Dock = DockStyle.Right };

        public Veldadex1KCertificateForm(Veldadex1KElevatorIntegrationServiceSettings settings)
        {
            Settings = settings;
            Text = TS.Translate("Generate VELDADEX 1000 Certificate");
            Width = 500;
            Height = 320;
            StartPosition = FormStartPosition.CenterParent;
            var buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 32 };
            buttons.Controls.Add(okButton);
            buttons.Controls.Add(cancelButton);
            Controls.Add(grid);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            grid.SelectedObject = Request;
        }

        /// <summary>The handler the certificate is for.</summary>
        public Veldadex1KElevatorIntegrationServiceSettings Settings { get; }

        /// <summary>The details entered.</summary>
        public Veldadex1KGenerateCertificateRequest Request { get; } = new Veldadex1KGenerateCertificateRequest();
    }
}
