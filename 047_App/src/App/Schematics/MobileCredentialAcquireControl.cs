/*
 * Shows the mobile credential a user holds in one mobile credential pool and lets an operator
 * generate a credential and send an invite, resend the invitation, or revoke the credential.
 * Setting Device runs LoadFromDeviceInfo, which finds the user's active mobile credential from
 * that pool, may open a server session through ResetState, and fills the labels and buttons. The
 * three button handlers call the integration services or the credential generator, update
 * m_acquiredCredential, and report the outcome to the host through m_acceptControl. The host later
 * reads pending data and revoked ids back through GetCredentialData, GetSessionIds and
 * EmptySessionId. Initialize and the DeviceInfo setter must run before Device is set, because
 * LoadFromDeviceInfo reads m_user, m_credGen and DeviceInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Integriti.DbObjects;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;
using System.ComponentModel;
using Card = IXLAVO.Integriti.DbObjects.Card;
using User = IXLAVO.Integriti.DbObjects.User;
using MobileCredentialData = IXLAVO.Integriti.DbObjects.MobileCredentialData;
using MobileCredentialPool = IXLAVO.Integriti.DbObjects.Integrations.MobileCredentialPool;
using ThirdPartyEntityId = IXLAVO.Integriti.DbObjects.Integrations.ThirdPartyEntityId;
using ISendExternalCredentialChildConfig = IXLAVO.Integriti.DbObjects.Integrations.ISendExternalCredentialChildConfig;
using LayoutVisibility = DevExpress.XtraLayout.Utils.LayoutVisibility;
using IXLAVO.ORM;
using IXLAVO.Logging;

namespace App.Schematics
{
    public class MobileCredentialAcquireControl : DevExpress.XtraEditors.XtraUserControl, IAcquireControl
    {
        /// <summary>
        /// The pool this control works against; it is null when Device was given something that is
        /// not a MobileCredentialPool, and then the main group stays disabled.
        /// </summary>
        private MobileCredentialPool m_pool;
        /// <summary>
        /// The device info from the integration
        /// </summary>
        private DeviceInfo m_deviceInfo;

        /// <summary>
        /// The id of the active update external credential session
        /// </summary>
        private Guid m_updateExternalCredentialSessionId;

        /// <summary>
        /// The third party user id saved in the mobile credential system
        /// </summary>
        private ThirdPartyEntityId m_existingThirdPartyUserId;
        private IExternalCredentialGenerator m_credentialGenerator;
        private User m_user;
        /// <summary>
        /// The credential currently shown to the operator, or null when the user has none; every
        /// button's enabled state and both labels follow this field.
        /// </summary>
        private ExternalCredentialSummary m_acquiredCredential;
        /// <summary>
        /// ID of the card that carries the user's existing mobile credential, or Guid.Empty when
        /// none was found; it is passed to the server when a session starts and when a credential
        /// is removed.
        /// </summary>
        Guid m_AlreadyAllocatedCard;
        /// <summary>
        /// Host set by Initialize; it controls the Save button and receives SaveCredentials calls,
        /// and every use is null-conditional, so the control still works without a host.
        /// </summary>
        private ICredentialAcquireHost m_acceptControl;

        /// <summary>
        /// Set together with m_revokedCredentialId only when a revoke happens with no active update
        /// session, so the host can carry out the removal later.
        /// </summary>
        private bool m_revokeAccess;
        private Guid m_revokedCredentialId;

        private System.ComponentModel.IContainer components;
        private LayoutControl layoutControl1;
        private LayoutControlGroup groupControlMain;
        private SimpleButton btnRevokeCredential;
        private LayoutControlItem layoutItemResendInvitation;
        private LayoutControlItem layoutItemRevokeCredential;
        private SimpleButton btnGenerateMobileCredential;
        private LayoutControlItem layoutItemGenerateMobileCredential;
        private SimpleButton btnResendInvitation;
        private BindingSource cardBindingSource;
        private SimpleLabelItem lblAllocatedCredentialLabel;
        private SimpleLabelItem lblAllocatedCredential;
        private SimpleLabelItem lblInvitationCode;
        private SimpleLabelItem lblInvitationCodeLabel;
        private SimpleLabelItem layoutItemPoolDescritpionLabel;
        private SimpleLabelItem lblPoolDescription;
        private LayoutControlGroup layoutGroupPoolDescription;
        private LabelControl labelControl1;
        private LayoutControlItem layoutControlItem1;
        private SimpleLabelItem simpleLabelItem1;
        private SimpleLabelItem simpleLabelItem2;
        private SimpleLabelItem simpleLabelItem3;
        private SimpleLabelItem simpleLabelItem4;
        private SimpleLabelItem simpleLabelItem5;
        private SimpleLabelItem simpleLabelItem6;
        private EmptySpaceItem emptySpaceItem1;
        private EmptySpaceItem emptySpaceItem2;
        private EmptySpaceItem emptySpaceItem6;
        private LabelControl labelControl3;
        private LabelControl labelControl2;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem3;
        private LabelControl labelControl31;
        private LayoutControlItem layoutControlItem4;
        private LabelControl labelControl311;
        private LayoutControlItem layoutControlItem5;
        private EmptySpaceItem emptySpaceItem5;
        private EmptySpaceItem emptySpaceItem3;
        private EmptySpaceItem emptySpaceItem7;
        private SimpleLabelItem simpleLabelItem7;
        private SimpleLabelItem simpleLabelItem8;

        /// <summary>
        /// The main group starts disabled and is enabled only once a valid pool arrives through
        /// Device.
        /// </summary>
        public MobileCredentialAcquireControl()
        {
            InitializeComponent();
            groupControlMain.Enabled = false;
        }

        /// <summary>
        /// The type of the integration
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Type ModuleType
        {
            get { return typeof(MobileCredentialPool); }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<ExternalCredentialType> SupportedCredentialTypes
        {
            // A new list is built on every read, so callers cannot change this control's answer.
            get { return new List<ExternalCredentialType> { ExternalCredentialType.Mobile }; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool SupportsImageCredentials
        {
            get { return false; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IntegratedDevice Device
        {
            get { return m_pool; }
            set
            {
                // The "as" cast yields null for any other device type, and LoadFromDeviceInfo then
                // disables the group and returns early.
                m_pool = value as MobileCredentialPool;
                LoadFromDeviceInfo();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DeviceInfo DeviceInfo
        {
            get { return m_deviceInfo; }
            // Must be assigned before Device, because LoadFromDeviceInfo uses it to pick the run
            // mode and in its error text.
            set { m_deviceInfo = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid UpdateExternalCredentialSessionId
        {
            get { return m_updateExternalCredentialSessionId; }
            set { m_updateExternalCredentialSessionId = value; }
        }

        /// <summary>
        /// The third party user id
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ThirdPartyEntityId ExistingThirdPartyUserId
        {
            get { return m_existingThirdPartyUserId; }
            set { m_existingThirdPartyUserId = value; }
        }

        /// <summary>
        /// The Credential generator
        /// </summary>
        private IExternalCredentialGenerator m_credGen
        {
            get { return m_credentialGenerator; }
            set { m_credentialGenerator = value; }
        }

        /// <summary>
        /// Initialise this control before it is shown
        /// </summary>
        /// <param name="user">The user to be linked to the credential</param>
        /// <param name="credGen">The credGen from the selected integration</param>
        /// <param name="acquireControl">The control hosting this one</param>
        public void Initialize(User user, IExternalCredentialGenerator credGen, ExternalCredentialAcquireControl acquireControl)
        {
            m_user = user;
            m_credGen = credGen;
            // The hosting control is used through its ICredentialAcquireHost interface, and a null
            // argument leaves any earlier host in place.
            ICredentialAcquireHost host = acquireControl;
            if (host != null)
                m_acceptControl = host;
        }

        private void LoadFromDeviceInfo()
        {
            // Enabling and the null return both follow from m_pool, so with no pool the group is
            // disabled and nothing else changes.
            groupControlMain.Enabled = m_pool != null;

            if (m_pool == null) return;

            // Searches only cards whose state is in ActiveCredentialStates, and takes the first
            // Mobile credential generated by this pool. If m_user or its Cards is null, existing
            // is null and the summary starts empty.
            var existing = m_user?.Cards?.Where(c => CredentialBase.ActiveCredentialStates.Contains(c.State)).SelectMany(c => c.ExternalCredentials)
                .FirstOrDefault(c => c.ExternalCredentialType == ExternalCredentialType.Mobile && c is MobileCredentialData && m_pool.ID.Equals(((MobileCredentialData) c).GeneratedBy_ID));

            m_acquiredCredential = ExternalCredentialSummary.Create(existing);

            // Records which card holds that credential so ResetState and revoke can name it to the
            // server.
            m_AlreadyAllocatedCard = existing?.Card?.ID ?? Guid.Empty;

            // A server session is opened only in Server run mode. In Client mode no session id is
            // ever set, so revoke falls back to recording the id for the host.
            if (IXLAVO.Integriti.Integration.Client.Util.GetPreferredGenerateExternalCredentialRunMode(m_credGen, DeviceInfo) == GenerateExternalCredentialRunMode.Server)
            {
                try
                {
                    ResetState();
                }
                catch (Exception ex)
                {
                    // On failure all three buttons are disabled, the labels are reset and the
                    // method returns before SetButtonEnabledState, so no action is offered until
                    // the device is loaded again.
                    btnGenerateMobileCredential.Enabled = false;
                    btnRevokeCredential.Enabled = false;
                    btnResendInvitation.Enabled = false;

                    lblAllocatedCredential.Text = TS.Translate("No Credential Selected");
                    lblInvitationCode.Text = TS.Translate("Not Available");

                    XtraMessageBox.Show(TS.Translate("An exception was thrown starting a Credential Session using " + DeviceInfo.Name + ": Please check the log for more details."),
                        TS.Translate("Exception Starting Credential Session"),
                        MessageBoxButtons.OK, MessageBoxIcon.Warning);

                    Log.WriteException(LogLevel.Warning, ex,
                        "An exception was thrown starting a Credential Session using " + DeviceInfo.Name);
                    return;
                }
            }

            // An empty pool description is shown as a single space, and the description group is
            // hidden whenever the description is blank or whitespace.
            lblAllocatedCredential.Text = !string.IsNullOrEmpty(m_acquiredCredential?.CardNumber) ? m_acquiredCredential.CardNumber : TS.Translate("No Credential Selected");
            lblPoolDescription.Text = !string.IsNullOrEmpty(m_pool.Description) ? m_pool.Description : " ";
            layoutGroupPoolDescription.Visibility =
                    string.IsNullOrWhiteSpace(m_pool.Description) ? LayoutVisibility.Never : LayoutVisibility.Always;

            // The link code on the stored credential wins. Otherwise the code from the summary is
            // used, which ResetState may have replaced with the server's copy.
            var codeOrLink = !string.IsNullOrEmpty(existing?.CredentialLinkCode) ? existing.CredentialLinkCode : m_acquiredCredential?.CredentialLinkCode;
            lblInvitationCode.Text = !string.IsNullOrEmpty(codeOrLink) ? codeOrLink : TS.Translate("Not Available");

            SetButtonEnabledState();
        }

        /// <summary>
        /// Opens an update session for this user and card behind a wait form, stores its id, and
        /// reconciles the shown credential with the ones the server reports. It reads m_pool,
        /// m_user and m_AlreadyAllocatedCard, so it relies on LoadFromDeviceInfo having set them.
        /// </summary>
        public void ResetState()
        {
            var hasAccess = false;
            using (
                new WaitFormScope(ParentForm, TS.Translate("Loading Mobile Credentials"),
                    TS.Translate("Loading Existing Credentials")))
            {
                var start = ClientContext.ClientSession.Services.IntegrationServices.StartUpdateExternalCredential((IntegratedDevice)m_pool, m_user.ID, m_AlreadyAllocatedCard, "", false);

                // Item1 of the returned tuple is the session id that later generate and remove
                // calls pass back to the server.
                UpdateExternalCredentialSessionId = start.Item1;

                // if we received a list of existing credentials check if any match the card allocated to this user, if they do, select the correct credential in the UI
                if (start.Item3.Any())
                {
                    // Prefers the server credential whose card number matches the one held
                    // locally, and falls back to the first. For example, with local "A" and server
                    // ["B","A"] it picks "A", and with local "C" it picks "B".
                    var mobileCredential = start.Item3.FirstOrDefault(c => c.CardNumber == m_acquiredCredential?.CardNumber) ?? start.Item3.First();
                    // With no local credential, the server's is taken without asking. Otherwise
                    // the operator is asked only when the card numbers differ, and the server's is
                    // used only on Yes.
                    if (m_acquiredCredential == null || m_acquiredCredential.CardNumber != mobileCredential.CardNumber &&
                        XtraMessageBox.Show(TS.TranslateFS("Current Credential ({0}) doesn't match the credential configured in the Mobile Credential System ({1}).\r\nWould you like to use the credential from the Mobile Credential System instead?", m_acquiredCredential.CardNumber, mobileCredential.CardNumber), TS.Translate("Mobile Credential Mismatch"),
                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        m_acquiredCredential = mobileCredential;

                    // Only a credential carrying PendingSave data makes the Save button visible.
                    // An empty server list leaves hasAccess false and hides it.
                    if (m_acquiredCredential.PendingSave != null)
                        hasAccess = true;
                }
                m_acceptControl?.SetSaveButtonVisible(hasAccess);
            }

        }

        /// <summary>
        /// Generate is offered only when no credential is shown. Revoke and Resend are offered only
        /// when one is, and each also depends on the session's Card permissions: Create for
        /// Generate and Resend, Delete for Revoke.
        /// </summary>
        private void SetButtonEnabledState()
        {
            // If the user doesn't have a credential, Generate button should be enabled, because they don't have a revoke button or remove button.
            btnGenerateMobileCredential.Enabled = m_acquiredCredential == null && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(Card)).Create;

            btnRevokeCredential.Enabled = m_acquiredCredential != null && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(Card)).Delete;

            btnResendInvitation.Enabled =
                m_acquiredCredential != null && ClientContext.ClientSession.Permissions.TypePermissionsSummary.ForType(typeof(Card)).Create;
        }

        /// <summary>
        /// Checks the pool's contact-field settings, asks for contact details through
        /// SendInviteDialog, generates a credential on the client or the server, then calls OnEvent
        /// to update the labels and notify the host.
        /// </summary>
        private void btnGenerateMobileCredential_Click(object sender, EventArgs e)
        {
            if (m_pool == null) return;

            // This check runs before the try, so its exception does not reach the error message
            // box below.
            if (m_pool.Parent == null)
                throw new Exception("The Mobile Credential Pool '" + m_pool.Name +
                                    "' has no parent device. Please ensure the Pool is associated with the correct Mobile Credential System.");

            var config = m_pool as ISendExternalCredentialChildConfig;
            if (config == null) return;

            // The invitation flag and the custom field key names come from the pool's "Actual"
            // config values.
            var c = new GenerateMobileCredentialParams
            {
                SendInvitation = config.ActualSend3rdPartyInvitations,
                EmailAddressCustomFieldDefinitionKeyName = config.ActualEmailCustomFieldKeyName,
                MobileNumberCustomFieldDefinitionKeyName = config.ActualMobileNumberCustomFieldKeyName
            };

            try
            {
                // An email field key is required when the pool marks email as Required, enables
                // email invites, or supports an email custom field; otherwise a blank key is
                // allowed.
                var sendEmail = m_pool.EmailCustomFieldSupport == DevicePropertySupportMode.Required || m_pool.EmailInvitationEnabled || m_pool.SupportsEmailCustomField;

                // validate if the email exists as this is a field we really should have
                if (sendEmail && string.IsNullOrWhiteSpace(c.EmailAddressCustomFieldDefinitionKeyName))
                    throw new Exception(TS.Translate(
                        "No Email Address Custom Field. Please enter a Email Address Custom Field to the Mobile Credential Pool or Mobile Credential System."));

                // SMS needs a mobile field key only when mobile support is Required or SMS
                // invitations are enabled.
                var sendSms = m_pool.MobileCustomFieldSupport == DevicePropertySupportMode.Required || m_pool.SMSInvitationEnabled;

                // validate if the mobile number custom field exists as this is a field we really should have
                if (sendSms && string.IsNullOrWhiteSpace(c.MobileNumberCustomFieldDefinitionKeyName))
                    throw new Exception(TS.Translate(
                        "No Mobile Number Custom Field. Please enter a Mobile Number Custom Field to the Mobile Credential Pool or Mobile Credential System."));

                // Both definitions are looked up by KeyIdentifier even when that channel is not
                // used, and each is handed to the invite dialog together with its send flag.
                var emailAddressCustomFieldDefinition = ClientContext.ClientSession.DataServices.CreateQuery<CustomFieldDefinition>()
                    .Where(Filter.Equal("KeyIdentifier", c.EmailAddressCustomFieldDefinitionKeyName))
                    .FirstResult();

                var mobileCustomFieldDefinition = ClientContext.ClientSession.DataServices.CreateQuery<CustomFieldDefinition>()
                    .Where(Filter.Equal("KeyIdentifier", c.MobileNumberCustomFieldDefinitionKeyName))
                    .FirstResult();

                // If the operator cancels the invite dialog, nothing is generated and the state
                // does not change.
                if (!SendInviteDialog.ShowDialog(m_user, sendEmail, emailAddressCustomFieldDefinition, sendSms, mobileCustomFieldDefinition))
                    return;

                ExternalCredentialSummary credential;

                using (new WaitFormScope(ParentForm, TS.Translate("Generating Credential"),
                           TS.Translate("Generating Mobile Credential, please wait...")))
                {

                    // Client mode generates through m_credGen and sets PendingSave. Server mode
                    // generates within the current update session with Guid.Empty as the card.
                    if (IXLAVO.Integriti.Integration.Client.Util.GetPreferredGenerateExternalCredentialRunMode(m_credGen, DeviceInfo) ==
                        GenerateExternalCredentialRunMode.Client)
                        credential = GenerateCredentialNoApiHelper(c);
                    else
                        credential = ClientContext.ClientSession.Services.IntegrationServices.GenerateExternalCredential(
                            UpdateExternalCredentialSessionId, c, (IntegratedDevice)m_pool, m_user.ID, Guid.Empty, false);
                }

                // Stored before OnEvent runs, because OnEvent reads the card number and button
                // state from this field.
                m_acquiredCredential = credential;

                OnEvent(credential.CredentialLinkCode);
            }
            catch (Exception ex)
            {
                // Any failure in validation, lookup or generation is logged at Critical and shown
                // to the operator with its own message.
                Log.WriteException(LogLevel.Critical, ex, "Error generating mobile credential on {0} for '{1}' ({2})",
                    m_credGen.IntegrationName, m_user, m_user?.ID);
                XtraMessageBox.Show(ex.Message,
                TS.Translate("Error Generating Credential"),
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Refreshes the labels and buttons for the current credential, builds a message saying
        /// where the invitation was sent, and passes it to the host. It does nothing when no
        /// credential is held, and it skips the host message when the pool lacks the send config.
        /// </summary>
        private void OnEvent(string certLink)
        {
            if (m_acquiredCredential != null)
            {
                lblAllocatedCredential.Text = !string.IsNullOrEmpty(m_acquiredCredential?.CardNumber)
                    ? m_acquiredCredential.CardNumber
                    : TS.Translate("No Credential Selected");
                lblInvitationCode.Text = !string.IsNullOrEmpty(certLink) ? certLink : TS.Translate("Not Available");

                SetButtonEnabledState();

                var caption = string.Empty;

                var integrationMobileCredBase = m_pool as ISendExternalCredentialChildConfig;
                if (integrationMobileCredBase == null) return;


                // Third-party sending covers both email and SMS. First-party sending also needs
                // the matching channel enabled on the pool.
                bool send3rdPartyEmail = integrationMobileCredBase.ActualSend3rdPartyInvitations;
                bool send1stPartyEmail = integrationMobileCredBase.ActualSend1stPartyInvitations &&
                                         m_pool.EmailInvitationEnabled;

                bool send3rdPartySms = integrationMobileCredBase.ActualSend3rdPartyInvitations;

                bool send1stPartySms = (integrationMobileCredBase.ActualSend1stPartyInvitations &&
                                        m_pool.SMSInvitationEnabled);

                var mobileField = integrationMobileCredBase.ActualMobileNumberCustomFieldKeyName;
                var emailField = integrationMobileCredBase.ActualEmailCustomFieldKeyName;

                // A contact value is read from the user's custom fields only when its key is set
                // and some sending path applies to that channel; otherwise it stays null and is
                // left out of the caption.
                var mobileNumber = !string.IsNullOrWhiteSpace(mobileField) & (send3rdPartySms || send1stPartySms)
                    ? m_user.CustomFieldAccessor.GetValue(mobileField)?.ToString()
                    : null;
                var emailAddress = !string.IsNullOrWhiteSpace(emailField) & (send3rdPartyEmail || send1stPartyEmail)
                    ? m_user.CustomFieldAccessor.GetValue(emailField)?.ToString()
                    : null;

                if (!string.IsNullOrWhiteSpace(mobileNumber))
                {
                    caption = "mobile at " + mobileNumber;
                }

                if (!string.IsNullOrWhiteSpace(emailAddress))
                {
                    // Joins the channels, for example mobile "M" and email "E" give "mobile at M
                    // and email at E", and email alone gives "email at E".
                    caption = string.IsNullOrWhiteSpace(caption) ? $"email at {emailAddress}" : $"{caption} and email at {emailAddress}";
                }


                // With no channel found, the text says the invitation has not been sent to the
                // user.
                var emailStatusString = string.IsNullOrWhiteSpace(caption) ? $"has not been sent to {m_user.Name}" : $"has been sent to {m_user.Name} via {caption}";

                var successDetailString = TS.Translate($"Mobile Credential generated and assigned to {m_user.Name} with the card number {m_acquiredCredential.CardNumber}.\r\n\r\nInvitation Code '{certLink}' {emailStatusString}.");
                var captionString = TS.Translate("Credential Generated Successfully");

                m_acceptControl?.SaveCredentials(true, successDetailString, captionString);
            }
        }

        /// <summary>
        /// Generates locally through the integration's generator and keeps the generated record as
        /// PendingSave, so GetCredentialData will return it to the host for saving.
        /// </summary>
        private ExternalCredentialSummary GenerateCredentialNoApiHelper(GenerateMobileCredentialParams c)
        {
            var result = m_credGen.GenerateCredential(DeviceInfo, c, m_user, ExistingThirdPartyUserId?.ThirdPartyId);
            var creds = ExternalCredentialSummary.Create(result.GeneratedCredential);
            creds.PendingSave = result.GeneratedCredential;
            return creds;
        }

        /// <summary>
        /// Asks the server to send the stored credential again, then shows the link code it returns
        /// and notifies the host through OnEvent.
        /// </summary>
        private void btnResendInvitation_Click(object sender, EventArgs e)
        {
            if (m_acquiredCredential == null) return;
            string credLinkCode = ClientContext.ClientSession.Services.IntegrationServices.SendExternalCredential((m_pool as IntegratedDevice).ID, m_acquiredCredential.ExternalCredentialDataId);
            OnEvent(credLinkCode);
        }

        private void btnRevokeCredential_Click(object sender, EventArgs e)
        {
            if (m_acquiredCredential == null) return;

            // With an open session the removal goes to the server at once. Without one, only the
            // id is recorded and GetSessionIds reports it to the host.
            if (UpdateExternalCredentialSessionId != Guid.Empty)
                ClientContext.ClientSession.Services.IntegrationServices.RemoveExternalCredential(
                    UpdateExternalCredentialSessionId, (IntegratedDevice)m_pool, m_AlreadyAllocatedCard,
                    m_acquiredCredential.ExternalCredentialDataId);
            else
            {
                m_revokedCredentialId = m_acquiredCredential.ExternalCredentialDataId;
                m_revokeAccess = true;
            }

            lblAllocatedCredential.Text = TS.Translate("No Credential Selected");
            lblInvitationCode.Text = TS.Translate("Not Available");

            SetButtonEnabledState();

            // The host is told while m_acquiredCredential is still set. The field is cleared only
            // afterwards, so Generate becomes available after the next SetButtonEnabledState call.
            m_acceptControl?.SaveCredentials(true, "", "");
            m_acquiredCredential = null;
        }

        public List<ExternalCredentialData> GetCredentialData()
        {
            // Returns a list holding only data generated on the client and not yet saved;
            // credentials that exist only on the server yield an empty list.
            return m_acquiredCredential?.PendingSave == null
                ? new List<ExternalCredentialData>()
                : new List<ExternalCredentialData> { m_acquiredCredential.PendingSave };
        }

        public List<Guid> GetSessionIds()
        {
            // if we have revoked access return the filled variable, otherwise return an empty list
            return m_revokeAccess ? new List<Guid> { m_revokedCredentialId } : new List<Guid>();
        }

        /// <summary>
        /// Returns the card ID of the shown credential, or Guid.Empty when none is shown or it has
        /// no card ID.
        /// </summary>
        public Guid EmptySessionId()
        {
            return m_acquiredCredential?.CardID ?? Guid.Empty;
        }

        /// <summary>
        /// Disposes the designer container when disposing is true, which releases cardBindingSource
        /// along with it.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: three action buttons with their click handlers, labels for the
        /// credential and invitation code, a pool description group, and help text.
        /// groupControlMain starts disabled here as well as in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MobileCredentialAcquireControl));
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.labelControl3 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnGenerateMobileCredential = new DevExpress.XtraEditors.SimpleButton();
            this.btnRevokeCredential = new DevExpress.XtraEditors.SimpleButton();
            this.btnResendInvitation = new DevExpress.XtraEditors.SimpleButton();
            this.labelControl31 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl311 = new DevExpress.XtraEditors.LabelControl();
            this.groupControlMain = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutGroupPoolDescription = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lblPoolDescription = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutItemPoolDescritpionLabel = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleLabelItem3 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.simpleLabelItem2 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.simpleLabelItem1 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutItemGenerateMobileCredential = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutItemResendInvitation = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblAllocatedCredentialLabel = new DevExpress.XtraLayout.SimpleLabelItem();
            this.lblAllocatedCredential = new DevExpress.XtraLayout.SimpleLabelItem();
            this.lblInvitationCodeLabel = new DevExpress.XtraLayout.SimpleLabelItem();
            this.lblInvitationCode = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleLabelItem4 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.simpleLabelItem5 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            this.simpleLabelItem6 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.layoutItemRevokeCredential = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.cardBindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.simpleLabelItem7 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.simpleLabelItem8 = new DevExpress.XtraLayout.SimpleLabelItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupPoolDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPoolDescription)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPoolDescritpionLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemGenerateMobileCredential)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemResendInvitation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAllocatedCredentialLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAllocatedCredential)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblInvitationCodeLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblInvitationCode)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRevokeCredential)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem8)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.labelControl3);
            this.layoutControl1.Controls.Add(this.labelControl2);
            this.layoutControl1.Controls.Add(this.labelControl1);
            this.layoutControl1.Controls.Add(this.btnGenerateMobileCredential);
            this.layoutControl1.Controls.Add(this.btnRevokeCredential);
            this.layoutControl1.Controls.Add(this.btnResendInvitation);
            this.layoutControl1.Controls.Add(this.labelControl31);
            this.layoutControl1.Controls.Add(this.labelControl311);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Margin = new System.Windows.Forms.Padding(2);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(1055, 208, 650, 400);
            this.layoutControl1.Root = this.groupControlMain;
            this.layoutControl1.Size = new System.Drawing.Size(1008, 446);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = TS.Translate("layoutControl1");
            // 
            // labelControl3
            // 
            this.labelControl3.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl3.Appearance.Options.UseFont = true;
            this.labelControl3.Location = new System.Drawing.Point(2, 271);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(155, 13);
            this.labelControl3.StyleController = this.layoutControl1;
            this.labelControl3.TabIndex = 11;
            this.labelControl3.Text = TS.Translate("Viewing the Invitation Code");
            // 
            // labelControl2
            // 
            this.labelControl2.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl2.Appearance.Options.UseFont = true;
            this.labelControl2.Location = new System.Drawing.Point(2, 210);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(170, 13);
            this.labelControl2.StyleController = this.layoutControl1;
            this.labelControl2.TabIndex = 10;
            this.labelControl2.Text = TS.Translate("Generating Mobile Credentials");
            // 
            // labelControl1
            // 
            this.labelControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl1.Appearance.Options.UseFont = true;
            this.labelControl1.Location = new System.Drawing.Point(2, 166);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(138, 13);
            this.labelControl1.StyleController = this.layoutControl1;
            this.labelControl1.TabIndex = 9;
            this.labelControl1.Text = TS.Translate("Using Mobile Credentials");
            // 
            // btnGenerateMobileCredential
            // 
            this.btnGenerateMobileCredential.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnGenerateMobileCredential.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("btnGenerateMobileCredential.ImageOptions.SvgImage");
            this.btnGenerateMobileCredential.ImageOptions.SvgImageSize = new System.Drawing.Size(32, 32);
            this.btnGenerateMobileCredential.Location = new System.Drawing.Point(2, 26);
            this.btnGenerateMobileCredential.Margin = new System.Windows.Forms.Padding(2);
            this.btnGenerateMobileCredential.Name = "btnGenerateMobileCredential";
            this.btnGenerateMobileCredential.Size = new System.Drawing.Size(496, 66);
            this.btnGenerateMobileCredential.StyleController = this.layoutControl1;
            this.btnGenerateMobileCredential.TabIndex = 8;
            this.btnGenerateMobileCredential.Text = TS.Translate("Generate Credential and Send Invite");
            this.btnGenerateMobileCredential.Click += new System.EventHandler(this.btnGenerateMobileCredential_Click);
            // 
            // btnRevokeCredential
            // 
            this.btnRevokeCredential.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnRevokeCredential.ImageOptions.SvgImage = ImageResources.Icon_Cross;
            this.btnRevokeCredential.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnRevokeCredential.Location = new System.Drawing.Point(502, 96);
            this.btnRevokeCredential.Margin = new System.Windows.Forms.Padding(2);
            this.btnRevokeCredential.Name = "btnRevokeCredential";
            this.btnRevokeCredential.Size = new System.Drawing.Size(504, 66);
            this.btnRevokeCredential.StyleController = this.layoutControl1;
            this.btnRevokeCredential.TabIndex = 7;
            this.btnRevokeCredential.Text = TS.Translate("Revoke Credential");
            this.btnRevokeCredential.Click += new System.EventHandler(this.btnRevokeCredential_Click);
            // 
            // btnResendInvitation
            // 
            this.btnResendInvitation.ImageOptions.ImageToTextAlignment = DevExpress.XtraEditors.ImageAlignToText.LeftCenter;
            this.btnResendInvitation.ImageOptions.ImageToTextIndent = 10;
            this.btnResendInvitation.ImageOptions.SvgImage = (DevExpress.Utils.Svg.SvgImage)resources.GetObject("btnResendInvitation.ImageOptions.SvgImage");
            this.btnResendInvitation.ImageOptions.SvgImageSize = new System.Drawing.Size(16, 16);
            this.btnResendInvitation.Location = new System.Drawing.Point(2, 96);
            this.btnResendInvitation.Margin = new System.Windows.Forms.Padding(2);
            this.btnResendInvitation.Name = "btnResendInvitation";
            this.btnResendInvitation.Size = new System.Drawing.Size(496, 66);
            this.btnResendInvitation.StyleController = this.layoutControl1;
            this.btnResendInvitation.TabIndex = 6;
            this.btnResendInvitation.Text = TS.Translate("Resend Credential Invite");
            this.btnResendInvitation.Click += new System.EventHandler(this.btnResendInvitation_Click);
            // 
            // labelControl31
            // 
            this.labelControl31.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl31.Appearance.Options.UseFont = true;
            this.labelControl31.Location = new System.Drawing.Point(2, 349);
            this.labelControl31.Name = "labelControl31";
            this.labelControl31.Size = new System.Drawing.Size(95, 13);
            this.labelControl31.StyleController = this.layoutControl1;
            this.labelControl31.TabIndex = 11;
            this.labelControl31.Text = TS.Translate("Revoking Access");
            // 
            // labelControl311
            // 
            this.labelControl311.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelControl311.Appearance.Options.UseFont = true;
            this.labelControl311.Location = new System.Drawing.Point(2, 393);
            this.labelControl311.Name = "labelControl311";
            this.labelControl311.Size = new System.Drawing.Size(145, 13);
            this.labelControl311.StyleController = this.layoutControl1;
            this.labelControl311.TabIndex = 11;
            this.labelControl311.Text = TS.Translate("Saving Mobile Credentials");
            // 
            // groupControlMain
            // 
            this.groupControlMain.Enabled = false;
            this.groupControlMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.groupControlMain.GroupBordersVisible = false;
            this.groupControlMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutGroupPoolDescription,
            this.layoutControlItem1,
            this.simpleLabelItem3,
            this.simpleLabelItem2,
            this.simpleLabelItem1,
            this.emptySpaceItem1,
            this.layoutItemGenerateMobileCredential,
            this.layoutItemResendInvitation,
            this.lblAllocatedCredentialLabel,
            this.lblAllocatedCredential,
            this.lblInvitationCodeLabel,
            this.lblInvitationCode,
            this.layoutControlItem2,
            this.layoutControlItem3,
            this.layoutControlItem4,
            this.simpleLabelItem4,
            this.simpleLabelItem5,
            this.layoutControlItem5,
            this.simpleLabelItem6,
            this.layoutItemRevokeCredential,
            this.emptySpaceItem6,
            this.emptySpaceItem5,
            this.emptySpaceItem3,
            this.emptySpaceItem7,
            this.emptySpaceItem2,
            this.simpleLabelItem7,
            this.simpleLabelItem8});
            this.groupControlMain.Name = "Root";
            this.groupControlMain.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.groupControlMain.Size = new System.Drawing.Size(1008, 446);
            this.groupControlMain.TextVisible = false;
            // 
            // layoutGroupPoolDescription
            // 
            this.layoutGroupPoolDescription.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lblPoolDescription,
            this.layoutItemPoolDescritpionLabel});
            this.layoutGroupPoolDescription.Location = new System.Drawing.Point(0, 0);
            this.layoutGroupPoolDescription.Name = "layoutGroupPoolDescription";
            this.layoutGroupPoolDescription.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutGroupPoolDescription.Size = new System.Drawing.Size(1008, 24);
            this.layoutGroupPoolDescription.TextVisible = false;
            // 
            // lblPoolDescription
            // 
            this.lblPoolDescription.AllowHotTrack = false;
            this.lblPoolDescription.Location = new System.Drawing.Point(102, 0);
            this.lblPoolDescription.Name = "lblPoolDescription";
            this.lblPoolDescription.Size = new System.Drawing.Size(900, 18);
            this.lblPoolDescription.Text = TS.Translate("N/A");
            this.lblPoolDescription.TextSize = new System.Drawing.Size(896, 13);
            // 
            // layoutItemPoolDescritpionLabel
            // 
            this.layoutItemPoolDescritpionLabel.AllowHotTrack = false;
            this.layoutItemPoolDescritpionLabel.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.layoutItemPoolDescritpionLabel.AppearanceItemCaption.Options.UseFont = true;
            this.layoutItemPoolDescritpionLabel.Location = new System.Drawing.Point(0, 0);
            this.layoutItemPoolDescritpionLabel.MinSize = new System.Drawing.Size(70, 18);
            this.layoutItemPoolDescritpionLabel.Name = "layoutItemPoolDescritpionLabel";
            this.layoutItemPoolDescritpionLabel.Size = new System.Drawing.Size(102, 18);
            this.layoutItemPoolDescritpionLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemPoolDescritpionLabel.Text = TS.Translate("Pool Description");
            this.layoutItemPoolDescritpionLabel.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            this.layoutItemPoolDescritpionLabel.TextSize = new System.Drawing.Size(100, 14);
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.labelControl1;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 164);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(1008, 17);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // simpleLabelItem3
            // 
            this.simpleLabelItem3.AllowHotTrack = false;
            this.simpleLabelItem3.Location = new System.Drawing.Point(0, 181);
            this.simpleLabelItem3.Name = "simpleLabelItem3";
            this.simpleLabelItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.simpleLabelItem3.Size = new System.Drawing.Size(1008, 17);
            this.simpleLabelItem3.Text = TS.Translate("Make sure the correct Mobile Credential Pool is selected before performing any action.");
            this.simpleLabelItem3.TextSize = new System.Drawing.Size(896, 13);
            // 
            // simpleLabelItem2
            // 
            this.simpleLabelItem2.AllowHotTrack = false;
            this.simpleLabelItem2.Location = new System.Drawing.Point(0, 225);
            this.simpleLabelItem2.Name = "simpleLabelItem2";
            this.simpleLabelItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.simpleLabelItem2.Size = new System.Drawing.Size(1008, 17);
            this.simpleLabelItem2.Text = TS.Translate("Click the ‘Generate Credential and Send Invite’ button to add a credential to this user.");
            this.simpleLabelItem2.TextSize = new System.Drawing.Size(896, 13);
            // 
            // simpleLabelItem1
            // 
            this.simpleLabelItem1.AllowHotTrack = false;
            this.simpleLabelItem1.Location = new System.Drawing.Point(0, 242);
            this.simpleLabelItem1.Name = "simpleLabelItem1";
            this.simpleLabelItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.simpleLabelItem1.Size = new System.Drawing.Size(1008, 17);
            this.simpleLabelItem1.Text = TS.Translate("If the user has no valid contact details to send the Mobile Credential Invitation to, a window will appear asking for their contact details.");
            this.simpleLabelItem1.TextSize = new System.Drawing.Size(896, 13);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 198);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(1008, 10);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(0, 259);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(1008, 10);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutItemGenerateMobileCredential
            // 
            this.layoutItemGenerateMobileCredential.Control = this.btnGenerateMobileCredential;
            this.layoutItemGenerateMobileCredential.Location = new System.Drawing.Point(0, 24);
            this.layoutItemGenerateMobileCredential.MaxSize = new System.Drawing.Size(0, 70);
            this.layoutItemGenerateMobileCredential.MinSize = new System.Drawing.Size(500, 70);
            this.layoutItemGenerateMobileCredential.Name = "layoutItemGenerateMobileCredential";
            this.layoutItemGenerateMobileCredential.Size = new System.Drawing.Size(500, 70);
            this.layoutItemGenerateMobileCredential.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemGenerateMobileCredential.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemGenerateMobileCredential.TextVisible = false;
            // 
            // layoutItemResendInvitation
            // 
            this.layoutItemResendInvitation.Control = this.btnResendInvitation;
            this.layoutItemResendInvitation.Location = new System.Drawing.Point(0, 94);
            this.layoutItemResendInvitation.MaxSize = new System.Drawing.Size(0, 70);
            this.layoutItemResendInvitation.MinSize = new System.Drawing.Size(500, 70);
            this.layoutItemResendInvitation.Name = "layoutItemResendInvitation";
            this.layoutItemResendInvitation.Size = new System.Drawing.Size(500, 70);
            this.layoutItemResendInvitation.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemResendInvitation.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemResendInvitation.TextVisible = false;
            // 
            // lblAllocatedCredentialLabel
            // 
            this.lblAllocatedCredentialLabel.AllowHotTrack = false;
            this.lblAllocatedCredentialLabel.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblAllocatedCredentialLabel.AppearanceItemCaption.Options.UseFont = true;
            this.lblAllocatedCredentialLabel.Location = new System.Drawing.Point(500, 24);
            this.lblAllocatedCredentialLabel.MinSize = new System.Drawing.Size(160, 18);
            this.lblAllocatedCredentialLabel.Name = "lblAllocatedCredentialLabel";
            this.lblAllocatedCredentialLabel.Size = new System.Drawing.Size(160, 18);
            this.lblAllocatedCredentialLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lblAllocatedCredentialLabel.Text = TS.Translate("Allocated Credential:");
            this.lblAllocatedCredentialLabel.TextSize = new System.Drawing.Size(896, 14);
            // 
            // lblAllocatedCredential
            // 
            this.lblAllocatedCredential.AllowHotTrack = false;
            this.lblAllocatedCredential.Location = new System.Drawing.Point(660, 24);
            this.lblAllocatedCredential.MinSize = new System.Drawing.Size(200, 17);
            this.lblAllocatedCredential.Name = "lblAllocatedCredential";
            this.lblAllocatedCredential.Size = new System.Drawing.Size(348, 18);
            this.lblAllocatedCredential.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lblAllocatedCredential.Text = TS.Translate("No Credential Allocated");
            this.lblAllocatedCredential.TextSize = new System.Drawing.Size(896, 13);
            // 
            // lblInvitationCodeLabel
            // 
            this.lblInvitationCodeLabel.AllowHotTrack = false;
            this.lblInvitationCodeLabel.AppearanceItemCaption.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblInvitationCodeLabel.AppearanceItemCaption.Options.UseFont = true;
            this.lblInvitationCodeLabel.Location = new System.Drawing.Point(500, 42);
            this.lblInvitationCodeLabel.MinSize = new System.Drawing.Size(160, 18);
            this.lblInvitationCodeLabel.Name = "lblInvitationCodeLabel";
            this.lblInvitationCodeLabel.Size = new System.Drawing.Size(160, 22);
            this.lblInvitationCodeLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lblInvitationCodeLabel.Text = TS.Translate("Invitation Code");
            this.lblInvitationCodeLabel.TextSize = new System.Drawing.Size(896, 14);
            // 
            // lblInvitationCode
            // 
            this.lblInvitationCode.AllowHotTrack = false;
            this.lblInvitationCode.AppearanceItemCaption.Options.UseTextOptions = true;
            this.lblInvitationCode.AppearanceItemCaption.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
            this.lblInvitationCode.Location = new System.Drawing.Point(660, 42);
            this.lblInvitationCode.MinSize = new System.Drawing.Size(200, 17);
            this.lblInvitationCode.Name = "lblInvitationCode";
            this.lblInvitationCode.Size = new System.Drawing.Size(348, 22);
            this.lblInvitationCode.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lblInvitationCode.Text = TS.Translate("Not Available");
            this.lblInvitationCode.TextSize = new System.Drawing.Size(896, 13);
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.labelControl2;
            this.layoutControlItem2.Location = new System.Drawing.Point(0, 208);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(1008, 17);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.labelControl3;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 269);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(1008, 17);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.labelControl31;
            this.layoutControlItem4.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlItem4.CustomizationFormText = TS.Translate("layoutControlItem3");
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 347);
            this.layoutControlItem4.Name = "layoutControlItem4";
            this.layoutControlItem4.Size = new System.Drawing.Size(1008, 17);
            this.layoutControlItem4.Text = TS.Translate("layoutControlItem3");
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // simpleLabelItem4
            // 
            this.simpleLabelItem4.AllowHotTrack = false;
            this.simpleLabelItem4.Location = new System.Drawing.Point(0, 364);
            this.simpleLabelItem4.Name = "simpleLabelItem4";
            this.simpleLabelItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.simpleLabelItem4.Size = new System.Drawing.Size(1008, 17);
            this.simpleLabelItem4.Text = TS.Translate("Click the ‘Revoke Credential’ button to remove the Mobile Credential from this user.");
            this.simpleLabelItem4.TextSize = new System.Drawing.Size(896, 13);
            // 
            // simpleLabelItem5
            // 
            this.simpleLabelItem5.AllowHotTrack = false;
            this.simpleLabelItem5.Location = new System.Drawing.Point(0, 286);
            this.simpleLabelItem5.Name = "simpleLabelItem5";
            this.simpleLabelItem5.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.simpleLabelItem5.Size = new System.Drawing.Size(1008, 17);
            this.simpleLabelItem5.Text = TS.Translate("The invitation code is displayed in a confirmation message when a new mobile credential is generated.");
            this.simpleLabelItem5.TextSize = new System.Drawing.Size(896, 13);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.labelControl311;
            this.layoutControlItem5.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.layoutControlItem5.CustomizationFormText = TS.Translate("layoutControlItem3");
            this.layoutControlItem5.Location = new System.Drawing.Point(0, 391);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(1008, 17);
            this.layoutControlItem5.Text = TS.Translate("layoutControlItem3");
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // simpleLabelItem6
            // 
            this.simpleLabelItem6.AllowHotTrack = false;
            this.simpleLabelItem6.Location = new System.Drawing.Point(0, 408);
            this.simpleLabelItem6.Name = "simpleLabelItem6";
            this.simpleLabelItem6.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.simpleLabelItem6.Size = new System.Drawing.Size(1008, 17);
            this.simpleLabelItem6.Text = TS.Translate("Mobile credentials are saved automatically, and this window will close when the ‘Generate Credential and Send Invite’, ‘Resend Credential Invite’ or ‘Revoke Credential’ buttons are clicked.");
            this.simpleLabelItem6.TextSize = new System.Drawing.Size(896, 13);
            // 
            // layoutItemRevokeCredential
            // 
            this.layoutItemRevokeCredential.Control = this.btnRevokeCredential;
            this.layoutItemRevokeCredential.Location = new System.Drawing.Point(500, 94);
            this.layoutItemRevokeCredential.MaxSize = new System.Drawing.Size(0, 70);
            this.layoutItemRevokeCredential.MinSize = new System.Drawing.Size(500, 70);
            this.layoutItemRevokeCredential.Name = "layoutItemRevokeCredential";
            this.layoutItemRevokeCredential.Size = new System.Drawing.Size(508, 70);
            this.layoutItemRevokeCredential.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutItemRevokeCredential.TextSize = new System.Drawing.Size(0, 0);
            this.layoutItemRevokeCredential.TextVisible = false;
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.Location = new System.Drawing.Point(500, 64);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(508, 30);
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem5
            // 
            this.emptySpaceItem5.AllowHotTrack = false;
            this.emptySpaceItem5.Location = new System.Drawing.Point(0, 381);
            this.emptySpaceItem5.Name = "emptySpaceItem5";
            this.emptySpaceItem5.Size = new System.Drawing.Size(1008, 10);
            this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(0, 337);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(1008, 10);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.emptySpaceItem7.Location = new System.Drawing.Point(0, 425);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(1008, 21);
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // cardBindingSource
            // 
            this.cardBindingSource.DataSource = typeof(Card);
            // 
            // simpleLabelItem7
            // 
            this.simpleLabelItem7.AllowHotTrack = false;
            this.simpleLabelItem7.Location = new System.Drawing.Point(0, 303);
            this.simpleLabelItem7.Name = "simpleLabelItem7";
            this.simpleLabelItem7.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.simpleLabelItem7.Size = new System.Drawing.Size(1008, 17);
            this.simpleLabelItem7.Text = TS.Translate("Opening the Acquire Card dialogue for a user with an existing mobile credential will display their allocated credential number and their invitation code.");
            this.simpleLabelItem7.TextSize = new System.Drawing.Size(896, 13);
            // 
            // simpleLabelItem8
            // 
            this.simpleLabelItem8.AllowHotTrack = false;
            this.simpleLabelItem8.Location = new System.Drawing.Point(0, 320);
            this.simpleLabelItem8.Name = "simpleLabelItem8";
            this.simpleLabelItem8.Padding = new DevExpress.XtraLayout.Utils.Padding(20, 2, 2, 2);
            this.simpleLabelItem8.Size = new System.Drawing.Size(1008, 17);
            this.simpleLabelItem8.Text = TS.Translate("Invitation codes can be resent to the user by clicking the ‘Resend Credential Invite’ button.");
            this.simpleLabelItem8.TextSize = new System.Drawing.Size(896, 13);
            // 
            // MobileCredentialAcquireControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.MinimumSize = new System.Drawing.Size(362, 96);
            this.Name = "ctlMobileCredentialAcquire";
            this.Size = new System.Drawing.Size(1008, 446);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            this.layoutControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupControlMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutGroupPoolDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPoolDescription)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemPoolDescritpionLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemGenerateMobileCredential)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemResendInvitation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAllocatedCredentialLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAllocatedCredential)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblInvitationCodeLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblInvitationCode)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutItemRevokeCredential)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cardBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem8)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
