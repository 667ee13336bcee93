/*
 * Bundles a product key, activation key and request code, product version, hostname, site summary
 * and smart card serial numbers with a protocol number.
 */
using System.Collections.Generic;

namespace IXLAVO.Integriti.Web
{
    public class LicenseUpdateRequest
    {
        /// <summary>
        /// This backing field makes ProtocolVersion start at 2 rather than zero when it is never
        /// set.
        /// </summary>
        private int protocol = 2;

        public LicenseUpdateRequest() { 
            SmartCardSerialNumbers = new List<string>(); //ensure not null
        }

        public string ProductKey
        { get; set; }

        public List<string> SmartCardSerialNumbers
        { get; set; }

        public string ActivationKey
        { get; set; }

        public string ProductVersion
        { get; set; }

        public int ProtocolVersion
        {
            get { return this.protocol; }
            set { this.protocol = value; }
        }

        public string Hostname
        { get; set; }

        public string ActivationRequestCode
        { get; set; }

        public SiteSummaryInfo SiteSummaryInfo
        { get; set; }

    }
}
