/*
 * Turns a message into XML and back. The XML is a Message element whose first children hold the
 * ID, the optional RequestID, Sender and Target, and the type name, followed by the object's own
 * XmlSerializer output. ReadMessage uses the Type header to pick the serializer for the body, then
 * copies the header values onto the rebuilt object, so the header elements must come before the
 * body.
 */
using System;
using System.Text;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using IXLAVO.Util;

namespace App.Persistence
{
    sealed class MessageSerializer
    {
        /// <summary>
        /// Shared by every WriteMessage call: no XML declaration, no indentation, UTF-8, and
        /// CheckCharacters off so characters that XML does not allow are written without being
        /// checked.
        /// </summary>
        private XmlWriterSettings m_writerSettings;
        private XmlSerializerNamespaces m_namespaces;

        public MessageSerializer()
        {
            m_writerSettings = new XmlWriterSettings();
            m_writerSettings.OmitXmlDeclaration = true;
            m_writerSettings.Indent = false;
            m_writerSettings.Encoding = Encoding.UTF8;
            m_writerSettings.CheckCharacters = false;

            m_namespaces = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace makes XmlSerializer leave out its
            // default xsi and xsd declarations on the body element.
            m_namespaces.Add("", "");
        }

        public void WriteMessage(Stream stream, IXLAVO.ORM.Message message)
        {
            XmlSerializer serializer = new XmlSerializer(message.GetType());
            // CloseOutput keeps its default of false, so disposing the writer flushes it but
            // leaves the caller's stream open to be read back.
            using (XmlWriter writer = XmlWriter.Create(stream, m_writerSettings))
            {
                writer.WriteStartElement("Message");
                writer.WriteElementString("ID", message.ID.ToString());

                // An empty RequestID is not written; on reading, RequestID then keeps whatever
                // value the deserialized body holds.
                if (message.RequestID != Guid.Empty)
                {
                    writer.WriteElementString("RequestID", message.RequestID.ToString());
                }

                if (message.Sender != null && message.Sender.Length > 0)
                {
                    writer.WriteElementString("Sender", message.Sender);
                }

                if (message.Target != null && message.Target.Length > 0)
                {
                    writer.WriteElementString("Target", message.Target);
                }

                // This name is later passed to Type.GetType, so it must resolve on the reading
                // side or ReadMessage throws InvalidDataException.
                writer.WriteElementString("Type", ReflectionHelper.GetShortAssemblyQualifiedTypeName(message.GetType()));
                serializer.Serialize(writer, message, m_namespaces);
                writer.WriteEndElement();
            }
        }

        public IXLAVO.ORM.Message ReadMessage(Stream stream)
        {
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            readerSettings.CheckCharacters = false;
            XmlReader reader = XmlReader.Create(stream, readerSettings);
            reader.ReadStartElement();

            string strID = null;
            string strRequestID = null;
            string strSender = null;
            string strTarget = null;
            Type msgType = null;

            bool more = false;
            // Reads header elements in any order until it meets an element with another name,
            // which is taken as the body; that element is not consumed because no case matches and
            // more stays false.
            do
            {
                more = false;
                switch (reader.Name)
                {
                    case "ID":
                        strID = reader.ReadElementString();
                        more = true;
                        break;

                    case "RequestID":
                        strRequestID = reader.ReadElementString();
                        more = true;
                        break;

                    case "Sender":
                        strSender = reader.ReadElementString();
                        more = true;
                        break;

                    case "Target":
                        strTarget = reader.ReadElementString();
                        more = true;
                        break;

                    case "Type":
                        msgType = Type.GetType(reader.ReadElementString());
                        more = true;
                        break;
                }
            } while (more);


            // Type.GetType returns null for a name it cannot resolve, so this check covers both an
            // unknown name and a missing Type element.
            if (msgType == null || !typeof(IXLAVO.ORM.Message).IsAssignableFrom(msgType))
            {
                throw new InvalidDataException("Message type is missing or is not a message type");
            }

            XmlSerializer serializer = new XmlSerializer(msgType);
            IXLAVO.ORM.Message message = (IXLAVO.ORM.Message)serializer.Deserialize(reader);

            reader.ReadEndElement();

            // Header values are applied after deserialization and so replace any value the body
            // set for these properties; a missing ID element leaves strID null and new Guid then
            // throws.
            message.ID = new Guid(strID);

            if (strRequestID != null)
            {
                message.RequestID = new Guid(strRequestID);
            }

            if (strSender != null)
            {
                message.Sender = strSender;
            }

            if (strTarget != null)
            {
                message.Target = strTarget;
            }
            return message;
        }
    }
}
