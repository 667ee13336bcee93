/*
 * Links a source site keyword to a destination one. Each object setter mirrors the keyword's ID
 * into an integer property, so the mapping is serialized to XML as IDs only.
 */
using App.Mqtt;
using IXLAVO.Integriti.DbObjects;
using System.Xml.Serialization;

namespace IXLAVO.Integriti.Common.ImportExport
{
    public class SiteMapping
    {
        public SiteMapping(SiteKeyword source, SiteKeyword destination)
        {
            SourceSite = source;
            DestinationSite = destination;
        }

        public SiteMapping()
        {

        }

        private SiteKeyword m_sourceSite;
        [XmlIgnore]
        public SiteKeyword SourceSite
        {
            get { return m_sourceSite; }
            set { m_sourceSite = value; SourceSiteId = value == null ? 0 : value.ID; }
        }
        private SiteKeyword m_destinationSite;
        [XmlIgnore]
        public SiteKeyword DestinationSite
        {
            get { return m_destinationSite; }
            set { m_destinationSite = value; DestinationSiteId = value == null ? 0 : value.ID; }
        }

        /// <summary>
        /// Setting these IDs directly leaves the keyword objects unchanged, so the two can
        /// disagree.
        /// </summary>
        public int SourceSiteId { get; set; }
        public int DestinationSiteId { get; set; }
    }
}
