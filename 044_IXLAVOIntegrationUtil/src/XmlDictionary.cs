/*
 * Dictionary that XmlSerializer can write and read by storing its pairs as a list of Entry
 * elements, each with a Key and a Value. Writing copies each pair into an Entry list and
 * serializes that list. Reading clears the dictionary, steps inside the wrapping element,
 * deserializes the list and adds each entry back.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace IXLAVO.Integration.Util
{
    public class XmlDictionary<T, V> : Dictionary<T, V>, IXmlSerializable
    {
        #region IXmlSerializable Members

        public XmlDictionary()
            : base()
        {
        }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            // Clearing first means the result holds only what the XML contains.
            this.Clear();

            XmlSerializer serializer = new XmlSerializer(typeof(List<Entry>));
            // Moves the reader off the wrapper's start tag onto the serialized list.
            bool wasEmpty = reader.Read();

            foreach (var item in (List<Entry>)serializer.Deserialize(reader))
            {
                // Dictionary.Add throws on a duplicate key, so XML with repeated keys fails to
                // load.
                this.Add(item.Key, item.Value);
            }

            // Consumes the wrapper's end tag so the outer reader continues after this element.
            reader.ReadEndElement();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            List<Entry> entries = new List<Entry>(this.Count);

            foreach (var item in this)
            {
                entries.Add(new Entry(item.Key, item.Value));
            }

            XmlSerializer serializer = new XmlSerializer(entries.GetType());
            serializer.Serialize(writer, entries);
        }

        #endregion

        /// <summary>
        /// XmlSerializer needs public settable members, hence the setters on Key and Value.
        /// </summary>
        [XmlType("Entry")]
        public struct Entry
        {
            public Entry(T key, V value)
                : this()
            {
                this.Key = key;
                this.Value = value;
            }

            [XmlElement("Key")]
            public T Key { get; set; }
            [XmlElement("Value")]
            public V Value { get; set; }
        }
    }
}
