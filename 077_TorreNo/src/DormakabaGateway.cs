/*
 * Describes a gateway for XML serialization: its name, index, addresses and ZigBee channel, the
 * Join fields, a nested network settings element, and the actuators and users attached to it.
 */
using System;
using System.Collections.Generic;

namespace TorreNo
{
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "Gateway")]
    public class DormakabaGateway : DormakabaDataClass
    {
        public DormakabaGateway() : base()
        {
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Name { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public int Index { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public string IPAddress { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public string ZigBeeChannel { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public string DNSName { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public string JoinName { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public string JoinIPAddress { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public string JoinDNSName { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public string JoinState { get; set; }
        [System.Xml.Serialization.XmlElement]
        public DormakabaNetworkSettings NetworkSettings { get; set; }
        /// <summary>
        /// Each actuator is written as its own Actuator element directly inside the gateway, with
        /// no wrapping list element, and Users does the same with User elements. The constructor
        /// leaves both lists null.
        /// </summary>
        [System.Xml.Serialization.XmlElement("Actuator")]
        public List<DormakabaActuator> Actuators { get; set; }
        [System.Xml.Serialization.XmlElement("User")]
        public List<DormakabaUser> Users { get; set; }
    }
}
