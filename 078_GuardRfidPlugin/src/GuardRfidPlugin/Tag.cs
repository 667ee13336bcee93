/*
 * Maps one tag XML element. Its identifying and type values are qualified attributes, while
 * description, location and the nested states list are child elements, and the states element is
 * read as a StateCollection.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace GuardRfidPlugin
{
    [XmlRoot(ElementName = "tag", Namespace = "http://www.common.guardrfid.com/jaxb")]
    public class Tag
    {
        [XmlAttribute(AttributeName = "id", Form = XmlSchemaForm.Qualified)]
        public int ID { get; set; }

        [XmlAttribute(AttributeName = "typeId", Form = XmlSchemaForm.Qualified)]
        public int TypeID { get; set; }

        /// <summary>
        /// The statusId attribute is stored under the name Status, not StatusID as in State.
        /// </summary>
        [XmlAttribute(AttributeName = "statusId", Form = XmlSchemaForm.Qualified)]
        public int Status { get; set; }

        [XmlAttribute(AttributeName = "typeShort", Form = XmlSchemaForm.Qualified)]
        public string TypeShortName { get; set; } = "";

        [XmlAttribute(AttributeName = "typeFull", Form = XmlSchemaForm.Qualified)]
        public string TypeName { get; set; } = "";

        [XmlAttribute(AttributeName = "label", Form = XmlSchemaForm.Qualified)]
        public string Label { get; set; } = "";

        [XmlAttribute(AttributeName = "tagNo", Form = XmlSchemaForm.Qualified)]
        public string Number { get; set; } = "";

        [XmlAttribute(AttributeName = "battery", Form = XmlSchemaForm.Qualified)]
        public int Battery { get; set; }

        [XmlElement(ElementName = "description", Form = XmlSchemaForm.Qualified)]
        public string Description { get; set; }

        /// <summary>
        /// Location and States start as new empty objects, so a Tag built in code or read without
        /// those elements still has them set; Description has no default and stays null.
        /// </summary>
        [XmlElement(ElementName = "location", Form = XmlSchemaForm.Qualified)]
        public Location Location { get; set; } = new Location();

        [XmlElement(ElementName = "states", Form = XmlSchemaForm.Qualified)]
        public StateCollection States { get; set; } = new StateCollection();
    }
}
