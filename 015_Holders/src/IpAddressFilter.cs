/*
 * Finds which subnets around the machine's bound IPv4 networks have any live host by pinging a few
 * addresses at both ends of each subnet. Start builds the probe list with Subnet, records which
 * subnet each probe belongs to, and hands the addresses to a PingSweeper. The sweeper's replies
 * are mapped back to their subnet and collected once each in MaskedAddresses. Sweep progress and
 * completion are passed on as AddressFiltered and Refreshed.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.Net;
using IXLAVO.Logging;
using IXLAVO.Util;
namespace Holders
{
    public sealed class IpAddressFilter
    {
        private PingSweeper _pingSweeper = new PingSweeper();
        /// <summary>
        /// Maps each probed address back to the entry it was generated from, so a reply can be
        /// turned into its subnet; rebuilt on every Start.
        /// </summary>
        private Dictionary<IPAddress, MaskedIPV4Address> ClientAddresses = new Dictionary<IPAddress, MaskedIPV4Address>();
        /// <summary>
        /// Holds one entry per answering subnet; MaskedAddresses returns this same list, so callers
        /// see it cleared and refilled.
        /// </summary>
        private List<MaskedIPV4Address> _connections = new List<MaskedIPV4Address>();
        public event EventHandler<ProgressEventArgs> AddressFiltered;
        public event EventHandler Refreshed;
        public List<MaskedIPV4Address> MaskedAddresses { get { return _connections; } }

        public IpAddressFilter()
        {
            _pingSweeper.SweepProgress += PingSweeper_SweepProgress;
            _pingSweeper.HostFound += PingSweeper_HostFound;
            _pingSweeper.Completed += PingSweeper_Completed;
        }

        private void PingSweeper_SweepProgress(object sender, ProgressEventArgs e)
        {
            // Copying the delegate first keeps an unsubscribe between the null check and the call
            // from invoking null.
            var handler = AddressFiltered;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// For each bound network, widens the prefix by mask bits and, for every subnet of the
        /// original size inside it, returns the five lowest addresses and five counting down from
        /// the broadcast address, tagged with the original mask; a /24 with mask 8 gives 256
        /// subnets and 2560 entries.
        /// </summary>
        static List<MaskedIPV4Address> Subnet(int mask)
        {
            StringBuilder displayMask = new StringBuilder();
            StringBuilder displayNet = new StringBuilder();
            var random = new List<MaskedIPV4Address>();
            foreach (var network in QueryLocalEnvironment.GetBoundIPV4Addresses())
            {
                displayNet.Append(network.ToString());
                // Prefix length of the wider network, e.g. 24 - 8 = 16.
                int maskNum = network.SubnetBits - mask;
                var ipaddress = new MaskedIPV4Address(network.IpV4Address, maskNum).BaseAddress;
                // walk every subnet of the original size inside the wider network
                for (int i = 0; i < Math.Pow(2, mask); i++)
                {
                    byte[] newIP = ipaddress.GetAddressBytes();
                    var oldMask = newIP[maskNum / 8];
                    // the two OR is for filling in lower bits to get different IP
                    newIP[maskNum / 8] = (byte)(oldMask | (i & 0xFF) >> (maskNum % 8 == 0 ? 0 : (8 - (maskNum % 8))));

                    if (maskNum % 8 != 0)
                        newIP[maskNum / 8 + 1] |= (byte)((i & 0xFF) << (maskNum % 8));
                    var ip = new MaskedIPV4Address(new IPAddress(newIP), network.SubnetBits);
                    displayMask.Append(ip.ToString());
                    var s = ip.BaseAddress.GetAddressBytes();
                    // The broadcast address is the one after the last host address.
                    var e = ip.LastAddress.GetAddressBytes();
                    MaskedIPV4Address.IncrementValue(e);
                    // s walks up from the base address and e walks down from the broadcast
                    // address, one step per pass.
                    for (int c = 0; c < 5; c++)
                    {
                        var s1 = new IPAddress(s);
                        var e1 = new IPAddress(e);
                        random.Add(new MaskedIPV4Address(s1, network.IpV4SubnetMask));
                        random.Add(new MaskedIPV4Address(e1, network.IpV4SubnetMask));
                        MaskedIPV4Address.IncrementValue(s);
                        MaskedIPV4Address.DecrementValue(e);

                    }
                }
            }
            Logger.Log(LogLevel.Info, "SubnetSpamControl::Subnet - Mask: {0}, MaskedIP: {1}", displayNet.ToString(), displayMask.ToString());
            return random;

        }

        private void PingSweeper_Completed(object sender, EventArgs e)
        {
            var handler = Refreshed;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void PingSweeper_HostFound(object sender, HostReplyEventArgs e)
        {
            // Replies come only from probed addresses, so the lookup recovers the subnet the probe
            // was made for.
            var found = ClientAddresses[e.IPAddress];
            // Several probes in one subnet may answer; only the first adds its base address.
            if (!_connections.Any(c => c.BaseAddress.Equals(found.BaseAddress)))
            {
                _connections.Add(new MaskedIPV4Address(found.BaseAddress, found.IpV4SubnetMask));
            }
        }

        public void Start()
        {
            var list = Subnet(8);
            var addresses = new List<IPAddress>();
            ClientAddresses.Clear();
            foreach (var item in list)
            {
                addresses.Add(item.IpV4Address);
                ClientAddresses.Add(item.IpV4Address, item);
            }

            // Cleared right before sweeping so this run's replies fill it from empty.
            _connections.Clear();
            _pingSweeper.Start(addresses, 4096);
        }

        public void Stop()
        {
            _pingSweeper.Stop();
        }
    }
}
