/*
 * Queries the local machine: operating system and runtime checks, single WMI values, active IPv4
 * network adapters, network availability, a local address and a serial port name.
 * GetIPV4AdapterInfo gathers adapters that are Up and have at least one preferred IPv4 address,
 * and GetBoundIPV4Addresses flattens that list while dropping loopback addresses.
 * MaskedIPV4Address pairs an address with its subnet mask and derives the network range by
 * byte-wise masking and carry-based increment or decrement. IPV4NetworkAdapterInfo holds one
 * adapter's data, and ReferenceEqualityComparer compares objects by identity.
 */
using IXLAVO.Logging;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.IO.Ports;
using System.Linq;
using System.Management;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace IXLAVO.Util
{   
    public static class QueryLocalEnvironment
    {
        public static bool IsWindowsXP
        {
            get
            {
                // True only for NT version 5.1; other 5.x versions and every non-NT platform give
                // false.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    if (Environment.OSVersion.Version.Major == 5)
                        return Environment.OSVersion.Version.Minor == 1;
                return false;
            }
        }

        /// <summary>
        /// Detects Mono by whether its runtime type can be loaded by name.
        /// </summary>
        public static bool IsMono() { return Type.GetType("Mono.Runtime") != null; }
        
        /// <summary>
        /// Builds a WQL query from the arguments, adding whereClause after WHERE when it is not
        /// null, and returns the first result's property as text. A null property value becomes an
        /// empty string, a result whose read throws is skipped, and with no usable result an empty
        /// string is returned. Errors from the query itself are logged at Fatal level and rethrown.
        /// </summary>
        public static string GetWmiValue(string wmiClass, string wmiProperty, string whereClause = null)
        {
            try
            { 
                string query = string.Format("SELECT {0} FROM {1}", wmiProperty, wmiClass);
                if (whereClause != null)
                    switch (whereClause)
                    {
                        default: query = query + " WHERE " + whereClause; break;
                    }

                var searcher = new ManagementObjectSearcher(new WqlObjectQuery(query));
                foreach (var item in searcher.Get())
                {
                    try
                    {
                        return (item[wmiProperty] ?? string.Empty).ToString();
                    }
                    catch { }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Fatal, ex, "Error getting wmi value from class: {0}, property: {1}, whereclause: {2}", wmiClass, wmiProperty, whereClause ?? "");
                throw;
            }
            return string.Empty;
        }

        public static List<IPV4NetworkAdapterInfo> GetIPV4AdapterInfo()
        {
            List<IPV4NetworkAdapterInfo> retVal = new List<IPV4NetworkAdapterInfo>();
            // Adapters that are not Up are ignored, and an exception while reading one adapter
            // drops only that adapter.
            foreach (var netInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (netInterface.OperationalStatus == OperationalStatus.Up)
                {
                    try
                    {
                        var ipProperties = netInterface.GetIPProperties();
                        var mac = netInterface.GetPhysicalAddress().ToString();

                        // Get addresses
                        var addrs = new List<MaskedIPV4Address>();
                        foreach (var unicastAddress in ipProperties.UnicastAddresses)
                        {
                            // Keeps only preferred IPv4 unicast addresses, so tentative, duplicate
                            // or deprecated addresses and all IPv6 addresses are left out.
                            if (unicastAddress.DuplicateAddressDetectionState == DuplicateAddressDetectionState.Preferred)
                            {
                                if (unicastAddress.Address.AddressFamily == AddressFamily.InterNetwork)
                                {
                                    addrs.Add(new MaskedIPV4Address(unicastAddress.Address, unicastAddress.IPv4Mask));
                                }
                            }
                        }

                        // Gateway addresses
                        var gateways = new List<IPAddress>();
                        foreach (var gateway in ipProperties.GatewayAddresses)
                        {
                            gateways.Add(gateway.Address);
                        }
                        // Gateways are gathered before this check, so an adapter with gateways but
                        // no kept IPv4 address is still dropped.
                        if (addrs.Count == 0) continue; // No valid address found.
                        var info = new IPV4NetworkAdapterInfo(mac, addrs, gateways, netInterface.Description);
                        retVal.Add(info);
                    }
                    catch (Exception) { }
                }
            }

            return retVal;
        }

        /// <summary>
        /// Returns true as soon as one Up interface passes every filter below. minimumSpeed is
        /// compared with Speed in bits per second, and the default type of Unknown accepts any
        /// interface type.
        /// </summary>
        public static bool IsNetworkAvailable(long minimumSpeed, NetworkInterfaceType type = NetworkInterfaceType.Unknown)
        {
            if (!NetworkInterface.GetIsNetworkAvailable())
                return false;

            foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (ni.OperationalStatus == OperationalStatus.Up)
                {
                    // discard because of standard reasons
                    if ((ni.NetworkInterfaceType == NetworkInterfaceType.Loopback) ||
                        (ni.NetworkInterfaceType == NetworkInterfaceType.Tunnel)) 
                        continue;

                    // this allow to filter modems, serial, etc.
                    if (type != NetworkInterfaceType.Unknown && type != ni.NetworkInterfaceType)
                        continue;
                    if (ni.Speed < minimumSpeed)
                        continue;

                    // discard virtual cards (virtual box, virtual pc, etc.)
                    if ((ni.Description.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) >= 0) ||
                        (ni.Name.IndexOf("virtual", StringComparison.OrdinalIgnoreCase) >= 0))
                        continue;

                    // discard "Microsoft Loopback Adapter", it will not show as NetworkInterfaceType.Loopback but as Ethernet Card.
                    if (ni.Description.Equals("Microsoft Loopback Adapter", StringComparison.OrdinalIgnoreCase))
                        continue;

                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each adapter adds all its non-loopback addresses, and the same address found on two
        /// adapters is added twice.
        /// </summary>
        public static List<MaskedIPV4Address> GetBoundIPV4Addresses()
        {
            List<MaskedIPV4Address> addrs = new List<MaskedIPV4Address>();
            foreach (var info in GetIPV4AdapterInfo())
                foreach (var addr in info.IPAddresses)
                    if (!IPAddress.IsLoopback(addr.IpV4Address))
                        addrs.Add(addr);

            return addrs;
        }

        /// <summary>
        /// string LocalIPAddress = QueryLocalEnvironment.LocalIPAddress();
        /// </summary>
        public static string LocalIPAddress()
        {
            // Takes the first IPv4 entry in the local host's DNS address list; with none, the
            // empty string stays the result.
            string localIP = "";
            foreach (var item in Dns.GetHostEntry(string.Empty).AddressList)
            {
                if (item.AddressFamily == AddressFamily.InterNetwork)
                {
                    localIP = item.ToString();
                    break;
                }
            }
            return localIP;
        }


        /// <summary>
        /// On Mono returns the first port name containing USB, else /dev/ttyS0; elsewhere the first
        /// containing COM, else the bare string COM.
        /// </summary>
        public static string GetSerialDevice()
        {
            var portNames = SerialPort.GetPortNames();

            return IsMono()
                ? portNames.FirstOrDefault(a => a.Contains("USB")) ?? "/dev/ttyS0"
                : portNames.FirstOrDefault(a => a.Contains("COM")) ?? "COM";
        }
    }

    /// <summary>
    /// Address and mask are set only by the constructors, so every derived property below is
    /// computed from them on each read.
    /// </summary>
    public class MaskedIPV4Address
    {
        private IPAddress _ipv4Address, _ipv4Mask;
        public MaskedIPV4Address(IPAddress address, IPAddress netMask)
        {
            IpV4Address = address;
            IpV4SubnetMask = netMask;
        }
        /// <summary>
        /// Builds the mask from a prefix length by setting the first nSubnetBits bits from the most
        /// significant end, with as many bytes as the address. Example: for IPv4 and 20 bits, bits
        /// 16 to 19 fill the top of the third byte, giving 255.255.240.0.
        /// </summary>
        public MaskedIPV4Address(IPAddress address, int nSubnetBits)
        {
            IpV4Address = address;
            var nAddressBytes = new byte[IpV4Address.GetAddressBytes().Length]; // Setup initial subnet mask bytes to zero mask

            for (int i = 0; i < nAddressBytes.Length * 8; i++)
                nAddressBytes[i / 8] |= (byte)((i < nSubnetBits ? 1 : 0) << (7 - (i % 8)));

            IpV4SubnetMask = new IPAddress(nAddressBytes);
        }


        public IPAddress IpV4Address
        {
            get { return _ipv4Address; }
            private set { _ipv4Address = value; }
        }
        public IPAddress IpV4SubnetMask
        {
            get { return _ipv4Mask; }
            private set { _ipv4Mask = value; }
        }
        public int SubnetBits
        {
            get
            {
                int n = 0;
                var bytes = IpV4SubnetMask.GetAddressBytes();
                for (int i = 0; i < bytes.Length; i++)
                    for (int j = 0; j < 8; j++)
                    {
                        if ((bytes[i] & (1 << (7 - j))) == 0)
                            return n;
                        n++;
                    }
                return n;
            }
        }
        public IPAddress BaseAddress
        {
            get { return new IPAddress(MaskAddress(IpV4Address, IpV4SubnetMask).GetAddressBytes()); }
        }
        public IPAddress FirstAddress
        {
            get
            {
                var address = MaskAddress(IpV4Address, IpV4SubnetMask).GetAddressBytes();
                IncrementValue(address);
                return new IPAddress(address);
            }
        }
        public IPAddress LastAddress
        {
            get
            {
                var addr = MaskAddress(IpV4Address, IpV4SubnetMask).GetAddressBytes();
                var mask = IpV4SubnetMask.GetAddressBytes();

                for (int i = 0; i < mask.Length; i++)
                    addr[i] |= (byte)(~mask[i]);

                DecrementValue(addr);
                return new IPAddress(addr);
            }
        }
        /// <summary>
        /// Two to the power of the host bits, network and broadcast addresses included: 2^(32-20) =
        /// 4096 for a /20 IPv4 address.
        /// </summary>
        public int Hosts
        {
            get { return (int)Math.Pow(2, IpV4Address.GetAddressBytes().Length * 8 - SubnetBits); }
        }

        public override string ToString()
        {
            return IpV4Address.ToString() + "/" + IpV4SubnetMask.ToString();
        }

        /// <summary>
        /// If the two IP and netmask match.
        /// </summary>
        public override bool Equals(object obj)
        {
            var masked = obj as MaskedIPV4Address;
            if (masked == null) return false;
            if (IpV4Address.Equals(masked.IpV4Address))
                return IpV4SubnetMask.Equals(masked.IpV4SubnetMask);
            return false;
        }

        public override int GetHashCode()
        {
            // XOR of both hashes, so objects equal under Equals, with the same address and mask,
            // get the same hash.
            return IpV4Address.GetHashCode() ^ IpV4SubnetMask.GetHashCode();
        }

        /// <summary>
        /// ANDs byte by byte over the address length; netMask must have at least as many bytes as
        /// address.
        /// </summary>
        public static IPAddress MaskAddress(IPAddress address, IPAddress netMask)
        {
            var baAddress = address.GetAddressBytes();
            var baNetmask = netMask.GetAddressBytes();
            var baOut = new byte[baAddress.Length];
            for (int i = 0; i < baAddress.Length; i++)
                baOut[i] = (byte)(baAddress[i] & baNetmask[i]);
            return new IPAddress(baOut);
        }
        public static void IncrementValue(byte[] bytes)
        {
            for (int i = 0; i < bytes.Length; i++)
                if (bytes[bytes.Length - 1 - i]++ != 255)
                    return;
        }
        public static void DecrementValue(byte[] bytes)
        {
            for (int i = 0; i < bytes.Length; i++)
                if (bytes[bytes.Length - 1 - i]-- != 0)
                    return;
        }
    }

    /// <summary>
    /// Holds one adapter's MAC address as hex text without separators, its IPv4 addresses, gateways
    /// and description. The properties are set only by the constructor, which stores the given
    /// lists as passed.
    /// </summary>
    public class IPV4NetworkAdapterInfo
    {
        private string _macAddress, _description;
        private List<MaskedIPV4Address> _IPV4Addresses;
        private List<IPAddress> _gatewayAddresses;

        public IPV4NetworkAdapterInfo(string macAddress, List<MaskedIPV4Address> ipAddresses, List<IPAddress> gatewayAddresses, string description)
        {
            MACAddress = macAddress;
            IPAddresses = ipAddresses;
            GatewayAddresses = gatewayAddresses;
            Description = description;
        }

        public string MACAddress
        {
            get { return _macAddress; }
            private set { _macAddress = value; }
        }
        public List<MaskedIPV4Address> IPAddresses
        {
            get { return _IPV4Addresses; }
            private set { _IPV4Addresses = value; }
        }
        public List<IPAddress> GatewayAddresses
        {
            get { return _gatewayAddresses; }
            private set { _gatewayAddresses = value; }
        }
        public string Description
        {
            get { return _description; }
            private set { _description = value; }
        }
    }

    // Used to find references to strings (which may not be the same instance).
    public class ReferenceEqualityComparer<T> : System.Collections.Generic.IEqualityComparer<T>
    {
        public ReferenceEqualityComparer() { }

        /// <summary>
        /// Identity comparison: two equal strings held in separate instances count as different
        /// here.
        /// </summary>
        public bool Equals(T x, T y)
        {
            return object.ReferenceEquals(x, y);
        }

        public int GetHashCode(T obj)
        {
            return obj.GetHashCode();
        }
    }
}
