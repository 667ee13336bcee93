/*
 * Holds one persisted row of TCP connection settings from the ctTCPOptions table: server address,
 * port, mode, retry count, a linked DNS name and two timeouts. Each timeout is stored as a raw
 * tick count in its own column. A separate TimeSpan property wraps each tick column for editing,
 * so both views always read and write the same field. ToString gives the row's display text from
 * the IP address alone.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Mapping;
using System;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
    [Table(Name = "ctTCPOptions")]
    [System.ComponentModel.TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
    public class TCPOptions : IXLAVO.ORM.DBObject
    {
        int id;
        /// <summary>
        /// The database assigns this value as an autonumber when the row is inserted, so new
        /// objects need not set it.
        /// </summary>
        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]        
        public int ID { get { return id; } set { id = value; } }

        string ipAddress;

        [IpAddress]
        [IRDisplayName("Server IP Address"), IRDescription("View or Enter the IP Address of the Integriti Server PC.")]
        [Column]
        public string IPAddress { get { return ipAddress; } set { ipAddress = value; } }

        ushort  port;

        [Column]
        [IRDisplayName("TCP Port"), IRDescription("View or Enter the Server TCP Port Number. \r\nThe default Port number (004711) does not normally need to be changed.")]
        public ushort Port { get { return port; } set { port = value; } }

        DNSName dnsName;

        /// <summary>
        /// Persisted as a reference through the DNSName column rather than as a copy of the DNS
        /// name's values.
        /// </summary>
        [ManyToOne(ColumnName = "DNSName")]
        [IRDescription("Select required DNS Name. \r\nDNS Names are programmed separately.")]
        [IRDisplayName("DNS Name")]
        [TypeFilter(typeof(DNSName))]
        public DNSName DnsName { get { return dnsName; } set { dnsName = value; } }

        TcpMode tcpMode;
        [Column]
        [IRDescription("Determines whether to run as a Server, a Client, or Neither.")]
        [IRDisplayName("TCP Mode")]
        public TcpMode TcpMode { get { return tcpMode; } set { tcpMode = value; } }

        byte retries;
        [Column]
        [IRDisplayName("Retries"), IRDescription("The number of times to retry connecting upon failing to connect before it disconnects. (Only applicable for Client 'TCP Mode')")]
        public byte Retries { get { return retries; } set { retries = value; } }

        long connectionTimeoutTicks;
             

        /// <summary>
        /// This tick column is the stored form of ConnectionTimeout; one tick is 100 ns, so a 2
        /// second timeout is stored as 20,000,000.
        /// </summary>
        [Column]
        public long ConnectionTimeoutTicks { get { return connectionTimeoutTicks; } set { connectionTimeoutTicks = value; } }

        /// <summary>
        /// This property has no Column attribute, so it is not persisted itself; setting it to 1.5
        /// seconds writes 15,000,000 into ConnectionTimeoutTicks.
        /// </summary>
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 327675, EditMask = "m 'mins' sss.fff 'secs'")]
        [IRDescription(@"")]
        [IRDisplayName("Connection Timeout")]
        public TimeSpan ConnectionTimeout { get { return TimeSpan.FromTicks(ConnectionTimeoutTicks); } set { ConnectionTimeoutTicks = value.Ticks; } }

        long connectAttemptTimeoutTicks;
        [Column]
        public long ConnectAttemptTimeoutTicks { get { return connectAttemptTimeoutTicks; } set { connectAttemptTimeoutTicks = value; } }


        /// <summary>
        /// Works like ConnectionTimeout, but reads and writes ConnectAttemptTimeoutTicks.
        /// </summary>
        [IRDisplayName("Connection Attempt Timeout")]
        [IRDescription(@"")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 6553500, EditMask = "h 'hours' mm 'mins' ss 'secs'")]
        public TimeSpan ConnectAttemptTimeout { get { return TimeSpan.FromTicks(ConnectAttemptTimeoutTicks); } set { ConnectAttemptTimeoutTicks = value.Ticks; } }

        public override string ToString()
        {
            // An address that is null, empty or only whitespace displays as an empty string
            // instead of the whitespace.
            if (string.IsNullOrWhiteSpace(IPAddress))
                return string.Empty;
            else
                return IPAddress;
        }

    }
}
