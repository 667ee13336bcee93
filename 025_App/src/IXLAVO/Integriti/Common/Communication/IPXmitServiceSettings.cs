/*
 * Holds the settings for the IPXmit communication service: ACK and S-Check timeouts in seconds, a
 * client code string for system events, a receiver line number, connection settings and a CID map,
 * each tagged with a display name and category. IsPropertyVisible reports every property as
 * visible.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util.Translation;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Common.Communication
{
    public class IPXmitServiceSettings : CommunicationServiceSettings, IDynamicPropertyVisibility
    {
        [IRDisplayName("ACK Timeout (seconds)")]
        [IRCategory("AS Configuration")]
        public int AckTimeoutSec { get; set; } = 10;

        [IRCategory("AS Configuration")]
        [IRDisplayName("S-Check Timeout (seconds)")]
        public int SCheckTimeoutSec { get; set; } = 60;

        [IRDisplayName("Client Code for System Event")]
        [IRCategory("AS Configuration")]
        public string SystemEventClientCodeStr { get; set; } = "FFFF";


        [IRDisplayName("Receiver Line Number")]
        [IRCategory("AS Configuration")]
        public string ReceiverLineNumber { get; set; } = "";

        /// <summary>
        /// Each new instance gets its own connection settings object with Port preset to 8052.
        /// </summary>
        [IRDescription("Connection Settings")]
        [IRDisplayName("Connection Settings")]
        [IRCategory("Connection Settings")]
        public CommunicationServiceConnectionSettings ConnectionSettings { get; set; } = new CommunicationServiceConnectionSettings() { Port = 8052 };


        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; the property initializers run
        /// before this empty body, so a new instance holds the defaults shown.
        /// </summary>
        public IPXmitServiceSettings()
        {
        }

        [IRDisplayName("CID Map")]
        [IRCategory("AS Configuration")]
        public CommsTask.CIDMapType ContactIDMap
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true for any name, including null, so no property is hidden here.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            return true;
        }
    }

}
