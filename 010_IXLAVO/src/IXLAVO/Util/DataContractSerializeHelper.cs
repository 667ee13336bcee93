using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml;

namespace IXLAVO.Util
{
	/// <summary>
	/// Provides helper utilities for serializing using DataContractSerializer
	/// </summary>
	public static class DataContractSerializeHelper
	{
		/// <summary>
		/// Deserializes an item of type T from xmlString
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="xmlString">Text of serialized item</param>
		/// <returns></returns>
		/// <remarks>Note that DataContractSerializer only checks for the existence of attributes.  It does NOT
		/// deserialize public fields / properties that are not tagged for serialization</remarks>
		public static T DeserializeItem<T>(string xmlString) where T : class
		{
			return DeserializeItem<T>(xmlString, null);
		}

		/// <summary>
		/// Deserializes an item of type T from xmlString
		/// </summary>
		/// <typeparam name="T">Obhject type to deserialized into</typeparam>
		/// <param name="xmlString">Text of serialized item</param>
		/// <param name="extraTypes">Any other object types that are expected in the serialized text</param>
		/// <returns></returns>
		/// <remarks>Note that DataContractSerializer only checks for the existence of attributes.  It does NOT
		/// deserialize public fields / properties that are not tagged for serialization</remarks>
		public static T DeserializeItem<T>(string xmlString, Type[] extraTypes) where T : class
		{
			// A null or empty string returns null rather than throwing.
			if (string.IsNullOrEmpty(xmlString))
				return null;

			DataContractSerializer dcs;

			// The extraTypes passed in must match the known types used when serializing, or
			// ReadObject fails on derived types.
			if (null != extraTypes)
				dcs = new DataContractSerializer(typeof(T), extraTypes);
			else
				dcs = new DataContractSerializer(typeof(T));

			T result = null;

			using (TextReader textReader = new StringReader(xmlString))
			using (XmlTextReader xReader = new XmlTextReader(textReader) { Normalization = false, DtdProcessing = DtdProcessing.Prohibit })
			{
				object o = dcs.ReadObject(xReader);

				// A root that deserializes to a type other than T gives null rather than an
				// InvalidCastException.
				if (o is T)
					result = (T)o;
				else
					result = null;
			}

			return result;
		}

		/// <summary>
		/// Serializes an item of type T.
		/// </summary>
		/// <typeparam name="T">The type of the item to serialize</typeparam>
		/// <param name="item">item to serialize</param>
		/// <returns>the serialized item</returns>
		/// <remarks>Note that DataContractSerializer only checks for the existence of attributes.  It does NOT
		/// deserialize public fields / properties that are not tagged for serialization.</remarks>
		public static string SerializeItem<T>(T item) where T : class
		{
			return SerializeItem(item, null);
		}

		/// <summary>
		/// Serializes an item of type T.
		/// </summary>
		/// <typeparam name="T">The type of the item to serialize</typeparam>
		/// <param name="item">item to serialize</param>
		///<param name="extraTypes">Any other object types that are expected in the serialized text</param>
		/// <returns>the serialized item</returns>
		/// <remarks>Note that DataContractSerializer only checks for the existence of attributes.  It does NOT
		/// deserialize public fields / properties that are not tagged for serialization.</remarks>
		public static string SerializeItem<T>(T item, Type[] extraTypes, bool indent = false) where T : class
		{
			DataContractSerializer dcs;
			if (null != extraTypes)
				dcs = new DataContractSerializer(typeof(T), extraTypes);
			else
				dcs = new DataContractSerializer(typeof(T));

			using (StringWriter textWriter = new StringWriter())
			using (XmlWriter output = XmlWriter.Create(textWriter, new XmlWriterSettings { NewLineHandling = NewLineHandling.None, NamespaceHandling = NamespaceHandling.OmitDuplicates, OmitXmlDeclaration = true, Indent = indent }))
			{
				dcs.WriteObject(output, item);
				// The writer is flushed before reading textWriter, since buffered output would
				// otherwise be missing from the string.
				output.Flush();
				return textWriter.ToString();
			}
		}

		/// <summary>
		/// Same as SerializeItem but indented. The whitespace added is not part of any value.
		/// </summary>
		public static string SerializeItemForHumans<T>(T item) where T : class
		{
			return SerializeItem(item, null, true);
		}
	}
}
