/*
 * Describes a programming master as three string attributes of a ProgrammingMaster XML type.
 */
using System;

namespace TorreNo
{
    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "ProgrammingMaster")]
    public class DormakabaProgrammingMaster : DormakabaDataClass
    {
        public DormakabaProgrammingMaster() : base()
        {
            // Type gets a fixed constant, and UID and Designation start as empty strings rather
            // than null, so XmlSerializer still writes them as empty attributes.
            Type = Constants.DORMAKABA_PROGRAMMING_MASTER;
            UID = "";
            Designation = "";
        }

        [System.Xml.Serialization.XmlAttribute]
        public string Type { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public string UID { get; set; }
        [System.Xml.Serialization.XmlAttribute]
        public string Designation { get; set; }
    }
}
