/*
 * Serializes a dictionary to XML as a list of Key/Value entries, because XmlSerializer cannot
 * write a Dictionary directly. WriteXml and ReadXml use the same List<Entry> shape, so written
 * output reads back.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Common
{
    public class XmlDictionary<T, V> : Dictionary<T, V>, IXmlSerializable
    {
        public XmlDictionary()
        {
        }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            // Existing contents are dropped first. Read steps past the wrapper element so the
            // serializer sees the list, and ReadEndElement consumes the wrapper's closing tag; a
            // repeated key makes Add throw.
            this.Clear();
            var serializer = new XmlSerializer(typeof(List<Entry>));
            var originallyEmpty = reader.Read();
            foreach (var entry in (List<Entry>)serializer.Deserialize(reader))
                this.Add(entry.Key, entry.Value);
            reader.ReadEndElement();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            var entries = new List<Entry>(this.Count);
            foreach (var kvp in this)
            {
                entries.Add(new Entry(kvp.Key, kvp.Value));
            }

            var serializer = new XmlSerializer(entries.GetType());
            serializer.Serialize(writer, entries);
        }

        [XmlType("Entry")]
        public struct Entry
        {
            public Entry(T key, V value) : this()
            {
                Key = key;
                Value = value;
            }
            [XmlElement("Key")]
            public T Key { get; set; }
            [XmlElement("Value")]
            public V Value { get; set; }
        }
    }
}
