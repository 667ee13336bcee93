/*
 * Holds door sensor settings that XmlSerializer reads and writes as attributes of a DoorSensor XML
 * type. There are ten on/off switches for which sensor messages and checks are enabled, and four
 * strings that set up each contact.
 */
namespace TorreNo
{
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "DoorSensor")]
    public class DormakabaDoorSensor : DormakabaDataClass
    {
        /// <summary>
        /// XmlSerializer needs this public parameterless constructor. The bool flags start false,
        /// and any attribute missing from the XML keeps its initial value.
        /// </summary>
        public DormakabaDoorSensor() : base()
        {
        }

        [System.Xml.Serialization.XmlAttribute]
        public bool DoorForcedMessagesEnabled { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public bool FrameMessagesEnabled { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public bool DoorHandleMessagesEnabled { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public bool BoltMessagesEnabled { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public bool CylinderMessagesEnabled { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public bool OpenTooLongEnabled { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public bool PermanentlyOpenedCheckEnabled { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public bool PermOpenedCheckOnOfflineEnabled { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public bool BreakInButDidNotOpenCheckEnabled { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public bool LockedButWasNotClosedCheckEnabled { get; set; }
        /// <summary>
        /// The frame contact starts with a different constant from the handle, bolt and cylinder
        /// contacts, which all share one constant.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string FrameContactSettings { get; set; } = Constants.ELEMENT_TYPE_OPEN_CLOSED;
        [System.Xml.Serialization.XmlAttribute]
        public string HandleContactSettings { get; set; } = Constants.ELEMENT_TYPE_NONE;
        [System.Xml.Serialization.XmlAttribute]
        public string BoltContactSettings { get; set; } = Constants.ELEMENT_TYPE_NONE;
        [System.Xml.Serialization.XmlAttribute]
        public string CylinderContactSettings { get; set; } = Constants.ELEMENT_TYPE_NONE;
    }
}
