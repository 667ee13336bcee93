/*
 * Adds secondary and tertiary Ethernet connection settings, plus the primary timeouts, to the
 * EMSCTProgramming partial class. Plain values are persisted directly as [Column] properties. Each
 * timeout is instead stored as a long tick count and exposed through a TimeSpan property that
 * converts on every get and set, so editors work in time units while the column keeps an integer.
 * The display, category, description and visibility attributes control how each value is labelled,
 * grouped and shown.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics.CodeAnalysis;
namespace IXLAVO.Integriti.DbObjects
{
#pragma warning disable IR0005 // Change the class name to match the file name
    public partial class EMSCTProgramming : CommsTaskProgramming
#pragma warning restore IR0005 // Change the class name to match the file name
    {
        /// <summary>
        /// MaximumValueMS of 327675 caps the editor at 5 mins 27.675 secs in the edit mask format.
        /// The setter does no clamping, so any TimeSpan assigned in code is stored unchanged.
        /// </summary>
        [IRDisplayName("Primary Connection Timeout")]
        [IRCategory("Primary Ethernet Connection")]
        [Visibility(VisLevel.Hidden)]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 327675, EditMask = "m 'mins' sss.fff 'secs'")]
        [IRDescription("")]
        public TimeSpan PrimaryConnectionTimeout
        {
            // A tick is 100 ns, so a 30 second timeout is stored as 300,000,000 ticks and converts
            // back exactly.
            get { return TimeSpan.FromTicks(PrimaryConnectionTimeoutTicks); }
            set { PrimaryConnectionTimeoutTicks = value.Ticks; }
        }
        /// <summary>
        /// Backing column for PrimaryConnectAttemptTimeout. No separate copy is held, so writing
        /// this value changes what the TimeSpan property returns.
        /// </summary>
        [Column]
        public long PrimaryConnectAttemptTimeoutTicks { get; set; }
        [IRDisplayName("Primary Connection Attempt Timeout")]
        [IRCategory("Primary Ethernet Connection")]
        [Visibility(VisLevel.Hidden)]
        [IRDescription("")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 327675, EditMask = "m 'mins' sss.fff 'secs'")]
        public TimeSpan PrimaryConnectAttemptTimeout
        {
            get { return TimeSpan.FromTicks(PrimaryConnectAttemptTimeoutTicks); }
            set { PrimaryConnectAttemptTimeoutTicks = value.Ticks; }
        }
        [Column]
        [IpAddress]
        [IRCategory("Secondary Ethernet Connection")]
        [IRDisplayName("Secondary Server IP Address")]
        [IRDescription("View or Enter the IP Address of the Server PC.")]
        public string SecondaryIPAddress { get; set; }
        /// <summary>
        /// As a UInt16, the port can only hold 0 to 65535.
        /// </summary>
        [Column]
        [IRDisplayName("Secondary TCP Port")]
        [IRDescription("View or Enter the Server TCP Port Number. \r\nThe default Port number (004711) does not normally need to be changed.")]
        [IRCategory("Secondary Ethernet Connection")]
        public UInt16 SecondaryPort { get; set; }
        /// <summary>
        /// Persisted as a reference to a DNSName object through the DNSName column rather than as
        /// text.
        /// </summary>
        [ManyToOne(ColumnName = "DNSName")]
        [IRDisplayName("Secondary DNS Name")]
        [IRCategory("Secondary Ethernet Connection")]
        [IRDescription("Select required DNS Name. \r\nDNS Names are programmed separately.")]
        [Visibility(VisLevel.Hidden)]
        [TypeFilter(typeof(DNSName))]
        public DNSName SecondaryDnsName { get; set; }
        [Column]
        [IRDisplayName("Secondary TCP Mode")]
        [IRDescription("Determines whether to run as a Server, a Client, or Neither.")]
        [IRCategory("Secondary Ethernet Connection")]
        [Visibility(VisLevel.Hidden)]
        public TcpMode SecondaryTcpMode { get; set; }
        /// <summary>
        /// As a byte, the retry count can only hold 0 to 255.
        /// </summary>
        [Column]
        [IRDisplayName("Secondary Retries")]
        [IRDescription("The number of times to retry connecting upon failing to connect before it disconnects. (Only applicable for Client 'TCP Mode')")]
        [IRCategory("Secondary Ethernet Connection")]
        [Visibility(VisLevel.Hidden)]
        public byte SecondaryRetries { get; set; }
        /// <summary>
        /// Tick storage behind SecondaryConnectionTimeout. A value of 0 reads back as
        /// TimeSpan.Zero.
        /// </summary>
        [Column]
        public Int64 SecondaryConnectionTimeoutTicks { get; set; }
        [IRDisplayName("Secondary Connection Timeout")]
        [IRDescription("")]
        [IRCategory("Secondary Ethernet Connection")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 327675, EditMask = "m 'mins' sss.fff 'secs'")]
        [Visibility(VisLevel.Hidden)]
        public TimeSpan SecondaryConnectionTimeout
        {
            get { return TimeSpan.FromTicks(SecondaryConnectionTimeoutTicks); }
            set { SecondaryConnectionTimeoutTicks = value.Ticks; }
        }
        /// <summary>
        /// Tick storage behind SecondaryConnectAttemptTimeout, using the same 100 ns units as the
        /// other timeout columns.
        /// </summary>
        [Column]
        public Int64 SecondaryConnectAttemptTimeoutTicks { get; set; }
        [IRDisplayName("Secondary Connection Attempt Timeout")]
        [IRDescription("")]
        [IRCategory("Secondary Ethernet Connection")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 327675, EditMask = "m 'mins' sss.fff 'secs'")]
        [Visibility(VisLevel.Hidden)]
        public TimeSpan SecondaryConnectAttemptTimeout
        {
            get { return TimeSpan.FromTicks(SecondaryConnectAttemptTimeoutTicks); }
            set { SecondaryConnectAttemptTimeoutTicks = value.Ticks; }
        }
        /// <summary>
        /// Tertiary server address, kept as a string and marked with the same IpAddress attribute
        /// as the secondary one.
        /// </summary>
        [Column]
        [IpAddress]
        [IRCategory("Tertiary Ethernet Connection")]
        [IRDisplayName("Tertiary Server IP Address")]
        [IRDescription("View or Enter the IP Address of the Server PC.")]
        public string TertiaryIPAddress { get; set; }
        /// <summary>
        /// Mirrors SecondaryPort, with the same UInt16 range, under the tertiary category.
        /// </summary>
        [Column]
        [IRDisplayName("Tertiary TCP Port")]
        [IRDescription("View or Enter the Server TCP Port Number. \r\nThe default Port number (004711) does not normally need to be changed.")]
        [IRCategory("Tertiary Ethernet Connection")]
        public UInt16 TertiaryPort { get; set; }
    }
}
