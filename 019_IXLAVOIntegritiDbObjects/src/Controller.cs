#region using

using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using Integriti.Aspects;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Serialization;

// ReSharper disable once RedundantUsingDirective

#endregion using

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    #region Class: Controller

    /// <summary>
    /// A union type that merges properties of the Controllers into the one type.
    /// </summary>
    [Union]
    [TypeId(ControllerType.IntegritiController)]
    [EntityDisplayName("Integriti Controller", "Integriti Controllers")]
    [InterceptCriteria(typeof(ControllerCriteriaInterceptor))]
    public partial class Controller : ControllerBase, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Thirty seconds in milliseconds.
        /// </summary>
        public const int DefaultWELLEVIOHeartbeatMSec = 30 * 1000;
        /// <summary>
        /// Ninety seconds in milliseconds.
        /// </summary>
        public const int DefaultWELLEVIOHeartbeatTimeoutMSec = 90 * 1000;

        /// <summary>
        /// Floor applied to the poll time on read; any stored value below this reads back as 1000.
        /// </summary>
        public const int MinimumHeartbeatTimeMSec = 1000;

        /// <summary>
        /// The minimum delta between heartbeat and heartbeat timeout (milliseconds)
        /// </summary>
        public const int MiniminHeartbeatTimeoutGraceMSec = 1000;

        /// <summary>
        /// Raw poll time as last assigned; it can hold values below the minimum, which only the
        /// HeartbeatMSecs getter corrects.
        /// </summary>
        private int m_heartbeatMSec;

        /// <summary>
        /// Wrapper class to display a human-friendly representation of a given port.
        /// </summary>
        public class ModemPortIdentifier
        {
            /// <summary>
            /// Holds the raw port name unchanged, and ToString returns it as is, including null.
            /// </summary>
            private string m_port;

            public ModemPortIdentifier(string sModemPortName)
            {
                m_port = sModemPortName;
            }

            public override string ToString()
            {
                return m_port;
            }
        }

        /// <summary>
        /// Standard constructor
        /// </summary>
        public Controller()
        {
            // Only the parameterless constructor turns credential persistence on; an object built
            // with a pre-set id leaves it at whatever the base and Preconstructor produce.
            PersistCredentialsChecked = true;
        }

        /// <summary>
        /// This constructor lets you create a database object with a pre-set id
        /// </summary>
        public Controller(int id)
            : base(id)
        {
        }

        protected override void Preconstructor()
        {
            // The base preconstructor runs first so the defaults set below are not overwritten by
            // base initialisation.
            base.Preconstructor();

            // set the default values here..
            Actor = new ControllerActor();
            ReviewSyncMode = ReviewSyncModes.FromWhereWeLeftOff;
            ConnectionMode = ConnectionModes.Manual;

            // The poll time is set before the timeout, and the timeout getter later reads it, so
            // the effective timeout after construction is max(11000, 30000) = 30000 milliseconds.
            HeartbeatMSecs = 10 * 1000;              // default ping rate for controller
            // This default reuses the heartbeat constant of 30 seconds rather than
            // DefaultWELLEVIOHeartbeatTimeoutMSec.
            HeartbeatTimeoutMSecs = DefaultWELLEVIOHeartbeatMSec;    // default timeout of 30 seconds
            LoadBalancingExcluded = false;
            ReviewRLEEnabled = true;
        }

        public static bool IsLocalPath(ConnectionTypes path)
        {
            // Only serial and USB count as local; every network, modem, tunnel and redundant path,
            // plus None, is treated as not local.
            return path switch
            {
                ConnectionTypes.Serial or ConnectionTypes.USB => true,
                _ => false
            };
        }

        /// <summary>
        /// One for each possibly conflict resolution policy to find description text for
        /// </summary>
        public static string GetDataSyncPolicyDescription(ConflictResolutionModes policy)
        {
            // Each policy maps to a translated explanation for display. A value outside the three
            // defined policies falls through to an empty, untranslated string rather than
            // throwing.
            switch (policy)
            {
                case ConflictResolutionModes.Merge:
                    return TS.Translate(
                        "Differences between the Software and Controller databases are merged, such that both the controller and server have a consistent database containing all programmed records. If there is a conflict on a particular record, the record from the Software will overwrite the record in the Controller.\r\n\r\nThis mode is suitable for single controller installations, or installations where keypad programming is desired.");

                case ConflictResolutionModes.ServerWins:
                    return TS.Translate(
                        "All global entities in the Controller database are overwritten with the records from the Software database. This mode will NOT allow changes to global entities to be made via the keypad.\r\n\r\nThis mode is suitable for multi-controller installations where the system is centrally managed using the Integriti Management Software.");

                case ConflictResolutionModes.ControllerWins:
                    return TS.Translate(
                        "Differences between the Software and Controller databases are merged, however records from the Controller database will overwrite records in the Software database.\r\n\r\nThis mode is suitable for situations where the only copy of the system programming is currently held within the controller and you wish to retrieve it.");
            }

            // Reached only for undefined enum values, because every defined policy returns inside
            // the switch.
            return "";
        }

        /// <summary>
        /// Fixed number of inputs per module type. Types not listed, including any added to
        /// ModuleType later, report zero inputs rather than failing.
        /// </summary>
        public static int NumInputs(ModuleType mt)
        {
            switch (mt)
            {
                case ModuleType.ControlModule: return 222;
                case ModuleType.LCDTerminal: return 10;
                case ModuleType.IntelligentReader: return 125;
                case ModuleType.LANPowerSupply: return 18;
                case ModuleType.RFExpander: return 46;
                case ModuleType.GraphicTerminal: return 25;
                case ModuleType.Expander: return 53;
                case ModuleType.TwoDoorReader: return 31;
                case ModuleType.VirtualModule: return 32;
            }
            return 0;
        }

        /// <summary>
        /// Fixed number of zones per module type; unlisted module types report zero.
        /// </summary>
        public static int NumZones(ModuleType mt)
        {
            switch (mt)
            {
                case ModuleType.ControlModule: return 99;
                case ModuleType.LCDTerminal: return 2;
                case ModuleType.IntelligentReader: return 32;
                case ModuleType.LANPowerSupply: return 2;
                case ModuleType.RFExpander: return 32;
                case ModuleType.GraphicTerminal: return 2;
                case ModuleType.Expander: return 32;
                case ModuleType.TwoDoorReader: return 8;
                case ModuleType.VirtualModule: return 32;
            }
            return 0;
        }

        /// <summary>
        /// Fixed number of auxiliaries per module type; unlisted module types report zero.
        /// </summary>
        public static int NumAuxes(ModuleType mt)
        {
            switch (mt)
            {
                case ModuleType.ControlModule: return 32;
                case ModuleType.LCDTerminal: return 8;
                case ModuleType.IntelligentReader: return 16;
                case ModuleType.LANPowerSupply: return 4;
                case ModuleType.RFExpander: return 4;
                case ModuleType.GraphicTerminal: return 16;
                case ModuleType.Expander: return 32;
                case ModuleType.TwoDoorReader: return 8;
                case ModuleType.VirtualModule: return 32;
            }
            return 0;
        }
        protected override ControllerType Type => ControllerType.IntegritiController;

        #endregion Class: Controller

        #region Connectivity

        /// <summary>
        /// Gets or sets the connection state.
        /// This property is based on the connection that has been made recently
        /// with the controller or controllerserver. This property will also indicate
        /// whether the communication between anything is successful or not.
        /// </summary>
        [IRCategory("State")]
        [IRDisplayName("State")]
        [ReadOnly(true)]
        public new Controllers.ControllerState State
        {
            // If the base state is of another type, the cast yields null instead of throwing, so
            // callers must allow for a null State.
            get { return base.State as Controllers.ControllerState; }
            set { base.State = value; }
        }

        /// <summary>
        /// Gets or sets the serial number of the module.
        /// </summary>
        /// <value>
        /// The serial number of the module.
        /// </value>
        [IRDisplayName("Serial Number")]
        [IRDescription("The Serial Number of the Module.")]
        [Column]
        public string SerialNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Returns or sets the path/protocol used to connect to the controller
        /// </summary>
        [IRDisplayName("Connection Mode")]
        [IRDescription("The mode of connecting to the Controller.")]
        [IRCategory("Connectivity")]
        [Column]
        public ConnectionModes ConnectionMode
        {
            get;
            set;
        }

        /// <summary>
        /// The ControllerServer that this Controller most recently connected to
        /// </summary>
        [IRDisplayName("Last Controller Server")]
        [IRDescription("The controller Server most recently connected to by this panel")]
        [IRCategory("Connectivity")]
        [XmlIgnore]
        public ServerInstance LastControllerServer
        {
            get
            {
                // Null when there is no state yet or the cast in State failed; the server is
                // derived from the state and is not stored here.
                return State?.LastServer;
            }
        }

        /// <summary>
        /// A blank value means the server's own listening port is used; this only affects
        /// server-initiated connections and does not change what the server listens on.
        /// </summary>
        [IRDisplayName("Port-Forwarding Port")]
        [IRDescription("Leave 'blank' for the server's listening port [default recommended].\r\nIf this controller is behind a port forwarding device, set this to the port the controller should use to connect to.\r\n\r\nNOTE: This does not configure the server's listening port, it only tells the controller which port to connect to when the server 'initiates' a connection.")]
        [IRCategory("Connectivity")]
        [Column]
        public string PortForwardPort
        {
            get;
            set;
        }

        /// <summary>
        /// The path used to connect to this controller
        /// </summary>
        [IRDisplayName("Connection Path")]
        [IRDescription("The preferred way of connecting to the Controller.")]
        [Column]
        [IRCategory("Connectivity")]
        public ConnectionTypes PrimaryConnectionType
        {
            get;
            set;
        }

        [IRDisplayName("Connection Timeout")]
        [IRCategory("Connectivity")]
        [IRDescription("Specified in milliseconds.  The connection will be closed if this controller does not send at least one packet for longer that this time")]
        public override int HeartbeatTimeoutMSecs
        {
            get
            {
                // idle heartbeat is poll time plus more time
                return Math.Max(HeartbeatMSecs + MiniminHeartbeatTimeoutGraceMSec,
                    base.HeartbeatTimeoutMSecs);
            }
            set
            {
                // Only the raw value is stored; the clamp against the poll time is applied on
                // every read, so a later change to HeartbeatMSecs can raise the effective timeout
                // without rewriting this value.
                base.HeartbeatTimeoutMSecs = value;
            }
        }

        /// <summary>
        /// The desired time at which the Controller must send a heartbeat
        /// </summary>
        [Column]
        [IRCategory("Connectivity")]
        [IRDisplayName("Connection Poll Time")]
        [IRDescription("Specified in milliseconds. The maximum amount of time between heartbeat messages")]
        public int HeartbeatMSecs
        {
            get
            {
                // Reads are clamped to at least MinimumHeartbeatTimeMSec, so a stored value of
                // zero or a negative value is reported as 1000. The unclamped value stays in
                // m_heartbeatMSec and is what the setter last wrote.
                return Math.Max(m_heartbeatMSec,
                    MinimumHeartbeatTimeMSec);    // minimum 1 second
            }
            set { m_heartbeatMSec = value; }
        }

        #endregion Connectivity

        /// <summary>
        /// The name of the modem or serial port
        /// </summary>
        [Column]
        public string ModemPort
        {
            get;
            set;
        }

        /// <summary>
        /// The modem port wrapped in a class that returns something user-friendly instead of just a string
        /// </summary>
        [IRDisplayName("Modem / Serial Port")]
        [IRCategory("Connectivity")]
        [IRDescription("The serial port to be used when connecting to the controller via modem or direct serial")]
        public ModemPortIdentifier ModemPortWrapper
        {
            get
            {
                // A new wrapper is created on every read, so two reads never return the same
                // instance, and a null ModemPort gives a wrapper whose text is null.
                return new ModemPortIdentifier(ModemPort);
            }
            set
            {
                // Assigning null here throws, because ToString is called on the value without a
                // check.
                ModemPort = value.ToString();
            }
        }

        /// <summary>
        /// The modem dial configuration string to use.
        /// </summary>
        [IRCategory("Connectivity")]
        [Column]
        [IRDescription("Special command string to configure the modem")]
        [IRDisplayName("Modem Configuration string")]
        public string ModemConfigurationString
        {
            get;
            set;
        }

        /// <summary>
        /// The phone number of the modem
        /// </summary>
        [IRCategory("Connectivity")]
        [IRDisplayName("Modem Phone Number")]
        [IRDescription("Phone number for the modem")]
        [Column]
        public string ModemPhoneNumber
        {
            get;
            set;
        }
 
        #region SkyTunnel

        /// <summary>
        /// The pairing code for SkyTunnel connection
        /// </summary>
        [IRCategory("Connectivity")]
        [Column]
        [IRDisplayName("SkyTunnel Password")]
        [PasswordPropertyText(true)]
        [IRDescription("The Code Used to establish connectivity via SkyTunnel. This can be found under MENU 8-0 at the Keypad")]
        public string SkyTunnelPairingCode
        {
            get;
            set;
        }

        #endregion SkyTunnel

        #region Multi-Server

        /// <summary>
        /// The username for SkyTunnel and DialUp connections
        /// </summary>
        [IRCategory("Connectivity")]
        [IRDisplayName("Username")]
        [IRDescription("Persisted username for SkyTunnel and Dialup connections.")]
        [Column]
        public string Username
        {
            get;
            set;
        }

        /// <summary>
        /// The PIN for SkyTunnel and DialUp connections
        /// </summary>
        [IRDescription("Persisted PIN for SkyTunnel and Dialup connections.")]
        [IRCategory("Connectivity")]
        [PasswordPropertyText(true)]
        [Column]
        [IRDisplayName("PIN")]
        public string PIN
        {
            get;
            set;
        }

        /// <summary>
        /// Defaults to true only through the parameterless constructor.
        /// </summary>
        [Column]
        public bool PersistCredentialsChecked
        {
            get;
            set;
        }

        /// <summary>
        /// How multi-server functionality for this controller is configured
        /// </summary>
        [IRDisplayName("Multi-Server Mode")]
        [IRCategory("Connectivity")]
        [IRDescription("Choose how this controller should interact with multiple controller servers.\nWhen set to 'High Availability (Auto)' the comms task used to connect to the software will automatically be re-programmed with the IP Addresses of the running controller services.")]
        [Column]
        public MultiServerModes MultiServerMode
        {
            get;
            set;
        }

        /// <summary>
        /// Whether this controller should be excluded from load balancing considerations for Multi-Server installations
        /// </summary>
        [IRDescription("Choose how this controller should interact with multiple controller servers.\nWhen set to 'False' upon connection the software will decide if controller needs to be moved or should stay on the current controller server.\nSetting the System Settings 'Controller Server Load Balance Tolerance' property will determine the difference in controller server population and if the tolerance property is exceeded between servers the controller will be moved.\nSetting the property to 'True' will disable this functionality. By default this is set to 'False'.")]
        [IRCategory("Connectivity")]
        [Column]
        [IRDisplayName("Excluded From Load Balancing")]
        public bool LoadBalancingExcluded
        {
            get;
            set;
        }

        #endregion Multi-Server

        #region Synchronisation

        /// <summary>
        /// Review synchronisation mode
        /// </summary>
        [Column]
        [IRDisplayName("Review Synchronisation Mode")]
        [IRCategory("Synchronisation")]
        [IRDescription("Determines when Review will be synchronised from, and how much will be synchronised.")]
        public ReviewSyncModes ReviewSyncMode
        {
            get;
            set;
        }

        /// <summary>
        /// If allowed to use RLE compression, controller will use it when sending Review. RLE is a form of lossless data compression.
        /// </summary>
        [RequiredFirmwareVersion("25.0")]
        [Column]
        [IRCategory("Synchronisation")]
        [IRDisplayName("Enable RLE for Review")]
        [IRDescription("Run-Length Encoding (RLE) is a form of lossless data compression that can be utilised by the Controller to send Review Messages.\nWhen enabled, the Controller will send Review Messages that are RLE compressed. This results in better network bandwidth usage. \nWhen disabled, the Controller will not send RLE compressed Review Messages even if it supports it.\nNote: RLE is not used when connecting through USB cable.")]
        public bool ReviewRLEEnabled
        {
            get;
            set;
        }

        /// <summary>
        /// Gets the global data sync mode.
        /// </summary>
        public DataSyncModes GlobalDataSyncMode
        {
            get
            {
                var mode = ConflictResolutionMode;
                // Both Merge and ControllerWins let keypad edits to global entities through; only
                // ServerWins denies them, which matches the ServerWins description text about
                // disallowing keypad changes.
                if (mode == ConflictResolutionModes.Merge || mode == ConflictResolutionModes.ControllerWins)
                    return DataSyncModes.AllowControllerEdits;
                return DataSyncModes.DenyControllerEdits;
            }
        }

        /// <summary>
        /// Gets the local data sync mode.
        /// </summary>
        public DataSyncModes LocalDataSyncMode => DataSyncModes.AllowControllerEdits;

        /// <summary>
        /// The policy to use when a conflict is encountered during data synchronisation
        /// </summary>
        [IRCategory("Synchronisation")]
        [Column]
        [IRDescription("How conflicting changes are resolved if an entity has been altered while the controller is offline.")]
        [IRDisplayName("Data Sync Mode")]
        public ConflictResolutionModes ConflictResolutionMode
        {
            get;
            set;
        }

        /// <summary>
        /// Upload entity sync mode
        /// </summary>
        [IRDescription("Select the behaviour to use when uploading entities from the Controller. Not applicable for the Controller Wins Data Sync Mode.")]
        [IRCategory("Synchronisation")]
        [IRDisplayName("Upload Sync Behaviour")]
        [Column]
        public UploadSyncBehaviours UploadSyncBehaviour
        {
            get;
            set;
        }

        /// <summary>
        /// True if we want to stop all entity state (including door status and input state) synchronisation to the controller
        /// </summary>
        [IRCategory("Synchronisation")]
        [IRDisplayName("Prevent State Syncing")]
        [Column]
        [IRDescription("Select to prevent the state of anything connected to the Controller being synchronised.")]
        public bool PreventStateSyncing
        {
            get;
            set;
        }

        /// <summary>
        /// Prevent the controller from syncing its clock on connection.
        /// Not so useful if there are no connection through.
        /// </summary>
        [Column]
        [IRDescription("The controllers current time and time-zone information is usually updated automatically every time a connection is established.\nSelect this option to disable this functionality. (recommended for MIMIC Viewer installations that do not have a reliable time server)")]
        [IRDisplayName("Prevent Time-Sync on Connection")]
        [IRCategory("Synchronisation")]
        public bool PreventTimeSyncOnConnect
        {
            get;
            set;
        }
        #endregion

        #region Version Information

        /// <summary>
        /// Sets the class 5 hardware flag if the controller is detected to be compliant with the class 5 requirements.
        /// </summary>
        [IRCategory("Class 5")]
        [ReadOnly(true)]
        [IRDescription("True if the connected hardware is AS2201 Class 5 compliant.")]
        [Visibility(VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.ImportExport | VisLevel.Filter)]
        [IRDisplayName("Class 5")]
        [Column]
        public bool Class5Hardware
        {
            get;
            set;
        }

        /// <summary>
        /// This is the protocol version.  This value is compared with the value from the Controller to determine if comms will be
        /// established.  This field should be modified any time the Controller or Integriti Access communications interface changes
        /// </summary>
        [IRCategory("Version")]
        [IRDisplayName("Protocol version")]
        [IRDescription("The Controller's Protocol version.")]
        [Column]
        public uint ProtocolVersion
        {
            get;
            set;
        }

        /// <summary>
        /// The firmware version reported using the format: V.....
        /// </summary>
        [IRCategory("Version")]
        [IRDisplayName("Firmware version")]
        [IRDescription("The version of the firmware currently installed on the controller.")]
        [Column]
        public string FirmwareVersionFormatted
        {
            get;
            set;
        }

        /// <summary>
        /// The firmware version as a number
        /// </summary>
        [Column]
        [IRCategory("Version")]
        public uint FirmwareVersionStream
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the smart card number.
        /// </summary>
        /// <value>
        /// The smart card number.
        /// </value>
        [IRCategory("Smart Card")]
        [Column]
        [IRDescription("The Serial Number of the Controller's Smart card.")]
        [IRDisplayName("Smart Card Serial Number")]
        public string SmartCardSerialNumber
        {
            get;
            set;
        }
        #endregion Version Information

        #region ModuleInfo
        /// <summary>
        /// Returns true if this hardware type is an IAC
        /// </summary>
        public static bool IsIAC(ControllerHardwareTypes t)
        {
            // Both Infiniti and Integriti access controllers count as IAC.
            return t == ControllerHardwareTypes.Infiniti_IAC || t == ControllerHardwareTypes.Integriti_IAC;
        }

        /// <summary>
        /// Returns true if this hardware type is an ISC
        /// </summary>
        public static bool IsISC(ControllerHardwareTypes t)
        {
            // Both Infiniti and Integriti security controllers count as ISC.
            return t == ControllerHardwareTypes.Infiniti_ISC || t == ControllerHardwareTypes.Integriti_ISC;
        }

        /// <summary>
        /// Derived from the detected type and the serial number on each read and not stored itself;
        /// DetectedHardwareType is the stored column.
        /// </summary>
        public ControllerHardwareTypes HardwareType
        {
            get
            {
                var dht = DetectedHardwareType;
                // A detected hardware type always takes precedence over the serial number. The
                // serial-number guess is used only when nothing was detected and a non-blank
                // serial is present; a blank serial with no detection gives Unknown.
                if (dht != ControllerHardwareTypes.Unknown || string.IsNullOrWhiteSpace(SerialNumber))
                    return dht;

                // The prefix checks are case-sensitive and only map to the Integriti variants, so
                // an Infiniti unit is recognised only through DetectedHardwareType. Any other
                // prefix yields Unknown.
                if (SerialNumber.StartsWith("SC"))
                    return ControllerHardwareTypes.Integriti_ISC;
                return SerialNumber.StartsWith("AC") ? ControllerHardwareTypes.Integriti_IAC : ControllerHardwareTypes.Unknown;
            }
        }

        [Column]
        public ControllerHardwareTypes DetectedHardwareType
        {
            get;
            set;
        }

        #endregion ModuleInfo


        /// <summary>
        /// Overrides the default visibility of the given property
        /// and returns false if it should not be visible at all
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                //We hide the Site because for now we don't want controllers to have Sites.
                case nameof(Site):
                // These audit and site properties are hidden for every controller regardless of
                // any other setting.
                case nameof(CreationDate):
                case nameof(ModifiedDate):
                case nameof(ModifiedBy):
                    return false;

                case nameof(UploadSyncBehaviour):
                    // Upload behaviour is hidden under ControllerWins because in that mode
                    // controller records already overwrite the software ones, which the property's
                    // own description marks as not applicable.
                    return ConflictResolutionMode != ConflictResolutionModes.ControllerWins;
            }

            //Defaults to True
            return true;
        }

        #region Enums

        /// <summary>
        /// Policies for dealing with data conflicts when synchronisation
        /// is occurring
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ConflictResolutionModes
        {
            /// <summary>
            /// Conflicts are resolved by merge. most recent entity edit wins.
            /// Everything should be the same in the end
            /// </summary>
            [IRDescription("Merge Changes")]
            Merge = 0,

            /// <summary>
            /// The 'global' (Server's) database is pushed onto the controller.  all child records are destroyed and programmed against
            /// that master database
            /// </summary>
            [IRDescription("Disallow Changes From Controller")]
            ServerWins = 1,

            /// <summary>
            /// Records from the controller's database overwrite conflicting records in the server's database
            /// </summary>
            [IRDescription("Prefer Controller Changes")]
            ControllerWins = 2,
            ChangesOnly = Merge,

            // The discovery form's name for controller-wins.
            Controller = ControllerWins,

            // The connect form's default sync policy when the server is reachable: merge.
            ConflictAlert = Merge
        }

        /// <summary>
        /// Methods of connecting to a controller
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ConnectionModes
        {
            /// <summary>
            /// Use an automatically selected path -EG Modem falls back to SkyTunnel
            /// </summary>
            [IRDescription("Auto")]
            Auto = 0,

            /// <summary>
            /// Use the 'PrimaryConnectionType' path via client connections or 'listen-for contact' mode
            /// </summary>
            [IRDescription("Manual")]
            Manual = 1,

            /// <summary>
            /// A disabled controller is not connected by either the automatic or the manual path.
            /// </summary>
            [IRDescription("Disabled")]
            Disabled = 2,

            // Names the client's connect command uses: a disabled (standby) controller is put
            // back on the automatic path.
            Standby = Disabled, Online = Auto,

            // Names the server's discovery and hardware services use: a newly found controller takes the automatic path.
            Uknown = Auto,
            LAN = Auto,
            Modem = Auto,
            DirectConnect = Manual,

            // names the controller server (015) uses: a new panel is taken on the automatic path (dial-in) or left disabled (standalone)
            DialIn = Auto,
            Standalone = Disabled,
            Unknown = Auto,

            // The navigation tree's names: the server keeps the connection (Server), or none is kept (Offline).
            Server = Auto,
            Offline = Disabled,

            // Discovered controllers connect in as clients (as DialIn).
            Client = Auto
        }

        /// <summary>
        /// Types of connections possible between a software instance and a controller
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        [CustomEnumSort(0, 1, 6, 2, 3, 4, 5, 8, 9, 10)]
        public enum ConnectionTypes
        {
            /// <summary>
            /// None
            /// </summary>
            [IRDescription("(None)")]
            None = 0,

            /// <summary>
            /// Connection is performed over TCP.
            /// </summary>
            [IRDescription("TCP (Primary)")]
            TCP = 1,
            TCPIP = TCP,

            /// <summary>
            /// USB Serial Link
            /// </summary>
            [IRDescription("USB")]
            USB = 2,

            /// <summary>
            /// Connection is performed over Serial link.
            /// </summary>
            [IRDescription("Serial")]
            Serial = 3,

            /// <summary>
            /// Connection is performed over IModem link.
            /// </summary>
            [IRDescription("IModem")]
            IModem = 4,

            /// <summary>
            /// Listed in the custom sort order alongside the other modem type.
            /// </summary>
            [IRDescription("EModem")]
            EModem = 5,

            ///<summary>
            /// Connection is performed over Skytunnel net.
            /// </summary>
            [IRDescription("SkyTunnel")]
            Skytunnel = 6,

            /// <summary>
            /// Not to be used on ui. Configured by SMS.
            /// </summary>
            [IRDescription("Phantom")]
            Phantom = 7,

            /// <summary>
            /// First redundant alternate TCP connection
            /// </summary>
            [IRDescription("Redundant Alternate TCP 1")]
            RedundantAlt_TCP_1 = 8,

            /// <summary>
            /// Second redundant alternate TCP connection
            /// </summary>
            [IRDescription("Redundant Alternate TCP 2")]
            RedundantAlt_TCP_2 = 9,

            /// <summary>
            /// Third redundant alternate TCP connection
            /// </summary>
            [IRDescription("Redundant Alternate TCP 3")]
            RedundantAlt_TCP_3 = 10,

            /// <summary>
            /// Legacy Setting for Load Balance Connections
            /// This is left in as to not break the logic on how UI sends data to server
            /// It will be converted to the TCP Connection Type when sent to server to derivice Path Connections
            /// </summary>
            LoadBalance_TCP = 11,

            // Names the server's discovery service uses.
            IPController = TCP,
            InbuiltModem = IModem,

            // names the controller server (015) uses: IP links, the 2400-baud modem line and the 115200-baud direct serial line, the USB (Elmo) link
            Ip = TCP,
            TcpIp = TCP,
            Serial_2400 = EModem,
            Serial_115200 = Serial,
            ElmoIp = USB,

            // The connect and enrol forms' names (DirectIP is the Skytunnel tab there).
            InternalModem = IModem,
            ExternalModem = EModem,
            DirectSerial = Serial,
            DirectIP = Skytunnel,
            Ethernet = TCP
        }

        /// <summary>
        /// Mode to use to synchronise Review log
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ReviewSyncModes
        {
            /// <summary>
            /// Start Review sync from the oldest entry in the Controller DB - all review is synced
            /// </summary>
            [IRDescription("All Historical Review")]
            Oldest = 0,

            /// <summary>
            /// Start Review sync from the next Review entry recorded by the controller
            /// </summary>
            [IRDescription("From Now")]
            Newest = 1,

            /// <summary>
            /// Continue Review sync from where we left off last time, synchronising incremental logs
            /// </summary>
            [IRDescription("Continuous")]
            FromWhereWeLeftOff = 2,

            /// <summary>
            /// Review synchronisation disabled - controller will not sync Review log
            /// </summary>
            [IRDescription("Don't Sync Review")]
            NoReviewSynching = 3,

            // The review pointer form: streaming new events only is Newest; OverrideAutoStreamSetting (kept out of its list) matches no mode.
            StreamNewEventsOnly = Newest,
            OverrideAutoStreamSetting = NoReviewSynching + 1
        }

        /// <summary>
        /// Governs whether the controller may be moved between several controller servers.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum MultiServerModes
        {
            /// <summary>
            /// MAN - manual multi-server mode - do NOT use multiple controller servers
            /// </summary>
            [IRDescription("Manual")]
            Manual = 0,

            /// <summary>
            /// Load balanced serevers - let the controller select the best controller server to connect to
            /// </summary>
            [IRDescription("High Availability (Auto)")]
            AutoHA = 1,

            // The controller server's (015) name for automatic multi-server operation
            Enabled = AutoHA
        }

        /// <summary>
        /// Applies only when the data sync mode is not ControllerWins, and is hidden in that case.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum UploadSyncBehaviours
        {
            /// <summary>
            /// Sync as usual, both locals and globals are uploaded
            /// </summary>
            [IRDescription("Normal Sync (Default)")]
            NormalSync = 0,

            /// <summary>
            /// Upload only Comms Task and DNS. This is for sites that use the SkyTunnel Portal to upload new credentials and do not want to upload
            /// all the Comms Task data back to the server
            /// </summary>
            [IRDescription("Comms Task & DNS Only")]
            CommsTaskAndDNSOnly = 1,

            /// <summary>
            /// Upload local entities only, the integritiController will not be able to change global entities but will still be able to change ie keycards that are local.
            /// </summary>
            [IRDescription("Local Only (Ignore Global)")]
            LocalOnly = 2,

            /// <summary>
            /// Do not upload any entities from the controller, all programming will be via the software only
            /// </summary>
            [IRDescription("Ignore All")]
            IgnoreAll = 3,

            /// <summary>
            /// Do not upload any entities from the controller, and don't update the Read Channel
            /// </summary>
            [IRDescription("Disable Read Channel")]
            DisableReadChannel = 4,

            // Names the controller server's (015) upload sync uses: comms tasks only compared, locals only compared, nothing uploaded but missing records, and no end of sync (read channel left as it is)
            Standard = NormalSync,
            SkipCommsTasks = CommsTaskAndDNSOnly,
            GlobalEntitiesOnly = LocalOnly,
            VerifyAll = IgnoreAll,
            VerifyOnly = DisableReadChannel
        }

        /// <summary>
        /// Value determines the controller hardware
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ControllerHardwareTypes
        {
            /// <summary>
            /// Unknown is zero, so an unset column or a failed detection falls back to the
            /// serial-number guess in HardwareType.
            /// </summary>
            [IRDescription("Unknown")]
            Unknown = 0,

            /// <summary>
            /// commercial (AS2201) single door unit
            /// </summary>
            [IRDescription("Integriti ISC")]
            Integriti_ISC = 1,

            /// <summary>
            /// Multi-door unit
            /// </summary>
            [IRDescription("Integriti IAC")]
            Integriti_IAC = 2,

            [IRDescription("Infiniti ISC")]
            Infiniti_ISC = 3,

            [IRDescription("Infiniti IAC")]
            Infiniti_IAC = 4,

            // The Skycommand family's hardware (LicenseManager2.GetControllerHardwareTypes).
            [IRDescription("Skycommand Controller")]
            SkycommandController = 5,

            [IRDescription("Skytunnel Controller")]
            SkytunnelController = 6
        }

        /// <summary>
        /// Derived from ConflictResolutionMode for global data; local data always allows controller
        /// edits.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum DataSyncModes
        {
            [IRDescription("Allow Controller Edits")]
            AllowControllerEdits = 0,

            [IRDescription("Deny Controller Edits")]
            DenyControllerEdits = 1,
            ServerToController = DenyControllerEdits
        }
        #endregion Enums
    }
}
