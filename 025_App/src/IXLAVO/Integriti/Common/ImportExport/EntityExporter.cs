using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.XML;

namespace IXLAVO.Integriti.Common.ImportExport
{
    /// <summary>
    /// Writes entities to an export file: gzip-compressed XML, an &lt;Entities&gt; element holding
    /// each entity as DBObjectXMLSerializer writes it and a &lt;References&gt; list naming (Type, ID,
    /// Name) the sites and controllers the entities refer to, so that an import can map them onto
    /// its own sites and controllers by name (see DataImporter).
    /// </summary>
    public class EntityExporter
    {
        readonly DBObjectXMLSerializer m_serializer = new DBObjectXMLSerializer(null);
        readonly XElement m_root;
        readonly XElement m_references = new XElement("References");
        readonly Dictionary<string, DBObject> m_referenced = new Dictionary<string, DBObject>();
        readonly Dictionary<string, ControllerBase> m_controllers = new Dictionary<string, ControllerBase>();

        public EntityExporter(Guid exportId)
        {
            m_root = new XElement("Entities", new XAttribute("ExportId", exportId), m_references);
        }

        /// <summary>The controllers whose names are written when an entity refers to one of them.</summary>
        public void BuildControllerReferences(List<ControllerBase> controllers)
        {
            foreach (ControllerBase controller in controllers)
                m_controllers[Key(controller)] = controller;
        }

        public void Serialize(IEnumerable entities)
        {
            foreach (DBObject entity in entities)
            {
                XElement element = m_serializer.Serialize(entity, false);
                if (element == null)
                    continue;
                m_root.Add(element);
                if (entity is AbstractIntegritiObject integritiObject && integritiObject.Site != null)
                    AddReference(integritiObject.Site);
                if (entity is IControllerEntity controllerEntity && controllerEntity.Controller != null)
                    AddReference(controllerEntity.Controller);
                foreach (XElement reference in element.Descendants("Ref"))
                {
                    if (m_controllers.TryGetValue((string)reference.Attribute("Type") + ":" + (string)reference.Attribute("ID"), out ControllerBase controller))
                        AddReference(controller);
                }
            }
        }

        public void ExportFinalZipped(string fileName)
        {
            using (var file = File.Create(fileName))
            using (var zip = new GZipStream(file, CompressionMode.Compress))
                m_root.Save(zip);
        }

        /// <summary>Reads an export file, compressed or plain XML.</summary>
        public static XElement Read(Stream stream)
        {
            var buffer = new MemoryStream();
            stream.CopyTo(buffer);
            buffer.Position = 0;
            bool compressed = buffer.Length > 2 && buffer.GetBuffer()[0] == 0x1F && buffer.GetBuffer()[1] == 0x8B;
            using (Stream input = compressed ? new GZipStream(buffer, CompressionMode.Decompress) : (Stream)buffer)
                return XElement.Load(input);
        }

        void AddReference(DBObject referenced)
        {
            string key = Key(referenced);
            if (m_referenced.ContainsKey(key))
                return;
            m_referenced[key] = referenced;
            m_references.Add(new XElement("Ref",
                new XAttribute("Type", referenced.GetType().Name),
                new XAttribute("ID", referenced.GetIdentity()),
                new XAttribute("Name", (referenced as AbstractIntegritiObject)?.Name ?? (referenced as NavigationGroup)?.Name ?? "")));
        }

        static string Key(DBObject dbObject) => dbObject.GetType().Name + ":" + dbObject.GetIdentity();
    }
}
