/*
 * Builds a FingerprintRecord for the local machine from hardware and OS details read through WMI
 * and the network adapter list. Each source is reduced to one string, encoded as ASCII and passed
 * to Crc16.ComputeChecksum, and each checksum fills one record field; the last field is a fixed
 * constant. QueryWmi turns any exception into an empty string, so a failing source shortens its
 * string instead of stopping the build.
 */
using System;
using System.Linq;
using System.Text;

using IXLAVO.Util;
using IXLAVO.Util.Encoders;

namespace App.Mqtt
{
    public static class MachineFingerprint
    {
        public static FingerprintRecord BuildFingerprint()
        {
            return new FingerprintRecord()
            {
                cda1022eb3ea7acdad453c2b2a0941b77 = Crc16.ComputeChecksum(Encoding.ASCII.GetBytes(GetProcessorInfo())),
                cbcaa375506d2247d4467b2edf7140010 = Crc16.ComputeChecksum(Encoding.ASCII.GetBytes(GetMacAddresses())),
                c443d6f92ddc672b6a985115523d25cf3 = Crc16.ComputeChecksum(Encoding.ASCII.GetBytes(GetBiosInfo())),
                c768a492a583c6c563d10e35f110335f7 = Crc16.ComputeChecksum(Encoding.ASCII.GetBytes(GetProductInfo())),
                c72c0a42a34e98925eb449be2346b1bb6 = Crc16.ComputeChecksum(Encoding.ASCII.GetBytes(GetSystemProductId())),
                c564ebf25d6765d1de5a8b73de609994a = 0xCAFE,
            };
        }

        private static string GetProcessorInfo()
        {
            // The first non-blank result of the first two reads is returned. Only when both are
            // blank does the method concatenate five further properties, any of which may be
            // empty.
            string result = QueryWmi("Win32_Processor", "ProcessorId");
            if (!string.IsNullOrWhiteSpace(result))
            {
                return result;
            }

            result = QueryWmi("Win32_Processor", ResourceStrings.GetString(9675));
            if (!string.IsNullOrWhiteSpace(result))
            {
                return result;
            }

            result += QueryWmi("Win32_Processor", ResourceStrings.GetString(9698));
            result += QueryWmi("Win32_Processor", "Caption");
            result += QueryWmi("Win32_Processor", "UniqueId");
            result += QueryWmi("Win32_Processor", ResourceStrings.GetString(9759));
            result += QueryWmi("Win32_Processor", "DeviceID");
            return result;
        }

        private static string QueryWmi(string className, string propertyName, string instanceId = null)
        {
            try
            {
                return QueryLocalEnvironment.GetWmiValue(className, propertyName, instanceId);
            }
            catch (Exception)
            {
                // Any failure, such as a missing class or property, becomes an empty string, so
                // callers can concatenate results without checks.
                return "";
            }
        }

        private static string GetBiosInfo()
        {
            // Instance "0" is tried first. If the probe property reads blank under it,
            // physDiskName becomes null and the four reads below run without an instance id.
            string physDiskName = "0";

            //have a fallback just in case something above us screws it up...
            if (string.IsNullOrWhiteSpace(QueryWmi("Win32_Bios", ResourceStrings.GetString(9903), physDiskName)))
            {
                physDiskName = null;
            }

            return
                QueryWmi("Win32_Bios", "Manufacturer", physDiskName) +
                QueryWmi("Win32_Bios", ResourceStrings.GetString(9931), physDiskName) +
                QueryWmi("Win32_Bios", ResourceStrings.GetString(9698), physDiskName) +
                QueryWmi("Win32_Bios", ResourceStrings.GetString(9950), physDiskName);
        }

        private static string GetMacAddresses()
        {
            // MAC addresses are sorted before non-hex characters are stripped, so the order in
            // which adapters are listed does not change the result. The stripped values are joined
            // with no separator.
            return string.Join("",
                QueryLocalEnvironment.GetIPV4AdapterInfo()
                    .Select(adapter => adapter.MACAddress)
                    .OrderBy(mac => mac)
                    .ToArray()
                    .Select(mac => HexConverter.StripNonHexChars(mac))
                );
        }

        private static string GetProductInfo()
        {
            // Four properties are read from each of two WMI classes and concatenated in a fixed
            // order; reordering them changes the checksum.
            return
                QueryWmi(ResourceStrings.GetString(9971), ResourceStrings.GetString(9698)) +
                QueryWmi(ResourceStrings.GetString(9971), ResourceStrings.GetString(9992)) +
                QueryWmi(ResourceStrings.GetString(9971), "InstallDate") +
                QueryWmi(ResourceStrings.GetString(9971), ResourceStrings.GetString(10064)) +
                QueryWmi(ResourceStrings.GetString(10089), "SKUNumber") +
                QueryWmi(ResourceStrings.GetString(10089), ResourceStrings.GetString(10064)) +
                QueryWmi(ResourceStrings.GetString(10089), ResourceStrings.GetString(9698)) +
                QueryWmi(ResourceStrings.GetString(10089), "IdentifyingNumber");
        }

        private static string GetSystemProductId()
        {
            return QueryWmi("Win32_ComputerSystemProduct", ResourceStrings.GetString(10064));
        }
    }
}
