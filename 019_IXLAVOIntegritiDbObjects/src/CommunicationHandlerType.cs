using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// There is no zero member, so default(CommunicationHandlerType) has no label. The values are
	/// explicit and run from 1 to 23.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum CommunicationHandlerType
	{
		// No handler chosen yet (the value of a new service); the editor refuses to save it.
		None = 0,

		[IRDescriptionAttribute("Email Sender")]
		EmailServiceSettings = 1,

		[IRDescriptionAttribute("Clickatell SMS Sender")]
		TextMessageServiceSettings = 2,

		[IRDescriptionAttribute("Message Media SMS Sender")]
		MessageMediaTextMessageServiceSettings = 3,

		[IRDescriptionAttribute("3rd Party Review Receiver")]
		ReviewReceiverServiceSettings = 4,

		[IRDescriptionAttribute("Review Sender")]
		ReviewSenderServiceSettings = 5,

		[IRDescriptionAttribute("REST/XML Web API V1")]
		XMLWebServiceServiceSettings = 6,

		[IRDescriptionAttribute("DUIM Service")]
		DUIMServiceSettings = 7,

		[IRDescriptionAttribute("Pager Message Sender")]
		PagerMessageService = 8,

		[IRDescriptionAttribute("Active Directory Synchronisation")]
		ActiveDirectorySettings = 9,

		[IRDescriptionAttribute("Schindler Integration")]
		SchindlerIntegrationServiceSettings = 10,

		[IRDescriptionAttribute("Smart Phone Interface")]
		SmartPhoneAppXMLServiceSettings = 11,

		[IRDescriptionAttribute("Web Interface")]
		WebInterface = 12,

		[IRDescriptionAttribute("SNMP Receiver")]
		SNMPReceiver = 13,

		[IRDescriptionAttribute("IP Xmit Service")]
		IPXmitService = 14,

		[IRDescriptionAttribute("EkoTek Listener Service")]
		EkoTekListenerService = 15,

		/// <summary>
		/// CloudCredentialService keeps its number 16 while marked deprecated, so stored handlers
		/// of that type still map.
		/// </summary>
		[IRDescriptionAttribute("Cloud Credential Service (Deprecated)")]
		CloudCredentialService = 16,

		[IRDescriptionAttribute("Modbus TCP Slave Service")]
		ModbusTcpSlaveService = 17,

		[IRDescriptionAttribute("VELDADEX 500 Elevator Integration")]
		VeldadexElevatorIntegrationServiceSettings = 18,

		[IRDescriptionAttribute("REST/XML Web API V2")]
		RestApiServiceSettings = 19,

		[IRDescriptionAttribute("Skytunnel Web Forwarding Service")]
		SkytunnelWebRequestForwardingService = 20,

		[IRDescriptionAttribute("IXLAVO Connect App Integration")]
		SkyCommandshipApiService = 21,

		[IRDescriptionAttribute("VELDADEX 1000 Elevator Integration")]
		Veldadex1000ElevatorIntegrationServiceSettings = 22,

		[IRDescriptionAttribute("Schindler PORT Integration")]
		SchindlerPORTIntegrationServiceSettings = 23,

		// Names the server's support data service uses for the e-mail and text message senders.
		EXCHANGE_EMAIL = EmailServiceSettings,
		SMS_EAGLE = TextMessageServiceSettings,
		CLICK_SEND_API = MessageMediaTextMessageServiceSettings,

		// The cloud credential settings' names for the e-mail and text message services.
		EMail = EmailServiceSettings,
		SMS = TextMessageServiceSettings,

		// Handler type the settings editor leaves out of its list
		LanguageClient = 24,

		// The services visitor management sends its notifications through (047)
		SMTP = EmailServiceSettings,
		Integriti = 25,
		ScheduleNotification = 26
	}
}
