/*
 * Holds one scan's outcome: raw photo bytes plus a list of name/value properties.
 */
using System.Collections.Generic;

namespace IXLAVO.Integriti.Integration.IntegritiInterface
{
    public class ScanIdRequestResult
    {
        public ScanIdRequestResult() { }

        public byte[] PhotoData { get; set; }

        /// <summary>
        /// The constructor creates no list, so this stays null until a caller assigns one.
        /// </summary>
        public List<ScanIdDataPropertyInfo> ScannerDataProperties { get; set; }
    }


    public class ScanIdDataPropertyInfo
    {
        public ScanIdDataPropertyInfo(string propertyName, string propertyValue)
        {
            PropertyName = propertyName;
            PropertyValue = propertyValue;
        }

        public string PropertyName { get; set; }
        public string PropertyValue { get; set; }
        /// <summary>
        /// The constructor does not set this, so it stays null unless assigned separately.
        /// </summary>
        public string ScanApID { get; set; }

    }
}
