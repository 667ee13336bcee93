using System;

namespace IXLAVO.Integriti.DbObjects
{
    // Programming class for alarm reporting Comms Tasks
    public partial class AlarmReportingCTProgramming : CommsTaskProgramming, IDynamicPropertyVisibility
    {

        /// <summary>
        /// Sends the Peripheral Identifier modifier
        /// </summary>
        [ORM.Mapping.Column]
        [Util.Translation.IRCategory("Config")]
        [Util.Translation.IRDisplayName("Send Peripheral Identifier")]
        [Util.Translation.IRDescription("Send Peripheral Identifier modifier")]
        [RequiredFirmwareVersion("23.0")]
        public bool SendPeripheralIdentifier { get; set; }
        /// <summary>
        /// Sends Decimal Address
        /// </summary>
        [ORM.Mapping.Column]
        [Util.Translation.IRCategory("Config")]
        [Util.Translation.IRDisplayName("Decimal Address")]
        [Util.Translation.IRDescription("Use decimal for address")]
        [RequiredFirmwareVersion("23.0")]
        public bool DecimalAddress { get; set; }
        /// <summary>
        /// Sends Obey Address
        /// </summary>
        [ORM.Mapping.Column]
        [Util.Translation.IRCategory("Config")]
        [Util.Translation.IRDisplayName("Obey Address")]
        [Util.Translation.IRDescription("Only output address if in standard")]
        [RequiredFirmwareVersion("23.0")]
        public bool ObeyAddress { get; set; }

        /// <summary>
        /// Sends an abbreviated version of the ASCII review
        /// </summary>
        [ORM.Mapping.Column]
        [Util.Translation.IRCategory("Config")]
        [Util.Translation.IRDisplayName("Send Brief ASCII")]
        [Util.Translation.IRDescription("Send an abbreviated version of the ASCII review")]
        [RequiredFirmwareVersion("23.0")]
        public bool SendBriefASCII { get; set; }

        /// <summary>
        /// Receiver IP address
        /// </summary>
        [ORM.Mapping.Column]
        [Util.Translation.IRCategory("Config")]
        [Util.Translation.IRDisplayName("Receiver IP Address")]
        [Util.Translation.IRDescription("Set the IP Address of the receiver")]
        [IpAddress]
        public string ReceiverIPAddress { get; set; }

          /// <summary>
        /// GPRS APN
        /// </summary>
        [ORM.Mapping.Column]
        [Util.Translation.IRCategory("Config")]
        [Util.Translation.IRDisplayName("GPRS Access Point Name")]
        [Util.Translation.IRDescription("Set the GPRS Access Point Name for this Comms Task")]
        public string GPRSAPN { get; set; }

        /// <summary>
        /// GPRS Username
        /// </summary>
        [ORM.Mapping.Column]
        [Util.Translation.IRCategory("Config")]
        [Util.Translation.IRDisplayName("GPRS Username")]
        [Util.Translation.IRDescription("Set the GPRS Username for this Comms Task")]
        public string GPRSUsername { get; set; }

        /// <summary>
        ///  GPRS Password
        /// </summary>
        [ORM.Mapping.Column]
        [Util.Translation.IRCategory("Config")]
        [Util.Translation.IRDisplayName("GPRS Password")]
        [Util.Translation.IRDescription("Set the GPRS Password for this Comms Task")]
        public string GPRSPassword { get; set; }

        /// <summary>
        ///  CSVIP Address
        /// </summary>
        [ORM.Mapping.Column]
        [Util.Translation.IRCategory("Config")]
        [Util.Translation.IRDescription("Set the IP Address of the CSV IP receiver")]
        [IpAddress]
        [RequiredFirmwareVersion("23.1")]
        public string CSVIPAddress { get; set; }

         /// <summary>
        /// CSV IP Server port
        /// </summary>
        [ORM.Mapping.Column]
        [Util.Translation.IRCategory("Config")]
        [Util.Translation.IRDescription("Set the CSV IP server Port to connect to")]
        [RequiredFirmwareVersion("23.1")]
        public ushort CSVPort { get; set; }

        /// <summary>
        ///  Link to CSV IP DNS Name
        /// </summary>
        [ORM.Mapping.ManyToOne(ColumnName = "DNSName")]
        [TypeFilter(typeof(DNSName))]
        [Util.Translation.IRCategory("Config")]
        [Util.Translation.IRDescription("Optionally specify the CSV IP server DNS Name. \r\n" +
                                        "DNS Names are programmed separately")]
        [RequiredFirmwareVersion("23.1")]
        public DNSName CSVDnsName { get; set; }
    }
}
