using System.Collections.Generic;
using IXLAVO.Util;

namespace IXLAVO.Integriti.SharedTypes
{
    /// <summary>
    /// This holds a single credential so the appropriate amount count can be updated.
    /// </summary>
    public class LicenseCredential : IClone<LicenseCredential>
    {
        /// <summary>
        /// SerialNumber identifies the credential and Counter holds its count.
        /// </summary>
        public LicenseCredential(string serialNum, int counter)
        {
            SerialNumber = serialNum;
            Counter = counter;
        }

        public LicenseCredential Clone()
        {
            // Strings are immutable, so copying both fields gives an independent clone.
            return new LicenseCredential(SerialNumber, Counter);
        }

        public string SerialNumber { get; set; }
        public int Counter { get; set; }
    }

    /// <summary>
    /// This needs to hold information about how many of each license type are allowed in the system.
    /// </summary>
    public class LicenseUsageSummary
    {
        // Licenses for Math.Cryptography key - top of list.
        public int LicenseName { get; set; }
        /// <summary>
        /// These fields are ints, unlike the matching string fields of SoftwareLicenseInfo.
        /// </summary>
        public int Purchaser { get; set; }
        public int Model { get; set; }
        public int LicensedTo { get; set; }

        // SupportValidityYears
        public string MajorRevisionSupported { get; set; }

        // Section
        public int Sections { get; set; }

        // Plugin
        public int PluginModel { get; set; }
        public int Plugins { get; set; }

        // Operator License
        public List<LicenseCredential> OperatorLicenses { get; set; }

        // Communications Port
        public int CommunicationPorts { get; set; }

        // Secure Comms Port
        public int SecureCommunicationPorts { get; set; }

        // Client Seat
        public int ClientSeats { get; set; }

        // Client Retail License
        public int ClientRetails { get; set; }

        // Workstation License
        public int WorkstationLicenses { get; set; }

        // Mobile Credentials
        public int MobileCredentials { get; set; }

        // Camera
        public int Cameras { get; set; }

        // Cloud Credentials
        public int CloudCredentials { get; set; }
    }
}
