/*
 * Pairs a product key with a smart card serial number list, which starts null.
 */
using System.Collections.Generic;

namespace IXLAVO.Integriti.Web
{
    public class LicenseInfoRequest
    {
        public LicenseInfoRequest()
        { }

        public string ProductKey
        { get; set; }


        public List<string> SmartCardSerialNumbers
        { get; set; }
    }
}
