/*
 * Maps the RtspServer XML element to an object whose only value, AnonymousAccess, is read from a
 * child element of that name. If that child is absent, it stays false.
 */
using System.Xml.Serialization;

namespace Axis2NPlugin
{
    [XmlRoot("RtspServer")]
    public class Axis2NRtspServer
    {
        private bool anonymousAccess;

        [XmlElement("AnonymousAccess")]
        public bool AnonymousAccess
        {
            get
            {
                return anonymousAccess;
            }

            set
            {
                anonymousAccess = value;
            }
        }
    }
}
