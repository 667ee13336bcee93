/*
 * Holds the editable settings for a Schindler lift integration. These are a host, a
 * user-synchronisation connection (the SDLdb_ properties), a logger connection (the SDLPort_
 * properties), a boarding floor, and the custom fields on users and lift floors that carry
 * Schindler data. The constructor fills in defaults for both connections. Attributes give each
 * property its category, display name and description. The custom-field attributes also describe
 * the field to create when none is chosen. BoardingFloor is excluded from XML and is mirrored by a
 * public typed identifier. IsPropertyVisible hides the zone and boarding-floor fields until a
 * floor ID field is chosen.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using App.Mqtt;
using IXLAVO.Integriti.DbObjects;
using CustomFieldDescriptors = IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Common.Communication
{
    public partial class SchindlerLiftIntegrationServiceSettings : SchindlerBaseLiftIntegrationServiceSettings, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Sets the defaults for both connections. Properties not assigned here keep their type
        /// defaults: SDLPort_HeartbeatTimeoutSec starts at 0, the two move-disabling flags start
        /// false, and debug logging starts off. SDLdb_schindlerVersion gets its value from its
        /// initializer, which runs before this body and is not overwritten here.
        /// </summary>
        public SchindlerLiftIntegrationServiceSettings()
		{
            Host = null;
			SDLPort_Enabled = true;
            SDLPort_Port = 6060;
            // -1 means keep trying without limit, as the property description states. The database
            // connection below uses the same value.
            SDLPort_ReconnectLimitCount = -1;
            // 60 * 1000 = 60,000 ms, so one minute between reconnect attempts.
            SDLPort_ReconnectPaceMS = 60 * 1000;
			
            SDLdb_Enabled = true;
            SDLdb_Port = 4040;
            // The connection timeout of 1,000 ms (one second) is ten times the 100 ms message time
            // frame set next.
            SDLdb_ConnectionTimeoutMS = 1000;
            SDLdb_MessageTimeoutMS = 100;
            SDLdb_ReconnectLimitCount = -1;
            SDLdb_ReconnectPaceMS = 60 * 1000;
            // 160,000 ms is 160 seconds, or two minutes forty seconds between heartbeats.
            SDLdb_HeartbeatPeriodMS = 160000;
            // On by default, so, per its description, empty name fields are replaced with a
            // period.
            SDLdb_SubstituteNullNameFieldsWithPeriod = true;
        }

        [IRDisplayName("Host name")]
        [IRDescription("Enter the IP address or host name of the Schindler lift interface")]
        public string Host { get; set; }

        /// <summary>
        /// Initialised inline to Ver1_3; the constructor leaves it alone.
        /// </summary>
        [IRCategory("Schindler User Synchronization Settings"), IRDisplayName("Schindler Version")]
        [IRDescription("Specify the Schindler version for the communication protocol")]
        public UserSyncProtocolVersion SDLdb_schindlerVersion { get; set; } = UserSyncProtocolVersion.Ver1_3;

        [IRDisplayName("Enable Debug Logging")]
        [IRDescription("Ticking this option enables verbose debug logging in the IXLAVO Logs. (recommended for debug only)")]
        public bool bDebugLoggingEnabled { get; set; }

        /// <summary>
        /// Backing field for BoardingFloor. It is written only through that setter, so it stays
        /// paired with m_boardingFloorTypedId.
        /// </summary>
        private LiftFloor m_boardingFloor;

		[IRDisplayName("Auto-Destination Boarding Floor")]
		[IRDescription("Sets the Boarding Floor for the Schindler lift system.\nIf any User presents their card at this floor's terminals then take that User to their Default Floor, which is set in the User editor.\nIf a User presents their card to all other terminals then use the User's Schindler Profile."), XmlIgnore]
		public LiftFloor BoardingFloor { get { return m_boardingFloor; } set { m_boardingFloor = value; m_boardingFloorTypedId = m_boardingFloor == null ? null : new TypedIdentifier(m_boardingFloor.GetType(), m_boardingFloor.GetIdentity()); } }
		/// <summary>
		/// Public, so XML serialisation writes it. Assigning it directly, as deserialisation does,
		/// leaves m_boardingFloor unchanged, so the two can disagree until BoardingFloor is set
		/// again.
		/// </summary>
		public TypedIdentifier m_boardingFloorTypedId { get; set; }

		[IRCategory("Schindler User Synchronization Settings"), IRDisplayName("Enabled")]
		[IRDescription("Ticking this option enables user synchronisation between Integriti and Schindler.")]
		public bool SDLdb_Enabled { get; set; }

        [IRCategory("Schindler User Synchronization Settings"), IRDisplayName("Port")]
		[IRDescription("Enter the 'database' port number of the Schindler lift interface (typically 4040).")]
		public int SDLdb_Port { get; set; }

		[IRCategory("Schindler User Synchronization Settings"), IRDisplayName("Connection Timeout (ms)")]
		[IRDescription("Specify a time in milliseconds for Schindler to respond to Integriti.")]
		public int SDLdb_ConnectionTimeoutMS { get; set; }

		[IRCategory("Schindler User Synchronization Settings"), IRDisplayName("Message Time Frame (ms)")]
		[IRDescription("The total time allocated to receive a single message from the Schindler lift interface.")]
		public int SDLdb_MessageTimeoutMS { get; set; }

		[IRCategory("Schindler User Synchronization Settings"), IRDisplayName("Reconnect Pace Time(ms)")]
		[IRDescription("Specify how long to wait before attempting to reconnect to the Schindler lift interface.")]
		public int SDLdb_ReconnectPaceMS { get; set; }

		[IRCategory("Schindler User Synchronization Settings"), IRDisplayName("Reconnect Limit Count")]
		[IRDescription("The number of times Integriti is to attempt to reconnect to Schindler. A (default) value of '-1' is to never stop trying.")]
		public int SDLdb_ReconnectLimitCount { get; set; }

		[IRCategory("Schindler User Synchronization Settings"), IRDisplayName("Heartbeat Period (ms)")]
		[IRDescription("Send a heartbeat message to Schindler at the specified interval (default is 160000ms).")]
		public int SDLdb_HeartbeatPeriodMS { get; set; }

		[IRCategory("Schindler User Synchronization Settings"), IRDisplayName("Visualize Empty Names")]
		[IRDescription("Substitute null name fields with a period '.', enabling this will put unnamed users into the '.' category in Schindler system.")]
		public bool SDLdb_SubstituteNullNameFieldsWithPeriod { get; set; }

		[IRCategory("Schindler User Synchronization Settings"), IRDisplayName("UserID Mapping Scheme")]
		[IRDescription("Choose a mapping scheme for conversion of IXLAVO User ID to Schindler User ID. Legacy: Assuming all users are global users ({Prefix}{UserNumber}); With Partition: ({Prefix}{Partition}.{Number})")]
		public UserIDMappingScheme SDLdb_UserIDMappingScheme { get; set; }

		[IRCategory("Schindler Logger Connection Settings"), IRDisplayName("Enabled")]
		[IRDescription("Tick this option to enable 'Schindler life reporting'. Review data sent from the Schindler interface will be sent to Integriti review.")]
		public bool SDLPort_Enabled { get; set; }

		[IRCategory("Schindler Logger Connection Settings"), IRDisplayName("Port")]
		[IRDescription("Specify the Schindler 'life reporting' port (typically 6060).")]
		public int SDLPort_Port { get; set; }

		[IRCategory("Schindler Logger Connection Settings"), IRDisplayName("Heartbeat Timeout (sec)")]
		[IRDescription("Schindler Logger will drop connection when nothing is received over X seconds. A (default) value of '0' means no timeout")]
		public int SDLPort_HeartbeatTimeoutSec { get; set; }

		[IRCategory("Schindler Logger Connection Settings"), IRDisplayName("Reconnect Limit Count")]
		[IRDescription("The number of times Integriti is to attempt to reconnect to Schindler. A (default) value of '-1' is to never stop trying.")]
		public int SDLPort_ReconnectLimitCount { get; set; }

		[IRCategory("Schindler Logger Connection Settings"), IRDisplayName("Reconnect Pace Time (ms)")]
		[IRDescription("Specify how long to wait before attempting to reconnect to the Schindler lift interface.")]
		public int SDLPort_ReconnectPaceMS { get; set; }

		/// <summary>
		/// This flag and the next default to false, so allocation and access events move the user
		/// unless a box is ticked.
		/// </summary>
		[IRCategory("Schindler Logger Connection Settings"), IRDisplayName("Disable User State Change on Allocation")]
		[IRDescription("On a successful Schindler allocation event, the user is moved to the destination floor by default. Check this box to ignore Schindler allocation events for user state updates.")]
		public bool SDLPort_bDisableUserMoveOnAllocation { get; set; }

		[IRCategory("Schindler Logger Connection Settings"), IRDisplayName("Disable User State Change on Access")]
		[IRDescription("On a successful Schindler access event, the user is moved to the destination floor by default. Check this box to ignore Schindler access events for user state updates.")]
		public bool SDLPort_bDisableUserMoveOnAccess { get; set; }

		/// <summary>
		/// Option list for the converter on UserIDXmlAttributeName. It needs a public parameterless
		/// constructor because StandardValuesListConverter requires new() and builds an instance to
		/// read the values.
		/// </summary>
		public class UserIDXmlAttributeNameOptions : System.Collections.Generic.List<string>
		{
			/// <summary>
			/// The constructor copies this shared array into each new list, so adding to a list
			/// instance leaves the array unchanged.
			/// </summary>
			public static readonly string[] OPTIONS = { "", "ID", "individualID", "personalNo" };
			public UserIDXmlAttributeNameOptions() : base(OPTIONS) { }
		}


		/// <summary>
		/// Offers the OPTIONS entries as suggestions. Because the converter's list is not
		/// exclusive, any other attribute name can still be typed.
		/// </summary>
		[TypeConverter(typeof(StandardValuesListConverter<UserIDXmlAttributeNameOptions>))]
		[IRDisplayName("User ID XML Attribute Name")]
		[IRDescription("The underlying protocol of Schindler PORT uses an XML attribute to identify the User ID. Currently it is 'personalNo' by default; however in older versions of Schindler PORT, this used to be 'ID' or 'individualID'. Leave blank if you are not sure what the value should be.")]
		[IRCategory("Schindler Logger Connection Settings")]
		public string UserIDXmlAttributeName { get; set; }

		/// <summary>
		/// Each property in this category is a string that identifies a custom field. The
		/// CustomFieldIdentifier attribute gives the field's editor type, whether it belongs to
		/// User or LiftFloor, and the name, category and default values to use when one is created.
		/// </summary>
		[IRCategory("Schindler Custom Fields"), IRDisplayName("Schindler User Field")]
		[IRDescription("Select a user check box custom field or create a new one.")]
		[CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Boolean, EntityType = typeof(User), DefaultName = "Is Schindler User", DefaultCategory = "Schindler HLI", DefaultValue = false)]
		public string SDLdb_IsSchindlerUser { get; set; }

		[IRCategory("Schindler Custom Fields"), IRDisplayName("Company Field")]
		[IRDescription("(Not required) Select a user text custom field or create a new one.")]
		[CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Text, EntityType = typeof(User), DefaultName = "Schindler Company", DefaultCategory = "Schindler HLI")]
		public string SDLdb_Company { get; set; }

		[IRCategory("Schindler Custom Fields"), IRDisplayName("Enterprise Field")]
		[IRDescription("(Not required) Select a user text custom field or create a new one.")]
		[CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Text, EntityType = typeof(User), DefaultName = "Schindler Enterprise", DefaultCategory = "Schindler HLI")]
		public string SDLdb_Enterprise { get; set; }

		[IRCategory("Schindler Custom Fields"), IRDisplayName("Department Field")]
		[IRDescription("(Not required) Select a user text custom field or create a new one.")]
		[CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Text, EntityType = typeof(User), DefaultName = "Schindler Department", DefaultCategory = "Schindler HLI")]
		public string SDLdb_Department { get; set; }

		[IRCategory("Schindler Custom Fields"), IRDisplayName("Profile Name Field")]
		[IRDescription("Select a user text custom field or create a new one. This field is CASE SENSITIVE and must match the profile name on the Schindler lift interface exactly. The Profile name is the lift 'permissions'.")]
		[CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.ComboTextList, EntityType = typeof(User), DefaultName = "Schindler Profile", DefaultCategory = "Schindler HLI")]
		public string SDLdb_ProfileName { get; set; }

		/// <summary>
		/// The only EntityLink editor in this class; the other fields use Boolean, Text or
		/// ComboTextList.
		/// </summary>
		[IRCategory("Schindler Custom Fields"), IRDisplayName("Schindler User Destination Floor")]
		[IRDescription("Select a user floor link custom field or create a new one. When a matching floor is found in this field, Schindler Logger will use the name of Integriti Lift Floor instead of Schindler's floor number; This field is also used by the auto destination feature.")]
		[CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.EntityLink, EntityType = typeof(User), DefaultName = "Schindler User Destination Floor", DefaultCategory = "Schindler HLI")]
		public string SDLdb_DefaultFloor { get; set; }

		/// <summary>
		/// A LiftFloor field, not a User field. Leaving it null, empty or whitespace hides four of
		/// the properties below through IsPropertyVisible.
		/// </summary>
		[IRCategory("Schindler Custom Fields"), IRDisplayName("Schindler Floor ID Field")]
		[IRDescription("Select a user text custom field or create a new one. When a matching floor ID is found in this field, Schindler Logger will use the name of Integriti Lift Floor instead of Schindler's floor number; This field is also used by the auto destination feature.")]
		[CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Text, EntityType = typeof(LiftFloor), DefaultName = "Schindler Floor ID", DefaultCategory = "Schindler HLI")]
		public string SDLPort_FloorID { get; set; }

		/// <summary>
		/// Visible only while SDLPort_FloorID holds non-whitespace text.
		/// </summary>
		[IRCategory("Schindler Custom Fields"), IRDisplayName("Schindler Zone ID Field")]
		[IRDescription("Select a Lift Floor text custom field or create a new one. This field is used by the auto destination feature. ")]
		[CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Text, EntityType = typeof(LiftFloor), DefaultName = "Schindler Zone ID", DefaultDescription = "Enter the correlated Schindler Zone ID", DefaultCategory = "Schindler HLI")]
		public string SDLdb_ZoneID { get; set; }

		[IRCategory("Schindler Custom Fields"), IRDisplayName("User Default Destination Zone")]
		[IRDescription("(Optional) Select a user text custom field or create a new one. This is used by the auto destination feature. ")]
		[CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Text, EntityType = typeof(User), DefaultName = "Schindler Auto-Destination Zone ID", DefaultDescription = "Automatic Destination Zone ID", DefaultCategory = "Schindler HLI")]
		public string SDLdb_AutoDestinationZoneID { get; set; }

		/// <summary>
		/// Not in IsPropertyVisible's list, so unlike the boarding fields below it stays visible
		/// when SDLPort_FloorID is blank, subject to the base class rule.
		/// </summary>
		[IRCategory("Schindler Custom Fields"), IRDisplayName("User Default Destination Floor")]
		[IRDescription("(Optional) Select a user text custom field or create a new one. This is used by the auto destination feature. ")]
		[CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Text, EntityType = typeof(User), DefaultName = "Schindler Auto-Destination Floor ID", DefaultDescription = "Automatic Destination Floor ID", DefaultCategory = "Schindler HLI")]
		public string SDLdb_AutoDestinationFloorID { get; set; }

		/// <summary>
		/// This field and the boarding floor field are hidden along with SDLdb_ZoneID when
		/// SDLPort_FloorID is blank.
		/// </summary>
		[IRCategory("Schindler Custom Fields"), IRDisplayName("User Default Boarding Zone")]
		[IRDescription("(Optional) Select a user text custom field or create a new one. This is used by the auto destination feature. ")]
		[CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Text, EntityType = typeof(User), DefaultName = "Schindler Auto-Destination Boarding Zone ID", DefaultDescription = "Automatic Destination Boarding Zone ID", DefaultCategory = "Schindler HLI")]
		public string SDLdb_AutoDestinationBoardingZoneID { get; set; }

		[IRCategory("Schindler Custom Fields"), IRDisplayName("User Default Boarding Floor")]
		[IRDescription("(Optional) Select a user text custom field or create a new one. This is used by the auto destination feature. ")]
		[CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Text, EntityType = typeof(User), DefaultName = "Schindler Auto-Destination Boarding Floor ID", DefaultDescription = "Automatic Destination Boarding Floor ID", DefaultCategory = "Schindler HLI")]
		public string SDLdb_AutoDestinationBoardingFloorID { get; set; }

		[IRCategory("Schindler Custom Fields"), IRDisplayName("User Email Address")]
		[IRDescription("(Optional) Select a user text custom field or create a new one.")]
		[CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Text, EntityType = typeof(User), DefaultName = "Schindler Email/Phone Number", DefaultDescription = "Phone Number or Email Address", DefaultCategory = "Schindler HLI")]
		public string SDLdb_EmailPhone { get; set; }

		/// <summary>
		/// Despite the b prefix, this is a string naming a Boolean custom field, not a bool.
		/// </summary>
		[IRCategory("Schindler Custom Fields"), IRDisplayName("Hide User Names")]
		[IRDescription("(Optional) Select a user custom field or create a new one. This is used for hiding user's names from Schindler DB.")]
		[CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Boolean, EntityType = typeof(User), DefaultName = "Schindler Hide Names", DefaultDescription = "When this is checked, the name of user is hidden from Schindler DB", DefaultValue = false, DefaultCategory = "Schindler HLI")]
		public string SDLdb_bHideUserNames { get; set; }

		/// <summary>
		/// Compares the name by exact, case-sensitive equality against four literals. Those four
		/// are shown only when SDLPort_FloorID is not null, empty or whitespace; for example, a
		/// value of "  " hides all four. Every other name falls through to the base class. Because
		/// the names are literals, renaming one of those properties without updating this list
		/// makes it fall through to the base rule instead.
		/// </summary>
		public override bool IsPropertyVisible(string propertyName)
		{
			if (propertyName == "SDLdb_ZoneID" || propertyName == "SDLdb_AutoDestinationZoneID" || propertyName == "SDLdb_AutoDestinationBoardingZoneID" || propertyName == "SDLdb_AutoDestinationBoardingFloorID")
				return !string.IsNullOrWhiteSpace(SDLPort_FloorID);
			return base.IsPropertyVisible(propertyName);
		}
    }
}
