/*
 * Makes a generic dictionary XML-serializable by writing its pairs as a list of Key/Value entries,
 * and rebuilding the dictionary from such a list on read.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace KeyWatcherPlugin
{
	public class XmlDictionary<T, V> : System.Collections.Generic.Dictionary<T, V>, System.Xml.Serialization.IXmlSerializable
	{
		public XmlDictionary() { }
		// IXmlSerializable members
		System.Xml.Schema.XmlSchema System.Xml.Serialization.IXmlSerializable.GetSchema() => null;
		void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader) {
			// Reading replaces any existing contents.
			Clear();

			var xmlSerializer = new System.Xml.Serialization.XmlSerializer(typeof(List<XmlDictionary<T, V>.Entry>));

			// Steps past the wrapper element's start tag so the list deserializer sees its own
			// root, and ReadEndElement then consumes the closing tag.
			reader.Read();
			// Add throws if the input repeats a key.
			foreach(var entry in ((List<XmlDictionary<T, V>.Entry>)xmlSerializer.Deserialize(reader)))
				this.Add(entry.Key, entry.Value);

			reader.ReadEndElement();
		}
		void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
		{
			var entries = new List<XmlDictionary<T, V>.Entry>(Count);

			foreach(var kv in this)
				entries.Add(new XmlDictionary<T, V>.Entry(kv.Key, kv.Value));

			var xmlSerializer = new System.Xml.Serialization.XmlSerializer(entries.GetType());
			xmlSerializer.Serialize(writer, entries);
		}

		[XmlType("Entry")]
		public struct Entry
		{
			public Entry(T key, V value) : this() { Key = key; Value = value; }

			[XmlElement("Key")]
			public T Key { get; set; }

			[XmlElement("Value")]
			public V Value { get; set; }
		}
	}
}
