using System.IO;
using System.Xml.Serialization;
using IXLAVO.Integriti.Common.ImportExport;

namespace Singletons
{
    /// <summary>Reads the XML import settings (site/controller mappings, per-type settings) of an export.</summary>
    public class SettingsDeserializer
    {
        public XMLImportSettings Settings { get; private set; }

        public void Load(Stream stream)
        {
            // Exports are written through the base type, which names its subclasses (XmlInclude).
            Settings = (XMLImportSettings)new XmlSerializer(typeof(ImportSettings)).Deserialize(stream);
        }
    }
}
