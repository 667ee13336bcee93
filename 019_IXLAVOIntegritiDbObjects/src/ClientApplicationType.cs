using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// Values are explicit and run from 0 to 10, with None as 0.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum ClientApplicationType
	{
		[IRDescriptionAttribute("(None)")]
		None = 0,

		[IRDescriptionAttribute("System Designer")]
		SystemDesigner = 1,

		[IRDescriptionAttribute("GateKeeper")]
		GateKeeper = 2,

		[IRDescriptionAttribute("Concept Migration Utility")]
		ConceptMigrationUtility = 3,

		[IRDescriptionAttribute("WELLEVIO Protocol Log Viewer Utility")]
		ProtocolLogViewer = 4,

		[IRDescriptionAttribute("Insight replacement COM interface")]
		ReplaceInsightCOMInterface = 5,

		[IRDescriptionAttribute("Integriti Web Interface")]
		IntegritiWebInterface = 6,

		[IRDescriptionAttribute("Mimic Viewer")]
		IntegritiMimicViewer = 7,

		[IRDescriptionAttribute("Emulator")]
		IntegritiEmulator = 8,

		[IRDescriptionAttribute("Integriti REST API")]
		IntegritiRestApi = 9,

		// Client applications the server's licence checks name (LicenseManager2.RequireProductType).
		[IRDescriptionAttribute("Standalone Configuration Client")]
		StandaloneConfigurationClient = 10,
		[IRDescriptionAttribute("Database Client")]
		DatabaseClient = 11,
		[IRDescriptionAttribute("Reporting Client")]
		ReportingClient = 12,
		[IRDescriptionAttribute("Cardholder Registration Terminal")]
		CardholderRegistrationTerminal = 13,
		[IRDescriptionAttribute("Mobile Client")]
		MobileClient = 14,
		[IRDescriptionAttribute("Integration Client")]
		IntegrationClient = 15,
		[IRDescriptionAttribute("Biometric Web Plugin")]
		BiometricWebPlugin = 16,

		// Other names the client parts use for the same applications: the desktop operator client
		// is the System Designer, the web client the web interface, the ingress/status client GateKeeper.
		ClientApplication = SystemDesigner,
		Designer = SystemDesigner,
		IntegritiClient = SystemDesigner,
		IntegritiMCP = SystemDesigner,
		ConfigurationClient = SystemDesigner,
		IntegritiConfiguration = SystemDesigner,
		DeskClient = SystemDesigner,
		Communicator = SystemDesigner,
		Webclient = IntegritiWebInterface,
		WebClient = IntegritiWebInterface,
		IngressClient = GateKeeper,
		Status = GateKeeper,
	}
}
