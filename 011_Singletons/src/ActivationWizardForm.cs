/*
 * Runs a licence activation wizard over an RPC licensing service. The public constructor builds
 * the pages and loads the current licence info into the serial-number and registration-code boxes.
 * Each page's Validating handler does the real work (apply a product key, activate online,
 * activate with contact details, apply licence keys) and blocks the move if it fails.
 * SelectedPageChanging then redirects forward moves using the chosen option and activationResult.
 * activationResult is the shared state: ActivateOnline and ActivateWithContact set it,
 * ProcessActivationResult may clear it, and HandleActivationResult reads it.
 */
using IXLAVO.Util;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.RPC;
using System;
using System.Windows.Forms;
using System.Diagnostics;
using IXLAVO.Skytunnel.Common.Licensing;
namespace Singletons
{
    public partial class ActivationWizardForm : Form
    {
        /// <summary>
        /// Only builds the controls; the public constructor chains here so the edits exist before
        /// LoadLicenseInfo writes to them.
        /// </summary>
        private ActivationWizardForm()
        {
            InitializeComponent();
        }

        ClientRPCConnection connection;
        ILicensingServices licensingServices;
        IXLAVO.Integriti.SharedTypes.RPCInterfaces.SoftwareLicenseInfo licenseInfo;
        /// <summary>
        /// Last online response. It stays null until a call succeeds, keeps its old value when a
        /// call throws, and is reset to null when the returned keys cannot be applied.
        /// </summary>
        IXLAVO.Integriti.Web.ActivationResult activationResult;
        IContactReader contactReader;

        public ActivationWizardForm(ClientRPCConnection rpcConnection) : this()
        {
            connection = rpcConnection;
            licensingServices = rpcConnection.GetDefaultHandler<ILicensingServices>();
            // The same licensing handler backs both the online activation calls and the contact
            // editor's data.
            contactReader = new IContactReader(licensingServices);
            LoadLicenseInfo();
        }

        /// <summary>
        /// Called again after every key is applied, so the serial number and request code shown on
        /// later pages (and in the QR code) match the service's current state.
        /// </summary>
        void LoadLicenseInfo()
        {
            licenseInfo = licensingServices.GetSoftwareLicenseInfo();

            serialNumberEdit.Text = licenseInfo.ProductKey;
            manualSerialNumberEdit.Text = licenseInfo.ProductKey;
            registrationCodeEdit.Text = licenseInfo.ActivationRequestCode;
        }

        /// <summary>
        /// Only forward moves are redirected; Back uses the wizard's normal history.
        /// </summary>
        private void wizardControl_SelectedPageChanging(object sender, DevExpress.XtraWizard.WizardPageChangingEventArgs e)
        {
            if (e.Direction != DevExpress.XtraWizard.Direction.Forward)
            {
                return;
            }

            if (e.PrevPage == activationMethodPage)
            {
                // The four options share RadioGroupIndex 1, so at most one is checked. When online
                // is checked, none of the branches below fire, and the page chosen by
                // HandleActivationResult stands.
                if (onlineOption.Checked)
                {
                    HandleActivationResult(e);
                }

                if (enterKeysOption.Checked)
                {
                    e.Page = keyEntryPage;
                }
                else if (offlineOption.Checked)
                {
                    e.Page = qrCodePage;
                }
                else if (manualOption.Checked)
                {
                    e.Page = manualActivationPage;
                }
            }

            // The QR and manual pages both lead only to key entry, where the keys obtained
            // elsewhere are typed in.
            if (e.PrevPage == manualActivationPage || e.PrevPage == qrCodePage)
            {
                e.Page = keyEntryPage;
            }

            if (e.PrevPage == contactPage)
            {
                HandleActivationResult(e);
            }

            // Rebuilt on every entry so the code matches the current serial number and request
            // code.
            if (e.Page == qrCodePage)
            {
                UpdateQrCode();
            }
        }

        /// <summary>
        /// Reads activationResult.Type without a null check. It relies on the calling page's
        /// Validating handler having rejected the move when the result is null. The default case
        /// keeps the wizard's own target, which is the next entry in Pages order.
        /// </summary>
        void HandleActivationResult(DevExpress.XtraWizard.WizardPageChangingEventArgs e)
        {
            switch (activationResult.Type)
            {
                case IXLAVO.Integriti.Web.ActivationResult.ResponseType.DisableOnlineRegistration:
                    e.Cancel = true;
                    break;

                case IXLAVO.Integriti.Web.ActivationResult.ResponseType.RequiresRegistration:
                    if (contactReader != null) contactEditor.LoadContact(contactReader, serialNumberEdit.Text);
                    e.Page = contactPage;
                    break;

                case IXLAVO.Integriti.Web.ActivationResult.ResponseType.ActivatedOk:
                    e.Page = completionPage;
                    break;

                case IXLAVO.Integriti.Web.ActivationResult.ResponseType.ManualKeyEntry:
                    e.Page = keyEntryPage;
                    break;

                default:
                    break;
            }

            // The completion page is shown only after EnsureActivated succeeds. A
            // NotActivatedException shows its message and sends the user to key entry instead.
            if (e.Page == completionPage)
            {
                try
                {
                    licensingServices.EnsureActivated();
                }
                catch (IXLAVO.Integriti.SharedTypes.Exceptions.NotActivatedException ex)
                {
                    MessageBox.Show(this, ex.Message, TS.Translate(ResourceStrings.ReadString(15017)), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    e.Page = keyEntryPage;
                }
            }
        }

        /// <summary>
        /// For example, if the service disables online registration, the move is refused and the
        /// offline option is selected. The user's next click on Next then goes to the QR page
        /// without another online call.
        /// </summary>
        private void activationMethodPage_Validating(object sender, DevExpress.XtraWizard.WizardPageValidatingEventArgs e)
        {
            if (e.Direction != DevExpress.XtraWizard.Direction.Forward)
            {
                return;
            }

            if (onlineOption.Checked)
            {
                ActivateOnline();

                if (activationResult == null || activationResult.Type == IXLAVO.Integriti.Web.ActivationResult.ResponseType.DisableOnlineRegistration)
                {
                    offlineOption.Checked = true;
                    e.Valid = false;
                }
            }
        }

        /// <summary>
        /// A null or disabled result keeps the user on the contact page so the details can be
        /// corrected or the attempt repeated.
        /// </summary>
        private void contactPage_Validating(object sender, DevExpress.XtraWizard.WizardPageValidatingEventArgs e)
        {
            if (e.Direction != DevExpress.XtraWizard.Direction.Forward)
            {
                return;
            }

            ActivateWithContact(contactEditor.Contact);

            if (activationResult == null || activationResult.Type == IXLAVO.Integriti.Web.ActivationResult.ResponseType.DisableOnlineRegistration)
            {
                e.Valid = false;
            }
        }

        private void UpdateQrCode()
        {
            // The format string receives the serial number as argument 0 and the registration code
            // as argument 1.
            qrCodeControl.Text = string.Format
                (
                    ResourceStrings.ReadString(15050),
                    manualSerialNumberEdit.Text,
                    registrationCodeEdit.Text
                );
        }

        private void wizardControl_CancelClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Close();
        }

        private void wizardControl_FinishClick(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Close();
        }

        private void serialNumberEdit_EditValueChanged(object sender, System.EventArgs e)
        {
            // Next stays disabled until the text is classed as a software key.
            welcomePage.AllowNext = KeyFormatter.GetKeyFormatType(serialNumberEdit.Text) == LicenseKeyFormatType.SoftwareKey;
        }

        private void welcomePage_Validating(object sender, DevExpress.XtraWizard.WizardPageValidatingEventArgs e)
        {
            try
            {
                // The key is applied before leaving the page, and the info is reloaded so the
                // request code used by later pages belongs to this key.
                licensingServices.ApplyProductKey(serialNumberEdit.Text);
                LoadLicenseInfo();
                e.Valid = true;
            }
            catch (Exception x)
            {
                MessageBox.Show(this, x.Message, TS.Translate(ResourceStrings.ReadString(15175)), MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Valid = false;
            }
        }

        /// <summary>
        /// Shared by both key boxes. The second key is optional. For example, a valid first key
        /// with an empty second enables Next, while a non-empty second key must also be a software
        /// key.
        /// </summary>
        private void licenseKeyEdit_EditValueChanged(object sender, System.EventArgs e)
        {
            bool isValid = KeyFormatter.GetKeyFormatType(licenseKeyEdit.Text) == LicenseKeyFormatType.SoftwareKey;
            if (isValid && !string.IsNullOrEmpty(secondLicenseKeyEdit.Text))
            {
                isValid = KeyFormatter.GetKeyFormatType(secondLicenseKeyEdit.Text) == LicenseKeyFormatType.SoftwareKey;
            }
            keyEntryPage.AllowNext = isValid;
        }

        private void keyEntryPage_Validating(object sender, DevExpress.XtraWizard.WizardPageValidatingEventArgs e)
        {
            if (e.Direction == DevExpress.XtraWizard.Direction.Backward)
            {
                return;
            }

            // Any direction other than Backward applies the keys, and a failure keeps the wizard
            // on this page.
            e.Valid = ApplyLicenseKeys(licenseKeyEdit.Text, secondLicenseKeyEdit.Text);
        }

        /// <summary>
        /// The wait form is closed on both the success and failure paths before any message box
        /// appears. Errors from Disconnect are ignored so they don't discard a result already
        /// received.
        /// </summary>
        void ActivateWithContact(IXLAVO.Integriti.Web.ContactDetails contact)
        {
            try
            {
                this.splashScreenManager.ShowWaitForm();
                activationResult = contactReader.ActivateWithContact(
                                                    serialNumberEdit.Text,
                                                    registrationCodeEdit.Text,
                                                    contact
                                                  );

                try
                {
                    contactReader.Disconnect();
                }
                catch (Exception)
                {
                }
            }
            catch (Exception ex)
            {
                this.splashScreenManager.CloseWaitForm();
                MessageBox.Show(this, string.Format(ResourceStrings.ReadString(15214), ex.Message), TS.Translate(ResourceStrings.ReadString(15317)));
                return;
            }

            this.splashScreenManager.CloseWaitForm();

            if (activationResult != null)
            {
                ProcessActivationResult();
            }
        }

        /// <summary>
        /// Same flow as ActivateWithContact without contact details. A thrown call leaves
        /// activationResult unchanged and uses a different message title.
        /// </summary>
        void ActivateOnline()
        {
            try
            {
                this.splashScreenManager.ShowWaitForm();
                activationResult = contactReader.Activate(
                                                    serialNumberEdit.Text,
                                                    registrationCodeEdit.Text
                                                );
                try
                {
                    contactReader.Disconnect();
                }
                catch (Exception)
                {
                }
            }
            catch (Exception ex)
            {
                this.splashScreenManager.CloseWaitForm();
                MessageBox.Show(this, string.Format(ResourceStrings.ReadString(15214), ex.Message), TS.Translate(ResourceStrings.ReadString(15368)));
                return;
            }

            this.splashScreenManager.CloseWaitForm();

            if (activationResult != null)
            {
                ProcessActivationResult();
            }
        }

        /// <summary>
        /// Shows any server message, then opens the redirect only when it is an absolute mailto
        /// URI; other schemes are ignored. For ActivatedOk it also applies the returned keys.
        /// </summary>
        void ProcessActivationResult()
        {
            if (!string.IsNullOrEmpty(activationResult.DisplayMessage))
            {
                MessageBox.Show(this, activationResult.DisplayMessage);
            }

            if (!string.IsNullOrEmpty(activationResult.RedirectURI))
            {
                Uri emailUri;
                if (Uri.TryCreate(activationResult.RedirectURI, UriKind.Absolute, out emailUri) &&
                    string.Equals(emailUri.Scheme, Uri.UriSchemeMailto, StringComparison.OrdinalIgnoreCase))
                {
                    try
                    {
                        System.Diagnostics.Process.Start(emailUri.AbsoluteUri);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            if (activationResult.Type == IXLAVO.Integriti.Web.ActivationResult.ResponseType.ActivatedOk && !ApplyLicenseKeys(activationResult.ActivationKey, activationResult.VersionLicense))
            {
                // Clearing the result makes the page's Validating handler refuse the move, since
                // it treats null as failure.
                activationResult = null;
            }
        }

        /// <summary>
        /// The first key is required and the second is applied only when it is non-empty. Returns
        /// false after showing the error, and firstKeyApplied picks the title so the user can tell
        /// which key failed.
        /// </summary>
        bool ApplyLicenseKeys(string licenseKey, string secondLicenseKey)
        {
            var firstKeyApplied = false;

            try
            {
                licensingServices.ApplySoftwareLicenseKey(licenseKey);

                firstKeyApplied = true;

                if (!string.IsNullOrEmpty(secondLicenseKey))
                {
                    licensingServices.ApplySoftwareLicenseKey(secondLicenseKey);
                }

                LoadLicenseInfo();

                return true;
            }
            catch (Exception x)
            {
                MessageBox.Show(this, x.Message,
                                firstKeyApplied ?
                                 TS.Translate(ResourceStrings.ReadString(15460)) :
                                 TS.Translate(ResourceStrings.ReadString(15415)), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }
    }
}
