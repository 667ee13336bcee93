using System;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using System.Collections.Generic;

namespace SaltoPlugin
{
    /// <summary>
    /// Dictionary type convertable to XML serialisation format.
    /// 
    /// The format of the XML looks like so:
    /// 
    /// <ArrayOfEntry>
    ///   <Entry>
    ///     <Key>*serialized key*</Key>
    ///     <Value>*serialized value*</Value>
    ///   </Entry>
    /// </ArrayOfEntry>
    /// </summary>
    /// <typeparam name="T">The dictionary type</typeparam>
    /// <typeparam name="V">The dictionary value</typeparam>
    public class XmlDictionary<T, V> : Dictionary<T, V>, IXmlSerializable
    {
        /// <summary>
        /// Simple struct for serialization purposes
        /// </summary>
        [XmlType("Entry")]
        public struct Entry
        {
            public Entry(T key, V value)
                : this()
            {
                Key = key;
                Value = value;
            }
            [XmlElement("Key")]
            public T Key { get; set; }
            [XmlElement("Value")]
            public V Value { get; set; }
        }

        public XmlDictionary()
            : base()
        {
        }

        /// <summary>
        /// Returning null is the usual choice for IXmlSerializable, since the format is fixed by
        /// ReadXml and WriteXml.
        /// </summary>
        System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema()
        {
            return (null);
        }

        /// <summary>
        /// Generates object from its XML representation.
        /// </summary>
        /// <param name="reader">The XmlReader stream from which the object is deserialized.</param>
        void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
            // Existing entries are dropped, so reading replaces the contents instead of merging.
            Clear();

            // Read and deserialize the 'Entry' list
            var ser = new XmlSerializer(typeof(List<Entry>));
            // Steps past the dictionary's own start element so the serializer begins at the
            // ArrayOfEntry element.
            reader.Read();
            List<Entry> list = (List<Entry>)ser.Deserialize(reader);

            // Reconstruct the internal state of the dictionary
            foreach (Entry item in list)
            {
                // Uses Add rather than the indexer, so a duplicate key in the XML throws instead
                // of silently overwriting an earlier entry.
                base.Add(item.Key, item.Value);
            }

            // Consumes the dictionary's closing element; without it the caller's reader is left
            // mid-element.
            reader.ReadEndElement();
        }

        /// <summary>
        /// Converts an object into XML format.
        /// </summary>
        /// <param name="writer">The XmlWriter stream to which the object is serialized.</param>
        void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            // Create the list of entries to be serialized
            var list = new List<Entry>(this.Count);
            foreach (KeyValuePair<T, V> item in this)
            {
                list.Add(new Entry(item.Key, item.Value));
            }

            // Serialize the list
            var ser = new XmlSerializer(list.GetType());
            // Writes an ArrayOfEntry element inside the dictionary's own element, matching what
            // ReadXml expects to read back.
            ser.Serialize(writer, list);
        }
    }
}
