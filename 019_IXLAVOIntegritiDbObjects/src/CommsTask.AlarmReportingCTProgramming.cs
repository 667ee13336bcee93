/*
 * Holds the programming of an alarm-reporting comms task as a persisted object. It is a
 * CommsTaskProgramming subclass whose simple properties map to columns, and whose Inputs and
 * review filter map to foreign-key columns, through the ORM attributes. Preconstructor seeds the
 * defaults after the base defaults, and the Type override identifies the task kind. Every property
 * shown is a plain getter and setter over its private field. Each carries display metadata for the
 * programming UI.
 */
namespace IXLAVO.Integriti.DbObjects {
    using IXLAVO.ORM.Mapping;
    using System;
    using IXLAVO.Util.Translation;
    using IXLAVO.ORM.Entity.Changes;
    public partial class AlarmReportingCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility {
        private string clientCode;
        private CTReviewFilter reviewFilter;
        private Input backupInput;
        private Input failInput;
        private Input onlineInput;
        private bool lookAhead;
        private bool generalOC;
        private bool xmitHistoric;
        private byte alarmProtocolVersion;
        private CommsTask.AlarmReportingProtocol alarmProtocol;
        private Rs232 serialSettings;
        private CommsTask.AlarmReportingWebWayOneFormat webWayOneFormat;
        private CommsTask.AlarmReportingBrarozoFormat brarozoFormat;
        private CommsTask.CsvReportingFormat csvFormat;
        private CommsTask.SiaIpReportingFormat siaIpFormat;
        private CommsTask.CIDMapType cidMapType;
        private bool reportAlarmsEnabled;
        private bool reportRestoresEnabled;
        private bool reportTroublesEnabled;
        private bool reportTestsEnabled;
        private bool useBackupPath;
        private bool useSecondaryPath;
        private string primaryAddress;
        private string primaryAccountCode;
        private string primaryUser;
        private string primaryPassword;
        private string primaryPrefix;
        private ushort primaryPort;
        private DNSName primaryDnsName;
        private string secondaryAddress;
        private string secondaryAccountCode;
        private string secondaryUser;
        private ushort secondaryPort;
        private DNSName primaryDns;
        private string receiverAccount;
        private string authKey;
        private long heartbeatIntervalTicks;
        private bool autoReset;
        private byte retryCount;
        private Input triggerInput;
        private Input resetInput;
        private byte triggerDelay;
        private Input armInput;
        private Input disarmInput;
        private byte armDelay;
        private Input panicInput;
        private Input tamperInput;
        private byte tamperDelay;
        private Input acInput;
        private Input batteryInput;
        private byte batteryDelay;
        private Input lowBatteryInput;
        private Input overrideInput;
        private byte overrideDelay;
        private Input serviceInput;
        private Input exitInput;
        private byte exitDelay;
        private Input resumeInput;
        private Input bypassInput;
        private byte bypassDelay;
        private Input zoneInput;
        private Input silentInput;
        private string reportTitle;
        private ushort reportPort;
        private DNSName secondaryDns;
        private string reportMessage;
        private ushort backupPort;
        private DNSName backupDns;
        private long lastHeartbeatTicks;
        private long lastReportTicks;
        private bool enableLogging;
        private long heartbeatTicks;
        private bool allowSiaProtocol;
        private string comment;
        /// <summary>
        /// Field initializers make UDP the default transport for both the primary and backup paths
        /// before any constructor or Preconstructor code runs. Preconstructor does not change them.
        /// </summary>
        private CommsTask.SiaIpInternetProtocol primaryProtocol = CommsTask.SiaIpInternetProtocol.UDP;
        private CommsTask.SiaIpInternetProtocol backupProtocol = CommsTask.SiaIpInternetProtocol.UDP;

        #region static
        /// <summary>
        /// The value is fixed by the class rather than stored, so every instance reports
        /// AlarmReporting whatever its field values are.
        /// </summary>
        public override CommsTask.CommsTaskType Type {
            get { return CommsTask.CommsTaskType.AlarmReporting; }
        }
        #endregion
        #region Default

        /// <summary>
        /// base.Preconstructor runs first, so any value the base class gives to the same members is
        /// overwritten by the defaults set below rather than the other way round.
        /// </summary>
        protected override void Preconstructor() {
            base.Preconstructor();
            // Assigned through the property rather than the field, so any logic in that property's
            // setter runs for the default too.
            AlarmProtocol = CommsTask.AlarmReportingProtocol.WebWayOne;

            // The serial default is 19200 baud, 8 data bits, no parity and 1 stop bit, commonly
            // written 8N1.
            this.Rs232 = new Rs232() { BaudRate = BaudRate.Baud19200, SerialDataBits = SerialDataBits.Bits8, SerialParity = SerialParity.None, SerialStopBits = SerialStopBits.Bits1 };
            // Each new task gets its own filter object, which matches the Composition marking on
            // ReviewFilter: the filter belongs to this programming rather than being a shared
            // reference.
            ReviewFilter = new CTReviewFilter();
        }

        #endregion

        [IRDescription("Determines the account code sent when reporting events to the Central Station. \r\nThis is the default Client Code for this Comms Task which will be used if there is no Client Code programmed in the Area in which the event to report has occurred.")]
        [Column()]
        [IRDisplayName("Client Code")]
        public string ClientCode {
            // The setter stores whatever it is given, with no trimming or length check, so null
            // and empty strings are kept as they are.
            get { return clientCode; }
            set { clientCode = value; }
        }
        /// <summary>
        /// The ReviewFilter_ID column holds the link to the filter row. Composition marks the
        /// filter as owned by this object, unlike the Input links below.
        /// </summary>
        [ManyToOneAttribute(ColumnName = "ReviewFilter_ID")]
        [Composition()]
        [IRDescription("Optional review filtering")]
        [IRDisplayName("Review Filter")]
        public CTReviewFilter ReviewFilter {
            get { return reviewFilter; }
            set { reviewFilter = value; }
        }
        [IRDescription("Select an Input to be used to indicate the status of the backup comms task. \r\nAn unused Zone Input can be assigned to this function.  Any Zone used for this purpose should have the “Ignore Physical” option enabled.")]
        [IRDisplayName("Backup Input"), ManyToOneAttribute(ColumnName = "BackupInput_ID")]
        public Input BackupInput {
            // The link is persisted through BackupInput_ID. The setter accepts any Input or null
            // without checking it.
            get { return backupInput; }
            set { backupInput = value; }
        }
        [IRDescription("Select an Input to be used to indicate a per reporting failure. \r\nAn unused Zone Input can be assigned to this function.  Any Zone used for this purpose should have the “Ignore Physical” option enabled.")]
        [IRDisplayName("Fail Input"), ManyToOneAttribute(ColumnName = "FailInput_ID")]
        public Input FailInput {
            // The link is persisted through FailInput_ID. As with BackupInput, nothing here stops
            // the same Input from being assigned to several of these roles.
            get { return failInput; }
            set { failInput = value; }
        }
        /// <summary>
        /// Unlike the other Input links, this one has no description, and it is grouped under
        /// Settings rather than Options.
        /// </summary>
        [IRDisplayName("Online Input"), ManyToOneAttribute(ColumnName = "OnlineInput_ID")]
        [IRCategory("Settings")]
        public Input OnlineInput {
            get { return onlineInput; }
            set { onlineInput = value; }
        }
        [IRDescription("New Alarm events will be reported ahead of multi-break reports on Inputs that have already been reported.")]
        [Column()]
        [IRDisplayName("Look Ahead"), IRCategory("Options"), Visibility(Level = VisLevel.Hidden)]
        public bool LookAhead {
            get { return lookAhead; }
            set { lookAhead = value; }
        }
        [IRDescription("Whenever all Areas that are programmed to report Open/Close are turned On, a general Area close is reported. As soon as the first Area is turned Off, a general Area open is reported.  In Area Programming, some Areas can be nominated to be ignored in the general Area calculation allowing them to still be reported individually using a Comms Task that does not have the 'General Open/Close' set.")]
        [Column()]
        [IRDisplayName("General Open/Close"), IRCategory("Options")]
        public bool GeneralOC {
            get { return generalOC; }
            set { generalOC = value; }
        }
        [Column()]
        [IRDisplayName("Xmit Historic"), IRCategory("Options")]
        [IRDescription("Send buffered events for an input that has since been isolated or is in an area which has been disarmed.  When this option is clear and there are events buffered for an input, if the input is then isolated, or the area is disarmed only the final event is sent.  When this option is set this functionality is not executed.")]
        public bool XmitHistoric {
            get { return xmitHistoric; }
            set { xmitHistoric = value; }
        }
    }
}
