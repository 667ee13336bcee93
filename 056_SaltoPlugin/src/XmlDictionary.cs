/*
 * Lets XmlSerializer write and read a Dictionary by converting its pairs to a list of Entry
 * structs with Key and Value elements. ReadXml expects exactly that list element inside the
 * dictionary's own wrapper element.
 */
namespace SaltoPlugin
{
    using System.Collections.Generic;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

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
            // Clearing first makes a read replace the contents. A duplicate key in the XML makes
            // Add throw.
            Clear();
            XmlSerializer serializer = new XmlSerializer(typeof(List<Entry>));
            // Steps past the dictionary's start element so the list serializer starts at its own
            // root element.
            bool wasEmpty = reader.Read();
            var list = (List<Entry>)serializer.Deserialize(reader);
            foreach (var item in list)
            {
                Add(item.Key, item.Value);
            }

            // Consumes the dictionary's end element, leaving the reader where the outer serializer
            // expects it.
            reader.ReadEndElement();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            List<Entry> list = new List<Entry>(Count);
            foreach (KeyValuePair<T, V> item in this)
            {
                list.Add(new Entry(item.Key, item.Value));
            }

            XmlSerializer serializer = new XmlSerializer(list.GetType());
            serializer.Serialize(writer, list);
        }

        /// <summary>
        /// Sets sub nodes to use Entry instead of the long generic class name
        /// </summary>
        [XmlType(TypeName = "Entry")]
        public struct Entry
        {
            #region Constructors

            public Entry(T key, V value)
            {
                // Assigning default first fully initialises the struct so that the auto-property
                // setters may be called in the constructor.
                this = default(Entry);
                this.Key = key;
                this.Value = value;
            }

            #endregion Constructors

            #region Properties

            [XmlElement(ElementName = "Key")]
            public T Key { get; set; }

            [XmlElement(ElementName = "Value")]
            public V Value { get; set; }

            #endregion Properties
        }
    }
}
