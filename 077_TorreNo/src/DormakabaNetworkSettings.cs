/*
 * Carries a gateway's IP setup as XML attributes. With no XmlType attribute, the XML type keeps
 * the class name.
 */
namespace TorreNo
{
    public class DormakabaNetworkSettings : DormakabaDataClass
    {
        public DormakabaNetworkSettings() : base()
        {
        }

        [System.Xml.Serialization.XmlAttribute]
        public string IPAddress { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public string DNSName { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public string CidrSuffix { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public string DefaultGateway { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public string PrimaryDNS { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public string SecondaryDNS { get; set; }
        /// <summary>
        /// When not set, DHCPActive is false and CommissioningOpenTime is 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool DHCPActive { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public int CommissioningOpenTime { get; set; }
    }
}
