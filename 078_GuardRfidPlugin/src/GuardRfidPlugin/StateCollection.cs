/*
 * Holds the entries read from a states element, one State per state child element, with no extra
 * wrapper element between them.
 */
using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace GuardRfidPlugin
{
    [XmlRoot(ElementName = "states", Namespace = "http://www.common.guardrfid.com/jaxb")]
    public class StateCollection
    {
        [XmlElement("state", Form = XmlSchemaForm.Qualified)]
        public State[] States { get; set; } = Array.Empty<State>();

    }
}
