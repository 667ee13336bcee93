/*
 * Lets a user pick a card number and have an external credential generator produce an image
 * credential, then shows that image and card number. Setting Device keeps the config only when it
 * is an ImageCredentialModule, enables or disables the whole layout, and clears any earlier
 * credential. Initialize has to supply the manager and generator before the button is used,
 * because the click handler calls the generator directly. A click turns the prompt result and card
 * template into GenerateImageCredentialParams, calls the generator behind a wait form, stores the
 * result and redraws the display. GetCredentialData then hands that stored credential to the
 * caller.
 */
using DevExpress.Utils;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using DevExpress.XtraEditors.ViewInfo;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraLayout;
using System.IO;
using System.Drawing;
using CardTemplate = IXLAVO.Integriti.DbObjects.CardTemplate;
using DevExpress.XtraEditors.Controls;
using IXLAVO.Integriti.Common;
using IXLAVO.Util;

namespace App.Schematics
{
    public partial class ImageCredentialAcquireControl : DevExpress.XtraEditors.XtraUserControl, IAcquireControl
    {
        public ImageCredentialAcquireControl()
        {
            InitializeComponent();
        }

        #region Properties

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public System.Type ModuleType { get { return typeof(IXLAVO.Integriti.DbObjects.Integrations.ImageCredentialModule); } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ExternalCredentialType> SupportedCredentialTypes { get { return new List<ExternalCredentialType> { ExternalCredentialType.ImageCredential }; } }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SupportsImageCredentials { get { return true; } }

        /// <summary>
        /// Any IntegratedDevice that is not an ImageCredentialModule becomes null here, which
        /// disables the layout and makes the generate click do nothing.
        /// </summary>
        private ImageCredentialModule m_deviceConfig = null;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IntegratedDevice Device
        {
            get
            {
                return m_deviceConfig;
            }
            set
            {
                m_deviceConfig = value as ImageCredentialModule;
                // Assigning a device discards the previously generated credential, so a credential
                // never carries over to another module.
                UpdateDeviceConfig();
            }
        }

        /// <summary>
        /// Provides the user interface with a copy of the device info
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DeviceInfo DeviceInfo { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid UpdateExternalCredentialSessionId { get; set; } = Guid.Empty;
        #endregion Properties

        /// <summary>
        /// Set if the user is applying a customer template, and we need to link in a Third Party User ID to a newly generated Credential
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ThirdPartyEntityId ExistingThirdPartyUserId { get; set; } = null;
        private User m_manager = null;
        private IExternalCredentialGenerator m_credGen = null;

        #region Ui Events

        /// <summary>
        /// Initialize the user interaction.
        /// </summary>
        /// <param name="manager">The user who will authenticate against the Third Party solution. Cant be null</param>
        public void Initialize(User manager, IExternalCredentialGenerator credGen, ExternalCredentialAcquireControl parentControl)
        {
            // The click handler uses both of these, so this must run before the generate button is
            // clicked.
            m_manager = manager;
            m_credGen = credGen;
        }

        void UpdateDeviceConfig()
        {
            // Disabling Root disables the picture and the button together. Clearing happens only
            // when a module is present.
            Root.Enabled = m_deviceConfig != null;
            if (m_deviceConfig == null)
            {
                return;
            }

            m_generatedCredential = null;
            UpdateImageCredentialDisplay(null);
        }

        public void ResetState()
        { }

        void UpdateImageCredentialDisplay(ExternalCredentialData cred)
        {
            // With no credential, the label shows a single space in place of the designer's
            // placeholder text.
            lblAllocatedCardNumber.Text = cred?.ExternalCardNumber ?? " ";

            var crypto = new IXLAVO.Util.EasyCrypto(ExternalCredentialAcquireControl.EncryptionKey);
            // Plain CredentialData wins. Only when it is null are the encrypted bytes
            // base64-encoded, decrypted with the shared key, and the returned string
            // base64-decoded back into image bytes. A null cred yields null, which clears the
            // picture.
            var decryptedCredData = cred == null ? null : cred.CredentialData ?? Convert.FromBase64String(crypto.Decrypt(Convert.ToBase64String(cred.CredentialDataEncrypted), "IDontCare", null));

            if (decryptedCredData != null)
            {
                using (MemoryStream ms = new MemoryStream(decryptedCredData))
                {
                    // The image is copied into a new Bitmap so the displayed picture stays usable
                    // after the stream is disposed at the end of these using blocks.
                    using (var streamImage = new System.Drawing.Bitmap(ms))
                        pictureEditImageCredential.Image = new System.Drawing.Bitmap(streamImage);
                }
            }
            else
            {
                pictureEditImageCredential.Image = null;
            }
            // Once a credential is shown, the button caption switches to "Regenerate Credential".
            btnGenerateCredential.Text = cred == null ? TS.Translate("Generate Credential") : TS.Translate("Regenerate Credential");
        }

        #endregion Ui Events

        #region Get and Set interface functions

        private void btnGenerateCredential_Click(object sender, EventArgs e)
        {
            if (m_deviceConfig == null)
                return;

            // Item1 is an optional card whose CardType and CardDataHex override the defaults, and
            // Item2 is the chosen number. A blank or whitespace number ends the click without
            // generating anything.
            var allocResult = CreateCardForm.PromptForNewCard(m_manager, m_deviceConfig);
            if (string.IsNullOrWhiteSpace(allocResult.Item2))
                return;

            // The card's own type takes priority over the module's GenerationCardTemplate. If both
            // are null, both lengths stay null and the site code becomes "".
            var template = allocResult.Item1?.CardType ?? m_deviceConfig.GenerationCardTemplate;
            var request = new GenerateImageCredentialParams()
            {
                DesiredCardNumber = allocResult.Item2,
                CardNumberLength = template?.Format?.CardNumberLength,
                DesiredSiteCode = template?.SiteCodeNumber.ToString() ?? "",
                SiteCodeLength = template?.Format?.SiteCodeLength,
                DesiredCardData = allocResult.Item1?.CardDataHex ??
                       IXLAVO.Integriti.Common.Util.GenerateDesiredCardData(template, allocResult.Item2)
            };
            try
            {
                using (var d = new WaitFormScope(ParentForm, TS.Translate("Generating Credential"), TS.Translate("Generating Image Credential, please wait...")))
                {
                    // A null response or a null GeneratedCredential stores null, so the display
                    // shows no credential and GetCredentialData returns an empty list.
                    m_generatedCredential = m_credGen.GenerateCredential(DeviceInfo, request, m_manager, ExistingThirdPartyUserId?.ThirdPartyId)?.GeneratedCredential;

                    UpdateImageCredentialDisplay(m_generatedCredential);
                }
            }
            catch (Exception ex)
            {
                // If generation throws, the assignment never happens and the earlier credential is
                // kept. If the display step throws, the new credential is already stored.
                DevExpress.XtraEditors.XtraMessageBox.Show(ex.Message, TS.Translate("Unable to Generate Credential"));
            }
        }

        /// <summary>
        /// Returns a list holding zero or one credential.
        /// </summary>
        public List<ExternalCredentialData> GetCredentialData()
        {
            if (m_generatedCredential == null)
                return new List<ExternalCredentialData>();

            return new List<ExternalCredentialData>() {m_generatedCredential };
        }


        /// <summary>
        /// This control tracks no sessions, so it reports an empty list here and Guid.Empty below.
        /// </summary>
        public List<Guid> GetSessionIds()
        {
            return new List<Guid>();
        }

        public Guid EmptySessionId()
        {
            return Guid.Empty;
        }
        #endregion Get and Set interface functions

        /// <summary>
        /// Set only by a generate click and cleared whenever a non-null device is assigned.
        /// </summary>
        private ExternalCredentialData m_generatedCredential = null;
    }
}
