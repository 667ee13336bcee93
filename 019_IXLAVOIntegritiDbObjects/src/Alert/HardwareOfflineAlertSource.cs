/*
 * Describes a module-offline alert source whose alert can be narrowed to chosen sites and LAN
 * modules, using fixed sets of trigger and restore transitions. Each filter list's setter also
 * rebuilds a hash set of the items' IDs for lookup by ID. Preconstructor assigns both lists
 * through their setters, so the ID sets exist from the start.
 */
using IXLAVO.ORM.Mapping;
using PostSharp.Aspects;
using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.Integriti.DbObjects.Alert
{
    [TypeId(AlertSourceConfig.AlertSourceType.ModuleOffline), Union]
    public class HardwareOfflineAlertSource : ReviewAlertSourceConfig
    {
        public static HashSet<ReviewBase.Transitions> TriggerCategories = new HashSet<ReviewBase.Transitions>() { ReviewBase.Transitions.ControllerDisconnected, ReviewBase.Transitions.ModuleLost };
        public static HashSet<ReviewBase.Transitions> RestoreCategories = new HashSet<ReviewBase.Transitions>() { ReviewBase.Transitions.ControllerConnected, ReviewBase.Transitions.ModuleRecovered };

        public HardwareOfflineAlertSource() { }

        public override AlertSourceType SourceType => AlertSourceType.ModuleOffline;

        /// <summary>
        /// Gives an empty set when SiteFilter is null, or else the set built at the last SiteFilter
        /// assignment. In the null case a new empty set is made on each read, so adding to it
        /// changes nothing.
        /// </summary>
        public HashSet<int> SiteFilterIDs => SiteFilter == null ? new HashSet<int>(): _SiteFilterIDs ?? new HashSet<int>();
        private HashSet<int> _SiteFilterIDs;
        private List<NavigationGroup> _sites;

        [ManyToMany("RefSiteEventSource", LocalColumnName = "AlertSourceConfig_ID", CascadeDelete = CascadeType.Cascade)]
        public List<NavigationGroup> SiteFilter
        {
            get
            {
                return _sites;
            }

            set
            {
                _sites = value;
                
                // The set is rebuilt only when the list is assigned. Items added to the list
                // afterwards do not show up in SiteFilterIDs, and a null list yields an empty set.
                _SiteFilterIDs = new HashSet<int>(_sites?.Select(z => z.ID) ?? new List<int>());
            }
        }

        public HashSet<long> LANModuleFilterIDs => LANModuleFilter == null ? new HashSet<long>() : _LANModuleFilterIDs ?? new HashSet<long>();
        private HashSet<long> _LANModuleFilterIDs;
        private List<LANModuleBase> _LANModuleItems;

        [ManyToMany("RefLanModuleEventSource", LocalColumnName = "AlertSourceConfig_ID", CascadeDelete = CascadeType.Cascade)]
        public List<LANModuleBase> LANModuleFilter
        {
            get
            {
                return _LANModuleItems;
            }

            set
            {
                _LANModuleItems = value;
                
                // Follows the same rule as SiteFilter, but with long IDs.
                _LANModuleFilterIDs = new HashSet<long>(_LANModuleItems?.Select(z => z.ID) ?? new List<long>());
            }
        }
        [Column]
        public bool GroupByModule { get; set; }

        protected override void Preconstructor()
        {
            base.Preconstructor();
            // Goes through the setters rather than the fields so that both ID sets get built.
            SiteFilter = new List<NavigationGroup>();
            LANModuleFilter = new List<LANModuleBase>();
        }

    }
}
