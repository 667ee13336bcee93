/*
 * Holds the plugin's cached Traka data in two containers. TrakaSystemData keeps the device
 * settings and string-keyed maps of item access groups, regions, cabinets, event definitions and
 * region-to-group links. TrakaStateData keeps a row version counter and a map from a long key to
 * CachedUserInfo. Each constructor creates every collection it owns, so a new instance starts with
 * empty maps and lists rather than nulls.
 */
using System.Collections.Generic;
using IXLAVO.Integration.Util;

namespace TrakaPlugin
{
    public class TrakaSystemData
    {
        public TrakaSystemData()
        {
            this.TrakaItemAccessGroupsMap = new XmlDictionary<string, TrakaItemAccessGroup>();
            this.TrakaRegionsMap = new XmlDictionary<string, TrakaRegion>();
            this.TrakaCabinetsMap = new XmlDictionary<string, TrakaCabinetSystem>();
            this.TrakaEventDefinitionMap = new XmlDictionary<string, TrakaEventDefinition>();
            // Only the outer map is created here; whoever adds a region key must also create the
            // List<string> stored under it.
            this.TrakaRegionToItemAccessGroupsMap = new XmlDictionary<string, List<string>>();
        }
        public TrakaDeviceData DeviceData { get; set; }

        public XmlDictionary<string, TrakaItemAccessGroup> TrakaItemAccessGroupsMap { get; set; }

        public XmlDictionary<string, TrakaRegion> TrakaRegionsMap { get; set; }

        public XmlDictionary<string, TrakaCabinetSystem> TrakaCabinetsMap { get; set; }

        public XmlDictionary<string, TrakaEventDefinition> TrakaEventDefinitionMap { get; set; }

        public XmlDictionary<string, List<string>> TrakaRegionToItemAccessGroupsMap { get; set; }
    }

    public class TrakaStateData
    {
        public TrakaStateData()
        {
            // A fresh state starts at row version 0.
            LastRowVersion = 0;
            TrakaUserMap = new XmlDictionary<long, CachedUserInfo>();
        }

        public long LastRowVersion { get; set; }

        public XmlDictionary<long, CachedUserInfo> TrakaUserMap { get; set; }
    }

    public class CachedUserInfo
    {
        public CachedUserInfo()
        {
            this.CardTemplateIDs = new List<long>();
            this.PermissionGroupIDs = new List<long>();
        }
        /// <summary>
        /// The constructor leaves TrakaID null and creates only the two ID lists.
        /// </summary>
        public string TrakaID { get; set; }

        public List<long> CardTemplateIDs { get; set; }

        public List<long> PermissionGroupIDs { get; set; }
    }
}
