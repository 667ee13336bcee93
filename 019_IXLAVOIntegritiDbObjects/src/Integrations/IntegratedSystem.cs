using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Entity.Changes;
using Translation = IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Integrations{
	/// <summary>
	/// The union mapping lets subclasses of different system types share this base mapping.
	/// </summary>
	[Translation.EntityDisplayName("Integrated System", "Integrated System")]
	[UnionAttribute]
	abstract public partial class IntegratedSystem : ThirdPartyIntegrationConfigurationBase, IGenerateCardNumberConfig, ISendExternalCredentialConfig
	{
		/// <summary>
		/// Children are owned by this system, stored through ParentCCTV_ID, deleted and updated
		/// with it, loaded only when first read, and left out of the audit trail.
		/// </summary>
		[Composition, OneToMany(ColumnName="ParentCCTV_ID", CascadeDelete=CascadeType.Cascade, CascadeUpdate=CascadeType.Cascade), Audit(Enabled=false), DelayLoad(true)]
		public List<IntegratedDeviceEndpoint> Children { get; set; }
		
		/// <summary>
		/// Each concrete system states the device type used when it creates a new child.
		/// </summary>
		public abstract IntegratedDeviceType DefaultChildType { get; }

		protected IntegratedSystem() : base() {}
 


		#region Inherits ExportSync
		/// <summary>
		/// Select how long to delay triggering exports after the specified export 'End Time' for child devices of this system, up to 180 seconds. This is to ensure that the recorder is given enough time to prepare the footage for export.
		/// </summary>
		[Translation.IRDescription("Select how long to delay triggering exports after the specified export 'End Time' for child devices of this system, up to 180 seconds. This is to ensure that the recorder is given enough time to prepare the footage for export.")]
		public override TimeSpan ExportDelayTime { get { return TimeSpan.FromTicks(ExportDelayTimeTicks); } set { ExportDelayTimeTicks = value.Ticks; } }
		#endregion
		
		#region Inherits SyncCommunicationDevice
		/// <summary>
		/// Determines how long to unlock any associated Doors for when 'Unlock Associated Doors' is run on child devices of this system.
		///Programmed in Hours, Minutes and Seconds.
		///Set to 00:00:00 to unlock the associated Door/s until manually locked again.
		/// </summary>
		[Translation.IRDescription("Determines how long to unlock any associated Doors for when 'Unlock Associated Doors' is run on child devices of this system.\r\nProgrammed in Hours, Minutes and Seconds.\r\nSet to 00:00:00 to unlock the associated Door/s until manually locked again.")]
		public override TimeSpan AssociatedDoorUnlockTime { get { return TimeSpan.FromTicks(AssociatedDoorUnlockTimeTicks); } set { AssociatedDoorUnlockTimeTicks = value.Ticks; } }
		/// <summary>
		/// Specify a Card Template to associated with this integrated device.
		///When synchronising Card/s to a 3rd Party system, only cards with the selected Card Template will be synchronised.
		///If not configured, the first Card ordered by the Priority of their Card Template will be synchronised to the 3rd Party System.
		/// </summary>
		[Translation.IRDescription("Specify a Card Template to associated with this integrated device.\r\nWhen synchronising Card/s to a 3rd Party system, only cards with the selected Card Template will be synchronised.\r\nIf not configured, the first Card ordered by the Priority of their Card Template will be synchronised to the 3rd Party System.")]
		public override CardTemplate AssociatedCardTemplate { get; set; }
		#endregion
		
		/// <summary>
		/// Sets defaults for new objects before any loaded values are applied; base defaults come
		/// first so these lines can override them.
		/// </summary>
		protected override void Preconstructor()
		{
			base.Preconstructor();
			// An empty list rather than null lets the visibility rules call Children.Any without a
			// null check.
			this.Children = new List<IntegratedDeviceEndpoint>();
			// The default range is 1000 to 9999 inclusive of both ends as written, which gives
			// 9000 possible four-digit numbers when the numbers are randomised.
			this.CardStartPoint = 1000;
			this.CardEndPoint = 9999;
			this.RandomCardNumbers = true;
			// Verification is asked for only when the user has no stored email or mobile value,
			// unless this is switched on.
			this.RequireCommunicationVerification = false;
			// Both invitation paths start enabled; the visibility rules still hide them for
			// systems that are not mobile-credential capable.
			this.Send3rdPartyInvitations = true;
			this.Send1stPartyInvitations = true;
		}

		#region Inherits SendInvitationConfiguration
		/// <summary>
		/// Set to true to automatically delete users from the 3rd party system when they no longer have any valid credentials in Integriti.
		/// </summary>
		[Translation.IRDisplayName("Delete Users With No Credentials")][Translation.IRCategory("Configuration")][Column][Translation.IRDescription("Enable to automatically delete users from the 3rd party system when they no longer have any valid credentials in Integriti.")] public bool DeleteUsersWithNoCredentials { get; set; }
		#endregion
		#region Implements IGenerateCardNumberConfig
		/// <summary>
		/// Optionally specify a value at which card numbers created to store data will start at. This option is only relevant to the integrations that generate their own card number.
		/// </summary>
		[Translation.IRDisplayName("Card Start Point")][Visibility(VisLevel.Default_WithAutoExpand)][Column][Translation.IRCategory("Credential Generation")][Translation.IRDescription("Optionally specify a value at which card numbers created to store data will start at. This option is only relevant to the integrations that generate their own card number.")] public int CardStartPoint { get; set; }
		/// <summary>
		/// Optionally specify a value at which card numbers created to store data will end at. This option is only relevant to the integrations that generate their own card number.
		/// </summary>
		[Translation.IRDisplayName("Card End Point")][Column][Translation.IRCategory("Credential Generation")][Translation.IRDescription("Optionally specify a value at which card numbers created to store data will end at. This option is only relevant to the integrations that generate their own card number.")] public int CardEndPoint { get; set; }
		/// <summary>
		/// Optionally select if card numbers generated will be randomised between Card Start Point and Card End Point. This option is only relevant to the integrations that generate their own card number.
		/// </summary>
		[Translation.IRDisplayName("Random Card Numbers")][Column][Translation.IRCategory("Credential Generation")][Translation.IRDescription("Optionally select if card numbers generated will be randomised between Card Start Point and Card End Point. This option is only relevant to the integrations that generate their own card number.")] public bool RandomCardNumbers { get; set; }
		#endregion

		/// <summary>
		/// Specify a Generation Card Template to associated with this integrated device.
		///New credentials created using this Integrated Device or one of its children will be configured with the selected Card Template.
		///If not configured, the first Card ordered by the Priority of their Card Template will be used for the 3rd Party System.
		/// </summary>
		[Translation.IRDescription("Specify a Generation Card Template to associated with this integrated device.\r\nNew credentials created using this Integrated Device or one of its children will be configured with the selected Card Template.\r\nIf not configured, the first Card ordered by the Priority of their Card Template will be used for the 3rd Party System.")]
		public override CardTemplate GenerationCardTemplate { get; set; }
		/// <summary>
		/// Specify if Card Credentials should be synced to the devices.
		///If set to Sync Priority, the first Card ordered by the Priority of their Card Template will be synced to the 3rd Party System.
		///If set to Sync, the first card without priority will be Synced to the Third Party System.
		/// Selecting Do Not Sync will not sync any Card Credetials to the Third Party System.
		/// </summary>
		[Column][Translation.IRDescription("Specify if Card Credentials should be synced to the devices.\r\nIf set to Sync Priority, the first Card ordered by the Priority of their Card Template will be synced to the 3rd Party System.\r\nIf set to Sync, the first card without priority will be Synced to the Third Party System.\r\n Selecting Do Not Sync will not sync any Card Credetials to the Third Party System.")][Translation.IRCategory("Configuration")][Translation.IRDisplayName("Sync Card")] public SyncCardCredentials SyncCard { get; set; }
		/// <summary>
		/// Set to true to send/resend invitations through the 3rd Party System (if 3rd Party System is capable of sending them).
		/// </summary>
		[Translation.IRCategory("Credential Sending")][Translation.IRDisplayName("Send 3rd Party Invitations")][Column][Translation.IRDescription("Set to true to send/resend invitations through the 3rd Party System (if 3rd Party System is capable of sending them).")] public bool Send3rdPartyInvitations { get; set; }
		/// <summary>
		/// Set to true to send/resend invitations through Integriti (if Sender Handlers are setup correctly).
		/// </summary>
		[Translation.IRDisplayName("Send Invitations using Integriti")][Translation.IRCategory("Credential Sending")][Translation.IRDescription("Set to true to send/resend invitations through Integriti (if Sender Handlers are setup correctly).")][Column] public bool Send1stPartyInvitations { get; set; }
		/// <summary>
		/// Set to true to Verify Email or Mobile Custom Field Values every time before Sending Invitation Code when Generating Credentials. Otherwise Verification will only happen if User does not have Custom Field values entered.
		/// </summary>
		[Column][Translation.IRCategory("Credential Sending")][Translation.IRDescription("Set to true to Verify Email or Mobile Custom Field Values every time before Sending Invitation Code when Generating Credentials. Otherwise Verification will only happen if User does not have Custom Field values entered.")][Translation.IRDisplayName("Always Show Invitation Communication Verification")] public bool RequireCommunicationVerification { get; set; }
		/// <summary>
		/// Select the Email Address Custom Field to use when generating credentials and sending invitations from this Mobile Credential System.
		/// </summary>
		[Column][Translation.IRCategory("Configuration")][Visibility(VisLevel.Default_WithAutoExpand)][Translation.IRDescription("Select the Email Address Custom Field to use when generating credentials and sending invitations from this Mobile Credential System.")][CustomFieldIdentifier(IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.EmailAddress, EntityType=typeof(User), DefaultName="Email Address", DefaultCategory="Mobile Credential")][Translation.IRDisplayName("Email Custom Field")] public string EmailCustomFieldKeyName { get; set; }
		/// <summary>
		/// Selected the Communication Handler to send email invitations through.
		/// </summary>
		[ManyToOne(ColumnName="EmailSenderService_ID")][Translation.IRCategory("Credential Sending")][Translation.IRDisplayName("Email Sender Handler")][Translation.IRDescription("Selected the Communication Handler to send email invitations through.")] public CommunicationService EmailSenderService { get; set; }
		/// <summary>
		/// Enter the message to use as the body of email invitation messages sent using this Communication Service.
		/// </summary>
		[Translation.IRDescription("Enter the message to use as the body of email invitation messages sent using this Communication Service.")][Translation.IRCategory("Credential Sending")][Column][FormatString(FormatType=typeof(SendMobileCredentialContext))][Translation.IRDisplayName("Email Invitation Format")] public string EmailInvitationFormat { get; set; }
		/// <summary>
		/// Enter the text to use as the subject of email invitation messages sent using this Communication Service.
		/// </summary>
		[Column][Translation.IRDescription("Enter the text to use as the subject of email invitation messages sent using this Communication Service.")][Translation.IRCategory("Credential Sending")][Translation.IRDisplayName("Email Subject Format")][FormatString(FormatType=typeof(SendMobileCredentialContext))] public string EmailSubjectFormat { get; set; }
		/// <summary>
		/// Select to use HTML for the bodies of emails sent for this device.
		/// </summary>
		[Translation.IRDisplayName("Use HTML For Email Body")][Visibility(VisLevel.Hidden)][Translation.IRDescription("Select to use HTML for the bodies of emails sent for this device.")][Column][Translation.IRCategory("Credential Sending")] public bool UseHtmlForEmailBody 
		{
			get
			{
				// Always true, and there is no setter, so values assigned elsewhere have no effect
				// and HTML bodies are always used.
				return true;
			}
		}
		/// <summary>
		/// Not marked as a column, so this setting is kept only for the lifetime of the object and
		/// is not saved.
		/// </summary>
		public bool IncludeCredentialDataAsEmailAttachment { get; set; }
		public bool EmailInvitationEnabled 
		{
			get
			{
				// Email invitations are on only when a handler is set and the body format has
				// visible text; a subject is not required. A body of only spaces counts as empty.
				return ( EmailSenderService != null && !string.IsNullOrWhiteSpace(EmailInvitationFormat) );
			}
		}
		/// <summary>
		/// Select the Phone Number Custom Field to use when generating credentials and sending invitations from this Mobile Credential System.
		/// </summary>
		[Translation.IRDisplayName("Mobile Number Custom Field")][CustomFieldIdentifier(IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomFieldEditorType.TelephoneNumber, EntityType=typeof(User), DefaultName="Mobile Number", DefaultCategory="Mobile Credential")][Column][Translation.IRCategory("Configuration")][Translation.IRDescription("Select the Phone Number Custom Field to use when generating credentials and sending invitations from this Mobile Credential System.")] public string MobileNumberCustomFieldKeyName { get; set; }
		/// <summary>
		/// Selected the Communication Handler to send SMS invitations from through.
		/// </summary>
		[ManyToOne(ColumnName="SMSSenderService_ID")][Translation.IRCategory("Credential Sending")][Translation.IRDisplayName("SMS Sender Handler")][Translation.IRDescription("Selected the Communication Handler to send SMS invitations from through.")] public CommunicationService SMSSenderService { get; set; }
		/// <summary>
		/// Enter the message to use as the body of SMS invitation messages sent using this Communication Service.
		/// </summary>
		[FormatString(FormatType=typeof(SendMobileCredentialContext))][Translation.IRCategory("Credential Sending")][Translation.IRDisplayName("SMS Invitation Format")][Column][Translation.IRDescription("Enter the message to use as the body of SMS invitation messages sent using this Communication Service.")] public string SMSInvitationFormat { get; set; }
		public bool SMSInvitationEnabled 
		{
			get
			{
				// SMS invitations follow the same rule as email: a handler plus a non-blank body
				// format.
				return ( SMSSenderService != null && !string.IsNullOrWhiteSpace(SMSInvitationFormat) );
			}
		}
		#region Implements ISendExternalCredentialConfig
		/// <summary>
		/// Stored as an XML column, so the value must be well-formed XML or null.
		/// </summary>
		[Column(FieldType=System.Data.DbType.Xml)] public string SerialisedEntityImportSettings { get; set; }
		#endregion 
		
		
		

		public override bool IsPropertyVisible(string propertyName)
		{
			// A system counts as mobile-credential capable if it is itself a Mobile Credential
			// System or owns at least one MobileCredentialPool child; nearly every credential and
			// invitation setting below is hidden unless this holds.
			var parentDLVisible = Children.Any(m => m is MobileCredentialPool) || Type == IntegratedDeviceType.MobileCredentialSystem;
			var isBioOrMobileCredScs = Type == IntegratedDeviceType.BiometricSystem || Type == IntegratedDeviceType.MobileCredentialSystem;
			// Names not matched here fall through to the base class, so a property listed here
			// never reaches the base rule.
			switch (propertyName)
			{
				case nameof(AssociatedCardTemplate):
					return SupportsAssociatedCardTemplate;
				case nameof(SyncCard):
					return SupportsSyncSettings && parentDLVisible;
				case nameof(DeleteUsersWithNoCredentials):
					return isBioOrMobileCredScs;
				case nameof(Send3rdPartyInvitations):
					return (SupportsEmailCustomField || SupportsMobileCustomField) && parentDLVisible;
				case nameof(Send1stPartyInvitations):
				case nameof(RequireCommunicationVerification):
					return parentDLVisible;
				case nameof(MobileNumberCustomFieldKeyName):
					// The mobile field shows when either sender could use it: the 3rd party system
					// (only if it supports a mobile field and 3rd party sending is on) or
					// Integriti's own sending. With Send1stPartyInvitations on it shows even when
					// the system lacks mobile support.
					return ((SupportsMobileCustomField && Send3rdPartyInvitations) || Send1stPartyInvitations) && parentDLVisible;
				case nameof(EmailCustomFieldKeyName):
					return ((SupportsEmailCustomField && Send3rdPartyInvitations) || Send1stPartyInvitations) && parentDLVisible;
				case nameof(RandomCardNumbers):
				case nameof(CardStartPoint):
				case nameof(CardEndPoint):
					return parentDLVisible && SupportsRandomisedCardNumbers;
				case nameof(SMSSenderService):
					// The SMS handler appears only once a mobile number field is picked and
					// Integriti sending is on, because the handler needs a number to send to.
					return parentDLVisible && !string.IsNullOrEmpty(MobileNumberCustomFieldKeyName) && Send1stPartyInvitations;
				case nameof(SMSInvitationFormat):
					// The SMS format waits for a handler as well, so these options appear one
					// after another in the order field, handler, format.
					return parentDLVisible && !string.IsNullOrEmpty(MobileNumberCustomFieldKeyName) && SMSSenderService != null && Send1stPartyInvitations;
				case nameof(EmailSenderService):
					return parentDLVisible && !string.IsNullOrEmpty(EmailCustomFieldKeyName) && Send1stPartyInvitations;
				case nameof(EmailSubjectFormat):
				case nameof(EmailInvitationFormat):
					// Subject and body follow the same chain as SMS: email field, then handler,
					// then the formats.
					return parentDLVisible && !string.IsNullOrEmpty(EmailCustomFieldKeyName) && EmailSenderService != null && Send1stPartyInvitations;
				case nameof(DefaultPtzPreset):
				case nameof(DefaultTiltSpeed):
				case nameof(DefaultZoomSpeed):
				case nameof(DefaultPanSpeed):
					// PTZ defaults show as soon as any child supports PTZ, even if others do not;
					// with no children they are hidden.
					return Children.Any(v => v.PtzControlSupported);
				case nameof(OverridePreRecordTime):
					return Children.Any(v => v.VideoStreamingSupported);
				case nameof(ReviewPlaybackBuffer):
					// The playback buffer needs both the override enabled and at least one
					// streaming-capable child.
					return OverridePreRecordTime && Children.Any(v => v.VideoStreamingSupported);
				case nameof(AssociatedDoorUnlockTime):
					// Null Associations lists are skipped, so a child with none never makes this
					// visible; only Door associations count.
					return Children.Any(v => v.Associations != null && v.Associations.Any(v2 => v2.Entity is Door));

			}
			return base.IsPropertyVisible(propertyName);
		}
	}
}
