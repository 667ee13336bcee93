/*
 * String extension methods that turn objects into XML and back with XmlSerializer. When extra
 * types are given, the serializer comes from TypeSetKeyCache for the root and extra types;
 * otherwise a new XmlSerializer for T is built on each call. Output omits the XML declaration, and
 * SerializeItemForHumans differs only by indenting.
 */
using IXLAVO.Util.Serialization;
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
#nullable enable
namespace IXLAVO.Util
{
    public static class SerializeHelper
    {

        public static T DeserializeItem<T>(this string xmlString) where T : class
        {
            return DeserializeItem<T>(xmlString, null);
        }
        /// <summary>
        /// A null or empty string gives null. A root element that deserializes to something other
        /// than T also gives null instead of throwing. Malformed XML still throws from Deserialize.
        /// </summary>
        public static T DeserializeItem<T>(this string xmlString, Type[]? extraTypes) where T : class
        {
            if (string.IsNullOrEmpty(xmlString))
            {
                return default(T);
            }

            XmlSerializer serializer;
            if (extraTypes != null && extraTypes.Any())
            {
                serializer = TypeSetKeyCache.GetSerializer(typeof(T), extraTypes);
            }
            else
            {
                serializer = new XmlSerializer(typeof(T));
            }
            T result;
            result = default(T);
            using (var stringReader = new StringReader(xmlString))
            {
                using (var xmlReader = new XmlTextReader(stringReader))
                {
                    // With normalization off, carriage returns and attribute whitespace are read
                    // as written, matching NewLineHandling.None on the write side. A null
                    // XmlResolver stops the reader from fetching resources the document refers to.
                    xmlReader.Normalization = false;
                    xmlReader.XmlResolver = null;
                    var deserialized = serializer
                        .Deserialize(xmlReader);
                    if (deserialized is T)
                    {
                        result = (T)deserialized;
                    }
                    else
                    {
                        result = default(T);
                    }
                }
            }
            return result;
        }

        public static string SerializeItem<T>(this T item) where T : class
        {
            return SerializeItem(item, null, false);
        }
        /// <summary>
        /// The serializer is built for the static type T, so an instance of a derived type is only
        /// handled when that type is listed in extraTypes.
        /// </summary>
        public static string SerializeItem<T>(this T item, Type[]? extraTypes, bool indent = false)  where T : class
        {
            XmlSerializer xmlSerializer;
            if (extraTypes != null && extraTypes.Any())
            {
                xmlSerializer = TypeSetKeyCache.GetSerializer(typeof(T), extraTypes);
            }
            else
            {
                xmlSerializer = new XmlSerializer(typeof(T));
            }
            using (var stringWriter = new StringWriter())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(stringWriter, new XmlWriterSettings() { NewLineHandling = NewLineHandling.None, OmitXmlDeclaration = true, Indent = indent }))
                {
                    xmlSerializer.Serialize(xmlWriter, item);
                    return stringWriter.ToString();
                }
            }
        }
        public static string SerializeItemForHumans<T>(this T item) where T : class
        {
            return SerializeItem(item, null, true);
        }
    }//SerialHelper
}//Namespace
