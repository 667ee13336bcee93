/*
 * Adds tertiary and quaternary Ethernet connection settings to EMSCTProgramming, with each
 * persisted value marked for the ORM by [Column] or [ManyToOne] and described for the editor by
 * the IR attributes. Timeouts are stored as long tick columns, and TimeSpan properties without
 * [Column] read and write through them. Most settings carry VisLevel.Hidden, but the quaternary IP
 * address and port do not.
 */
namespace IXLAVO.Integriti.DbObjects
{
    using System;
    using System.ComponentModel.DataAnnotations;
    using IXLAVO.Util.Translation;
    using ORM.Mapping;

    public partial class EMSCTProgramming : CommsTaskProgramming
    {
        /// <summary>
        /// Stored as a many-to-one reference to a DNSName record rather than as text, and
        /// TypeFilter limits the selectable objects to DNSName.
        /// </summary>
        [TypeFilter(typeof(DNSName))]
        [ManyToOne(ColumnName = "DNSName")]
        [IRDisplayName("Tertiary DNS Name")]
        [IRDescription("Select required DNS Name. \r\nDNS Names are programmed separately.")]
        [IRCategory("Tertiary Ethernet Connection")]
        [Visibility(VisLevel.Hidden)]
        public DNSName TertiaryDnsName { get; set; }

        [IRDisplayName("Tertiary TCP Mode")]
        [Column]
        [IRDescription("Determines whether to run as a Server, a Client, or Neither.")]
        [IRCategory("Tertiary Ethernet Connection")]
        [Visibility(VisLevel.Hidden)]
        public TcpMode TertiaryTcpMode { get; set; }

        /// <summary>
        /// A byte, so the retry count can only be 0 to 255.
        /// </summary>
        [IRDisplayName("Tertiary Retries")]
        [Column]
        [IRDescription("The number of times to retry connecting upon failing to connect before it disconnects. (Only applicable for Client 'TCP Mode')")]
        [IRCategory("Tertiary Ethernet Connection")]
        [Visibility(VisLevel.Hidden)]
        public byte TertiaryRetries { get; set; }

        /// <summary>
        /// This tick value is what gets persisted. One tick is 100 ns, so a 1.5 second timeout is
        /// stored as 15,000,000.
        /// </summary>
        [Column]
        public long TertiaryConnectionTimeoutTicks { get; set; }

        /// <summary>
        /// The editor allows 0 to 327675 ms, which the mask shows as 5 mins 27.675 secs. The setter
        /// itself copies value.Ticks without any range check.
        /// </summary>
        [TimeEditor(
        EditMask = "m 'mins' sss.fff 'secs'",
        MaximumValueMS = 327675,
        MinimumValueMS = 0)]
        [IRDisplayName("Tertiary Connection Timeout")]
        [IRDescription("")]
        [IRCategory("Tertiary Ethernet Connection")]
        [Visibility(VisLevel.Hidden)]
        public TimeSpan TertiaryConnectionTimeout { get { return TimeSpan.FromTicks(TertiaryConnectionTimeoutTicks); } set { TertiaryConnectionTimeoutTicks = value.Ticks; } }

        /// <summary>
        /// Persisted backing value for the TimeSpan property below, using the same tick conversion
        /// as the connection timeout.
        /// </summary>
        [Column]
        public long TertiaryConnectAttemptTimeoutTicks { get; set; }

        [TimeEditor(
        EditMask = "m 'mins' sss.fff 'secs'",
        MaximumValueMS = 327675,
        MinimumValueMS = 0)]
        [IRDisplayName("Tertiary Connection Attempt Timeout")]
        [IRDescription("")]
        [IRCategory("Tertiary Ethernet Connection")]
        [Visibility(VisLevel.Hidden)]
        public TimeSpan TertiaryConnectAttemptTimeout { get { return TimeSpan.FromTicks(TertiaryConnectAttemptTimeoutTicks); } set { TertiaryConnectAttemptTimeoutTicks = value.Ticks; } }

        /// <summary>
        /// Unlike most settings in this file, the quaternary address and port have no Visibility
        /// attribute.
        /// </summary>
        [IRDisplayName("Quaternary Server IP Address")]
        [IpAddress]
        [Column]
        [IRDescription("View or Enter the IP Address of the Server PC.")]
        [IRCategory("Quaternary Ethernet Connection")]
        public string QuaternaryIPAddress { get; set; }

        /// <summary>
        /// A ushort, so any port from 0 to 65535 can be stored.
        /// </summary>
        [IRDisplayName("Quaternary TCP Port")]
        [Column]
        [IRDescription("View or Enter the Server TCP Port Number. \r\nThe default Port number (004711) does not normally need to be changed.")]
        [IRCategory("Quaternary Ethernet Connection")]
        public ushort QuaternaryPort { get; set; }

        [TypeFilter(typeof(DNSName))]
        [ManyToOne(ColumnName = "DNSName")]
        [IRDisplayName("Quaternary DNS Name")]
        [IRDescription("Select required DNS Name. \r\nDNS Names are programmed separately.")]
        [IRCategory("Quaternary Ethernet Connection")]
        [Visibility(VisLevel.Hidden)]
        public DNSName QuaternaryDnsName { get; set; }

        [IRDisplayName("Quaternary TCP Mode")]
        [Column]
        [IRDescription("Determines whether to run as a Server, a Client, or Neither.")]
        [IRCategory("Quaternary Ethernet Connection")]
        [Visibility(VisLevel.Hidden)]
        public TcpMode QuaternaryTcpMode { get; set; }

        [IRDisplayName("Quaternary Retries")]
        [Column]
        [IRDescription("The number of times to retry connecting upon failing to connect before it disconnects. (Only applicable for Client 'TCP Mode')")]
        [IRCategory("Quaternary Ethernet Connection")]
        [Visibility(VisLevel.Hidden)]
        public byte QuaternaryRetries { get; set; }

        /// <summary>
        /// A raw tick column, persisted the same way as the other timeout tick values.
        /// </summary>
        [Column]
        public long QuaternaryConnectionTimeoutTicks { get; set; }
    }
}
