/*
 * Maps the DeviceDatabase XML root for XmlSerializer. Its RtspServer child element becomes an
 * Axis2NRtspServer, and the property stays null when that element is absent.
 */
using System.Xml.Serialization;
using Axis2NPlugin;

namespace Axis2NPlugin
{
    /// <summary>
    /// Top-level configuration file class.
    /// </summary>
    [XmlRoot("DeviceDatabase")]
    [XmlType("DeviceDatabase")]
    public class Axis2NDeviceConfiguration
    {

        private Axis2NRtspServer rtspServer;

        [XmlElement("RtspServer")]
        public Axis2NRtspServer RtspServer
        {
            get
            {
                return rtspServer;
            }

            set
            {
                rtspServer = value;
            }
        }
    }
}
