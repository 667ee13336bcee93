namespace IXLAVO.Integriti.DbObjects.Integrations
{
	using IXLAVO.ORM.Mapping;
	using IXLAVO.Util.Translation;
	using System;
    
    /// <summary>
    /// Image Credential Module Integration Module
    /// </summary>
	[TypeId(IntegratedDeviceType.ImageCredentialModule)]
	[Union()]
	[EntityDisplayName("Image Credential Module" , "Image Credential Modules")]
	public class ImageCredentialModule : IntegrationModule, ISendExternalCredentialChildConfig, ISendExternalCredentialConfig, IAutoGenerateExternalCredentials, IExternalCredentialConfig, IGenerateCardNumberConfig
	{
		
		private CardTemplate _AssociatedCardTemplate;
		
		private CardTemplate _GenerationCardTemplate;
		
		private int _CardStartPoint;
		
		private int _CardEndPoint;
		
		private bool _RandomCardNumbers;
		
		private DBObjectFilter _AutoGenerateCredentialUserFilter;
		
		private DBObjectFilter _AutoRevokeCredentialUserFilter;
		
		private string _EmailCustomFieldKeyName;
		
		private CommunicationService _EmailSenderService;
		
		private string _EmailInvitationFormat;
		
		private string _EmailSubjectFormat;
		
		private bool _IncludeCredentialDataAsEmailAttachment;
		
		private string _MobileNumberCustomFieldKeyName;
		
		private CommunicationService _SMSSenderService;
		
		private string _SMSInvitationFormat;
		
		/// <summary>
        /// Initializes a new instance of the ImageCredentialModule class.
        /// </summary>
		public ImageCredentialModule() : 
				base()
		{
		}
		
		/// <summary>
		/// The IntegratedDeviceType associated with this Integrated Device
		/// </summary>
		protected override IntegratedDeviceType Type
		{
			get
			{
				// Must match the TypeId attribute on the class.
				return IntegratedDeviceType.ImageCredentialModule;
			}
		}
		
		/// <summary>
        /// Specify a Card Template to associated with this integrated device.
        /// When synchronising Credential/s to a 3rd Party system, only credentials with the selected Card Template will be synchronised.
        /// If not configured, the first Card ordered by the Priority of their Card Template will be synchronised to the 3rd Party System.
        /// </summary>
		[IRDescription("Specify a Card Template to associated with this integrated device.\r\nWhen synchronising Credential/s to a 3rd Party " +
			"system, only credentials with the selected Card Template will be synchronised.\r\nIf not configured, the first Card ordered by the Priori" +
			"ty of their Card Template will be synchronised to the 3rd Party System.")]
		public override CardTemplate AssociatedCardTemplate
		{
			get
			{
				// Null means the first card, ordered by card template priority, is synchronised.
				return this._AssociatedCardTemplate;
			}
			set
			{
				this._AssociatedCardTemplate = value;
			}
		}
		
		/// <summary>
        /// Specify a Card Template to associated with this integrated device.
        /// New credentials created using this Integrated Device or one of its children will be configured with the selected Card Template.
        /// </summary>
		[IRDescription("Specify a Card Template to associated with this integrated device.\r\nNew credentials created using this Integrated Dev" +
			"ice or one of its children will be configured with the selected Card Template.")]
		public override CardTemplate GenerationCardTemplate
		{
			get
			{
				// Applied to new credentials created through this module or its children.
				return this._GenerationCardTemplate;
			}
			set
			{
				this._GenerationCardTemplate = value;
			}
		}
		
		/// <summary>
        /// Select this credential type for this module to support generating from it and sending invitations for it.
        /// </summary>
		public ExternalCredentialType SupportedExternalCredentialTypes
		{
			get
			{
				// Fixed to image credentials; this module supports no other credential type.
				return ExternalCredentialType.ImageCredential;
			}
			// The setter discards its value so this module always reports image credentials,
			// whatever a caller assigns.
			set
			{
			}
		}
		
		/// <summary>
        /// Indicates if this module will send 3rd party invitations
        /// </summary>
		public bool Send3rdPartyInvitations
		{
			// Fixed; this module never sends invitations through a third party.
			get
			{
				return false;
			}
		}
		
		/// <summary>
        /// Indicates if this module will send 1st party invitations.
        /// </summary>
		public bool Send1stPartyInvitations
		{
			// Fixed; this module always sends its own invitations, through the email and SMS
			// settings below.
			get
			{
				return true;
			}
		}
		
		/// <summary>
        /// Optionally specify a value at which card numbers created will start at.
        /// </summary>
		[Visibility(VisLevel.Default_WithAutoExpand)]
		[IRCategory("Credential Generation")]
		[IRDisplayName("Card Start Point")]
		[Column()]
		[IRDescription("Optionally specify a value at which card numbers created will start at.")]
		public int CardStartPoint
		{
			get
			{
				return this._CardStartPoint;
			}
			set
			{
				this._CardStartPoint = value;
			}
		}
		
		/// <summary>
        /// Optionally specify a value at which card numbers will end at.
        /// </summary>
		[Column()]
		[IRDisplayName("Card End Point")]
		[IRCategory("Credential Generation")]
		[IRDescription("Optionally specify a value at which card numbers will end at.")]
		public int CardEndPoint
		{
			get
			{
				return this._CardEndPoint;
			}
			set
			{
				this._CardEndPoint = value;
			}
		}
		
		/// <summary>
        /// Optionally select if card numbers generated will be randomised between Card Start Point and Card End Point.
        /// </summary>
		[IRDisplayName("Random Card Numbers")]
		[IRCategory("Credential Generation")]
		[IRDescription("Optionally select if card numbers generated will be randomised between Card Start Point and Card End Point.")]
		[Column()]
		public bool RandomCardNumbers
		{
			get
			{
				return this._RandomCardNumbers;
			}
			set
			{
				// When false, numbers are presumably issued in order from the start point; only
				// the flag is stored here.
				this._RandomCardNumbers = value;
			}
		}
		
		/// <summary>
        /// Specify a User filter to automatically generate a Credential from this device for any User that matches the filter. This will be applied both on creation and on User change. Not selecting a User Filter will mean that no Credentials get automatically generated for this device.
        /// </summary>
		[ManyToOne(ColumnName="AutoGenerateCredentialUserFilter_ID")]
		[TypeFilter(typeof(User))]
		[IRDisplayName("Auto-Generate Credential User Filter")]
		[IRCategory("Credential Generation")]
		[IRDescription("Specify a User filter to automatically generate a Credential from this device for any User that matches the filte" +
			"r. This will be applied both on creation and on User change.\r\nNot selecting a User Filter will mean that no Cred" +
			"entials get automatically generated for this device.")]
		public DBObjectFilter AutoGenerateCredentialUserFilter
		{
			get
			{
				return this._AutoGenerateCredentialUserFilter;
			}
			set
			{
				// Null means no credentials are generated automatically.
				this._AutoGenerateCredentialUserFilter = value;
			}
		}
		
		/// <summary>
        /// Specify a User filter to automatically revoke all credentials from this device for any User that matches the filter. This will be applied on User change. Not selecting a User Filter will mean that no Credentials get automatically generated for this device.
        /// If a User matches both the 'Auto-Generate Credential User Filter' and the 'Auto-Generate Credential User Filter', no credential will be generated and existing credentials will be revoked.
        /// </summary>
		[ManyToOne(ColumnName="AutoRevokeCredentialUserFilter_ID")]
		[TypeFilter(typeof(User))]
		[IRDisplayName("Auto-Revoke Credential User Filter")]
		[IRCategory("Credential Generation")]
		[IRDescription("Specify a User filter to automatically revoke all credentials from this device for any User that matches the filte" +
			"r. This will be applied on User change.\r\nNot selecting a User Filter will mean that no Credentials get auto" +
			"matically generated for this device.\r\nIf a User matches both the \'Auto-Generate Credential User Filter\' an" +
			"d the \'Auto-Generate Credential User Filter\', no credential will be generated and existing" +
			" credentials will be revoked.")]
		public DBObjectFilter AutoRevokeCredentialUserFilter
		{
			get
			{
				return this._AutoRevokeCredentialUserFilter;
			}
			set
			{
				// Null means no credentials are revoked automatically. When a user matches both
				// filters, revocation takes precedence.
				this._AutoRevokeCredentialUserFilter = value;
			}
		}
		
		public ExternalCredentialType AutoGenerateCredentialType
		{
			get
			{
				return ExternalCredentialType.ImageCredential;
			}
		}
		
		/// <summary>
        /// Select the Email Address Custom Field to use when sending Credentials from this Integration Module.
        /// </summary>
		[Visibility(VisLevel.Default_WithAutoExpand)]
		[CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.EmailAddress, DefaultCategory="Mobile Credential", EntityType=typeof(User), DefaultName="Email Address")]
		[IRCategory("Configuration")]
		[Column()]
		[IRDisplayName("Email Custom Field")]
		[IRDescription("Select the Email Address Custom Field to use when sending Credentials from this Integration Module.")]
		public string EmailCustomFieldKeyName
		{
			get
			{
				return this._EmailCustomFieldKeyName;
			}
			set
			{
				this._EmailCustomFieldKeyName = value;
			}
		}
		
		/// <summary>
        /// Select the Communication Handler to use to send Credentials from this Integration Module via email.
        /// </summary>
		[ManyToOne(ColumnName="EmailSenderService_ID")]
		[IRDisplayName("Email Sender Handler")]
		[IRCategory("Credential Sending")]
		[IRDescription("Select the Communication Handler to use to send Credentials from this Integration Module via email.")]
		public CommunicationService EmailSenderService
		{
			get
			{
				return this._EmailSenderService;
			}
			set
			{
				this._EmailSenderService = value;
			}
		}
		
		/// <summary>
        /// Enter the message to use as the body of emails when sending Credentials using this Communication Service via email.
        /// </summary>
		[FormatString(FormatType=typeof(SendImageCredentialContext))]
		[Column()]
		[IRCategory("Credential Sending")]
		[IRDisplayName("Email Body Format")]
		[IRDescription("Enter the message to use as the body of emails when sending Credentials using this Communication Servi" +
			"ce via email.")]
		public string EmailInvitationFormat
		{
			get
			{
				return this._EmailInvitationFormat;
			}
			set
			{
				this._EmailInvitationFormat = value;
			}
		}
		
		/// <summary>
        /// Enter the text to use as the subject of emails when sending Credentials using this Communication Service.
        /// </summary>
		[IRDescription("Enter the text to use as the subject of emails when sending Credentials using this Communication Ser" +
			"vice.")]
		[FormatString(FormatType=typeof(SendImageCredentialContext))]
		[Column()]
		[IRCategory("Credential Sending")]
		[IRDisplayName("Email Subject Format")]
		public string EmailSubjectFormat
		{
			get
			{
				return this._EmailSubjectFormat;
			}
			set
			{
				this._EmailSubjectFormat = value;
			}
		}
		
		/// <summary>
        /// Always UseHtmlForEmailBody
        /// </summary>
		public bool UseHtmlForEmailBody
		{
			// Email bodies are always sent as HTML, so the email body format should be written as
			// HTML.
			get
			{
				return true;
			}
		}
		
		/// <summary>
        /// Select to include the image credential as an attachment to invitation emails.
        /// </summary>
		[Visibility(VisLevel.Default_WithAutoExpand)]
		[IRDescription("Select to include the image credential as an attachment to invitation emails.")]
		[IRCategory("Credential Sending")]
		[Column()]
		[IRDisplayName("Attach Credential Image To Email")]
		public bool IncludeCredentialDataAsEmailAttachment
		{
			get
			{
				return this._IncludeCredentialDataAsEmailAttachment;
			}
			set
			{
				this._IncludeCredentialDataAsEmailAttachment = value;
			}
		}
		
		public bool EmailInvitationEnabled
		{
			get
			{
				// Email is enabled only when a sender is chosen and the body format has visible
				// text; a format of only spaces or line breaks counts as empty. The subject format
				// is not part of this check, so an empty subject does not disable sending.
				return ((this.EmailSenderService != null) 
								&& string.IsNullOrWhiteSpace(this.EmailInvitationFormat) == false);
			}
		}
		
		/// <summary>
        /// Select the Phone Number Custom Field to use when sending Credentials from this Integration Module.
        /// </summary>
		[CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.TelephoneNumber, DefaultCategory="Mobile Credential", EntityType=typeof(User), DefaultName="Mobile Number")]
		[IRCategory("Configuration")]
		[Column()]
		[IRDisplayName("Mobile Number Custom Field")]
		[IRDescription("Select the Phone Number Custom Field to use when sending Credentials from this Integration Module.")]
		public string MobileNumberCustomFieldKeyName
		{
			get
			{
				return this._MobileNumberCustomFieldKeyName;
			}
			set
			{
				this._MobileNumberCustomFieldKeyName = value;
			}
		}
		
		/// <summary>
        /// Select the Communication Handler to use to send Credentials from this Integration Module via SMS.
        /// </summary>
		[ManyToOne(ColumnName="SMSSenderService_ID")]
		[IRCategory("Credential Sending")]
		[IRDisplayName("SMS Sender Handler")]
		[IRDescription("Select the Communication Handler to use to send Credentials from this Integration Module via SMS.")]
		public CommunicationService SMSSenderService
		{
			get
			{
				return this._SMSSenderService;
			}
			set
			{
				this._SMSSenderService = value;
			}
		}
		
		/// <summary>
        /// Enter the message to use as the body of emails when sending Credentials using this Communication Service via SMS.
        /// </summary>
		[FormatString(FormatType=typeof(SendImageCredentialContext))]
		[IRCategory("Credential Sending")]
		[IRDescription("Enter the message to use as the body of emails when sending Credentials using this Communication Servi" +
			"ce via SMS.")]
		[IRDisplayName("SMS Format")]
		[Column()]
		public string SMSInvitationFormat
		{
			get
			{
				return this._SMSInvitationFormat;
			}
			set
			{
				this._SMSInvitationFormat = value;
			}
		}
		
		public bool SMSInvitationEnabled
		{
			get
			{
				// SMS is enabled only when a sender is chosen and the format has visible text,
				// matching the rule used for email.
				return ((this.SMSSenderService != null) 
								&& string.IsNullOrWhiteSpace(this.SMSInvitationFormat) == false);
			}
		}
		
		/// <summary>
		/// The Actual members expose this module's own settings directly. Child configurations may
		/// share these interfaces and supply their values through the same members.
		/// </summary>
		public bool ActualSend3rdPartyInvitations
		{
			get
			{
				// Always false, following Send3rdPartyInvitations.
				return this.Send3rdPartyInvitations;
			}
		}
		
		public bool ActualSend1stPartyInvitations
		{
			get
			{
				// Always true, following Send1stPartyInvitations.
				return this.Send1stPartyInvitations;
			}
		}
		
		public string ActualEmailCustomFieldKeyName
		{
			get
			{
				// May be null when no email field is selected; callers must handle that.
				return this.EmailCustomFieldKeyName;
			}
		}
		
		public CommunicationService ActualEmailSenderService
		{
			get
			{
				// Null when no email sender is chosen, in which case EmailInvitationEnabled is
				// false.
				return this.EmailSenderService;
			}
		}
		
		public string ActualEmailInvitationFormat
		{
			get
			{
				return this.EmailInvitationFormat;
			}
		}
		
		public string ActualEmailSubjectFormat
		{
			get
			{
				return this.EmailSubjectFormat;
			}
		}
		
		public bool ActualUseHtmlForEmailBody
		{
			get
			{
				// Always true.
				return this.UseHtmlForEmailBody;
			}
		}
		
		public bool ActualIncludeCredentialDataAsEmailAttachment
		{
			get
			{
				return this.IncludeCredentialDataAsEmailAttachment;
			}
		}
		
		public string ActualMobileNumberCustomFieldKeyName
		{
			get
			{
				return this.MobileNumberCustomFieldKeyName;
			}
		}
		
		public CommunicationService ActualSMSSenderService
		{
			get
			{
				// Null when no SMS sender is chosen, in which case SMSInvitationEnabled is false.
				return this.SMSSenderService;
			}
		}
		
		public string ActualSMSInvitationFormat
		{
			get
			{
				return this.SMSInvitationFormat;
			}
		}
		
		/// <summary>
		/// Defaults for a new module: card numbers are drawn at random from 1000 to 9999 inclusive
		/// of the configured bounds, and the credential image is attached to emails. These run
		/// before any stored values are applied, so loaded records keep their own settings.
		/// </summary>
		protected override void Preconstructor()
		{
			base.Preconstructor();
			// With these bounds the default pool holds 9000 numbers (9999 - 1000 + 1). Nothing
			// here checks that the start point stays below the end point.
			this.CardStartPoint = 1000;
			this.CardEndPoint = 9999;
			this.RandomCardNumbers = true;
			this.IncludeCredentialDataAsEmailAttachment = true;
		}
		
		/// <summary>
		/// Only the email message settings and SMS format depend on a sender being chosen; every
		/// other property falls through to the base rule. The case strings must match property
		/// names exactly, so renaming any of those properties without updating this switch silently
		/// makes it always visible.
		/// </summary>
		public override bool IsPropertyVisible(string propertyName)
		{
			switch (propertyName)
			{
				case "EmailInvitationFormat":
				case "EmailSubjectFormat":
				case "IncludeCredentialDataAsEmailAttachment":
					// The attachment flag is hidden along with the email formats, but it keeps its
					// stored value (true by default) while hidden.
					return (this.EmailSenderService != null);
				case "SMSInvitationFormat":
					return (this.SMSSenderService != null);
				default:
					return base.IsPropertyVisible(propertyName);
			}
		}
	}
}
