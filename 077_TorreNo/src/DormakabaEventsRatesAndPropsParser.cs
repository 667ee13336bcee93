/*
 * Describes the variable-body part of an event as XmlSerializer types: a collection of entry
 * elements, each with key and value attributes. DormakabaEvent later turns these entries into a
 * dictionary.
 */
namespace TorreNo
{
    using System.Collections.Generic;
    using System.Xml;

    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "variable-body")]
    public class DormakabaEventPropertyCollection
    {
        private List<DormakabaEventPropertyEntry> entries;

        public DormakabaEventPropertyCollection()
        {
        }

        /// <summary>
        /// Because XmlElement is on the list, each entry element sits directly under variable-body
        /// with no wrapping list element. Each one becomes one list item, in document order.
        /// </summary>
        [System.Xml.Serialization.XmlElement("entry")]
        public List<DormakabaEventPropertyEntry> Entries
        {
            get => this.entries;
            set => this.entries = value;
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(TypeName = "entry")]
    public class DormakabaEventPropertyEntry
    {
        private string ckeyField;
        private string cvalueField;

        public DormakabaEventPropertyEntry()
        {
        }

        /// <summary>
        /// Key and Value are kept as raw attribute strings. Either one is null when its attribute
        /// is missing.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("key")]
        public string Key
        {
            get { return this.ckeyField; }
            set { this.ckeyField = value; }
        }

        [System.Xml.Serialization.XmlAttributeAttribute("value")]
        public string Value
        {
            get { return this.cvalueField; }
            set { this.cvalueField = value; }
        }
    }
}
