/*
 * A serializable data holder for one panel's network and identity details: local and remote
 * addresses, database and firmware versions, build, hardware revision, serial number, MAC address,
 * port and SSL flag. It has no behaviour.
 */
namespace IXLAVO.Integriti.ServerCommon.Communication.SmartPhoneXMLObjects
{
    [System.Serializable]
    public class panel
    {
        public string localIP { get; set; }
        public string remoteIP { get; set; }
        public string DbVersion { get; set; }
        public string MacAddress { get; set; }
        public string HwRevision { get; set; }
        public string SerialNo { get; set; }
        public int build { get; set; }
        public string version { get; set; }
        public bool IsServer { get; set; }
        public string id { get; set; }
        public string description { get; set; }
        public string name { get; set; }
        public string model { get; set; }
        public int port { get; set; }
        public bool ssl { get; set; }
    }
}
