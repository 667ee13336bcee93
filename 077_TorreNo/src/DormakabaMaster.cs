/*
 * Holds six text values that XmlSerializer reads from and writes to attributes of a single XML
 * element, with no checks or conversion.
 */
using System;
using System.Xml.Serialization;

namespace TorreNo
{
    public class DormakabaMaster
    {
        /// <summary>
        /// Each field stays null until set, and XmlSerializer leaves out an attribute whose
        /// property is null.
        /// </summary>
        private string _type;
        private string _technology;
        private string _UID;
        private string _designation;
        private string _legicAdvantActivatedTechnologies;
        private string _legicAdvantTechnologyPriority;

        /// <summary>
        /// With no name given, each attribute takes the property's name, so renaming a property
        /// changes the XML it matches.
        /// </summary>
        [XmlAttribute]
        public string Type { get => _type; set => _type = value; }
        [XmlAttribute]
        public string Technology { get => _technology; set => _technology = value; }
        [XmlAttribute]
        public string UID { get => _UID; set => _UID = value; }
        [XmlAttribute]
        public string Designation { get => _designation; set => _designation = value; }
        [XmlAttribute]
        public string LegicAdvantActivatedTechnologies { get => _legicAdvantActivatedTechnologies; set => _legicAdvantActivatedTechnologies = value; }
        [XmlAttribute]
        public string LegicAdvantTechnologyPriority { get => _legicAdvantTechnologyPriority; set => _legicAdvantTechnologyPriority = value; }
    }
}
