using System.Collections.Generic;

namespace IXLAVO.Integriti.Integration.Interface
{
    /// <summary>
    /// The licence details the host hands a plugin (serialised, then encrypted, by the host's
    /// RequestLicenseInfo); Licensing reads it. A new box holds no licence at all.
    /// </summary>
    public class FeatureBox
    {
        /// <summary>
        /// The number the plugin sent with its request, echoed back by the host.
        /// </summary>
        public int RequestToken { get; set; }

        public int NumberOfLicensedControllers { get; set; }
        public int NumberOfLicensedReaders { get; set; }
        public int NumberOfLicensedCqrits { get; set; }
        public int NumberOfLicensedKeyLockers { get; set; }

        // The limits the host fills in (020 LicenseManager2.BuildFeatureBox).
        public int MaxIpCameraDevices { get; set; }
        public int MaxIpAdapters { get; set; }
        public int MaxSerialAdapters { get; set; }
        public int MaxLegacyCameraDevices { get; set; }
        public int MaxIOModules { get; set; }

        public List<License> Licenses { get; set; } = new List<License>();

        public class License
        {
            public int FeatureNumber { get; set; }
            public int FeatureValue { get; set; }
            public string Name { get; set; }
        }
    }
}
