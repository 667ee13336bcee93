/*
 * Gathers facts about the local machine: the Windows version, whether a named type can be loaded,
 * single WMI property values, active IPv4 network adapters, whether a usable network link exists,
 * the local IPv4 address and a preferred serial port name. The adapter scan builds NetworkAdapter
 * objects holding IpAddressEntry values. GetNonLoopbackAddresses filters that scan again, and
 * GetPreferredSerialPort branches on IsTypePresent. IpAddressEntry does the subnet arithmetic
 * (prefix length, network, broadcast and first usable address, address count) by masking and
 * carrying bytes. The class holds no state, so calls can come in any order.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;
using System.Management;
using System.Net;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Collections;

using System.ServiceProcess;
using IXLAVO.Logging;
using static System.Net.WebRequestMethods;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.IO.Ports;

namespace Utilities
{
    public static class SystemInfo
    {

        #region Runtime Basic Info

        /// <summary>
        /// Indicates whether this is Windows XP
        /// </summary>
        public static bool IsWindowsXP
        {
            get
            {
                // Windows XP reports NT version 5.1, so both the major and minor numbers must
                // match along with the NT platform.
                return System.Environment.OSVersion.Platform == PlatformID.Win32NT
                    &&
                    System.Environment.OSVersion.Version.Major == 5
                    &&
                    System.Environment.OSVersion.Version.Minor == 1;
            }
        }

        /// <summary>
        /// Indicates whether a specific type can be loaded on this machine
        /// </summary>
        public static bool IsTypePresent()
        {
            // Type.GetType returns null when the resolved type name cannot be loaded, so this
            // yields false rather than throwing.
            return Type.GetType(ErrorMessages.Resolve(13457)) != null;
        }

        /// <summary>
        /// returns an infomation string queried from Windows Management Information Classes.
        /// The WMI query is in the from of:
        /// Select [param:information]
        ///     From [param:group]
        /// Example: Select Product From Win32_Processor
        /// </summary>
        /// <param name="group">Quering information group</param>
        /// <param name="information">Information name to query</param>
        /// <param name="where">Where caluse. Optional</param>
        /// <returns>Imformation string, if found. if not, empty string.</returns>
        public static string QueryWmiProperty(string group, string information, string where = null)
        {
            try
            {
                // The first placeholder gets information and the second gets group, so the
                // selected property comes before the class name in the query.
                var query = string.Format(ErrorMessages.Resolve(13482), information, group);
                // A resolved separator and the raw where text are added only when where is
                // non-null; an empty string still adds the separator.
                if (where != null)
                    query += ErrorMessages.Resolve(13521) + where;
                ManagementObjectSearcher winSearcher = new ManagementObjectSearcher(new WqlObjectQuery(query));
                foreach (ManagementObject obj in winSearcher.Get())
                {
                    try
                    {
                        // Only the first object that yields a value is used. A null property
                        // becomes "", and an indexer failure on one object moves on to the next.
                        return (obj[information] ?? "") + "";
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors while building or running the query are logged with all three inputs,
                // using "" for a missing where, and then rethrown to the caller.
                Log.WriteException(LogLevel.Fatal, ex, ErrorMessages.Resolve(13536), new object[]
                    {
                        group, information, where ?? ""
                    });
                throw;
            }
            // Reached when the search returns no objects or every object's read failed.
            return string.Empty;
        }

        /// <summary>
        /// Returns all operational network interfaces that have IPv4 addresses
        /// </summary>
        /// <returns></returns>
        public static List<NetworkAdapter> GetActiveAdapters()
        {
            List<NetworkAdapter> adapters = new List<NetworkAdapter>();
            foreach (NetworkInterface nif in NetworkInterface.GetAllNetworkInterfaces())
            {
                // Interfaces that are not Up are skipped completely.
                if (nif.OperationalStatus == OperationalStatus.Up)
                {
                    try
                    {
                        IPInterfaceProperties ipProperties = nif.GetIPProperties();
                        var macAddress = nif.GetPhysicalAddress().ToString();
                        List<IpAddressEntry> ipAddresses = new List<IpAddressEntry>();
                        foreach (UnicastIPAddressInformation info in ipProperties.UnicastAddresses)
                        {
                            var uniInfo = info;
                            // Only IPv4 addresses in the Preferred duplicate-detection state are
                            // kept, so tentative, duplicate or IPv6 addresses are left out.
                            if (uniInfo.DuplicateAddressDetectionState == DuplicateAddressDetectionState.Preferred)
                            {
                                if (uniInfo.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                                {
                                    ipAddresses.Add(new IpAddressEntry(uniInfo.Address, uniInfo.IPv4Mask, nif.Name));
                                }
                            }
                        }

                        // Gateways are collected without any address-family filter.
                        List<IPAddress> gatewayAddresses = new List<IPAddress>();
                        foreach (GatewayIPAddressInformation info in ipProperties.GatewayAddresses)
                        {
                            gatewayAddresses.Add(info.Address);
                        }

                        // An interface with no qualifying IPv4 address is dropped, even if it has
                        // gateways.
                        if (ipAddresses.Count == 0)
                            continue;
                        var adapter = new NetworkAdapter(macAddress, ipAddresses, gatewayAddresses, nif.Description);
                        adapters.Add(adapter);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return adapters;
        }

        /// <summary>
        /// Checks whether the machine has an operational network interface
        /// </summary>
        /// <param name="minimumSpeed">Minimum speed in bps</param>
        /// <param name="type">Network interface type</param>
        /// <returns>True if speed and type requirements are met</returns>
        public static bool HasUsableInterface(long minimumSpeed, NetworkInterfaceType type = NetworkInterfaceType.Unknown)
        {
            // The fast availability check returns false before the interfaces are listed.
            if (!NetworkInterface.GetIsNetworkAvailable()) return false;
            // Each nested if must pass: Up, not loopback or tunnel, matching type (Unknown accepts
            // any type), Speed at least minimumSpeed in bits per second, a name and description
            // free of one resolved substring, and a description not equal to another resolved
            // string. The first interface that passes returns true.
            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
                if (networkInterface.OperationalStatus == OperationalStatus.Up)
                    if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback && networkInterface.NetworkInterfaceType != NetworkInterfaceType.Tunnel)
                        if (type == NetworkInterfaceType.Unknown || type == networkInterface.NetworkInterfaceType)
                            if (networkInterface.Speed >= minimumSpeed)
                                if (networkInterface.Description.IndexOf(ErrorMessages.Resolve(13625), StringComparison.OrdinalIgnoreCase) < 0)
                                    if (networkInterface.Name.IndexOf(ErrorMessages.Resolve(13625), StringComparison.OrdinalIgnoreCase) < 0)
                                        if (!networkInterface.Description.Equals(ErrorMessages.Resolve(13640), StringComparison.OrdinalIgnoreCase))
                                            return true;
            return false;
        }

        /// <summary>
        /// Returns all non-loopback IP addesses of all active network interfaces 
        /// </summary>
        /// <returns></returns>
        public static List<IpAddressEntry> GetNonLoopbackAddresses()
        {
            // Entries come from GetActiveAdapters, so they are already Preferred IPv4 addresses;
            // here only loopback addresses are removed.
            var ipv4List = new List<IpAddressEntry>();
            foreach (var ni in SystemInfo.GetActiveAdapters())
            {
                foreach (var ip in ni.IPAddresses)
                    if (!IPAddress.IsLoopback(ip.IpV4Address))
                        ipv4List.Add(ip);
            }

            return ipv4List;
        }

        /// <summary>
        /// Returns the first IPv4 address that DNS gives for the local host name, or "" if there is
        /// none.
        /// </summary>
        public static string GetLocalIpAddress()
        {
            string localIP = "";
            // An empty host name makes Dns.GetHostEntry resolve the local computer.
            IPHostEntry host = Dns.GetHostEntry(string.Empty);
            foreach (IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    localIP = ip.ToString();
                    break;
                }
            }
            return localIP;
        }

        /// <summary>
        /// Returns the first port name containing a resolved substring, or a fixed fallback name
        /// when none matches. Which substring and fallback are used depends on IsTypePresent. The
        /// fallback is returned even if no such port exists.
        /// </summary>
        public static string GetPreferredSerialPort()
        {
            var ports = SerialPort.GetPortNames();

            if (SystemInfo.IsTypePresent())
            {
                return ports.FirstOrDefault(port => port.Contains(ErrorMessages.Resolve(20027))) ?? ErrorMessages.Resolve(13693);
            }
            else
            {
                return ports.FirstOrDefault(port => port.Contains(ErrorMessages.Resolve(20040))) ?? ErrorMessages.Resolve(13718);
            }
        }

        #endregion

    }

    /// <summary>
    /// Holds one address with its subnet mask and derives network facts from them. Equality and
    /// hashing use only the address and mask, never Name.
    /// </summary>
    public class IpAddressEntry
    {
        private IPAddress ipV4Address;
        private IPAddress ipV4SubnetMask;
        private string name;

        public IpAddressEntry(IPAddress address, IPAddress mask, string name = null)
        {
            IpV4Address = address;
            IpV4SubnetMask = mask;
            Name = name;
        }

        /// <summary>
        /// Builds the mask from a prefix length and leaves Name null. For each bit index i, the bit
        /// at position 7 - i % 8 of byte i / 8 is set when i &lt; prefixLength. For example, /20 on
        /// a 4-byte address gives 255.255.240.0.
        /// </summary>
        public IpAddressEntry(IPAddress address, int prefixLength)
        {
            IpV4Address = address;
            // The mask has as many bytes as the address, so a 16-byte address gets a 16-byte mask.
            byte[] subnetMask = new byte[IpV4Address.GetAddressBytes().Length];
            for (int i = 0; i < subnetMask.Length * 8; i++)
                subnetMask[i / 8] = (byte)(subnetMask[i / 8] |
                    ((i < prefixLength ?
                    1 : 0) << (7 - (i % 8))));

            IpV4SubnetMask = new IPAddress(subnetMask);
        }

        public IPAddress IpV4Address
        {
            get { return ipV4Address; }
            private set { ipV4Address = value; }
        }
        public IPAddress IpV4SubnetMask
        {
            get { return ipV4SubnetMask; }
            private set { ipV4SubnetMask = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public int PrefixLength
        {
            get
            {
                int mask = 0;
                byte[] subnetMask = this.IpV4SubnetMask.GetAddressBytes();
                for (int i = 0; i < subnetMask.Length; i++)
                    for (int b = 0; b < 8; b++)
                    {
                        if ((1 << (7 - b) & subnetMask[i]) == 0)
                            return mask;
                        else
                            mask++;
                    }

                return mask;
            }
        }

        public IPAddress NetworkAddress
        {
            get
            {
                var network = ApplyMask(this.IpV4Address, this.IpV4SubnetMask);
                return new IPAddress(network.GetAddressBytes());
            }
        }

        public IPAddress FirstUsableAddress
        {
            get
            {
                var network = ApplyMask(this.IpV4Address, this.IpV4SubnetMask);
                byte[] networkBytes = network.GetAddressBytes();
                Increment(networkBytes);
                return new IPAddress(networkBytes);
            }
        }

        public IPAddress BroadcastAddress
        {
            get
            {
                var networkBytes = ApplyMask(this.IpV4Address, this.IpV4SubnetMask).GetAddressBytes();
                byte[] subnetMaskBytes = this.IpV4SubnetMask.GetAddressBytes();
                for (int i = 0; i < subnetMaskBytes.Length; i++)
                    networkBytes[i] |= (byte)(~subnetMaskBytes[i]);
                return new IPAddress(networkBytes);
            }
        }

        public int AddressCount
        {
            get
            {
                // Two raised to the number of host bits: a 4-byte address with prefix 24 gives 2^8
                // = 256, which counts the network and broadcast addresses too.
                return (int)Math.Pow(2, this.IpV4Address.GetAddressBytes().Length * 8 - (int)this.PrefixLength);
            }
        }

        public override string ToString()
        {
            // Formats the address and mask joined by a resolved separator.
            return IpV4Address + ErrorMessages.Resolve(13727) + IpV4SubnetMask;
        }

        public override bool Equals(object obj)
        {
            IpAddressEntry c = obj as IpAddressEntry;
            if (c == null)
                return false;
            return IpV4Address.Equals(c.IpV4Address) && IpV4SubnetMask.Equals(c.IpV4SubnetMask);
        }

        public override int GetHashCode()
        {
            return this.IpV4Address.GetHashCode() ^ this.IpV4SubnetMask.GetHashCode();
        }

        /// <summary>
        /// ANDs the two addresses byte by byte; the mask must have at least as many bytes as the
        /// address. The array named broadcastAddress actually holds the network address.
        /// </summary>
        public static IPAddress ApplyMask(IPAddress address, IPAddress mask)
        {
            byte[] ipAdressBytes = address.GetAddressBytes();
            byte[] subnetMaskBytes = mask.GetAddressBytes();
            byte[] broadcastAddress = new byte[ipAdressBytes.Length];
            for (int i = 0; i < broadcastAddress.Length; i++)
            {
                broadcastAddress[i] = (byte)(ipAdressBytes[i] & subnetMaskBytes[i]);
            }
            return new IPAddress(broadcastAddress);
        }

        public static void Increment(byte[] bytes)
        {
            for (int i = 0; i < bytes.Length; i++)
            {
                if ((bytes[bytes.Length - 1 - i]++) != 0xFF)
                    break;
            }
        }

        public static void Decrement(byte[] bytes)
        {
            for (int i = 0; i < bytes.Length; i++)
            {
                if ((bytes[bytes.Length - 1 - i]--) != 0x00)
                    break;
            }
        }
    }

    /// <summary>
    /// An immutable-looking view of one interface. The lists passed to the constructor are stored
    /// by reference, so later changes to them through the getters or by the caller show up here.
    /// </summary>
    public class NetworkAdapter
    {
        private string macAddress;
        private List<IpAddressEntry> ipAddresses;
        private List<IPAddress> gatewayAddresses;
        private string description;

        public NetworkAdapter(string macAddress,
            List<IpAddressEntry> ipAddresses,
            List<IPAddress> gatewayAddresses,
            string description)
        {
            this.MACAddress = macAddress;
            this.IPAddresses = ipAddresses;
            this.GatewayAddresses = gatewayAddresses;
            this.Description = description;
        }
        /// <summary>
        /// Mac Address of the interface
        /// </summary>
        public string MACAddress
        {
            get { return macAddress; }
            private set { macAddress = value; }
        }

        /// <summary>
        /// IP Addresses that are bind to the interface
        /// </summary>
        public List<IpAddressEntry> IPAddresses
        {
            get { return ipAddresses; }
            private set { ipAddresses = value; }
        }
        /// <summary>
        /// Gateway addresses that are inuse by the interface
        /// </summary>
        public List<IPAddress> GatewayAddresses
        {
            get { return gatewayAddresses; }
            private set { gatewayAddresses = value; }
        }
        /// <summary>
        /// Network interface card description
        /// </summary>
        public string Description
        {
            get { return description; }
            private set { description = value; }
        }
    }

    /// <summary>
    /// Compares by object identity whatever the type argument is named, so two equal but distinct
    /// instances count as different keys.
    /// </summary>
    public class ReferenceComparer<SettingValue> : IEqualityComparer<SettingValue>
    {
        public bool Equals(SettingValue x, SettingValue y)
        {
            return ReferenceEquals(x, y);
        }

        public int GetHashCode(SettingValue obj)
        {
            return obj.GetHashCode();
        }
    }
}
