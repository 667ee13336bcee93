/*
 * Holds an EMS comms task's settings for the quaternary and quinary Ethernet links, plus a set of
 * private protocol-specific values. Each timeout is kept twice. One copy is a long tick count
 * marked as an ORM column. The other is a TimeSpan property whose getter and setter convert
 * through those ticks, so the editor works in time units while storage stays an integer. The
 * quinary address, port, TCP mode and retries are plain column-mapped auto-properties, and the DNS
 * name is a many-to-one reference. The remaining fields are reached only through private get/set
 * method pairs that each read or assign one field, with no checks.
 */
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class EMSCTProgramming : CommsTaskProgramming
    {
        // Backing fields of the accessor pairs below.
        private CommsTask.CtEmsProtocol emsProtocol;
        private Input input;
        private Rs232 rs232;
        private LiftCar liftCar;
        /// <summary>
        /// Raw tick count (10,000 ticks per millisecond) read and written through GetTicksValue and
        /// SetTicksValue. No TimeSpan view wraps it here.
        /// </summary>
        private long thyssenKruppPaceTimeTicks;
        private bool isEnabled;
        private PermissionGroup primaryPermissionGroup;
        private PermissionGroup secondaryPermissionGroup;
        /// <summary>
        /// Despite its name, this field is reached through the tertiary permission group accessors.
        /// </summary>
        private PermissionGroup otherPermissionGroup;
        /// <summary>
        /// byteSetting1 to byteSetting4 back the first to fourth byte setting accessors in that
        /// order. Each holds 0 to 255 and stays 0 until set.
        /// </summary>
        private byte byteSetting1;
        private byte byteSetting2;
        private byte byteSetting3;
        private byte byteSetting4;
        /// <summary>
        /// flagA, flagB and flagC back IsSettingOne, IsSettingTwo and IsSettingThree in that order.
        /// Each starts false until set.
        /// </summary>
        private bool flagA;
        private bool flagB;
        private OTIS_Version otisVersion;
        private bool flagC;
        private VELDADEX_Version veldadexVersion;

        #region "VELDADEX Specific"
        /// <summary>
        /// Timeout for the quaternary connection after which it will be closed down. (timespan)
        /// </summary>
        [IRDisplayName("Quaternary Connection Timeout"), Visibility(VisLevel.Hidden), IRDescription(""), TimeEditor(MinimumValueMS = 0, MaximumValueMS = ushort.MaxValue * 5, EditMask = "m 'mins' sss.fff 'secs'"), IRCategory("Quaternary Ethernet Connection")]
        public System.TimeSpan QuaternaryConnectionTimeout { get { return System.TimeSpan.FromTicks(this.QuaternaryConnectionTimeoutTicks); } set { this.QuaternaryConnectionTimeoutTicks = value.Ticks; } }

        /// <summary>
        /// Timeout for the quaternary connection attempt. (timespan)
        /// </summary>
        [IRDisplayName("Quaternary Connection Attempt Timeout"), Visibility(VisLevel.Hidden), IRDescription(""), TimeEditor(MinimumValueMS = 0, MaximumValueMS = ushort.MaxValue * 5, EditMask = "m 'mins' sss.fff 'secs'"), IRCategory("Quaternary Ethernet Connection")]
        public System.TimeSpan QuaternaryConnectAttemptTimeout { get { return System.TimeSpan.FromTicks(this.QuaternaryConnectAttemptTimeoutTicks); } set { this.QuaternaryConnectAttemptTimeoutTicks = value.Ticks; } }
        /// <summary>
        /// Backs QuaternaryConnectAttemptTimeoutTicks. The TimeSpan property above reaches it only
        /// through that tick property, so both views always agree.
        /// </summary>
        private long _quaternaryConnectAttemptTimeoutTicks;
        /// <summary>
        /// The column mapping sits on the tick count, not on the TimeSpan view, so the stored value
        /// is the raw long: one second is stored as 10,000,000. The editor ceiling of
        /// ushort.MaxValue * 5 = 327,675 ms (5 min 27.675 s) becomes 3,276,750,000 ticks, well
        /// inside a long. Since TimeSpan is itself tick-based, a set followed by a get returns the
        /// same value.
        /// </summary>
        [IXLAVO.ORM.Mapping.Column]
        public long QuaternaryConnectAttemptTimeoutTicks { get { return this._quaternaryConnectAttemptTimeoutTicks; } set { this._quaternaryConnectAttemptTimeoutTicks = value; } }
        #endregion

        #region "QUINARY Ethernet Common"
        /// <summary>
        /// Quinary IP Address
        /// </summary>
        [Visibility(VisLevel.InPropertyGrid_Hidden), IpAddress, IXLAVO.ORM.Mapping.Column, IRDescription("View or Enter the IP Address of the Server PC."), RequiredFirmwareVersion("24.0"), IRCategory("Quinary Ethernet Connection"), IRDisplayName("Quinary Server IP Address")]
        public string QuinaryIPAddress { get; set; }

        /// <summary>
        /// Quinary TCP Port
        /// </summary>
        [IRDisplayName("Quinary TCP Port"), IRDescription("View or Enter the Server TCP Port Number. \r\nThe default Port number (004711) does not normally need to be changed."), RequiredFirmwareVersion("24.0"), IRCategory("Quinary Ethernet Connection"), IXLAVO.ORM.Mapping.Column, Visibility(VisLevel.InPropertyGrid_Hidden)]
        public ushort QuinaryPort { get; set; }

        /// <summary>
        /// Quinary DNS Name
        /// </summary>
        [IRCategory("Quinary Ethernet Connection"), IRDisplayName("Quinary DNS Name"), IRDescription("Select required DNS Name. \r\nDNS Names are programmed separately."), Visibility(VisLevel.InPropertyGrid_Hidden), RequiredFirmwareVersion("24.0")]
        [IXLAVO.ORM.Mapping.ManyToOne(ColumnName = "DNSName")]
        [TypeFilter(typeof(DNSName))]
        public DNSName QuinaryDnsName { get; set; }

        /// <summary>
        /// Quinary TCP Mode
        /// </summary>
        [Visibility(VisLevel.InPropertyGrid_Hidden), IRDescription("Determines whether to run as a Server, a Client, or Neither."), RequiredFirmwareVersion("24.0"), IXLAVO.ORM.Mapping.Column, IRDisplayName("Quinary TCP Mode"), IRCategory("Quinary Ethernet Connection")]
        public TcpMode QuinaryTcpMode { get; set; }

        /// <summary>
        /// Because the type is byte, the retry count can only be 0 to 255. A larger count cannot be
        /// held.
        /// </summary>
        [IXLAVO.ORM.Mapping.Column]
        [Visibility(VisLevel.InPropertyGrid_Hidden), IRDisplayName("Quinary Retries"), IRDescription("The number of times to retry connecting upon failing to connect before it disconnects. (Only applicable for Client 'TCP Mode')"), IRCategory("Quinary Ethernet Connection"), RequiredFirmwareVersion("24.0")]
        public byte QuinaryRetries { get; set; }

        /// <summary>
        /// Timeout for the quinary connection after which it will be closed down. (ticks)
        /// </summary>
        [IXLAVO.ORM.Mapping.Column]
        public long QuinaryConnectionTimeoutTicks { get; set; }

        /// <summary>
        /// Timeout for the quinary connection after which it will be closed down. (timespan)
        /// </summary>
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = ushort.MaxValue * 5, EditMask = "m 'mins' sss.fff 'secs'"), RequiredFirmwareVersion("24.0"), IRDisplayName("Quinary Connection Timeout"), IRDescription(""), IRCategory("Quinary Ethernet Connection"), Visibility(VisLevel.InPropertyGrid_Hidden)]
        public System.TimeSpan QuinaryConnectionTimeout { get { return System.TimeSpan.FromTicks(this.QuinaryConnectionTimeoutTicks); } set { this.QuinaryConnectionTimeoutTicks = value.Ticks; } }

        /// <summary>
        /// Quinary Conenction attempt timeout in ticks
        /// </summary>
        [IXLAVO.ORM.Mapping.Column]
        public long QuinaryConnectAttemptTimeoutTicks { get; set; }

        /// <summary>
        /// Connection Attempt Timeout
        /// </summary>
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = ushort.MaxValue * 5, EditMask = "m 'mins' sss.fff 'secs'"), IRDescription(""), IRCategory("Quinary Ethernet Connection"), RequiredFirmwareVersion("24.0"), IRDisplayName("Quinary Connection Attempt Timeout"), Visibility(VisLevel.InPropertyGrid_Hidden)]
        public System.TimeSpan QuinaryConnectAttemptTimeout { get { return System.TimeSpan.FromTicks(this.QuinaryConnectAttemptTimeoutTicks); } set { this.QuinaryConnectAttemptTimeoutTicks = value.Ticks; } }
        #endregion

        /// <summary>
        /// Each private accessor pair from here on returns or assigns exactly one backing field,
        /// with no validation or change notification. Being private, the pairs are callable only
        /// from within this class. A reference field read before any set returns null.
        /// </summary>
        private CommsTask.CtEmsProtocol GetEmsProtocol() { return this.emsProtocol; }
        private void SetEmsProtocol(CommsTask.CtEmsProtocol value) { this.emsProtocol = value; }

        private Input GetInput() { return this.input; }
        private void SetInput(Input value) { this.input = value; }

        /// <summary>
        /// The Rs232 port pair reads and writes the rs232 field.
        /// </summary>
        private Rs232 GetRs232Port() { return this.rs232; }
        private void SetRs232Port(Rs232 value) { this.rs232 = value; }

        private LiftCar GetLiftCar() { return this.liftCar; }
        private void SetLiftCar(LiftCar value) { this.liftCar = value; }

        /// <summary>
        /// GetTicksValue and SetTicksValue operate on thyssenKruppPaceTimeTicks. The long is
        /// returned as stored, with no unit conversion.
        /// </summary>
        private long GetTicksValue() { return this.thyssenKruppPaceTimeTicks; }
        private void SetTicksValue(long value) { this.thyssenKruppPaceTimeTicks = value; }

        private bool GetIsEnabled() { return this.isEnabled; }
        private void SetIsEnabled(bool value) { this.isEnabled = value; }

        /// <summary>
        /// The primary, secondary and tertiary groups are independent fields. Nothing stops the
        /// same group from being assigned to more than one slot.
        /// </summary>
        private PermissionGroup GetPrimaryPermissionGroup() { return this.primaryPermissionGroup; }
        private void SetPrimaryPermissionGroup(PermissionGroup value) { this.primaryPermissionGroup = value; }

        private PermissionGroup GetSecondaryPermissionGroup() { return this.secondaryPermissionGroup; }
        private void SetSecondaryPermissionGroup(PermissionGroup value) { this.secondaryPermissionGroup = value; }

        /// <summary>
        /// The tertiary pair reads and writes otherPermissionGroup.
        /// </summary>
        private PermissionGroup GetTertiaryPermissionGroup() { return this.otherPermissionGroup; }
        private void SetTertiaryPermissionGroup(PermissionGroup value) { this.otherPermissionGroup = value; }

        /// <summary>
        /// Any byte value is stored exactly as given. No range narrower than 0 to 255 is enforced.
        /// </summary>
        private byte GetFirstByteSetting() { return this.byteSetting1; }
        private void SetFirstByteSetting(byte value) { this.byteSetting1 = value; }

        private byte GetSecondByteSetting() { return this.byteSetting2; }
        private void SetSecondByteSetting(byte value) { this.byteSetting2 = value; }

        private byte GetThirdByteSetting() { return this.byteSetting3; }
        private void SetThirdByteSetting(byte value) { this.byteSetting3 = value; }

        private byte GetFourthByteSetting() { return this.byteSetting4; }
        private void SetFourthByteSetting(byte value) { this.byteSetting4 = value; }

        /// <summary>
        /// IsSettingOne maps to flagA. The pairs below map IsSettingTwo to flagB and IsSettingThree
        /// to flagC.
        /// </summary>
        private bool GetIsSettingOne() { return this.flagA; }
        private void SetIsSettingOne(bool value) { this.flagA = value; }

        private bool GetIsSettingTwo() { return this.flagB; }
        private void SetIsSettingTwo(bool value) { this.flagB = value; }

        /// <summary>
        /// Stores the OTIS version as given. Until set, it holds the enum's zero value.
        /// </summary>
        private OTIS_Version GetOtisVersion() { return this.otisVersion; }
        private void SetOtisVersion(OTIS_Version value) { this.otisVersion = value; }

        private bool GetIsSettingThree() { return this.flagC; }
        private void SetIsSettingThree(bool value) { this.flagC = value; }

        /// <summary>
        /// Returns veldadexVersion. Until a value is assigned, it holds the enum's zero value.
        /// </summary>
        private VELDADEX_Version GetVeldadexVersion() { return this.veldadexVersion; }
    }
}
