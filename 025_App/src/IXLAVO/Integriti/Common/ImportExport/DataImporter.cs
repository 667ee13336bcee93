using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Engine;

namespace IXLAVO.Integriti.Common.ImportExport
{
    /// <summary>
    /// Reads an entity export file (see EntityExporter) to set up its import: one
    /// TypeImportSettings for each type of entity in the file, and a site or controller mapping
    /// for each site and controller it refers to, to be matched with this system's own.
    /// </summary>
    public class DataImporter
    {
        public XMLImportSettings Settings { get; } = new XMLImportSettings();

        public void Initialise(Stream stream)
        {
            XElement root = EntityExporter.Read(stream);
            foreach (XElement reference in root.Elements("References").Elements("Ref"))
            {
                Type type = ORMTypeInfo.Get((string)reference.Attribute("Type"))?.Type;
                int id = int.Parse((string)reference.Attribute("ID"));
                string name = (string)reference.Attribute("Name");
                if (type == null)
                    continue;
                if (typeof(SiteKeyword).IsAssignableFrom(type))
                {
                    SiteKeyword site = NavigationGroup.DummySite<SiteKeyword>(id);
                    site.Name = name;
                    Settings.SiteMapping.Add(new SiteMapping(site, null));
                }
                else if (typeof(ControllerBase).IsAssignableFrom(type) && !type.IsAbstract)
                {
                    var controller = (ControllerBase)Activator.CreateInstance(type);
                    controller.ID = id;
                    controller.Name = name;
                    Settings.ControllerMapping.Add(new ControllerMapping(controller, null));
                }
            }
            foreach (string typeName in root.Elements().Where(e => e.Name != "References").Select(e => e.Name.LocalName).Distinct())
            {
                Type type = ORMTypeInfo.Get(typeName)?.Type;
                if (type != null)
                    Settings.TypeImportSettings.Add(new TypeImportSettings(type));
            }
        }
    }
}
