using System.Xml.Serialization;

namespace TorreNo
{
    /// <summary>
    /// Class that mirrors the structure of the data model used by
    /// Dormakaba whitelist export functionality
    /// </summary>
    [XmlType(TypeName = "ActuatorWhitelist")]
    public class DormakabaActuatorWhitelist : DormakabaDataClass
    {
        /// <summary>
        /// Parameterless constructor for serialization purposes
        /// </summary>
        public DormakabaActuatorWhitelist() { }

        /// <summary>
        /// Written as an attribute of the ActuatorWhitelist element rather than as a child element.
        /// </summary>
        [XmlAttribute("Client")]
        public string Client { get; set; }

        /// <summary>
        /// Each array item becomes its own repeated Actuator element with no wrapping element; a
        /// null array writes no Actuator elements.
        /// </summary>
        [XmlElement("Actuator")]
        public DormakabaActuator[] Actuators { get; set; }
    }
}
