using System;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace GuardRfidPlugin
{
    [XmlRoot(ElementName = "tags", Namespace = "http://www.common.guardrfid.com/jaxb")]
    public class TagCollection
    {
        /// <summary>
        /// Each "tag" child is one entry; with no tag children the serializer leaves it null.
        /// </summary>
        [XmlElement("tag", Form = XmlSchemaForm.Qualified)]
        public Tag[] Tags { get; set; } = Array.Empty<Tag>();
    }
}
