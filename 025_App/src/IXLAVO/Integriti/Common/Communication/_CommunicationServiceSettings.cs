/*
 * Settings objects for several communication services: a REST API host, a review receiver, a
 * review sender and a lift user-synchronization service, each derived from
 * CommunicationServiceSettings. Their public properties carry display name, category, description
 * and visibility attributes that a property editor reads, and constructors put in the defaults.
 * Each class implements IsPropertyVisible so an editor can hide a property depending on the values
 * of others. Entity references and the review filter are marked XmlIgnore and mirrored into
 * separate serializable properties that their setters keep in step.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Xml.Serialization;
using App.Mqtt;
using IXLAVO.Integriti.DbObjects;
using CustomFieldDescriptors = IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

#pragma warning disable 1591

namespace IXLAVO.Integriti.Common.Communication
{
    /// <summary>
    /// Besides the stored settings, builds the local base URL and documentation URL from port,
    /// security choice and path prefix.
    /// </summary>
    public class RestApiServiceSettings : CommunicationServiceSettings, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Fixed route segment names for the API categories; being const, their values are compiled
        /// into any code that references them.
        /// </summary>
        public const string REST_API_USER_MANAGEMENT_ROUTE_NAME = "User";
        public const string REST_API_VIRTUAL_CARD_BADGE_ROUTE_NAME = "VirtualCardBadge";
        public const string REST_API_REVIEW_IO_ROUTE_NAME = "Review";
        public const string REST_API_BASIC_STATUS_AND_CONTROL_ROUTE_NAME = "BasicStatus";
        public const string REST_API_RETRIEVE_PAGED_DB_USING_FILTER_ID_ROUTE_NAME = "PredefinedFilter";
        public const string REST_API_RETRIEVE_PAGED_DB_USING_PROVIDED_FILTER_ROUTE_NAME = "GetFilteredEntities";
        public const string REST_API_BASIC_STATUS_AND_CONTROL_XML_CONTROL_ROUTE_NAME = "XML_Control";
        public const string REST_API_BASIC_STATUS_AND_CONTROL_XML_CONTROL_ASYNC_ROUTE_NAME = "XML_ControlAsync";

        /// <summary>
        /// Fallback used by the PathPrefix setter for null or empty input and by SetInitialConfig.
        /// </summary>
        private const string m_defaultPathPrefix = "restApi";
        private string m_pathPrefix;

        public RestApiServiceSettings()
        {
            // Defaults give plain HTTP on port 80 with security off, a five-minute session and
            // every API category enabled except entity deletion.
            PortNumber = 80;
            UseSecurity = false;
            SecurityType = RestApiSecurityTypeOpt.Basic;
            SessionExpiryMins = 5;
            EnableUserManagement = true;
            EnableEntityDeletion = false;
            EnableReviewIO = true;
            EnableStatusAndControl = true;
            EnableVirtualCardBadge = true;
        }

        [IRDisplayName("Port Number")]
        [IRDescription(@"The port to connect to. (This can be left as the default port of 80)
NOTE: For systems with the Integriti Application Server not running as an administrator, the following command should be executed from the command prompt to allow the REST API to listen on the specified port: netsh http add urlacl url=http://*:<PORT>/ user=<USER> - Where <PORT> is the port specified for the REST API to run on, and <USER> is the user the application server is running as. e.g. netsh http add urlacl url=http://*:80/ user=DOMAIN\user""")]
        [IRCategory(TR.cBasicConfiguration)]
        [Visibility("NoEdit,NoDelete,NoCreate,HiddenFromUser")]
        public int PortNumber { get; set; }

        [Visibility("NoEdit,NoDelete,NoCreate,HiddenFromUser,ReadOnlyFromUser")]
        [IRDescription(@"A configurable path to the API server. 
Note: The prefix should not contain any white space characters.")]
        [IRDisplayName("Path Prefix")]
        [IRCategory(TR.cBasicConfiguration)]
        public string PathPrefix
        {
            get { return m_pathPrefix; }
            set
            {
                // Null or "" becomes "restApi"; whitespace-only text is not caught here and is
                // stored as given.
                if (string.IsNullOrEmpty(value)) m_pathPrefix = m_defaultPathPrefix;
                else m_pathPrefix = value;
            }
        }

        [IRDescription(@"Unless disabled, HTTP responses may be compressed.
(if larger than 10,000 bytes and permitted by the request headers)
Compressed responses will have 'Content-Encoding: gzip' included in the response headers.")]
        [IRCategory(TR.cBasicConfiguration)]
        [IRDisplayName("Disable Response Compression")]
        [Visibility("NoEdit,NoDelete,NoCreate,HiddenFromUser,ReadOnlyFromUser")]
        public bool DisableResponseCompression { get; set; }

        [HyperLink()]
        [XmlIgnore]
        [IRDisplayName("URL To Documentation")]
        [IRCategory(TR.cBasicConfiguration)]
        [IRDescription(@"The URL to the REST API Documenation. Double click to follow the URL link. 
Note: Change the IP address appropriately when accessing the REST API Documentation from a different machine.")]
        [Visibility("NoEdit,NoDelete,NoCreate,HiddenFromUser")]
        public string DocURL => LocalhostBaseApiUrl + @"ui";

        [XmlIgnore]
        public string LocalhostBaseApiUrl =>
            $"{"http" + (UseSecurity && SecurityType == RestApiSecurityTypeOpt.HTTPS ? "s" : "")}://localhost:{PortNumber}/{PathPrefix}/";

        [IRCategory(TR.cSecurity)]
        [IRDescription(@"Enables the API methods and read / write type permissions for this API category.
For optimum security, it is recommended to only enable the API categories that are required.")]
        [IRDisplayName("Enable User Management")]
        [Visibility("NoEdit,NoDelete,NoCreate,HiddenFromUser,ReadOnlyFromUser")]
        public bool EnableUserManagement { get; set; }

        [IRDisplayName("Enable Entity Deletion")]
        [IRCategory(TR.cSecurity)]
        [IRDescription(@"Enabling this will allow Entities to be deleted via the corresponding DELETE Entity API Endpoint. For further details refer to the API documentation to see more about what Entities can be Deleted.
If Disabled this Endpoint will return a ""APINotConfiguredForService"" AuthorizationResult
WARNING: This may affect how Entities are managed within the integrations. If Entities are identified or managed by their ""Number ID"" and not a GUID within the integration, then be aware that the Number ID will be re-used after an Entity is deleted. Also note that due to this ""Number"" re-use, it can affect other parts of Integriti like Access Reports")]
        public bool EnableEntityDeletion { get; set; }

        [Visibility("NoEdit,NoDelete,NoCreate,HiddenFromUser,ReadOnlyFromUser")]
        [IRDescription(@"Enables the API methods and read / write type permissions for this API category.
For optimum security, it is recommended to only enable the API categories that are required.")]
        [IRDisplayName("Enable Status and Control")]
        [IRCategory(TR.cSecurity)]
        public bool EnableStatusAndControl { get; set; }

        [IRDisplayName("Enable Virtual Card Badge")]
        [IRDescription(@"Enables the API methods and read / write type permissions for this API category.
For optimum security, it is recommended to only enable the API categories that are required.")]
        [Visibility("NoEdit,NoDelete,NoCreate,HiddenFromUser,ReadOnlyFromUser")]
        [IRCategory(TR.cSecurity)]
        public bool EnableVirtualCardBadge { get; set; }

        [Visibility("NoEdit,NoDelete,NoCreate,HiddenFromUser,ReadOnlyFromUser")]
        [IRDescription(@"Enables the API methods and read / write type permissions for this API category.
For optimum security, it is recommended to only enable the API categories that are required.")]
        [IRCategory(TR.cSecurity)]
        [IRDisplayName("Enable Review I/O")]
        public bool EnableReviewIO { get; set; }

        /// <summary>
        /// Defaults to 5 from the constructor.
        /// </summary>
        [Visibility("NoEdit,NoDelete,NoCreate,HiddenFromUser")]
        [IRDescription(@"The number of minutes the Session Cookie is valid for.
Valid values are between 1 and 60 minutes.")]
        [IRCategory(TR.cSecurity)]
        [IRDisplayName("Session Expiry (Minutes)")]
        public int SessionExpiryMins { get; set; }

        [IRDescription("If enabled, HTTP Basic Authentication is used to authenticate requests.")]
        [IRCategory(TR.cSecurity)]
        [IRDisplayName("Use Security")]
        [Visibility("NoEdit,NoDelete,NoCreate,HiddenFromUser,ReadOnlyFromUser")]
        public bool UseSecurity { get; set; }

        [IRDescription(@"If security is enabled, selects the type of authentication to use.
Basic: Uses Basic Authentication. The Operator Credentials are sent as Authorization Header of the Request.
Basic Over HTTPS: Same as Basic Authentication, but over a secure channel (HTTPS).
NOTE:
1. Basic and HTTPS authenticate against the username and password of the chosen Integriti Operator.
2. In order to use HTTPS you MUST register a valid SSL Certificate and Private Key with the selected port using the 'Certificates' Snap-In of the Windows MMC.")]
        [IRCategory(TR.cSecurity)]
        [IRDisplayName("Security Type")]
        public RestApiSecurityTypeOpt SecurityType { get; set; }

        /// <summary>
        /// Stored form of Operator: the entity's type plus identity, or null when no operator is
        /// chosen.
        /// </summary>
        public TypedIdentifier OperatorSerialized { get; set; }

        /// <summary>
        /// Backing field read by the Operator getter; assigning OperatorSerialized directly does
        /// not change it.
        /// </summary>
        private Operator _operator;

        [IRDisplayName("Operator")]
        [IRDescription(@"When 'Use Security' is enabled:
   If specified, only this operator is allowed to use the Web Services.
   Otherwise any operator credentials can use web services.
If 'Use Security' is disabled this operator will be used for all web services, and if not specified, the 'system' will perform any actions.")]
        [XmlIgnore]
        [IRCategory(TR.cSecurity)]
        public Operator Operator
        {
            get => _operator;
            set
            {
                _operator = value;
                // Writes the stored identity at the same time so the two properties stay in step;
                // clearing Operator also clears OperatorSerialized.
                OperatorSerialized = _operator != null ? new TypedIdentifier(_operator.GetType(), _operator.GetIdentity()) : null;
            }
        }

        /// <summary>
        /// Base initialisation runs first, then PathPrefix is reset to the default, replacing
        /// whatever value it held.
        /// </summary>
        public override void SetInitialConfig()
        {
            base.SetInitialConfig();
            PathPrefix = m_defaultPathPrefix;
        }

        /// <summary>
        /// SecurityType is shown only while UseSecurity is on, Operator only while
        /// EnableUserManagement is on; every other name, including unknown ones, is visible.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(SecurityType):
                    return UseSecurity;
                case nameof(Operator):
                    return EnableUserManagement;
                default:
                    return true;
            }
        }
    }

    public partial class ReviewReceiverServiceSettings : CommunicationServiceSettings, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Verbatim literals: @"\r" is the two characters backslash and r, not a carriage return,
        /// and AckString likewise ends in those two characters.
        /// </summary>
        public ReviewReceiverServiceSettings()
        {
            Header = "";
            Trailer = @"\r";
            AckString = @"Ack \r";
            // Only Port is set, to 12000; the other connection fields keep whatever
            // CommunicationServiceConnectionSettings gives them.
            ConnectionSettings = new CommunicationServiceConnectionSettings
            {
                Port = 12000
            };
        }

        [IRDescription(
            @"Select a header string, if required. This may allow unwanted messages or unwanted headers to be filtered out, preventing them from appearing in Integriti review.")]
        [IRCategory(TR.cBasicConfiguration)]
        [IRDisplayName("Message Header String")]
        public string Header { get; set; }

        [IRDisplayName("Message Trailer String")]
        [IRCategory(TR.cBasicConfiguration)]
        [IRDescription(@"Select a trailer (or End Of Message) string to determine when the message is finished.")]
        public string Trailer { get; set; }

        [IRDisplayName("Suppress Review for Connect/Disconnect")]
        [IRDescription(@"When selected, no review is saved when clients connect/disconnect")]
        [IRCategory(TR.cBasicConfiguration)]
        public bool NoReviewForConnectDisconnects { get; set; }

        [IRCategory(TR.cBasicConfiguration)]
        [IRDescription(@"Select a string to be sent whenever a message is received.")]
        [IRDisplayName("Review Received Acknowledgement")]
        public string AckString { get; set; }

        [IRCategory(TR.cConnectionSettings)]
        [IRDisplayName("Connection Settings")]
        [IRDescription("Connection Settings")]
        public CommunicationServiceConnectionSettings ConnectionSettings { get; set; }

        public bool IsPropertyVisible(string propertyName)
        {
            // No property depends on another here, so every name is reported visible.
            return true;
        }
    }

    public class ReviewSenderServiceSettings : CommunicationServiceSettings, IDynamicPropertyVisibility
    {
        /// <summary>
        /// The converter lets an editor show each member by its IRDescription text instead of its
        /// identifier; members take the implicit values 0 to 5 in declaration order.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum SearchMode
        {
            [IRDescription("5 Minutes (Live events only)")]
            LiveReviewOnly,

            [IRDescription("Last Hour")] LastHour,
            [IRDescription("Last Day")] LastDay,
            [IRDescription("Last Week")] LastWeek,
            [IRDescription("Last Month")] LastMonth,

            [IRDescription("All Review (no 'live' filter)")]
            AllReview
        }

        /// <summary>
        /// Defaults: the whole review as the format, pages of 10, heartbeat on every 1000 ms, and
        /// port 11000 for the connection.
        /// </summary>
        public ReviewSenderServiceSettings()
        {
            FormatString = "%review%";
            PageSize = 10;
            EnableHeartbeat = true;
            // Verbatim literal, so the string ends in a backslash followed by r rather than a
            // carriage return.
            HeartbeatString = @"Still here \r";
            HeartbeatTimeoutMs = 1000;
            ConnectionSettings = new CommunicationServiceConnectionSettings
            {
                Port = 11000
            };
        }

        [FormatString(FormatType = typeof(Review))]
        [IRDisplayName("Format String")]
        [IRCategory(TR.cBasicConfiguration)]
        [IRDescription(@"A format string depicting how the review data will be formatted. This can be a mixture of literal text and review fields. 
- Review fields are surrounded by % characters. 
- Review fields can include any field that is shown in the Review window on Integriti System designer")]
        public string FormatString { get; set; }

        [IRCategory(TR.cBasicConfiguration)]
        [IRDescription(
            @"Review Pagesize is a parameter to do with database efficiency and will not need to be adjusted by most users.")]
        [IRDisplayName("Review Page Size")]
        public int PageSize { get; set; }

        /// <summary>
        /// Stored string form of Filter; empty or null means no filter.
        /// </summary>
        public string FilterSerialized { get; set; }

        [IRDisplayName("Filter")]
        [XmlIgnore]
        [IRCategory(TR.cBasicConfiguration)]
        [IRDescription(
            @"Optionally select a filter in order to filter out unwanted review messages.")]
        public IXLAVO.ORM.Criteria.FilterExpression Filter
        {
            // Deserializes FilterSerialized on every read rather than caching; because the value
            // is rebuilt from the string, edits to a returned expression persist only when it is
            // assigned back through the setter.
            get
            {
                if (string.IsNullOrEmpty(FilterSerialized))
                    return null;
                return IXLAVO.Util.SerializeHelper.DeserializeItem<IXLAVO.ORM.Criteria.FilterExpression>(FilterSerialized);
            }
            // Every assignment replaces the stored string with the serialized form of the new
            // value.
            set { FilterSerialized = IXLAVO.Util.SerializeHelper.SerializeItem(value); }
        }

        [IRDescription(@"If selected will enable synchronization. 
When enabled a start date/time (date/time Inserted) must be sent to the Integriti server before review streaming occurs.
The receiving end needs to send ASCII 'Start XXX' where XXX is parsed as a DateTimeOffset:
 - START 2021-01-01T15:30:05+10:00")]
        [IRDisplayName("Enable Synchronization")]
        [IRCategory(TR.cSynchronization)]
        public bool EnableSynchronization { get; set; }

        /// <summary>
        /// Not set in the constructor, so it starts as LiveReviewOnly, the first member with value
        /// 0.
        /// </summary>
        [IRDescription(
            "The review sender sends events as soon as the software receives them.  However, when hardware has been offline, these events can be old.\nChoose how old 'sent review' is allowed to be.")]
        [IRCategory(TR.cSynchronization)]
        [IRDisplayName("Review Search Mode")]
        public SearchMode ReviewSearchMode { get; set; }

        [IRDescription("Select to have a heartbeat signal provided.")]
        [IRDisplayName("Enable Heartbeat")]
        [IRCategory(TR.cHeartbeat)]
        public bool EnableHeartbeat { get; set; }

        [IRDescription(@"Select the string to be used for the heartbeat.")]
        [IRDisplayName("Heartbeat String")]
        [IRCategory(TR.cHeartbeat)]
        public string HeartbeatString { get; set; }

        [IRDescription(@"Select to determine how often the heartbeat signal is sent.")]
        [IRDisplayName("Heartbeat Timeout (ms)")]
        [IRCategory(TR.cHeartbeat)]
        public int HeartbeatTimeoutMs { get; set; }

        [IRDescription("Connection Settings")]
        [IRCategory(TR.cConnectionSettings)]
        [IRDisplayName("Connection Settings")]
        public CommunicationServiceConnectionSettings ConnectionSettings { get; set; }

        public bool IsPropertyVisible(string propertyName)
        {
            return true;
        }
    }

    /// <summary>
    /// IsPropertyVisible is virtual so derived settings classes can change which fields are shown.
    /// </summary>
    public class SchindlerBaseLiftIntegrationServiceSettings : CommunicationServiceSettings, IDynamicPropertyVisibility
    {
        /// <summary>
        /// SDLdb_Mode and SDLdb_InvertedDataBitsArrangement are not set here and keep their type
        /// defaults; SDLdb_Badge1 to SDLdb_Badge3 start null.
        /// </summary>
        public SchindlerBaseLiftIntegrationServiceSettings()
        {
            SDLdb_UserIDPrefix = @"OT";
            SDLdb_CardTypeByte = 0x26;
        }

        [IRDisplayName("Person ID Prefix")]
        [IRDescription(@"Prefix to the Schindler Person ID, this need to be non-digital only")]
        [IRCategory(TR.cSchindlerUserSynchronizationSettings)]
        public string SDLdb_UserIDPrefix { get; set; }

        [IRDisplayName("Mode")]
        [IRDescription(@"Select mode for this Schindler User Synchronization to use")]
        [IRCategory(TR.cSchindlerUserSynchronizationSettings)]
        public UserCardSyncMode SDLdb_Mode { get; set; }

        [IRDisplayName("Inverted Data Bits Arrangement")]
        [IRDescription(@"Enabling this will rearrange the card data in inverted order before sending to Schindler")]
        [IRCategory(TR.cSchindlerUserSynchronizationSettings)]
        [TypeConverter(typeof(bool))]
        public bool SDLdb_InvertedDataBitsArrangement { get; set; }

        [IRDisplayName("Custom Card Codec")]
        [IRDescription("Customize the card data representation for Schindler readers. Leave blank for default settings.")]
        [IRCategory(TR.cSchindlerUserSynchronizationSettings)]
        [XmlIgnore]
        public CustomEnhancement SDLdb_CustomCardCodec
        {
            get => _sdldb_CustomCardCodec;
            set
            {
                _sdldb_CustomCardCodec = value;
                // Same pattern as Operator: the XmlIgnore entity is mirrored into
                // SDLdb_CustomCardCodecSerialized as type plus identity, or null when cleared.
                SDLdb_CustomCardCodecSerialized = _sdldb_CustomCardCodec != null ? new TypedIdentifier(_sdldb_CustomCardCodec.GetType(), _sdldb_CustomCardCodec.GetIdentity()) : null;
            }
        }

        /// <summary>
        /// Stored form of SDLdb_CustomCardCodec; setting it directly does not update the cached
        /// entity field below.
        /// </summary>
        public TypedIdentifier SDLdb_CustomCardCodecSerialized { get; set; }
        private CustomEnhancement _sdldb_CustomCardCodec;

        /// <summary>
        /// The hex converter makes the editor show the default as "0x26" and accept either "26" or
        /// "0x26", both parsing to the same byte; values above FF are rejected by the parse.
        /// </summary>
        [IRDisplayName("Card Type Byte")]
        [IRCategory(TR.cSchindlerUserSynchronizationSettings)]
        [TypeConverter(typeof(ByteHexTypeConverter))]
        [IRDescription("Card-Type identification byte. 'Generic Wiegand(26)' is the default type. ")]
        public byte SDLdb_CardTypeByte { get; set; }

        [IRCategory(TR.cSchindlerCustomFields)]
        [CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Text, EntityType = typeof(User), DefaultName = "Schindler Badge 1", DefaultCategory = "Schindler HLI")]
        [IRDescription(@"Select a user text custom field or create a new one. This field must contain specifically formatted card data for the Schindler lift interface. The string length should always be 18 characters. e.g. 1fff8ec400f9ff12e0")]
        [IRDisplayName("Badge #1 Field")]
        public string SDLdb_Badge1 { get; set; }

        [IRCategory(TR.cSchindlerCustomFields)]
        [CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Text, EntityType = typeof(User), DefaultName = "Schindler Badge 2",
            DefaultCategory = "Schindler HLI")]
        [IRDisplayName("Badge #2 Field")]
        [IRDescription(
            @"(Not required) Select a user text custom field or create a new one. This field must contain specifically formatted card data for the Schindler lift interface. The string length should always be 18 characters. e.g. 1fff8ec400f9ff12e0")]
        public string SDLdb_Badge2 { get; set; }

        [IRCategory(TR.cSchindlerCustomFields)]
        [CustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Text, EntityType = typeof(User), DefaultName = "Schindler Badge 3",
            DefaultCategory = "Schindler HLI")]
        [IRDisplayName("Badge #3 Field")]
        [IRDescription(@"(Not required) Select a user text custom field or create a new one. This field must contain specifically formatted card data for the Schindler lift interface. The string length should always be 18 characters. e.g. 1fff8ec400f9ff12e0")]
        public string SDLdb_Badge3 { get; set; }

        /// <summary>
        /// The codec and card type byte are shown only in UseCustomFields mode and Badge #1 only in
        /// UseAssociatedCardData mode; Badge #2, Badge #3 and all other properties stay visible in
        /// every mode.
        /// </summary>
        public virtual bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                case nameof(SDLdb_CustomCardCodec):
                case nameof(SDLdb_CardTypeByte):
                    return SDLdb_Mode == UserCardSyncMode.UseCustomFields;
                case nameof(SDLdb_Badge1):
                    return SDLdb_Mode == UserCardSyncMode.UseAssociatedCardData;

                default:
                    return true;
            }
        }
    }
}
