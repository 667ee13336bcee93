using System.Collections.Generic;

namespace IXLAVO.Integriti.Integration.LegacyData.Attributes
{
    /// <summary>
    /// A device's saved attribute values, stored as XML.
    /// </summary>
    public class CCTVAttributes : List<KeyValuePairAttribute>
    {
    }

    public class KeyValuePairAttribute
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
