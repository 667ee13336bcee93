using IXLAVO.ORM;

namespace IXLAVO.Integriti.DbObjects.Messages
{
    /// <summary>
    /// Asks the controller server to write a licence to the controllers of one serial number
    /// (015's coordinator finds them by SerialNumber; the connection writes LicenseData under ConnectUri).
    /// </summary>
    public class WriteControllerLicenseMessage : Message
    {
        public string SerialNumber { get; set; }

        public string ConnectUri { get; set; }

        public byte[] LicenseData { get; set; }
    }
}
