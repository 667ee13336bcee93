/*
 * Adds SIA-IP receiver settings to the alarm reporting comms task programming and decides which
 * properties an editor shows for the selected alarm protocol and format. The account prefix and
 * receiver number are stored as numeric columns but edited as hex strings, and the supervision
 * period is stored as ticks but edited as a TimeSpan. IsPropertyVisible maps each property name to
 * a rule built from AlarmProtocol and the per-protocol format, and any name it does not list is
 * shown. The private accessor pairs at the end each read or write one backing field directly.
 */
using System;
using System.ComponentModel;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class AlarmReportingCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility
    {
        #region Protocol and Address

        /// <summary>
        /// Stored numeric value of the account prefix; users edit it through SIAIPAccountPrefixHex,
        /// so both properties share this single value.
        /// </summary>
        [Column(ColumnName = "SIAIPAccountPrefix")]
        public long SIAIPAccountPrefix { get; set; }

        /// <summary>
        /// PersistedProperty names SIAIPAccountPrefix as the stored value behind this string view.
        /// </summary>
        [PersistedProperty(nameof(SIAIPAccountPrefix))]
        [IRDisplayName("Account Prefix")]
        [IRDescription(
            "The account prefix for Integriti, 0 to 6 Hex digits. This identification is optional")]
        [IRCategory("Config")]
        [RequiredFirmwareVersion("23.1")]
        public String SIAIPAccountPrefixHex
        {
            // Formats as uppercase hex with no prefix or padding: 6699 gives "1A2B", and 0 gives
            // "0" rather than an empty string.
            get => $"{SIAIPAccountPrefix:X}";
            set
            {
                // Only the length is checked here, and value must not be null because .Length is
                // read first. Six digits cap the value at FFFFFF (16777215), far inside the range
                // of long.
                if (value.Length > 6)
                    throw new ArgumentOutOfRangeException("Account Prefix", "Enter 0-6 Hex digits");
                // Digit parsing is left to HexConverter.ToLong. The stored value changes only
                // after the length check passes.
                SIAIPAccountPrefix = HexConverter.ToLong(value);
            }
        }

        /// <summary>
        /// Stored numeric receiver number, edited through SIAIPReceiverNumberHex.
        /// </summary>
        [Column(ColumnName = "SIAIPReceiverNumber")]
        public long SIAIPReceiverNumber { get; set; }

        [PersistedProperty(nameof(SIAIPReceiverNumber))]
        [IRDisplayName("Receiver Number")]
        [IRDescription("Optional identification to further extend the identification in binary coded hexadecimal, 0 to 6 Hex digits")]
        [RequiredFirmwareVersion("23.1")]
        [IRCategory("Config")]
        public String SIAIPReceiverNumberHex
        {
            // Same uppercase, unpadded hex as the account prefix, so 255 is shown as "FF".
            get => $"{SIAIPReceiverNumber:X}";
            set
            {
                // Same six-digit limit and non-null precondition as the account prefix setter.
                if (value.Length > 6)
                    throw new ArgumentOutOfRangeException("Receiver Number", "Enter 0-6 Hex digits");
                // The parse result replaces the stored number only after the length check passes.
                SIAIPReceiverNumber = HexConverter.ToLong(value);
            }
        }

        /// <summary>
        /// This Column attribute and the display attributes below all apply to
        /// SIAIPRequireSupervision, which is stored directly with no separate view.
        /// </summary>
        [Column]

        [IRCategory("Config")]
        [IRDisplayName("Supervise Connection")]
        [IRDescription(
            "Enables supervision of the connection between Integriti and the central station receiver. When enabled Integriti will periodically check if it can still communicate with the central station receiver")]
        [RequiredFirmwareVersion("23.1")]
        public bool SIAIPRequireSupervision { get; set; }

        /// <summary>
        /// Holds the supervision period in TimeSpan ticks (100 ns units), so 10 seconds is stored
        /// as 100,000,000.
        /// </summary>
        [Column]
        public long SIAIPSupervisionTimeTicks { get; set; }

        /// <summary>
        /// The TimeEditor limits are in milliseconds: 10000 is 10 s and 64800000 is 18 h. Only the
        /// editor applies them, because the setter below accepts any TimeSpan.
        /// </summary>
        [PersistedProperty(nameof(SIAIPSupervisionTimeTicks))]
        [IRDisplayName("Supervision Period")]
        [IRDescription(
            "The period of time to wait before testing the connection when supervise connection is enabled. Must be in the range of 10 seconds to 18 hours")]
        [IRCategory("Config")]
        [RequiredFirmwareVersion("23.1")]
        [TimeEditor(MinimumValueMS = 10000, MaximumValueMS = 64800000, EditMask = "hh 'hours' mm 'minutes' ss 'seconds'")]
        public TimeSpan SIAIPSupervisionTime
        {
            // Ticks are TimeSpan's native unit, so the stored value and the TimeSpan convert back
            // and forth with no rounding.
            get => TimeSpan.FromTicks(SIAIPSupervisionTimeTicks);
            set => SIAIPSupervisionTimeTicks = value.Ticks;
        }


        /// <summary>
        /// Encryption is enabled by this flag alone; visibility depends only on AlarmProtocol, not
        /// on this flag.
        /// </summary>
        [Column]
        [IRCategory("Config")]
        [IRDisplayName("Enable Encryption")]
        [IRDescription("Enables AES 128 bit encryption between Integriti and the central station receiver")]
        [RequiredFirmwareVersion("23.1")]
        public bool SIAIPRequireEncryption { get; set; }

        /// <summary>
        /// PasswordPropertyText(true) asks property grids to mask the text on screen. The value
        /// itself is kept as an ordinary string column.
        /// </summary>
        [Column]
        [IRCategory("Config")]
        [IRDisplayName("Encryption Key")]
        [IRDescription(
            "The private key to be used for encryption between Integriti and central station receiver")]
        [PasswordPropertyText(true)]
        [RequiredFirmwareVersion("23.1")]
        public string SIAIPEncryptionKey { get; set; }

        #endregion Protocol and Address

        /// <summary>
        /// Returns whether an editor should show the named property. Rules are checked by exact
        /// name match through nameof, so renaming a property keeps its case in step.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                // WebWayOne's format selector is shown only while WebWayOne is the protocol.
                case nameof(WebWayOneFormat):
                    return AlarmProtocol == CommsTask.AlarmReportingProtocol.WebWayOne;
                // Brarozo's format, receiver address and GPRS fields share one rule and show only
                // for Brarozo.
                case nameof(BrarozoFormat):
                case nameof(ReceiverIPAddress):
                case nameof(GPRSAPN):
                case nameof(GPRSUsername):
                case nameof(GPRSPassword):
                    return AlarmProtocol == CommsTask.AlarmReportingProtocol.Brarozo;
                // Serial settings apply to three protocols. SiaIp is not among them, so Rs232 is
                // hidden for SIA-IP.
                case nameof(Rs232):
                    return AlarmProtocol == CommsTask.AlarmReportingProtocol.WebWayOne ||
                           AlarmProtocol == CommsTask.AlarmReportingProtocol.Trikdis ||
                           AlarmProtocol == CommsTask.AlarmReportingProtocol.Brarozo;
                // The CID map shows wherever Contact ID is the active encoding. Trikdis always
                // qualifies; the others need a matching format, e.g. SiaIp with
                // SIAIPReportingFormat ContactId shows it, while SiaIp with SIA hides it.
                case nameof(CidMap):
                    return (AlarmProtocol == CommsTask.AlarmReportingProtocol.WebWayOne &&
                            WebWayOneFormat == CommsTask.AlarmReportingWebWayOneFormat.ContactId) ||
                           (AlarmProtocol == CommsTask.AlarmReportingProtocol.Trikdis) ||
                           (AlarmProtocol == CommsTask.AlarmReportingProtocol.Brarozo &&
                            BrarozoFormat == CommsTask.AlarmReportingBrarozoFormat.ContactId) ||
                           (AlarmProtocol == CommsTask.AlarmReportingProtocol.SiaIp &&
                            SIAIPReportingFormat == CommsTask.SiaIpReportingFormat.ContactId);

                // These SIA message options mirror the CID map rule but for the SIA format, so for
                // any one protocol the CID map and these options are never shown together.
                case nameof(SendRTC):
                case nameof(SendASCII):
                case nameof(SendPeripheralIdentifier):
                case nameof(DecimalAddress):
                case nameof(SendBriefASCII):
                case nameof(ObeyAddress):
                    return (AlarmProtocol == CommsTask.AlarmReportingProtocol.WebWayOne &&
                            WebWayOneFormat == CommsTask.AlarmReportingWebWayOneFormat.SIA) ||
                           (AlarmProtocol == CommsTask.AlarmReportingProtocol.Brarozo &&
                            BrarozoFormat == CommsTask.AlarmReportingBrarozoFormat.SIA) ||
                           (AlarmProtocol == CommsTask.AlarmReportingProtocol.SiaIp &&
                            SIAIPReportingFormat == CommsTask.SiaIpReportingFormat.SIA);
                // Every SIA-IP field, including the supervision period and encryption key, depends
                // only on the protocol being SiaIp. They do not depend on the supervision or
                // encryption flags.
                case nameof(SIAIPPort2):
                case nameof(SIAIPAddress):
                case nameof(SIAIPDnsName):
                case nameof(SIAIPPort):
                case nameof(SIAIPReportingProtocol):
                case nameof(SIAIPRequireEncryption):
                case nameof(SIAIPReceiverNumberHex):
                case nameof(SIAIPEncryptionKey):
                case nameof(SIAIPAddress2):
                case nameof(SIAIPDnsName2):
                case nameof(SIAIPReportingFormat):
                case nameof(SIAIPSupervisionTime):
                case nameof(SIAIPAccountPrefixHex):
                case nameof(SIAIPRequireSupervision):
                case nameof(SIAIPReportingProtocol2):
                    return AlarmProtocol == CommsTask.AlarmReportingProtocol.SiaIp;
                // CSV fields are hidden for every protocol, whatever their stored values.
                case nameof(CSVDnsName):
                case nameof(BackupCSVUsername):
                case nameof(BackupCSVPassword):
                case nameof(CSVPort):
                case nameof(CSVIPAddress):
                case nameof(CSVPassword):
                case nameof(CSVUsername):
                case nameof(CSVDisableHeartbeat):
                case nameof(CSVHeartbeatTimePeriod):
                case nameof(BackupCSVDnsName):
                case nameof(BackupCSVIPAddress):
                case nameof(CSVReportingFormat):
                case nameof(BackupCSVPort):
                    return false;
                // Any property not named above, including new ones, is shown for all protocols
                // until a case is added for it.
                default:
                    return true;
            }
        }

        /// <summary>
        /// Each accessor pair reads or assigns exactly the field in its body, with no validation or
        /// change notification. Follow that field rather than the accessor's name when tracing
        /// where a value is stored.
        /// </summary>
        private string GetReceiverIpAddress() => clientCode;

        private void SetReceiverIpAddress(string value) => clientCode = value;

        private CTReviewFilter GetReviewFilter() => reviewFilter;

        private void SetReviewFilter(CTReviewFilter value) => reviewFilter = value;

        /// <summary>
        /// The three Input pairs map primary, secondary and tertiary to backupInput, failInput and
        /// onlineInput respectively.
        /// </summary>
        private Input GetPrimaryInput() => backupInput;

        private void SetPrimaryInput(Input value) => backupInput = value;

        private Input GetSecondaryInput() => failInput;

        private void SetSecondaryInput(Input value) => failInput = value;

        private Input GetTertiaryInput() => onlineInput;

        private void SetTertiaryInput(Input value) => onlineInput = value;

        private bool GetIsGprsEnabled() => lookAhead;

        private void SetIsGprsEnabled(bool value) => lookAhead = value;

        private bool GetIsBrarozoEnabled() => generalOC;

        private void SetIsBrarozoEnabled(bool value) => generalOC = value;

        private bool GetIsCsvEnabled() => xmitHistoric;

        private void SetIsCsvEnabled(bool value) => xmitHistoric = value;

        /// <summary>
        /// A byte priority is read from and written to alarmProtocolVersion.
        /// </summary>
        private byte GetReportingPriority() => alarmProtocolVersion;

        private void SetReportingPriority(byte value) => alarmProtocolVersion = value;

        /// <summary>
        /// Reads the raw alarmProtocol field directly rather than through the AlarmProtocol
        /// property that IsPropertyVisible uses.
        /// </summary>
        private CommsTask.AlarmReportingProtocol GetAlarmProtocolValue() => alarmProtocol;

        private void SetAlarmProtocolValue(CommsTask.AlarmReportingProtocol value) => alarmProtocol = value;

        private Rs232 GetRs232Settings() => serialSettings;

        private void SetRs232Settings(Rs232 value) => serialSettings = value;

        private CommsTask.AlarmReportingWebWayOneFormat GetWebWayOneFormatValue() => webWayOneFormat;

        private void SetWebWayOneFormatValue(CommsTask.AlarmReportingWebWayOneFormat value) => webWayOneFormat = value;

        private CommsTask.AlarmReportingBrarozoFormat GetBrarozoFormatValue() => brarozoFormat;

        private void SetBrarozoFormatValue(CommsTask.AlarmReportingBrarozoFormat value) => brarozoFormat = value;

        private CommsTask.CsvReportingFormat GetCsvFormatValue() => csvFormat;

        private void SetCsvFormatValue(CommsTask.CsvReportingFormat value) => csvFormat = value;

        private CommsTask.SiaIpReportingFormat GetSiaIpFormatValue() => siaIpFormat;

        private void SetSiaIpFormatValue(CommsTask.SiaIpReportingFormat value) => siaIpFormat = value;

        private CommsTask.CIDMapType GetCidMapType() => cidMapType;

        private void SetCidMapType(CommsTask.CIDMapType value) => cidMapType = value;

        /// <summary>
        /// The four flag pairs from here on map to reportAlarmsEnabled, reportRestoresEnabled,
        /// reportTroublesEnabled and reportTestsEnabled in that order.
        /// </summary>
        private bool GetIsSupervisionEnabled() => reportAlarmsEnabled;

        private void SetIsSupervisionEnabled(bool value) => reportAlarmsEnabled = value;

        private bool GetIsEncryptionEnabled() => reportRestoresEnabled;

        private void SetIsEncryptionEnabled(bool value) => reportRestoresEnabled = value;

        private bool GetIsBackupEnabled() => reportTroublesEnabled;

        private void SetIsBackupEnabled(bool value) => reportTroublesEnabled = value;

        private bool GetIsHeartbeatDisabled() => reportTestsEnabled;

        private void SetIsHeartbeatDisabled(bool value) => reportTestsEnabled = value;

        private bool GetIsRecordingEnabled() => useBackupPath;

        private void SetIsRecordingEnabled(bool value) => useBackupPath = value;

        private bool GetIsSendRtcEnabled() => useSecondaryPath;

        private void SetIsSendRtcEnabled(bool value) => useSecondaryPath = value;

        /// <summary>
        /// The CSV credential and address pairs from here on share the primary* fields, so writing
        /// one through these accessors changes that primary field for all code using it.
        /// </summary>
        private string GetBackupCsvUsername() => primaryAddress;

        private void SetBackupCsvUsername(string value) => primaryAddress = value;

        private string GetBackupCsvPassword() => primaryAccountCode;

        private void SetBackupCsvPassword(string value) => primaryAccountCode = value;

        private string GetCsvDnsName() => primaryUser;

        private void SetCsvDnsName(string value) => primaryUser = value;

        private string GetCsvPassword() => primaryPassword;

        private void SetCsvPassword(string value) => primaryPassword = value;

        private string GetCsvUsername() => primaryPrefix;

        private void SetCsvUsername(string value) => primaryPrefix = value;

        private ushort GetCsvPort() => primaryPort;

        private void SetCsvPort(ushort value) => primaryPort = value;

        private DNSName GetDnsName() => primaryDnsName;

        private void SetDnsName(DNSName value) => primaryDnsName = value;

        /// <summary>
        /// The SIA-IP address pairs use the secondary* fields, kept apart from the primary fields
        /// used by the CSV pairs above.
        /// </summary>
        private string GetSiaIpAddress() => secondaryAddress;

        private void SetSiaIpAddress(string value) => secondaryAddress = value;

        private string GetSiaIpDnsName() => secondaryAccountCode;

        private void SetSiaIpDnsName(string value) => secondaryAccountCode = value;

        private string GetSiaIpBackupAddress() => secondaryUser;

        private void SetSiaIpBackupAddress(string value) => secondaryUser = value;

        /// <summary>
        /// The port is a ushort, so values are limited to 0 through 65535 by the type itself.
        /// </summary>
        private ushort GetSiaIpPort() => secondaryPort;

        private void SetSiaIpPort(ushort value) => secondaryPort = value;
    }
}
