using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using IXLAVO.Util;

namespace App.Schematics
{
    /// <summary>
    /// Writes a card on an external encoder of a credential generator: the operator allocates the
    /// card number, the generator encodes it (on the client or through the server's session) and
    /// the host is told to save.
    /// </summary>
    public class ExternalEncoderCredentialAcquireControl : XtraUserControl, IAcquireControl
    {
        private ExternalEncoderDevice m_device;
        private User m_user;
        private IExternalCredentialGenerator m_credGen;
        private ICredentialAcquireHost m_host;
        private ExternalCredentialSummary m_encoded;
        private readonly SimpleButton btnEncode;
        private readonly LabelControl lblEncodedCard;

        public ExternalEncoderCredentialAcquireControl()
        {
            lblEncodedCard = new LabelControl { Dock = DockStyle.Top, Text = TS.Translate("No Card Encoded") };
            btnEncode = new SimpleButton { Dock = DockStyle.Top, Text = TS.Translate("Encode Card"), Enabled = false };
            btnEncode.Click += btnEncode_Click;
            Controls.Add(lblEncodedCard);
            Controls.Add(btnEncode);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Type ModuleType => typeof(ExternalEncoderDevice);
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ExternalCredentialType> SupportedCredentialTypes => new List<ExternalCredentialType> { ExternalCredentialType.ExternalEncoder };
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SupportsImageCredentials => false;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DeviceInfo DeviceInfo { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ThirdPartyEntityId ExistingThirdPartyUserId { get; set; }
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid UpdateExternalCredentialSessionId { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IntegratedDevice Device
        {
            get => m_device;
            set
            {
                m_device = value as ExternalEncoderDevice;
                m_encoded = null;
                btnEncode.Enabled = m_device != null;
                lblEncodedCard.Text = TS.Translate("No Card Encoded");
                if (m_device != null && IXLAVO.Integriti.Integration.Client.Util.GetPreferredGenerateExternalCredentialRunMode(m_credGen, DeviceInfo) == GenerateExternalCredentialRunMode.Server)
                    ResetState();
            }
        }

        public void Initialize(User user, IExternalCredentialGenerator credGen, ExternalCredentialAcquireControl acquireControl = null)
        {
            m_user = user;
            m_credGen = credGen;
            m_host = acquireControl;
        }

        /// <summary>Opens the server's credential session for the user on the encoder.</summary>
        public void ResetState()
        {
            UpdateExternalCredentialSessionId = ClientContext.ClientSession.Services.IntegrationServices.StartUpdateExternalCredential(m_device, m_user.ID, Guid.Empty, "", false).sessionId;
        }

        private void btnEncode_Click(object sender, EventArgs e)
        {
            if (m_device == null) return;

            var allocated = CreateCardForm.PromptForNewCard(m_user, m_device);
            // A blank number means the allocation was cancelled.
            if (string.IsNullOrWhiteSpace(allocated.Item2)) return;

            var template = allocated.Item1?.CardType ?? m_device.GenerationCardTemplate;
            var request = new GenerateExternalEncoderCredentialParams
            {
                DesiredCardNumber = allocated.Item2,
                DesiredSiteCode = template?.SiteCodeNumber.ToString() ?? "",
                DesiredCardData = allocated.Item1?.CardDataHex ?? IXLAVO.Integriti.Common.Util.GenerateDesiredCardData(template, allocated.Item2)
            };
            try
            {
                using (new WaitFormScope(ParentForm, TS.Translate("Encoding Card"), TS.Translate("Present the card to the encoder, please wait...")))
                {
                    if (IXLAVO.Integriti.Integration.Client.Util.GetPreferredGenerateExternalCredentialRunMode(m_credGen, DeviceInfo) == GenerateExternalCredentialRunMode.Client)
                    {
                        var generated = m_credGen.GenerateCredential(DeviceInfo, request, m_user, ExistingThirdPartyUserId?.ThirdPartyId).GeneratedCredential;
                        m_encoded = ExternalCredentialSummary.Create(generated);
                        m_encoded.PendingSave = generated;
                    }
                    else
                    {
                        m_encoded = ClientContext.ClientSession.Services.IntegrationServices.GenerateExternalCredential(UpdateExternalCredentialSessionId, request, m_device, m_user.ID, allocated.Item1?.ID ?? Guid.Empty, UpdateExternalCredentialSessionId != Guid.Empty);
                    }
                }
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message, TS.Translate("Unable to Encode Card"));
                return;
            }

            lblEncodedCard.Text = m_encoded?.CardNumber ?? allocated.Item2;
            m_host?.SaveCredentials(true, TS.TranslateFS("Card {0} encoded for {1}.", lblEncodedCard.Text, m_user.Name), TS.Translate("Card Encoded"));
        }

        public List<ExternalCredentialData> GetCredentialData()
        {
            return m_encoded?.PendingSave == null ? new List<ExternalCredentialData>() : new List<ExternalCredentialData> { m_encoded.PendingSave };
        }

        public List<Guid> GetSessionIds()
        {
            return new List<Guid>();
        }

        public Guid EmptySessionId()
        {
            return m_encoded?.CardID ?? Guid.Empty;
        }
    }
}
