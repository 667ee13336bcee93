/*
 * Converts between objects and XML strings with XmlSerializer, taking a serializer from
 * SerializerFactory when extra types are given and creating a fresh one otherwise. Serializer and
 * reader exceptions are not caught here and reach the caller.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;

namespace Utilities
{
    public static class XmlHelper
    {
        #region Deserialize

        public static T FromXml<T>(string xml) where T : class => FromXml<T>(xml, null);
        
        public static T FromXml<T>(string xml, Type[] extraTypes) where T : class
        {
            // Null or empty input yields null without creating a serializer.
            if (String.IsNullOrEmpty(xml))
                return null!;

            var serializer = extraTypes != null && extraTypes.Any() ? SerializerFactory.GetSerializer(typeof(T), extraTypes) : new XmlSerializer(typeof(T));
            T result = null;

            // The reader rejects any DTD and has no resolver, so external resources are not
            // fetched; a document that contains a DTD makes Deserialize throw.
            using (TextReader textReader = new StringReader(xml))
            {
                using XmlTextReader xmlReader = new XmlTextReader(textReader)
                {
                    Normalization = false,
                    DtdProcessing = DtdProcessing.Prohibit,
                    XmlResolver = null
                };

                var deserialized = serializer.Deserialize(xmlReader);

                // Any deserialized object that is not a T gives null instead of a cast exception.
                if (deserialized is T typed)
                {
                    result = typed;
                }
                else
                {
                    result = null;
                }
            }

            return result;
        }

        #endregion

        #region Serialize

        public static string ToXml<T>(T value) where T : class => ToXml<T>(value, null, false);

        public static string ToXml<T>(T value, Type[] extraTypes, bool indent = false) where T : class
        {
            var serializer = extraTypes != null && extraTypes.Any() ? SerializerFactory.GetSerializer(typeof(T), extraTypes) : new XmlSerializer(typeof(T));

            using StringWriter stringWriter = new StringWriter();
            // The output carries no XML declaration, so it begins directly with the root element;
            // indentation is on only when requested, as ToIndentedXml does.
            using var xmlWriter = XmlWriter.Create(stringWriter, new XmlWriterSettings() { NewLineHandling = NewLineHandling.None, OmitXmlDeclaration = true, Indent = indent });

            serializer.Serialize(xmlWriter, value);
            return stringWriter.ToString();
        }

        public static string ToIndentedXml<T>(T value) where T : class => ToXml<T>(value, null, true);

        #endregion
    }
}
