/*
 * Answers licensing questions for a plugin from a feature box that the host supplies on request.
 * RetrieveFeatureBox asks the host for an encrypted setting, decrypts and deserializes it, and
 * returns it only if it echoes the random token sent with that request. Every check method calls
 * it again, so each check fetches and decrypts a new box. The Ensure methods throw on a missing
 * license, and the device-aware ones first set the device Offline with the same message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Integration.Interface;
using InterfaceTypes = IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace IXLAVO.Integration.Util
{
    public static class Licensing
    {
        private const int VersionFeatureNumber = 30;
        /// <summary>
        /// Any failed step, whether no setting, a failed decrypt, a failed deserialize or a token
        /// mismatch, yields a new default FeatureBox instead of throwing.
        /// </summary>
        public static FeatureBox RetrieveFeatureBox(IHostInterface hostInterface)
        {
            // A new random token for each call ties the reply to this request.
            var random = new Random().Next();

            var setting = hostInterface.FetchPluginSetting(random);

            if (setting == null)
            {
                return new FeatureBox();
            }

            string xml = null;

            // The key bytes come from a fixed GUID, and the decrypted XML is written into xml by
            // ref.
            bool success = Cryptography.CryptoDecrypt(new Guid("{60f27fe3-66eb-4e79-b4b7-216aec1f158c}").ToByteArray(), setting, ref xml, "<feature-box-passphrase>", null);

            if (success == false)
            {
                return new FeatureBox();
            }

            var serializedBox = IntegrationSerializeHelper.DeserializeItem<FeatureBox>(xml);
            if (serializedBox == null)
            {
                return new FeatureBox();
            }
            // A box that does not echo this call's token, such as one saved from an earlier
            // request, is rejected.
            if (serializedBox.RequestToken != random)
            {
                return new FeatureBox();
            }
            return serializedBox;
        }

        /// <summary>
        /// Only controllers, control points, access readers and intercoms are checked, and every
        /// other device type passes without a license check.
        /// </summary>
        public static void EnsurePersistedConnectionAllowed(IHostInterface hostInterface, InterfaceTypes.DeviceInfo device)
        {
            var featureBox = RetrieveFeatureBox(hostInterface);

            if (device.DeviceType == InterfaceTypes.DeviceType.ControlPoint || device.DeviceType == InterfaceTypes.DeviceType.Controller)
            {
                if (featureBox.NumberOfLicensedControllers <= 0)
                {
                    // The device goes Offline before the exception so the host shows why the
                    // connection was refused.
                    hostInterface.SetDeviceState(device.DeviceId, InterfaceTypes.DeviceState.Offline, "Missing License for Control Points");
                    throw new Exception("Missing License for Control Points");
                }
            }
            else if (device.DeviceType == InterfaceTypes.DeviceType.AccessReader || device.DeviceType == InterfaceTypes.DeviceType.Intercom)
            {
                if (featureBox.NumberOfLicensedReaders <= 0)
                {
                    hostInterface.SetDeviceState(device.DeviceId, InterfaceTypes.DeviceState.Offline, "Missing License for Doors");
                    throw new Exception("Missing License for Doors");
                }
            }
        }

        /// <summary>
        /// Passes if at least one listed feature number is licensed, so an empty list always
        /// throws.
        /// </summary>
        public static void EnsureFeatureLicenseAvailable(IHostInterface hostInterface, InterfaceTypes.DeviceInfo device, List< int> featureNumbers, string featureName)
        {
            var featureBox = RetrieveFeatureBox(hostInterface);
            // Each IsFeatureLicenseAvailable call retrieves and decrypts the box again.
            if (!featureNumbers.Any((i => IsFeatureLicenseAvailable(hostInterface, i))))
            {
                hostInterface.SetDeviceState(device.DeviceId, InterfaceTypes.DeviceState.Offline, string.Format("Feature not licensed: {0}", featureName));
                throw new Exception(string.Format("Feature not licensed: {0}",featureName));
            }
        }

        public static void EnsureFeatureLicenseAvailable(IHostInterface hostInterface, InterfaceTypes.DeviceInfo device, int featureNumber, string featureName)
        {
            var featureBox = RetrieveFeatureBox(hostInterface);
            if (!IsFeatureLicenseAvailable(hostInterface, featureNumber))
            {
                hostInterface.SetDeviceState(device.DeviceId, InterfaceTypes.DeviceState.Offline, string.Format("Feature not licensed: {0}", featureName));
                throw new Exception(string.Format("Feature not licensed: {0}", featureName));
            }
        }

        /// <summary>
        /// A feature counts as available when any license carries its number, whatever that
        /// license's FeatureValue is.
        /// </summary>
        public static bool IsFeatureLicenseAvailable(IHostInterface hostInterface, int featureNumber)
        {
            return RetrieveFeatureBox(hostInterface).Licenses.Any((l => l.FeatureNumber == featureNumber));
        }

        /// <summary>
        /// Extension-method form of IsFeatureLicenseAvailable.
        /// </summary>
        public static bool IsFeatureEnabled(this IHostInterface hostInterface, int featureNumber) => IsFeatureLicenseAvailable(hostInterface, featureNumber);

        /// <summary>
        /// Sums FeatureValue over every license with the number. For example, values 2 and 3 give
        /// 5, and no match gives 0.
        /// </summary>
        public static int GetFeatureLicenseCount(IHostInterface hostInterface, int featureNumber)
        {
            var featureBox = RetrieveFeatureBox(hostInterface);

            var count = 0;

            foreach (var license in featureBox.Licenses.Where((l => l.FeatureNumber == featureNumber)))
            {
                count += license.FeatureValue;
            }

            return count;
        }

        [Obsolete]
        public static void EnsureCQRiTLicenseAvailable(IHostInterface hostInterface)
        {
            if (RetrieveFeatureBox(hostInterface).NumberOfLicensedCqrits <= 0)
            {
                throw new Exception("CQRiT feature is not licensed.");
            }
        }

        public static void EnsureKeyLockerLicenseAvailable(IHostInterface hostInterface)
        {
            if (RetrieveFeatureBox(hostInterface).NumberOfLicensedKeyLockers <= 0)
            {
                throw new Exception("KeyLocker feature is not licensed.");
            }
        }

        /// <summary>
        /// On plugin initialisation, a box with null or empty Licenses is let through. Otherwise
        /// null Licenses throws.
        /// </summary>
        public static void EnsureVersionLicensed(IHostInterface hostInterface, int requiredVersionNumber, bool initialisingPlugin = false)
        {
            var featureBox = RetrieveFeatureBox(hostInterface);

            if (initialisingPlugin)
            {
                if (featureBox.Licenses == null || featureBox.Licenses.Count == 0)
                {
                    return;
                }
            }

            if (featureBox.Licenses == null)
            {
                throw new Exception(string.Format("System not licensed for next generation. Please upgrade to version {0} or later.", requiredVersionNumber));
            }

            var relatedLicenses =
                featureBox.Licenses
                    .Where(l => l.FeatureNumber == VersionFeatureNumber);

            // The highest FeatureValue among licenses with feature number 30 is the licensed
            // version. For example, values 3 and 5 give 5, and with no such license it is 0.
            var licensedVersion = relatedLicenses.Count() > 0 ? relatedLicenses.Max(l => l.FeatureValue) : 0;

            // For example, a licensed version of 5 with a required version of 6 throws, and with
            // no version license any required version above 0 throws.
            if (licensedVersion < requiredVersionNumber)
            {
                throw new Exception(string.Format("System not licensed for current version. Licensed for version {0}, requires version {1}.",licensedVersion,requiredVersionNumber));
            }

            return;
        }
    }
}
