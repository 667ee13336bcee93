/*
 * Holds a SkyTunnel host, port and optional failover host, built either from those parts or from
 * one "host:port" string.
 */
namespace IXLAVO.Skytunnel.Common
{
    /// <summary>
    /// Skytunnel Endpoint
    /// </summary>
    public class SkytunnelEndpoint
    {
        public SkytunnelEndpoint(string address, int port, string failoverAddress = null)
        {
            Address = address;
            FailoverAddress = failoverAddress;
            Port = port;
        }

        public SkytunnelEndpoint(string addressAndPort)
        {
            // For example, "tunnel.local:5000" gives Address "tunnel.local" and Port 5000, and
            // FailoverAddress stays null. Input without a colon throws when the second part is
            // indexed.
            var addr_and_port = addressAndPort.Split(':');

            Address = addr_and_port[0];
            Port = int.Parse(addr_and_port[1]);
        }

        public string Address { get; set; }

        public string FailoverAddress { get; set; }

        public int Port { get; set; }

        public override string ToString()
        {
            // Leaves out FailoverAddress, so the string constructor rebuilds only the address and
            // port.
            return $"{Address}:{Port}";
        }
    }
}
