/*
 * Persisted mobile credential pool whose invitation-sending settings can each be set locally or
 * taken from the parent node. Each Actual property resolves the effective value: while the
 * matching inherit switch is InheritFromParent, it reads the same member from Parent as
 * ISendExternalCredentialConfig, otherwise it returns the local field. Every Actual property
 * except ActualSend3rdPartyInvitations is keyed off Send1stPartyInvitationsInherit, so that one
 * switch governs email, SMS, format and attachment settings together. Preconstructor seeds both
 * switches to inherit, and IsPropertyVisible shows or hides editor fields from capability flags
 * and the local switch state.
 */
#pragma warning disable CS2008
using System;
using IXLAVO.ORM.Mapping;
using System.Linq;
using IXLAVO.Util.Translation;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using System.Drawing;
using Newtonsoft.Json;

using Color = System.Drawing.Color;

#pragma warning restore CS2008
#pragma warning disable CS2008	



#pragma warning restore CS2008
namespace IXLAVO.Integriti.DbObjects.Integrations
{
    [Union]
    [TypeId(IntegratedDeviceType.MobileCredentialPool)]
    [EntityDisplayName("Mobile Credential Pool", "Mobile Credential Pools")]
	public class MobileCredentialPool : ExternalCredentialEndpoint, IAutoGenerateExternalCredentials, IExternalCredentialConfig, ISendExternalCredentialConfig, ISendExternalCredentialChildConfig
    {
		public MobileCredentialPool()
		{
		}

		/// <summary>
		/// New pools default to sitting under a Mobile Credential System node, which is the parent
		/// the Actual properties read from.
		/// </summary>
		public override IntegratedDeviceType DefaultParentType => IntegratedDeviceType.MobileCredentialSystem;
		protected override IntegratedDeviceType Type { get => IntegratedDeviceType.MobileCredentialPool; }

		protected override void Preconstructor()
		{
			// The base setup runs first, so the defaults below replace whatever the base assigned
			// to these members.
			base.Preconstructor();

			
				
			// Both switches start as inherit, so a new pool follows its parent's sending behaviour
			// until the switches are set to True or False.
			Send3rdPartyInvitationsInherit = BoolWithInheritFromParent.InheritFromParent;
			Send1stPartyInvitationsInherit = BoolWithInheritFromParent.InheritFromParent;
			// Limits this pool to mobile credentials only.
			SupportedExternalCredentialTypes = ExternalCredentialType.Mobile;
		}

		#region Fields
		[IRDescription("Set to true to Verify Email or Mobile Custom Field Values every time before Sending Invitation Code when " +
			"Generating Credentials. Otherwise Verification will only happen if User does not have Custom Field values entered.")]
		[IRCategory("Credential Sending")]
		[IRDisplayName("Always Show Invitation Communication Verification")]
		[Column]
		public bool RequireCommunicationVerification { get; set; }

		[IRCategory("Credential Sending")]
		[Column]
		[IRDisplayName("Send 3rd Party Invitations")]
		[IRDescription("Set to true to send/resend invitations through the 3rd Party System (if 3rd Party System is capable of sending them).")]
		public BoolWithInheritFromParent Send3rdPartyInvitationsInherit { get; set; }
		[Obsolete]
		[Column]
		public bool Send3rdPartyInvitations { get; set; }

		/// <summary>
		/// The effective value is resolved from the tri-state switch. For example,
		/// InheritFromParent returns the parent's Send3rdPartyInvitations, or false when Parent is
		/// null; True returns true; False returns false.
		/// </summary>
		public bool ActualSend3rdPartyInvitations
		{
			// if we don't have a filled actual field, get from the parent.
			// if we still don't have anything then just send it back, otherwise send the inherited value.
			get => Send3rdPartyInvitationsInherit == BoolWithInheritFromParent.InheritFromParent ? ((ISendExternalCredentialConfig)Parent)?.Send3rdPartyInvitations ?? false : Send3rdPartyInvitationsInherit == BoolWithInheritFromParent.True;
		}

		[IRDescription("Set to true to send/resend invitations through Integriti (if Sender Handlers are setup correctly).")]
		[IRCategory("Credential Sending")]
		[IRDisplayName("Send Invitations using Integriti")]
		[Column]
		public BoolWithInheritFromParent Send1stPartyInvitationsInherit { get; set; }
		[Column]
		[Obsolete]
		public bool Send1stPartyInvitations { get; set; }
		/// <summary>
		/// This follows the same resolution as ActualSend3rdPartyInvitations, but it is driven by
		/// Send1stPartyInvitationsInherit and reads the parent's Send1stPartyInvitations.
		/// </summary>
		public bool ActualSend1stPartyInvitations
		{
			// if we don't have a filled actual field, get from the parent.
			// if we still don't have anything then just send it back, otherwise send the inherited value.
			get => Send1stPartyInvitationsInherit == BoolWithInheritFromParent.InheritFromParent ? ((ISendExternalCredentialConfig)Parent)?.Send1stPartyInvitations ?? false : Send1stPartyInvitationsInherit == BoolWithInheritFromParent.True;
		}

		[IRDescription("Select the Email Address Custom Field to use when generating credentials and sending invitations from this Mobile Credential System.")]
		[IRCategory("Configuration")]
		[IRDisplayName("Email Custom Field")]
		[Visibility(VisLevel.Default_WithAutoExpand)]
		[CustomFieldIdentifier(CustomFieldEditorType.EmailAddress, EntityType = typeof(User), DefaultCategory = "Mobile Credential", DefaultName = "Email Address")]
		[Column]
		public string EmailCustomFieldKeyName { get; set; }
		public string ActualEmailCustomFieldKeyName
		{
			// In inherit mode the key comes from the parent, falling back to the local key. The
			// setter always writes the local field, so in inherit mode a value that has just been
			// set can still be masked by a non-blank parent key on the next read.
			get => Send1stPartyInvitationsInherit == BoolWithInheritFromParent.InheritFromParent ? parentEmailCustomFieldKeyName : EmailCustomFieldKeyName;
			set => EmailCustomFieldKeyName = value;
		}
		/// <summary>
		/// The parent's key wins only when the parent implements the interface and its key is
		/// non-blank. For example, a parent key of " " with a local key of "Email" yields "Email".
		/// </summary>
		private string parentEmailCustomFieldKeyName => (Parent as ISendExternalCredentialConfig)?.EmailCustomFieldKeyName is string res && !string.IsNullOrWhiteSpace(res) ? res : EmailCustomFieldKeyName;

		[IRDescription("Selected the Communication Handler to send email invitations through.")]
		[IRCategory("Credential Sending")]
		[IRDisplayName("Email Sender Handler")]
		[ManyToOne(ColumnName = ("EmailSenderService_ID"))]
		public CommunicationService EmailSenderService { get; set; }
		/// <summary>
		/// In inherit mode a null Parent yields null, and EmailInvitationEnabled then reports
		/// false.
		/// </summary>
		public CommunicationService ActualEmailSenderService => Send1stPartyInvitationsInherit == BoolWithInheritFromParent.InheritFromParent ? ((ISendExternalCredentialConfig)Parent)?.EmailSenderService : EmailSenderService;



		[IRDescription("Enter the message to use as the body of email invitation messages sent using this Communication Service.")]
		[IRCategory("Credential Sending")]
		[IRDisplayName("Email Invitation Format")]
		[FormatString(FormatType = typeof(SendMobileCredentialContext))]
		[Column]
		public string EmailInvitationFormat { get; set; }
		/// <summary>
		/// In inherit mode a missing parent or a null parent format becomes an empty string. In
		/// local mode the raw field is returned, so it can be null.
		/// </summary>
		public string ActualEmailInvitationFormat => Send1stPartyInvitationsInherit == BoolWithInheritFromParent.InheritFromParent ? ((ISendExternalCredentialConfig)Parent)?.EmailInvitationFormat ?? string.Empty : EmailInvitationFormat;

		[IRDescription("Enter the text to use as the subject of email invitation messages sent using this Communication Service.")]
		[IRCategory("Credential Sending")]
		[IRDisplayName("Email Subject Format")]
		[FormatString(FormatType = typeof(SendMobileCredentialContext))]
		[Column]
		public string EmailSubjectFormat { get; set; }
		/// <summary>
		/// This has the same null handling as ActualEmailInvitationFormat: empty in inherit mode
		/// when nothing is found, and the raw local value otherwise.
		/// </summary>
		public string ActualEmailSubjectFormat => Send1stPartyInvitationsInherit == BoolWithInheritFromParent.InheritFromParent ? ((ISendExternalCredentialConfig)Parent)?.EmailSubjectFormat ?? string.Empty : EmailSubjectFormat;

		[IRDescription("Select to use HTML for the bodies of emails sent for this device.")]
		[IRCategory("Credential Sending")]
		[IRDisplayName("Use HTML For Email Body")]
		[Column]
		[Visibility(VisLevel.Hidden)]
		public bool UseHtmlForEmailBody { get; }
		/// <summary>
		/// When inheriting, false is used if there is no parent.
		/// </summary>
		public bool ActualUseHtmlForEmailBody => Send1stPartyInvitationsInherit == BoolWithInheritFromParent.InheritFromParent ? ((ISendExternalCredentialConfig)Parent)?.UseHtmlForEmailBody ?? false : UseHtmlForEmailBody;
		public bool IncludeCredentialDataAsEmailAttachment { get; set; }
		/// <summary>
		/// When inheriting, false is used if there is no parent.
		/// </summary>
		public bool ActualIncludeCredentialDataAsEmailAttachment => Send1stPartyInvitationsInherit == BoolWithInheritFromParent.InheritFromParent ? ((ISendExternalCredentialConfig)Parent)?.IncludeCredentialDataAsEmailAttachment ?? false : IncludeCredentialDataAsEmailAttachment;


		/// <summary>
		/// Email is enabled only when there is an effective sender and an effective body that is
		/// not blank. A blank subject does not disable it.
		/// </summary>
		public bool EmailInvitationEnabled => ActualEmailSenderService != null && !string.IsNullOrWhiteSpace(ActualEmailInvitationFormat);

		[IRDescription("Select the Phone Number Custom Field to use when generating credentials and sending invitations from this Mobile Credential System.")]
		[IRCategory("Configuration")]
		[IRDisplayName("Mobile Number Custom Field")]
		[CustomFieldIdentifier(CustomFieldEditorType.TelephoneNumber, EntityType = typeof(User), DefaultCategory = "Mobile Credential", DefaultName = "Mobile Number")]
		[Column]
		public string MobileNumberCustomFieldKeyName { get; set; }
		public string ActualMobileNumberCustomFieldKeyName
		{
			// Mirrors ActualEmailCustomFieldKeyName, including the setter that always writes the
			// local field.
			get => Send1stPartyInvitationsInherit == BoolWithInheritFromParent.InheritFromParent ? parentNumberMobileCustomFieldKeyName : MobileNumberCustomFieldKeyName;
			set => MobileNumberCustomFieldKeyName = value;
		}
		/// <summary>
		/// The parent's mobile key is used only when it is non-blank; otherwise this falls back to
		/// the local key.
		/// </summary>
		private string parentNumberMobileCustomFieldKeyName => (Parent as ISendExternalCredentialConfig)?.MobileNumberCustomFieldKeyName is string res && !string.IsNullOrWhiteSpace(res) ? res : MobileNumberCustomFieldKeyName;

		[IRDescription("Selected the Communication Handler to send SMS invitations from through.")]
		[IRCategory("Credential Sending")]
		[IRDisplayName("SMS Sender Handler")]
		[ManyToOne(ColumnName = ("SMSSenderService_ID"))]
		public CommunicationService SMSSenderService { get; set; }
		/// <summary>
		/// In inherit mode this is null when there is no parent, which makes SMSInvitationEnabled
		/// false.
		/// </summary>
		public CommunicationService ActualSMSSenderService => Send1stPartyInvitationsInherit == BoolWithInheritFromParent.InheritFromParent ? ((ISendExternalCredentialConfig)Parent)?.SMSSenderService : SMSSenderService;



		[IRDescription("Enter the message to use as the body of SMS invitation messages sent using this Communication Service.")]
		[IRCategory("Credential Sending")]
		[FormatString(FormatType = typeof(SendMobileCredentialContext))]
		[IRDisplayName("SMS Invitation Format")]
		[Column]
		public string SMSInvitationFormat { get; set; }
		/// <summary>
		/// In inherit mode a missing parent or a null parent format becomes an empty string; the
		/// local value is returned unchanged otherwise.
		/// </summary>
		public string ActualSMSInvitationFormat => Send1stPartyInvitationsInherit == BoolWithInheritFromParent.InheritFromParent ? ((ISendExternalCredentialConfig)Parent)?.SMSInvitationFormat ?? string.Empty : SMSInvitationFormat;

		/// <summary>
		/// SMS needs both an effective sender and a body that is not blank, and it is judged
		/// independently of email.
		/// </summary>
		public bool SMSInvitationEnabled => ActualSMSSenderService != null && !string.IsNullOrWhiteSpace(ActualSMSInvitationFormat);
		#endregion



        /// <summary>
        /// Visibility rules test the local fields and the local switch, not the Actual values. A
        /// pool that inherits sending therefore hides its own sender and format fields even if the
        /// parent has them configured.
        /// </summary>
        public override bool IsPropertyVisible(string propertyName)
        {
            switch(propertyName)
            {
                // The random card number settings appear only when the device supports randomised
                // numbers.
                case nameof(UseRandomCardNumbers):
                case nameof(RandomCardNumbers):
                case nameof(CardStartPoint):
                case nameof(CardEndPoint):
                    return SupportsRandomisedCardNumbers;
                case nameof(SyncCard):
                    return SupportsSyncSettings;

                // The third-party switch is offered only when the device can take an email or
                // mobile custom field.
                case nameof(Send3rdPartyInvitationsInherit):
                    return SupportsEmailCustomField || SupportsMobileCustomField;

                    
                case nameof(MobileNumberCustomFieldKeyName):
                    // The mobile key also becomes editable once first-party sending is explicitly
                    // True, even without mobile custom field support.
                    return SupportsMobileCustomField || Send1stPartyInvitationsInherit == BoolWithInheritFromParent.True;
                case nameof(SMSSenderService):
                    // Fields are revealed step by step: the SMS sender appears only after a local
                    // mobile key is chosen and first-party sending is explicitly True.
                    return !string.IsNullOrEmpty(MobileNumberCustomFieldKeyName) && Send1stPartyInvitationsInherit == BoolWithInheritFromParent.True;
                case nameof(SMSInvitationFormat):
                    // The SMS body additionally needs a local SMS sender, so it is the last field
                    // in the chain to appear.
                    return !string.IsNullOrEmpty(MobileNumberCustomFieldKeyName) && SMSSenderService != null && Send1stPartyInvitationsInherit == BoolWithInheritFromParent.True;

                case nameof(EmailCustomFieldKeyName):
                    return SupportsEmailCustomField || Send1stPartyInvitationsInherit == BoolWithInheritFromParent.True;
                case nameof(EmailSenderService):
                    // The email fields follow the same chain as the SMS ones: key, then sender,
                    // then the subject and body formats.
                    return !string.IsNullOrEmpty(EmailCustomFieldKeyName) && Send1stPartyInvitationsInherit == BoolWithInheritFromParent.True;
                case nameof(EmailSubjectFormat):
                case nameof(EmailInvitationFormat):
                    return !string.IsNullOrEmpty(EmailCustomFieldKeyName) && EmailSenderService != null && Send1stPartyInvitationsInherit == BoolWithInheritFromParent.True;


                default:
                    // Any other property defers to the base rules.
                    return base.IsPropertyVisible(propertyName);
            }
        }
    }
}
#pragma warning restore CS2008
