/*
 * Converts objects to and from XML strings with DataContractSerializer, optionally registering
 * known derived types; the short overloads pass null known types and no indentation.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Serialization;

namespace Utilities
{
	public static class DataContractHelper
	{
		#region XML序列化
		/// <summary>
		/// 从XML中读出对象
		/// </summary>
		/// <param name="xml"></param>
		/// <returns></returns>
		public static T Deserialize<T>(string xml) where T : class
		{
			return Deserialize<T>(xml, null);
		}

		/// <summary>
		/// 从XML中读出对象
		/// </summary>
		/// <param name="xml">序列化的Xml</param>
		/// <param name="knownTypes">反序列化时会用到的动态类型，此动态类型必须是对象的派生类，且具有反序列化的支持，即拥有DataContractAttribute和DataMemberAttribute标性。如果无动态类型，则传入null</param>
		/// <returns></returns>
		public static T Deserialize<T>(string xml, Type[] knownTypes) where T : class
		{
			// Null or empty XML returns null without creating a serializer.
			if (string.IsNullOrEmpty(xml))
				return null;

			DataContractSerializer serializer;
			// Known types let the serializer accept derived types that T does not declare itself.
			if (knownTypes != null)
				serializer = new DataContractSerializer(typeof(T), knownTypes);
			else
				serializer = new DataContractSerializer(typeof(T));

			T result = null;
			using (TextReader textReader = new StringReader(xml))
			{
				// The reader has normalization off and DTDs prohibited, so a document containing a
				// DTD fails to read instead of being processed.
				using (XmlReader reader = new XmlTextReader(textReader))
				{
					((XmlTextReader)reader).Normalization = false;
					((XmlTextReader)reader).DtdProcessing = DtdProcessing.Prohibit;
					var resultObject = serializer.ReadObject(reader);

					// A null or non-T result yields null rather than a cast exception.
					if (resultObject is T)
						result = (T)resultObject;
					else
						result = null;
				}
			}

			return result;
		}

		/// <summary>
		/// 把对象序列化为XML
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public static string Serialize<T>(T obj) where T : class
		{
			return Serialize<T>(obj, null, false);
		}

		/// <summary>
		/// 把对象序列化为XML
		/// </summary>
		/// <param name="obj">序列化的对象</param>
		/// <param name="knownTypes">序列化时会用到的动态类型，比如D派生自C，且D满足序列化支持，此时对D序列化时，传的type参数为typeof(C)，则此处的dynamicType可以传入typeof(D)。如果无动态类型，则传入null</param>
		/// <param name="indent">序列化时是否缩进</param>
		/// <returns></returns>
		public static string Serialize<T>(T obj, Type[] knownTypes, bool indent = false) where T : class
		{
			DataContractSerializer serializer;
			if (knownTypes != null)
				serializer = new DataContractSerializer(typeof(T), knownTypes);
			else
				serializer = new DataContractSerializer(typeof(T));

			using (StringWriter stringWriter = new StringWriter())
			{
				// Writer settings omit the XML declaration and duplicate namespace declarations
				// and leave newlines in values untouched; indentation follows the indent argument.
				using (System.Xml.XmlWriter voteXmlWriter = System.Xml.XmlWriter.Create(stringWriter,
					new System.Xml.XmlWriterSettings
					{
						NewLineHandling = NewLineHandling.None,
						NamespaceHandling = NamespaceHandling.OmitDuplicates,
						OmitXmlDeclaration = true,
						Indent = indent
					}))
				{
					serializer.WriteObject(voteXmlWriter, obj);
					// Flushing before reading the StringWriter puts all buffered output in the
					// string, since the return happens before the writer is disposed.
					voteXmlWriter.Flush();
					return stringWriter.ToString();
				}
			}
		}
		#endregion XML序列化

		/// <summary>
		/// 把对象序列化为格式化的XML
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public static string SerializeIndented<T>(T obj) where T : class
		{
			// Same as Serialize with no known types, but with indented output.
			return Serialize<T>(obj, null, true);
		}
	}
}
