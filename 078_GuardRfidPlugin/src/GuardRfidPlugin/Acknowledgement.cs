/*
 * Maps the acknowledgement XML element to a class whose only property is the qualified notes child
 * text.
 */
using System.Xml.Schema;
using System.Xml.Serialization;

namespace GuardRfidPlugin
{
    [XmlRoot(ElementName = "acknowledgement", Namespace = "http://www.common.guardrfid.com/jaxb")]
    public class Acknowledgement
    {
        [XmlElement(ElementName = "notes", Form = XmlSchemaForm.Qualified)]
        public string Notes { get; set; }
    }
}
