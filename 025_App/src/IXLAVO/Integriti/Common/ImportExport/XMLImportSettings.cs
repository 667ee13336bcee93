/*
 * Import settings for XML templates, carrying lists of site, controller and per-type mappings. The
 * constructor creates all three lists empty so callers can add to them at once.
 */
using App.Mqtt;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Common.ImportExport
{
    public class XMLImportSettings : ImportSettings
    {
        public XMLImportSettings() : base()
        {
            this.SiteMapping = new List<SiteMapping>();
            this.ControllerMapping = new List<ControllerMapping>();
            this.TypeImportSettings = new List<TypeImportSettings>();
        }
        /// <summary>
        /// Fixed and computed, so it is kept out of the XML.
        /// </summary>
        [XmlIgnore]
        public override ImportTypes ImportType => ImportTypes.XMLTemplate;

        public List<SiteMapping> SiteMapping { get; set; }
        public List<ControllerMapping> ControllerMapping { get; set; }
        public List<TypeImportSettings> TypeImportSettings { get; set; }
    }
}
