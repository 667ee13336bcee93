/*
 * Gates device connections and features on license counts that the host supplies as an encrypted,
 * serialized FeatureBox, and adds small string, version and enum helpers. Every check calls
 * RetrieveFeatureBox, which asks the host again each time. Any failure to get or trust the reply
 * yields a default-constructed FeatureBox. The Ensure methods throw when the relevant count is
 * zero or below, and some first mark the device offline.
 */
using System;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integration.Common;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace Integration.Common
{
    public static class Utils
    {

        /// <summary>
        /// Sends a random number with the request and accepts the reply only if it decrypts with
        /// the fixed secret and key and echoes that number back as responseNumber, so a reply to a
        /// different request is discarded.
        /// </summary>
        public static FeatureBox RetrieveFeatureBox(IHostInterface hostInterface)
        {
            var num = new Random().Next();
            var cmdAsString = hostInterface.RetrieveLicenseDetails(num);

            if (cmdAsString == null)
                return new FeatureBox();


            string text;
            // UseTimecodedHeader = false leaves version 1, so TryDecrypt applies no age check and
            // the payload is deserialized as decrypted, with no header stripped.
            var transport = new EasyCrypto(new Guid("{8F60BBA2-3207-4620-BF90-E4867831C6E1}")) { UseTimecodedHeader = false };
            if (!transport.TryDecrypt(cmdAsString, out text, key: "WelcomeMat"))
            {
                return new FeatureBox();
            }

            var fbx = IntegrationSerializeHelper.DeserializeItem<FeatureBox>(text);

            if (fbx == null || fbx.responseNumber != num )
            {
                return new FeatureBox();
            }


            return fbx;
        }

        public static void EnsurePersistedConnectionAllowed(IHostInterface hostInterface, InterfaceTypes.DeviceInfo device)
        {
            var fbx = Utils.RetrieveFeatureBox(hostInterface);

            // Only these two pairs of device types are checked, against controller slots and
            // reader slots respectively; any other type passes, although the host is still
            // queried.
            if (device.Type == InterfaceTypes.DeviceType.ViscountDevice 
                || device.Type == InterfaceTypes.DeviceType.AxisDevice)
            {


                if (fbx.controllerSlotsAvailable <= 0)
                {
                    // The device is marked Offline with a reason before the exception, so its
                    // status is set even though the caller sees a throw.
                    hostInterface.SetDeviceStatus(device.Serial, InterfaceTypes.DeviceState.Offline, "No available licences for CQRIT");
                    throw new Exception("No device slots available, this device will not be able to communicate with Integriti");
                }
            }
            else if (device.Type == InterfaceTypes.DeviceType.LockdownDevice 
                || device.Type == InterfaceTypes.DeviceType.AccessControlDevice)
            {

                if (fbx.readerSlotsAvailable <= 0)
                {
                    hostInterface.SetDeviceStatus(device.Serial, InterfaceTypes.DeviceState.Offline, "No available licences for KeyLocker");
                    throw new Exception("No key locker slots available, this device will not be able to communicate integriti");
                }


            }

        }
        public static void EnsureFeatureLicenseAvailable(IHostInterface hostInterface, InterfaceTypes.DeviceInfo device, int featureNumber)
        {
            var fbx = Utils.RetrieveFeatureBox(hostInterface);

            // Any entry with this feature number passes, whatever its licenseSlotsAvailable.
            if(!fbx.featureLicenses.Any(c => c.featureNumber==featureNumber))
            {
                hostInterface.SetDeviceStatus(device.Serial, InterfaceTypes.DeviceState.Offline, "No available licences for feature");
                throw new Exception("No available licences for feature");
            }
        }

        public static int GetFeatureLicenseCount(IHostInterface hostInterface, int featureNumber)
        {
            var fbx = Utils.RetrieveFeatureBox(hostInterface);
            var n = 0;
            // Sums the slots over every matching entry; for example, entries for feature 7 with 2
            // and 3 slots give 5, and no match gives 0.
            foreach(var x in fbx.featureLicenses.Where(c=>c.featureNumber==featureNumber))
            {
                n += x.licenseSlotsAvailable;
            }
            return n;
        }

        public static void EnsureCQRiTLicenseAvailable(IHostInterface hostInterface)
        {
            var fbx = Utils.RetrieveFeatureBox(hostInterface);

            if (fbx.cameraSlotsAvailable <= 0)
            {
                throw new Exception("CQRiT is not licensed");
            }
        }

        public static void EnsureKeyLockerLicenseAvailable(IHostInterface hostInterface)
        {
            var fbx = Utils.RetrieveFeatureBox(hostInterface);

            if (fbx.keyLockerSlotsAvailable <= 0)
            {
                throw new Exception("KeyLocker is not licensed");
            }
        }

        /// <summary>
        /// Gets the product version string from a assembly
        /// </summary>
        public static string GetProductVersionString(string assemblyLocation)
        {

            // A missing or unreadable file, or a null ProductVersion, falls to the catch and
            // yields "0.0", the text of a default Version.
            try
            {
                var info = System.Diagnostics.FileVersionInfo.GetVersionInfo(assemblyLocation);

                return info.ProductVersion.ToString();
            }
            catch
            {

            }

            return new System.Version().ToString();
        }

        public static string RemoveWhitespace(string str)
        {
            // Drops every char for which char.IsWhiteSpace is true, including tabs and newlines; a
            // null str throws.
            return new string(str.ToCharArray().Where(c => !char.IsWhiteSpace(c)).ToArray());
        }

        public static string GetEnumDescription(Enum eValue)
        {
            // GetField finds nothing when ToString gives a combined flags list or a bare number
            // for an undefined value, so the plain ToString text is returned in that case.
            System.Reflection.FieldInfo fieldInfo = eValue.GetType().GetField(eValue.ToString());

            if (fieldInfo == null)
                return eValue.ToString();

            System.ComponentModel.DescriptionAttribute[] attributes =
               (System.ComponentModel.DescriptionAttribute[])fieldInfo.GetCustomAttributes(
               typeof(System.ComponentModel.DescriptionAttribute), false);

            if (attributes != null && attributes.Length > 0)
                return attributes[0].Description;
            else
                return eValue.ToString();
        }
    }
}
