/*
 * Maps one state XML element, whose values are namespace-qualified attributes rather than child
 * elements; the serializer parses the integer attributes, and the timestamp stays as raw text.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace GuardRfidPlugin
{
    [XmlRoot(ElementName = "state", Namespace = "http://www.common.guardrfid.com/jaxb")]
    public class State
    {
        [XmlAttribute(AttributeName = "id", Form = XmlSchemaForm.Qualified)]
        public int ID { get; set; }

        [XmlAttribute(AttributeName = "label", Form = XmlSchemaForm.Qualified)]
        public string Label { get; set; } = "";

        [XmlAttribute(AttributeName = "statusId", Form = XmlSchemaForm.Qualified)]
        public int StatusID { get; set; }

        [XmlAttribute(AttributeName = "statusLabel", Form = XmlSchemaForm.Qualified)]
        public string StatusLabel { get; set; } = "";

        [XmlAttribute(AttributeName = "timestamp", Form = XmlSchemaForm.Qualified)]
        public string Timestamp { get; set; } = "";

        /// <summary>
        /// Unlike the other strings, Param has no default, so it stays null when the attribute is
        /// absent.
        /// </summary>
        [XmlAttribute(AttributeName = "param", Form = XmlSchemaForm.Qualified)]
        public string Param { get; set; }

    }
}
