/*
 * Adds CSV IP server settings to the alarm reporting comms task: credentials for the primary
 * server, and address, DNS name, port and credentials for the backup. It also holds heartbeat
 * settings and one EN50131 verification group. Each property reads and writes through the
 * inherited GetValue/SetValue store. Column or ManyToOne attributes mark how a property maps to
 * storage, and IRDescription/IRCategory supply editor text.
 */
using System;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class AlarmReportingCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility
    {
        #region Properties

        [IRDescription("Set the username to connect to the CSV IP server with")]
        [IRCategory("Config")]
        [Column]
        [RequiredFirmwareVersion("23.1")]
        public string CSVUsername
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        [IRDescription("Set the password to connect to the CSV IP server with")]
        [IRCategory("Config")]
        [Column]
        [RequiredFirmwareVersion("23.1")]
        public string CSVPassword
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        [IRDescription("Set the IP Address of the backup CSV IP server")]
        [IRCategory("Config")]
        [Column]
        [RequiredFirmwareVersion("23.1")]
        [IpAddress]
        public string BackupCSVIPAddress
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Holds a reference to a DNSName record rather than text, stored through the BackupDNSName
        /// column; TypeFilter limits the choices offered to DNSName objects.
        /// </summary>
        [IRDescription("Optionally set the backup CSV IP Server DNS Name. \r\nDNS Names are programmed separately")]
        [IRCategory("Config")]
        [ManyToOne(ColumnName = "BackupDNSName")]
        [RequiredFirmwareVersion("23.1")]
        [TypeFilter(typeof(DNSName))]
        public DNSName BackupCSVDnsName
        {
            get { return GetValue<DNSName>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// UInt16 confines the port to 0 to 65535 by type, so no separate range check is needed
        /// here.
        /// </summary>
        [IRDescription("Set the backup CSV IP server Port to connect to")]
        [IRCategory("Config")]
        [Column]
        [RequiredFirmwareVersion("23.1")]
        public UInt16 BackupCSVPort
        {
            get { return GetValue<UInt16>(); }
            set { SetValue(value); }
        }

        [IRDescription("Set the username to connect to the backup CSV IP server with")]
        [IRCategory("Config")]
        [Column]
        [RequiredFirmwareVersion("23.1")]
        public string BackupCSVUsername
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        [IRDescription("Set the password to connect to the backup CSV IP server with")]
        [IRCategory("Config")]
        [Column]
        [RequiredFirmwareVersion("23.1")]
        public string BackupCSVPassword
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }


        /// <summary>
        /// Raw persisted heartbeat period, with no description or category, so editors work through
        /// CSVHeartbeatTimePeriod instead; changing how this value is stored changes what that
        /// wrapper reads back.
        /// </summary>
        [Column]
        public long CSVPollTimeTicks
        {
            get { return GetValue<long>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// A TimeSpan view over CSVPollTimeTicks: one tick is 100 ns, so 30 seconds is stored as
        /// 300,000,000. PersistedProperty names that backing column, and the editor allows 0 to
        /// 90,000 ms, which is 1 min 30 secs.
        /// </summary>
        [IRDescription(
            "Specify a time between heartbeats, if a heartbeat is not present within this time the communication with the CSV IP server is considered lost")]
        [IRCategory("Config")]
        [RequiredFirmwareVersion("23.1")]
        [PersistedProperty("CSVPollTimeTicks"), TimeEditor(MinimumValueMS = 0L, MaximumValueMS = 90000L, EditMask="mm 'mins' ss 'secs'")]
        public TimeSpan CSVHeartbeatTimePeriod { get { return TimeSpan.FromTicks(CSVPollTimeTicks); } set { CSVPollTimeTicks = value.Ticks; } }

        [IRDescription("Set to disable the CSV server heartbeat poll sending")]
        [IRCategory("Config")]
        [RequiredFirmwareVersion("23.1")]
        [Column]
        public bool CSVDisableHeartbeat
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// The setter stores a byte, while the getter reads the stored value as a short and casts
        /// it down to byte, keeping only its low 8 bits.
        /// </summary>
        [IRDescription("Verify group used to compare against the area verify group configuration")]
        [IRCategory("EN50131 Config")]
        [Column]
        [IRDisplayName("Verify Group")]
        [Display(GroupName = "EN50131 Config/Group 1/")]
        public byte Group1VerifyGroup { get { return ((byte)GetValue<short>()); } set { SetValue(value); } }

        /// <summary>
        /// Reference to an Input record stored through the Group1AllPathInput_ID column, shown
        /// under the same Group 1 heading as the verify group.
        /// </summary>
        [IRDisplayName("All Path Fault Input")]
        [IRDescription("Set the Input to be used in the case of an all path fault (for review, not physical input)\r\n"+
                       "Must be configured for this EN Group to be valid")]
        [IRCategory("EN50131 Config")]
        [ManyToOne(ColumnName = "Group1AllPathInput_ID")]
        [Display(GroupName = "EN50131 Config/Group 1/")]
        public Input Group1AllPathFaultInput { get { return GetValue<Input>(); } set { SetValue(value); } }
        #endregion
    }
}
