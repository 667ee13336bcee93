/*
 * When the license keys control reports a new license, the form puts its product key in the
 * read-only box, reloads client seats and updates feature totals. Ctrl+F4 closes the form, and
 * closing it unhooks that handler.
 */
using System.Windows.Forms;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;

namespace App.Schematics
{
	public partial class LicenseManagerForm : global::DevExpress.XtraEditors.XtraForm
	{
		public LicenseManagerForm()
		{
			InitializeComponent();
			ctlLicenseKeys1.LicenseChanged += ctlLicenseKeys1_LicenseChanged;
		}

		private void ctlLicenseKeys1_LicenseChanged(object s, SoftwareLicenseInfo licenseInfo)
		{
			((global::System.Windows.Forms.Control)m_txtProductKey).Text = licenseInfo.ProductKey;
			ctlClientSeatLicenses1.LoadSeats();
			ctlFeatureLicenseTotals1.UpdateLicense(licenseInfo);
		}

		private void frmLicenseManager_KeyUp(object sender, KeyEventArgs e)
		{
			// The designer sets KeyPreview, so the form sees this key while a child control has
			// focus.
			if (e.Control && e.KeyCode == Keys.F4)
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				Close();
			}
		}

		private void frmLicenseManager_FormClosed(object sender, FormClosedEventArgs e)
		{
			ctlLicenseKeys1.LicenseChanged -= ctlLicenseKeys1_LicenseChanged;
		}
	}
}
