/*
 * Frames a Message as XML for transport. WriteMessage emits a Message wrapper holding header
 * elements and then the XmlSerializer output of the concrete message, and ReadMessage reverses
 * this. The Type header names the concrete type, which ReadMessage needs before it can build a
 * serializer for the body, so headers are written ahead of the body. Both methods share only the
 * writer settings and namespace table built in the constructor.
 */
using System;
using System.Text;

namespace App.Persistence
{
    using IXLAVO.ORM;
    using IXLAVO.Util;
    using System.IO;
    using System.Xml;
    using System.Xml.Serialization;
    sealed class MessageXmlSerializer
    {
        private XmlWriterSettings m_writerSettings;
        private XmlSerializerNamespaces m_namespaces;

        public MessageXmlSerializer()
        {
            m_writerSettings = new XmlWriterSettings();
            // With no XML declaration, the output is a bare element that can be stored as a blob.
            m_writerSettings.OmitXmlDeclaration = true;
            m_writerSettings.Indent = false;
            m_writerSettings.Encoding = Encoding.UTF8;
            // Characters outside the XML range are written without an exception.
            m_writerSettings.CheckCharacters = false;

            m_namespaces = new XmlSerializerNamespaces();
            // Mapping an empty prefix to an empty namespace keeps XmlSerializer from adding its
            // default xsi and xsd declarations to the body element.
            m_namespaces.Add(string.Empty, string.Empty);
        }

        public void WriteMessage(Stream destinationStream, Message msg)
        {


            XmlSerializer xs = new XmlSerializer(msg.GetType());

            // The stream stays open after the writer is disposed, since CloseOutput defaults to
            // false, so a MemoryStream can still be read afterwards.
            using (XmlWriter writer = XmlWriter.Create(destinationStream, this.m_writerSettings))
            {
                writer.WriteStartElement("Message");
                writer.WriteElementString("ID", msg.ID.ToString());

                // Optional headers are written only when set. Guid.Empty, null and empty strings
                // are left out, and ReadMessage then keeps whatever the body held for them.
                if (msg.RequestID != Guid.Empty) writer.WriteElementString("RequestID", msg.RequestID.ToString());
                if (msg.Sender != null && msg.Sender.Length > 0) writer.WriteElementString("Sender", msg.Sender);
                if (msg.Target != null && msg.Target.Length > 0) writer.WriteElementString("Target", msg.Target);
                writer.WriteElementString("Type", ReflectionHelper.GetShortAssemblyQualifiedTypeName(msg.GetType()));


                xs.Serialize(writer, msg, m_namespaces);
                writer.WriteEndElement();
            }
        }

        public Message ReadMessage(Stream sourceStream)
        {
            XmlReader reader = XmlReader.Create(sourceStream);
            // Consumes the outer Message start tag, leaving the reader on the first header.
            reader.ReadStartElement();
            string sID          = null;
            string sRequestID   = null;
            string sSender      = null;
            string sTarget      = null;
            Type msgType        = null;


            bool trg = false;
            do
            {
                trg = false;
                // Headers are accepted in any order, and ReadElementString moves past each one.
                // The loop stops at the first unlisted element name, which is taken as the body.
                switch (reader.Name)
                {
                    case "ID":
                        sID = reader.ReadElementString();
                        trg = true;
                        break;
                    case "RequestID":
                        sRequestID = reader.ReadElementString();
                        trg = true;
                        break;
                    case "Sender":
                        sSender = reader.ReadElementString();
                        trg = true;
                        break;
                    case "Target":
                        sTarget = reader.ReadElementString();
                        trg = true;
                        break;
                    case "Type":
                        msgType = Type.GetType(reader.ReadElementString());
                        trg = true;
                        break;
                }

            } while (trg);


            // Type.GetType returns null for a name it cannot resolve, and that is rejected here
            // together with types that do not derive from Message.
            if (msgType == null || !typeof(Message).IsAssignableFrom(msgType))
                throw new InvalidDataException("Message type is missing or does not derive from Message");

            XmlSerializer xs = new XmlSerializer(msgType);
            Message msg = (Message)xs.Deserialize(reader);
            reader.ReadEndElement();

            // Header values are applied after deserialization, so they override the body's fields.
            // ID is required, because new Guid throws on a null string.
            msg.ID = new Guid(sID);
            if (sRequestID != null) msg.RequestID = new Guid(sRequestID);
            if (sSender != null) msg.Sender = sSender;
            if (sTarget != null) msg.Target = sTarget;


            return msg;
        }
    }

}
