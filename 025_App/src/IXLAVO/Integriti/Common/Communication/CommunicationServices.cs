/*
 * Defines settings and persisted-state classes for several communication services. Each class is a
 * set of auto-properties whose attributes supply a display name, description text and category to
 * whatever editor reads them. Constructors set the defaults that property initializers do not:
 * nested settings objects are created so they are not null, and port numbers are preset. The
 * Modbus class also attaches a custom-field definition to each of its string properties, naming
 * the entity type, key name and integer editor for the linked field. No code here performs
 * communication; it holds values and metadata, plus one visibility check that accepts every
 * property.
 */
using IXLAVO.Integriti.DbObjects;
using CustomFieldDescriptors = IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.Integriti.Web;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using Newtonsoft.Json.Linq;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Mime;

namespace IXLAVO.Integriti.Common.Communication
{
    #region Communication
    [Serializable]
    public partial class VeldadexServiceData
    {
        /// <summary>
        /// The UTC timestamp of the last known VeldadexAccessLogEntry by the Review Logger
        /// </summary>
        [IRDisplayName("Logger Last Known LogEntry Time (UTC)"), IRDescription("The UTC timestamp of the last known VeldadexAccessLogEntry by the Review Logger"), IRCategory("Service Data")]
        public DateTime LastKnownLogEntryTimeStamp { get; set; } = DateTime.UtcNow;

        /// <summary>
        /// The LogID of the last known VeldadexAccessLogEntry by the Review Logger
        /// </summary>
        [IRCategory("Service Data"), IRDisplayName("Logger Last Known LogEntry ID"), IRDescription("The LogID of the last known VeldadexAccessLogEntry by the Review Logger")]
        public long LastKnownLogEntryId { get; set; }

        /// <summary>
        /// Populates VELDADEX custom fields for User Sync module entries
        /// </summary>
        [IRCategory("Service Data"), IRDescription("VELDADEX Elevator Integration will populate your custom field contents for the User Sync module on the next run. User Sync must be enabled for this to work."), IRDisplayName("Populate Custom Fields")]
        public bool AutoPopulateCustomFields { get; set; } = true;

        /// <summary>
        /// Starts at zero, because nothing assigns it here. As a long it can carry a full 64-bit
        /// counter. This class only stores the position; it never advances or compares it.
        /// </summary>
        [IRCategory("Service Data"), IRDescription("The RowVersion of where the user sync program is up to"), IRDisplayName("User Sync RowVersion")]
        public long UserSyncRowVersion { get; set; }

        /// <summary>
        /// A Guid carried with the rest of the serializable state. The class neither creates nor
        /// validates the value; it only keeps whatever was last assigned.
        /// </summary>
        [IRDescription("The persisted access token of VELDADEX ACI API"), IRDisplayName("Persisted Authentication Session Token"), IRCategory("Service Data")]
        public Guid UserSyncSessionKey { get; set; }
    }
    #endregion
    #region MessageMedia
    /// <summary>
    /// Makes it easier for Integriti to abstract out the settings for the MessageMedia service
    /// </summary>
    public class MessageMediaTextMessageServiceSettings : CommunicationServiceSettings
    {
        /// <summary>
        /// Creates the retry settings up front, so code that reads CommonMessageSettings on a fresh
        /// instance does not get null. UserName and Password are left null until assigned.
        /// </summary>
        public MessageMediaTextMessageServiceSettings()
        {
            // Each instance gets its own CommonMessageServiceSettings, so two settings objects
            // built here never share one retry configuration.
            CommonMessageSettings = new CommonMessageServiceSettings();
        }

        /// <summary>
        /// Stored exactly as given. This class does no trimming or validation, so an empty or null
        /// name is passed on to whatever reads it.
        /// </summary>
        [IRDisplayName("User Name"), IRDescription("Enter the Username of the MessageMedia account to be used."), IRCategory("Basic Configuration")]
        public String UserName
        {
            get; set;
        }

        /// <summary>
        /// PasswordPropertyText(true) is the System.ComponentModel hint that property-grid style
        /// editors should mask the value when they display it. It does not change how the string is
        /// stored.
        /// </summary>
        [IRDisplayName("Password"), IRDescription("Enter the password of the MessageMedia account to be used."), IRCategory("Basic Configuration"), PasswordPropertyText(true)]
        public String Password
        {
            get; set;
        }

        /// <summary>
        /// Uses the same "Retry Settings" display name and category as the pager class, so both
        /// services show the nested retry object in the same way.
        /// </summary>
        [IRDisplayName("Retry Settings"), IRDescription("Select the settings for attempting to resend messages."), IRCategory("Basic Configuration")]
        public CommonMessageServiceSettings CommonMessageSettings { get; set; }
    }
    #endregion

    #region Pager
    /// <summary>
    /// Pager settings hold TAP session timing, acknowledgement text and a special-character policy,
    /// alongside nested connection and retry objects. The IDynamicPropertyVisibility implementation
    /// never hides a property.
    /// </summary>
    public class PagerServiceSettings : CommunicationServiceSettings, IDynamicPropertyVisibility
    {
        /// <summary>
        /// The TypeConverter attribute makes TypeDescriptor.GetConverter return
        /// EnumDescriptionTypeConverter for this enum, so component-model editors convert through
        /// it rather than the default enum converter. The underlying values are implicit: Allow is
        /// 0, Strip is 1 and Escape is 2.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum SpecialCharacterHandling
        {
            /// <summary>
            /// Allow is the zero member, so SpecialCharHandling holds it on a new instance; the
            /// constructor never sets that property.
            /// </summary>
            [IRDescription("Allow Special Characters")]
            Allow,
            /// <summary>
            /// This enum only names the policy. The actual stripping is done by whatever code reads
            /// SpecialCharHandling.
            /// </summary>
            [IRDescription("Strip Special Characters")]
            Strip,
            /// <summary>
            /// The description text is shown as written; this class does not define how escaping is
            /// performed.
            /// </summary>
            [IRDescription("Escape Special Chars with (1A)")]
            Escape
        }

        /// <summary>
        /// Creates both nested objects so neither is null on a new instance. All int timing fields
        /// stay 0, TAPOkResponse stays null and SpecialCharHandling stays Allow.
        /// </summary>
        public PagerServiceSettings()
        {
            // The object initializer assigns Port right after construction, replacing whatever
            // default CommunicationServiceConnectionSettings has, so new pager settings start at
            // 12000.
            ConnectionSettings = new CommunicationServiceConnectionSettings { Port = 12000 };
            // A separate retry object per instance, as in the MessageMedia settings.
            CommonMessageSettings = new CommonMessageServiceSettings();
        }

        /// <summary>
        /// A plain millisecond int that is zero on a fresh instance. Nothing here bounds it, so any
        /// range rule belongs to the code that performs the wait.
        /// </summary>
        [IRDisplayName("Session Cool-down (ms)"), IRDescription("Some paging systems cannot accept new sessions immediately after ending old ones. \nIntegriti will wait this amount of time (in milliseconds) between disconnects, and re-connection attempts."), IRCategory("Basic Configuration")]
        public int TAPQuietTimeAfterDisconnectMS { get; set; }

        /// <summary>
        /// Also milliseconds and zero until configured. It is stored without any bounds check.
        /// </summary>
        [IRDisplayName("Message Cool-down (ms)"), IRDescription("Some paging systems require a gap between messages."), IRCategory("Basic Configuration")]
        public int TAPMessageCoolDownMS { get; set; }

        /// <summary>
        /// Null by default. The description says a non-blank value is matched as a prefix of the
        /// response, with the listed acknowledgements as other accepted forms. That matching is not
        /// done in this class, which only holds the string. The description itself is one constant
        /// joined at compile time, with \n between lines.
        /// </summary>
        [IRDisplayName("OK Response"), IRDescription(
             "All responses must are ended with a CR, but some systems have unique success messages.\n" +
             "If this setting is 'non blank' then any response that starts with this string is treated as a successful acknowledgement of the page.\n" +
             "Other ACK Message include:\n" +
             " - [ACK][CR]   ([ACK]=ASCII 06)\n" +
             " - ACPT[LF][CR]\n" +
             " - Anything that starts with '21'"
        )]
        [IRCategory("Basic Configuration")]
        public string TAPOkResponse { get; set; }

        /// <summary>
        /// Idle timeout in milliseconds, zero on a fresh instance because the constructor leaves it
        /// unset.
        /// </summary>
        [IRCategory("Basic Configuration"), IRDescription("Sessions will be closed after this amount of time (in milliseconds) if there are no messages to be sent."), IRDisplayName("Idle Session Timeout (ms)")]
        public int TAPSessionTimeoutMS { get; set; }

        /// <summary>
        /// The description says values below 2 mean one message per session. This class does not
        /// clamp the value, so 0, 1 and negative numbers are stored unchanged and the sender must
        /// apply that rule.
        /// </summary>
        [IRDisplayName("Messages per Session"), IRCategory("Basic Configuration"), IRDescription("Some paging systems can only accept a certain number of messages per session. \nValues less than 2 will always send 1 message per session.")]
        public int TAPMaxMessagesPerConnection { get; set; }

        /// <summary>
        /// Selects one of the three enum policies. A new instance holds Allow, the zero member.
        /// </summary>
        [IRDisplayName("Special Character Handling"), IRCategory("Basic Configuration"), IRDescription("Different paging systems have different ways of handling special characters (like newlines) in messages.")]
        public SpecialCharacterHandling SpecialCharHandling { get; set; }

        /// <summary>
        /// Placed in its own "Connection Settings" category rather than Basic Configuration, so a
        /// categorized editor keeps the nested connection object separate.
        /// </summary>
        [IRDisplayName("Connection Settings"), IRDescription("Connection Settings"), IRCategory("Connection Settings")]
        public CommunicationServiceConnectionSettings ConnectionSettings { get; set; }

        /// <summary>
        /// The retry object created in the constructor. Replacing it through this setter swaps the
        /// whole nested configuration at once.
        /// </summary>
        [IRDisplayName("Retry Settings"), IRDescription("Select the settings for attempting to resend messages."), IRCategory("Basic Configuration")]
        public CommonMessageServiceSettings CommonMessageSettings { get; set; }

        /// <summary>
        /// Answers the visibility question for any property name without looking at the name or at
        /// other settings.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            // Returns true for every input, including null or names that are not properties of
            // this class, so this check never hides a pager setting.
            return true;
        }
    }
    #endregion

    #region ModbusTcpSlave
    /// <summary>
    /// Modbus TCP slave settings: one listening port plus thirteen string properties. Each string
    /// property is tied by FixedCustomFieldIdentifier to an integer custom field on a Door, Area,
    /// Auxiliary or Input that holds a Modbus address.
    /// </summary>
    public class ModbusTcpSlaveServiceSettings : CommunicationServiceSettings
    {
        public ModbusTcpSlaveServiceSettings()
        {
            // 502 is the port registered for Modbus TCP. It is set here because the property has
            // no initializer and would otherwise be 0.
            PortNumber = 502;
        }

        /// <summary>
        /// Visibility combines four VisLevel flags with bitwise OR, so one attribute value carries
        /// all four levels.
        /// </summary>
        [IRCategory("Basic Configuration"), IRDisplayName("Port Number"), IRDescription("The TCP port that the Modbus Slave service will listen for incoming connections on (default is 502)."), Visibility(VisLevel.Installer | VisLevel.Advanced | VisLevel.Standard | VisLevel.Expert)]
        public int PortNumber { get; set; }

        /// <summary>
        /// Each CF_ property pairs a read or control point with a custom-field definition: an
        /// Integer editor, the entity the field belongs to, the shared "Modbus Address Points"
        /// category and its own KeyName. The string is null until assigned. The 1-65535 address
        /// range appears only in the description text; nothing here checks it.
        /// </summary>
        [IRCategory("Modbus Custom Field Configuration - Doors"), IRDisplayName("Modbus Input - Door Lock"), IRDescription("Click the 'Create' button to create a custom field representing the Modbus Input - Door Lock address and link it to this service.\nClick the 'X' button to unlink the custom field from the service, which will exclude this point category from the service's Modbus address mapping."), FixedCustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Integer, EntityType = typeof(Door), Category = "Modbus Address Points", DisplayName = "Modbus Input - Door Lock", KeyName = "cf_modbusReadDoorLocked", Description = "Specifies the Modbus Input address (1-65535) for monitoring the Door’s Lock output state.\r\n\r\nRead values:\r\n0 – The Door is locked.\r\n1 – The Door is unlocked.")]
        public string CF_ReadDoorLocked { get; set; }

        /// <summary>
        /// Follows the Door Lock pattern and differs only in KeyName, display name and description.
        /// A read value of 1 means the door is open.
        /// </summary>
        [IRCategory("Modbus Custom Field Configuration - Doors"), IRDisplayName("Modbus Input - Door Open"), IRDescription("Click the 'Create' button to create a custom field representing the Modbus Input - Door Open address and link it to this service.\nClick the 'X' button to unlink the custom field from the service, which will exclude this point category from the service's Modbus address mapping."), FixedCustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Integer, EntityType = typeof(Door), Category = "Modbus Address Points", DisplayName = "Modbus Input - Door Open", KeyName = "cf_modbusReadDoorOpen", Description = "Specifies the Modbus Input address (1-65535) for monitoring the Door’s Open state.\r\n\r\nRead values:\r\n0 – The Door is closed.\r\n1 – The Door is open.")]
        public string CF_ReadDoorOpen { get; set; }

        /// <summary>
        /// Same Door pattern with its own KeyName. A read value of 1 means the door is being forced
        /// open.
        /// </summary>
        [IRCategory("Modbus Custom Field Configuration - Doors"), IRDisplayName("Modbus Input - Door Forced"), IRDescription("Click the 'Create' button to create a custom field representing the Modbus Input - Door Forced address and link it to this service.\nClick the 'X' button to unlink the custom field from the service, which will exclude this point category from the service's Modbus address mapping."), FixedCustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Integer, EntityType = typeof(Door), Category = "Modbus Address Points", DisplayName = "Modbus Input - Door Forced", KeyName = "cf_modbusReadDoorForced", Description = "Specifies the Modbus Input address (1-65535) for monitoring the Door’s Forced state.\r\n\r\nRead values:\r\n0 – The Door is not being forced open.\r\n1 – The Door is being forced open.")]
        public string CF_ReadDoorForced { get; set; }

        /// <summary>
        /// The field description expands DOTL as Door Open Too Long. The read value is 1 while that
        /// state is active.
        /// </summary>
        [IRCategory("Modbus Custom Field Configuration - Doors"), IRDisplayName("Modbus Input - Door DOTL"), IRDescription("Click the 'Create' button to create a custom field representing the Modbus Input - Door DOTL address and link it to this service.\nClick the 'X' button to unlink the custom field from the service, which will exclude this point category from the service's Modbus address mapping."), FixedCustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Integer, EntityType = typeof(Door), Category = "Modbus Address Points", DisplayName = "Modbus Input - Door DOTL", KeyName = "cf_modbusReadDoorDotl", Description = "Specifies the Modbus Input address (1-65535) for monitoring the Door’s DOTL (Door Open Too Long) state.\r\n\r\nRead values:\r\n0 – The Door DOTL state is not active.\r\n1 – The Door DOTL state is active.")]
        public string CF_ReadDoorDotl { get; set; }

        /// <summary>
        /// The first coil entry. Its description says reading this coil matches reading the Door
        /// Lock input, so both fields report the same lock state. Writing 0 locks the door and
        /// writing 1 unlocks it.
        /// </summary>
        [IRCategory("Modbus Custom Field Configuration - Doors"), IRDisplayName("Modbus Coil - Unlock Door"), IRDescription("Click the 'Create' button to create a custom field representing the Modbus Coil - Unlock Door address and link it to this service.\nClick the 'X' button to unlink the custom field from the service, which will exclude this point category from the service's Modbus address mapping."), FixedCustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Integer, EntityType = typeof(Door), Category = "Modbus Address Points", DisplayName = "Modbus Coil - Unlock Door", KeyName = "cf_modbusControlDoorUnlock", Description = "Specifies the Modbus Coil address (1-65535) that this Door’s Unlock action will be mapped to. Reading the coil’s value is equivalent to reading the address specified by the Modbus Input – Door Locked field.\r\n\r\nRead values:\r\n0 – The Door is locked.\r\n1 – The Door is unlocked.\r\n\r\nWrite values:\r\n0 – Locks the Door.\r\n1 – Unlocks the Door.")]
        public string CF_ControlDoorUnlock { get; set; }

        /// <summary>
        /// A timed action. Its description says a write uses the door's Unlock Time, falling back
        /// to 30 seconds when that time is zero or unset. That fallback exists only in the text;
        /// this class does not implement it.
        /// </summary>
        [IRCategory("Modbus Custom Field Configuration - Doors"), IRDisplayName("Modbus Coil - Grant Access to Door"), IRDescription("Click the 'Create' button to create a custom field representing the Modbus Coil - Grant Access to Door address and link it to this service.\nClick the 'X' button to unlink the custom field from the service, which will exclude this point category from the service's Modbus address mapping."), FixedCustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Integer, EntityType = typeof(Door), Category = "Modbus Address Points", DisplayName = "Modbus Coil - Grant Access to Door", KeyName = "cf_modbusControlDoorGrantAccess", Description = "Specifies the Modbus Coil address (1-65535) that this Door’s Grant Access action will be mapped to. \r\n\r\nRead values:\r\n0 – Door is not in Unlocked (timed) state.\r\n1 – Door is in Unlock (timed) state (i.e. access was recently granted).\r\n\r\nWrite values:\r\n0 – Performs a timed lock action on the Door for the Door’s Unlock Time specified in its Advanced Settings. If the Door Unlock Time is zero/not set, the lock time defaults to 30 seconds.\r\n1 – Performs a Grant Access (timed unlock) action on the Door for the door’s Door Unlock Time. If the Door Unlock Time is zero/not set, the unlock time defaults to 30 seconds.")]
        public string CF_ControlDoorGrantAccess { get; set; }

        /// <summary>
        /// Area fields use typeof(Area) as EntityType, so these custom fields attach to areas
        /// rather than doors, and they appear under their own editor category.
        /// </summary>
        [IRCategory("Modbus Custom Field Configuration - Areas"), IRDisplayName("Modbus Input - Area Armed"), IRDescription("Click the 'Create' button to create a custom field representing the Modbus Input - Area Armed address and link it to this service.\nClick the 'X' button to unlink the custom field from the service, which will exclude this point category from the service's Modbus address mapping."), FixedCustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Integer, EntityType = typeof(Area), Category = "Modbus Address Points", DisplayName = "Modbus Input - Area Armed", KeyName = "cf_modbusReadAreaArmed", Description = "Specifies the Modbus Input address (1-65535) for monitoring the Area’s Arm state.\r\n\r\nRead values:\r\n0 – The Area is disarmed.\r\n1 – The Area is armed.")]
        public string CF_ReadAreaArmed { get; set; }

        /// <summary>
        /// Reading this coil mirrors the Area Armed input. Writing 1 arms the area and writing 0
        /// disarms it.
        /// </summary>
        [IRCategory("Modbus Custom Field Configuration - Areas"), IRDisplayName("Modbus Coil - Arm Area"), IRDescription("Click the 'Create' button to create a custom field representing the Modbus Coil - Arm Area address and link it to this service.\nClick the 'X' button to unlink the custom field from the service, which will exclude this point category from the service's Modbus address mapping."), FixedCustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Integer, EntityType = typeof(Area), Category = "Modbus Address Points", DisplayName = "Modbus Coil - Arm Area", KeyName = "cf_modbusControlAreaArm", Description = "Specifies the Modbus Coil address (1-65535) that this Area’s Arm action will be mapped to. Reading the coil’s value is equivalent to reading the address specified by the Modbus Input – Area Armed field.\r\n\r\nRead values:\r\n0 – The Area is disarmed.\r\n1 – The Area is armed.\r\n\r\nWrite values:\r\n0 – Disarms the Area.\r\n1 – Arms the Area.")]
        public string CF_ControlAreaArm { get; set; }

        /// <summary>
        /// The first of two Auxiliary fields. A read value of 1 means the aux is on.
        /// </summary>
        [IRCategory("Modbus Custom Field Configuration - Auxes"), IRDisplayName("Modbus Input - Aux On"), IRDescription("Click the 'Create' button to create a custom field representing the Modbus Input - Aux On address and link it to this service.\nClick the 'X' button to unlink the custom field from the service, which will exclude this point category from the service's Modbus address mapping."), FixedCustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Integer, EntityType = typeof(Auxiliary), Category = "Modbus Address Points", DisplayName = "Modbus Input - Aux On", KeyName = "cf_modbusReadAuxOn", Description = "Specifies the Modbus Input address (1-65535) for monitoring the Auxiliary’s on/off state.\r\n\r\nRead values:\r\n0 – The Aux is off.\r\n1 – The Aux is on.")]
        public string CF_ReadAuxOn { get; set; }

        /// <summary>
        /// A coil for the aux on/off action. Writing 1 turns it on, writing 0 turns it off, and a
        /// read returns the current on state.
        /// </summary>
        [IRCategory("Modbus Custom Field Configuration - Auxes"), IRDisplayName("Modbus Coil - Turn on Aux"), IRDescription("Click the 'Create' button to create a custom field representing the Modbus Coil - Turn on Aux address and link it to this service.\nClick the 'X' button to unlink the custom field from the service, which will exclude this point category from the service's Modbus address mapping."), FixedCustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Integer, EntityType = typeof(Auxiliary), Category = "Modbus Address Points", DisplayName = "Modbus Coil - Turn on Aux", KeyName = "cf_modbusControlAuxTurnOn", Description = "Specifies the Modbus Coil address (1-65535) that this Auxiliary’s Turn On/Off action will be mapped to. Reading the coil’s value is equivalent to reading the address specified by the Modbus Input – Aux Active field.\r\n\r\nRead values:\r\n0 – The Aux is off.\r\n1 – The Aux is on.\r\n\r\nWrite values:\r\n0 – Turns off the Aux.\r\n1 – Turns on the Aux.")]
        public string CF_ControlAuxTurnOn { get; set; }

        /// <summary>
        /// Input fields use typeof(Input). A read value of 0 means the input is sealed and 1 means
        /// it is in alarm.
        /// </summary>
        [IRCategory("Modbus Custom Field Configuration - Inputs"), IRDisplayName("Modbus Input - Input Alarm"), IRDescription("Click the 'Create' button to create a custom field representing the Modbus Input - Input Alarm address and link it to this service.\nClick the 'X' button to unlink the custom field from the service, which will exclude this point category from the service's Modbus address mapping."), FixedCustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Integer, EntityType = typeof(Input), Category = "Modbus Address Points", DisplayName = "Modbus Input - Input Alarm", KeyName = "cf_modbusReadInputAlarm", Description = "Specifies the Modbus Input address (1-65535) for monitoring the Input’s Alarm state.\r\n\r\nRead values:\r\n0 – The Input is sealed.\r\n1 – The Input is in alarm.")]
        public string CF_ReadInputAlarm { get; set; }

        /// <summary>
        /// Reports isolation as a separate point from the alarm state. A read value of 1 means the
        /// input is isolated.
        /// </summary>
        [IRCategory("Modbus Custom Field Configuration - Inputs"), IRDisplayName("Modbus Input - Input Isolated"), IRDescription("Click the 'Create' button to create a custom field representing the Modbus Input - Input Isolated address and link it to this service.\nClick the 'X' button to unlink the custom field from the service, which will exclude this point category from the service's Modbus address mapping."), FixedCustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Integer, EntityType = typeof(Input), Category = "Modbus Address Points", DisplayName = "Modbus Input - Input Isolated", KeyName = "cf_modbusReadInputIsolated", Description = "Specifies the Modbus Input address (1-65535) for monitoring the Input’s Isolate state.\r\n\r\nRead values:\r\n0 – The Input is not isolated.\r\n1 – The Input is isolated.")]
        public string CF_ReadInputIsolated { get; set; }

        /// <summary>
        /// Reading this coil mirrors the Input Isolated point. Writing 1 isolates the input and
        /// writing 0 de-isolates it. Inputs have three fields here, against six for doors, two for
        /// areas and two for auxiliaries.
        /// </summary>
        [IRCategory("Modbus Custom Field Configuration - Inputs"), IRDisplayName("Modbus Coil - Isolate Input"), IRDescription("Click the 'Create' button to create a custom field representing the Modbus Coil - Isolate Input address and link it to this service.\nClick the 'X' button to unlink the custom field from the service, which will exclude this point category from the service's Modbus address mapping."), FixedCustomFieldIdentifier(CustomFieldDescriptors.CustomFieldEditorType.Integer, EntityType = typeof(Input), Category = "Modbus Address Points", DisplayName = "Modbus Coil - Isolate Input", KeyName = "cf_modbusControlInputIsolate", Description = "Specifies the Modbus Coil address (1-65535) that this Input’s Isolate action will be mapped to. Reading the coil’s value is equivalent to reading the address specified by the Modbus Input – Input Isolated field.\r\n\r\nRead values:\r\n0 – The Input is not isolated.\r\n1 – The Input is isolated.\r\n\r\nWrite values:\r\n0 – De-isolates the Input.\r\n1 – Isolates the Input.")]
        public string CF_ControlInputIsolate { get; set; }
    }
    #endregion
}
