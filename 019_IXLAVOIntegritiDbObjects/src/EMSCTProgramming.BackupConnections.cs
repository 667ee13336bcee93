using IXLAVO.ORM.Mapping;
using System.ComponentModel.DataAnnotations;

// @@@ END IMPORTS @@@

namespace IXLAVO.Integriti.DbObjects
{
    [TypeId(IXLAVO.Integriti.DbObjects.CommsTask.CommsTaskType.EMS)]
    [Table]
    public partial class EMSCTProgramming : CommsTaskProgramming
    {
        /// <summary>
        /// Timeout fields ending in Ticks are stored as long tick counts rather than TimeSpan, so
        /// the column holds a plain integer. In .NET one tick is 100 nanoseconds, so a 5 second
        /// timeout is stored as 50,000,000.
        /// </summary>
        [Column]
        public long SecondaryConnectAttemptTimeoutTicks { get; set; } // @@@ AUTO GEN @@@
        [Column]
        public string TertiaryIPAddress { get; set; } // @@@ AUTO GEN @@@
        /// <summary>
        /// Ports are ushort, limiting values to 0 to 65535, the valid TCP port range.
        /// </summary>
        [Column]
        public ushort TertiaryPort { get; set; } // @@@ AUTO GEN @@@
        [Column]
        public DNSName TertiaryDnsName { get; set; } // @@@ AUTO GEN @@@
        [Column]
        public TcpMode TertiaryTcpMode { get; set; } // @@@ AUTO GEN @@@
        /// <summary>
        /// Retries is a byte, so the count is limited to the range 0 to 255.
        /// </summary>
        [Column]
        public byte TertiaryRetries { get; set; } // @@@ AUTO GEN @@@
        [Column]
        public long TertiaryConnectionTimeoutTicks { get; set; } // @@@ AUTO GEN @@@
        [Column]
        public long TertiaryConnectAttemptTimeoutTicks { get; set; } // @@@ AUTO GEN @@@
        [Column]
        public string QuaternaryIPAddress { get; set; } // @@@ AUTO GEN @@@
        [Column]
        public ushort QuaternaryPort { get; set; } // @@@ AUTO GEN @@@
        [Column]
        public DNSName QuaternaryDnsName { get; set; } // @@@ AUTO GEN @@@
        [Column]
        public TcpMode QuaternaryTcpMode { get; set; } // @@@ AUTO GEN @@@
        [Column]
        public byte QuaternaryRetries { get; set; } // @@@ AUTO GEN @@@
        [Column]
        public long QuaternaryConnectionTimeoutTicks { get; set; } // @@@ AUTO GEN @@@
        [Column]
        public long QuaternaryConnectAttemptTimeoutTicks { get; set; } // @@@ AUTO GEN @@@
        /// <summary>
        /// Only the address column is declared for the quinary server here, unlike the full field
        /// set for the servers before it.
        /// </summary>
        [Column]
        public string QuinaryIPAddress { get; set; } // @@@ AUTO GEN @@@
    }
}
