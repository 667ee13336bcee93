/*
 * Plain data holders for licensing: a smart-card serial number paired with its key, the key lists
 * of a license update, a product key with installer and site contacts, and an activation request
 * with contact details. They hold no logic, and callers set and read the properties directly.
 */
using System.Collections.Generic;
using System.Web;

namespace IXLAVO.Integriti.Web
{
    public class SmartCardLicenseKey
    {
        public string SerialNumber { get; set; }
        public string LicenseKey { get; set; }
    }

    public class LicenseUpdateResult
    {
        public string ProductKey { get; set; }
        public List<SmartCardLicenseKey> ControllerLicenseKeys { get; set; }
        public List<string> SoftwareLicenseKeys { get; set; }
        public List<string> BlockedSoftwareLicenseKeys { get; set; }

        /// <summary>
        /// Creates all three lists empty so callers can add keys without null checks; ProductKey
        /// stays null until it is set.
        /// </summary>
        public LicenseUpdateResult()
        {
            ControllerLicenseKeys = new List<SmartCardLicenseKey>();
            SoftwareLicenseKeys = new List<string>();
            BlockedSoftwareLicenseKeys = new List<string>();
        }
    }

    public class ProductKeyDetails
    {
        public string ProductKey { get; set; }
        public ContactDetails InstallationCompanyDetails { get; set; }
        public ContactDetails SiteDetails { get; set; }
    }

    public class RegistrationDetails
    {
        public ActivationRequest ActivationRequest { get; set; }
        public ContactDetails ContactDetails { get; set; }
    }
}
