/*
 * Builds and queries a precomputed table of who may do what to which access-control entity.
 * LoadPermissions walks each root container's permission rows, recursing through nested permission
 * groups and expanding lists, areas and locations into their doors, and records one PermissionRule
 * per (root EntityID, entity+action) pair. Each rule collects deny and grant qualifier chains, is
 * applied, and is then indexed both by holder ID and by entity+action. HasPermission answers a
 * live check against one container's own rows, consulting the precomputed group rules for group
 * rows, so LoadPermissions must run before group rows can grant anything.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Common.Permissions;
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects.Reports;
using IXLAVO.Logging;
using IXLAVO.ORM;
using System.Linq;

namespace Singletons
{
    public partial class PermissionResolver
    {
        /// <summary>
        /// Maps an area ID to every door naming that area as its entry or second entry area; filled
        /// by PreloadDoorLookups and read when an area or location row expands to doors.
        /// </summary>
        private Dictionary<long, List<Door>> entry_door_lookup;
        /// <summary>
        /// Same as entry_door_lookup but for exit and second exit areas, so a door may appear under
        /// two IDs in each map.
        /// </summary>
        private Dictionary<long, List<Door>> exit_door_lookup;

        /// <summary>
        /// Holder EntityID to its rules keyed by entity+action; filled only at the end of
        /// LoadPermissions and appended to, not cleared, on later calls.
        /// </summary>
        public Dictionary<long, ValueMap<EntityActionKey>> EntityActionsById = new Dictionary<long, ValueMap<EntityActionKey>>();
        /// <summary>
        /// Inverse index of EntityActionsById: entity+action to the holder IDs that have a
        /// surviving rule for it.
        /// </summary>
        public Dictionary<EntityActionKey, ValueMap<long>> IdsByEntityAction = new Dictionary<EntityActionKey, ValueMap<long>>();
        /// <summary>
        /// The master table: one rule per (root container EntityID, entity+action), created on
        /// first hit in record_permission and shared by every later row that maps to the same key.
        /// </summary>
        public Dictionary<Tuple<long, EntityActionKey>, PermissionRule> EntriesByKey = new Dictionary<Tuple<long, EntityActionKey>, PermissionRule>();

        /// <summary>
        /// This excludes all of the Permissions that the Controller doesn't explicitly mention in its Permissions tree.
        /// </summary>
        public bool ExcludeNotInControllerPermissions
        {
            get;set;
        }

        /// <summary>
        /// Tests to see if a <see cref="IPermissionContainer"/> has a permission
        /// </summary>
        /// <param name="permissionContainer"><see cref="IPermissionContainer"/> you want to test</param>
        /// <param name="searchEntity">The item you are looking for</param>
        /// <param name="action"><see cref="PermissionAction"/> you are searching for</param>
        /// <param name="limiter">Decides which qualified permissions apply</param>
        /// <returns>If this container has permission to the searchEntity</returns>
        public bool HasPermission(IPermissionContainer permissionContainer, Entity searchEntity, PermissionAction action, EntityStatusChecker limiter)
        {
            bool has_permission = false;
            PermissionRule rule;

            // Rows with no target are ignored entirely, so they can neither grant nor deny.
            var workingPermissions = permissionContainer.PermissionRows.Where(p => p.What != null);

            foreach (PermissionQPair item in workingPermissions)
            {
                // A direct match on the target's ID is checked first; if the action does not
                // match, the row still falls through to the list and group checks below.
                if (item.What.ID == searchEntity.ID)
                {
                    if (MatchesAction(item, action))
                    {
                        // A row whose qualifier the limiter rejects is skipped outright, so an
                        // inactive deny never blocks a grant from another row.
                        if (!limiter.IsAllowed(item.When, item.Invert)) { continue; }

                        // Deny wins immediately: one active matching deny returns false even if an
                        // earlier row already granted.
                        if (item.Deny)
                        {
                            return false;
                        }
                        has_permission = true;
                        // Skips the list and group checks for a row that already matched directly,
                        // so the same row is not counted twice.
                        continue;
                    }
                }

                // A list row applies when the searched entity is an instance of the list's item
                // type, not when it is actually one of the list's items.
                if (item.What is IListEntity)
                {
                    if ((item.What as IListEntity).ItemType.IsInstanceOfType(searchEntity))
                    {
                        if (MatchesAction(item, action))
                        {
                            if (limiter.IsAllowed(item.When, item.Invert))
                            {
                                if (item.Deny)
                                {
                                    return false;
                                }
                                has_permission = true;
                            }
                        }
                    }
                }
                else if (item.What is PermissionGroup)
                {
                    if (!limiter.IsAllowed(item.When, item.Invert)) { continue; }

                    var group_rules = new List<PermissionRule>();

                    // Group rows are not expanded here; they reuse the rule recorded under the
                    // group's ID by LoadPermissions, so if no container with that EntityID was
                    // loaded this lookup finds nothing.
                    if (EntriesByKey.TryGetValue(Tuple.Create(item.What.ID, new EntityActionKey(searchEntity, action)), out rule))
                    {
                        group_rules.Add(rule);
                    }

                    // Read on a door is widened to its Entry and Exit rules, because
                    // handlePermissionPair records doors only under those actions and never under
                    // Read.
                    if (action == PermissionAction.Read && searchEntity is Door)
                    {
                        if (EntriesByKey.TryGetValue(Tuple.Create(item.What.ID, new EntityActionKey(searchEntity, PermissionAction.Entry)), out rule))
                        {
                            group_rules.Add(rule);
                        }
                        if (EntriesByKey.TryGetValue(Tuple.Create(item.What.ID, new EntityActionKey(searchEntity, PermissionAction.Exit)), out rule))
                        {
                            group_rules.Add(rule);
                        }
                    }

                    // Likewise Read on an area also consults Arm and DisArm, since areas are
                    // recorded only under those actions.
                    if (action == PermissionAction.Read && searchEntity is Area)
                    {
                        if (EntriesByKey.TryGetValue(Tuple.Create(item.What.ID, new EntityActionKey(searchEntity, PermissionAction.Arm)), out rule))
                        {
                            group_rules.Add(rule);
                        }
                        if (EntriesByKey.TryGetValue(Tuple.Create(item.What.ID, new EntityActionKey(searchEntity, PermissionAction.DisArm)), out rule))
                        {
                            group_rules.Add(rule);
                        }
                    }

                    // For example, with an Entry rule granted and an Exit rule denied for the
                    // current limiter, the Exit deny returns false whatever order the rules were
                    // added in.
                    foreach (var group_rule in group_rules)
                    {
                        if (group_rule.DenyWhen.HasAnyMatch(limiter))
                        {
                            return false;
                        }
                        if (group_rule.IfNotDeniedGrantWhen.HasAnyMatch(limiter))
                        {
                            has_permission = true;
                        }
                    }
                }
            }

            return has_permission;
        }

        /// <summary>
        /// Maps an action to the matching flag on the row; any action not listed here, such as one
        /// added later to the enum, is treated as allowed by every row.
        /// </summary>
        public static bool MatchesAction(PermissionQPair pair, PermissionAction action)
        {
            switch (action)
            {
                case PermissionAction.Arm:
                    return pair.Arm;
                case PermissionAction.DisArm:
                    return pair.Disarm;
                case PermissionAction.Entry:
                    return pair.DoorEntryPermitted;
                case PermissionAction.Exit:
                    return pair.DoorExitPermitted;
                case PermissionAction.Read:
                    return pair.ReadAccess;
                default:
                    return true;
            }
        }

        /// <summary>
        /// The order matters: door lookups must exist before rows are expanded, every rule must be
        /// applied before emptiness is tested, and the indexes are built last from the pruned
        /// table.
        /// </summary>
        public void LoadPermissions(ISession db, List<IPermissionContainer> userGroupReports, Action<string> WriteStatus = null)
        {
            ListCache list_cache = new ListCache(db);

            if (WriteStatus != null) WriteStatus(LanguageManager.Instance.GetTokenOrFallback(3465));

            // Load up the Doors for each Area and Location
            PreloadDoorLookups(db, list_cache);

            if (WriteStatus != null) WriteStatus(LanguageManager.Instance.GetTokenOrFallback(3469));

            foreach (var searchUserGroup in userGroupReports)
            {
                // Cycle detection is per root: the root's own ID is seeded so a group that refers
                // back to the root is reported as a loop rather than followed.
                HashSet<long> seen = new HashSet<long>();
                seen.Add(searchUserGroup.EntityID);

                ComputeReportFromEntity(searchUserGroup, searchUserGroup, seen, new List<QualEntity>(), ForMessage($"while processing Usergroup"));
            }

            if (WriteStatus != null) WriteStatus(LanguageManager.Instance.GetTokenOrFallback(3477));

            var empty_user_entries = new List<Tuple<long, EntityActionKey>>();

            foreach (var entry in EntriesByKey)
            {
                var rule = entry.Value;
                // Apply runs on every rule, group or user, before the empty-grant test below reads
                // IfNotDeniedGrantWhen.
                rule.Apply();

                // Only user rules with no possible grant are pruned; group rules are kept even
                // when empty because HasPermission still reads their DenyWhen.
                if (rule.Who is User)
                {
                    if (rule.IfNotDeniedGrantWhen.IsEmpty)
                    {
                        empty_user_entries.Add(entry.Key);
                    }
                }
            }

            if (WriteStatus != null) WriteStatus(LanguageManager.Instance.GetTokenOrFallback(3491));

            // Removal is done after the loop because a Dictionary cannot be changed while it is
            // being enumerated.
            foreach (var key in empty_user_entries)
            {
                EntriesByKey.Remove(key);
            }

            if (WriteStatus != null) WriteStatus(LanguageManager.Instance.GetTokenOrFallback(3495));

            foreach (var report in EntriesByKey.Values)
            {
                if (!EntityActionsById.TryGetValue(report.Who.EntityID, out ValueMap<EntityActionKey> by_action))
                {
                    EntityActionsById[report.Who.EntityID] = by_action = new ValueMap<EntityActionKey>();
                }
                by_action.Put(report.What, report);

                if (!IdsByEntityAction.TryGetValue(report.What, out ValueMap<long> by_id))
                {
                    IdsByEntityAction[report.What] = by_id = new ValueMap<long>();
                }
                by_id.Put(report.Who.EntityID, report);
            }
        }

        /// <summary>
        /// Loads every door once and files it under each non-null area it names, so an area or
        /// location expands to its doors with a single dictionary lookup.
        /// </summary>
        void PreloadDoorLookups(ISession db, ListCache list_cache)
        {
            entry_door_lookup = new Dictionary<long, List<Door>>();
            exit_door_lookup = new Dictionary<long, List<Door>>();

            foreach (var door in db.CreateQuery<Door>().ToList())
            {
                if (door.Areas.EntryArea != null)
                {
                    append_lookup(door.Areas.EntryArea, door, entry_door_lookup);
                }

                if (door.Areas.ExitArea != null)
                {
                    append_lookup(door.Areas.ExitArea, door, exit_door_lookup);
                }

                if (door.Areas.SecondEntryArea != null)
                {
                    append_lookup(door.Areas.SecondEntryArea, door, entry_door_lookup);
                }

                if (door.Areas.SecondExitArea != null)
                {
                    append_lookup(door.Areas.SecondExitArea, door, exit_door_lookup);
                }
            }
        }

        /// <summary>
        /// Creates the list for a key on first use; a door is added again if it names the same area
        /// twice.
        /// </summary>
        void append_lookup(Entity key, Door door, Dictionary<long, List<Door>> lookup)
        {
            if (!lookup.TryGetValue(key.ID, out List<Door> list))
            {
                lookup[key.ID] = list = new List<Door>();
            }
            list.Add(door);
        }

        /// <summary>
        /// Depth-first walk of one root's rows; seen and parentQuals act as a stack that is pushed
        /// before each nested group and popped after it, so sibling groups do not see each other's
        /// qualifiers.
        /// </summary>
        void ComputeReportFromEntity(IPermissionContainer rootContainer, IPermissionContainer container, HashSet<long> seen, List<QualEntity> parentQuals, string logHeader)
        {
            var container_perms = container.PermissionRows;

            // Rows that are inverted with no time qualifier are skipped, as are rows with no
            // target.
            foreach (var perm in container_perms.Where(p => p.What != null && (p.When != null || !p.Invert)))
            {
                if (ExcludeNotInControllerPermissions && !perm.BelongsInControllers())
                {
                    continue;
                }

                if (perm.What is PermissionGroup)
                {
                    var asPerm = perm.What as PermissionGroup;
                    // A group already on the current path is logged and not entered, which stops
                    // infinite recursion; the same group reached by two separate paths is still
                    // walked twice.
                    if (seen.Contains(asPerm.ID))
                    {
                        Log.Write(LogLevel.Warning, "Detected permission group loop though {0} ({1}) {2}", asPerm.Name, asPerm.ToString(), logHeader);
                    }
                    else
                    {
                        seen.Add(asPerm.ID);
                        parentQuals.Add(new QualEntity(perm.When, perm.Invert));

                        // Only warns and keeps recursing; with a user-group root seeded in seen,
                        // the count reaches 5 when the fourth nested group is entered, and with a
                        // group root, 4 when the third is entered.
                        if ((seen.Count == 4 && rootContainer is PermissionGroup) || (seen.Count == 5 && !(rootContainer is PermissionGroup)))
                        {
                            Log.Write(LogLevel.Warning, "Detected permission group recursion around {0} ({1}) {2}", asPerm.Name, asPerm.ToString(), logHeader);
                        }

                        ComputeReportFromEntity(rootContainer, asPerm, seen, parentQuals, string.Format("{0} -> {1}", logHeader, asPerm.ToString()));

                        // Undoes the push above in reverse order so the caller's stack is
                        // unchanged after the nested walk.
                        parentQuals.RemoveAt(parentQuals.Count - 1);
                        seen.Remove(asPerm.ID);
                    }
                }
                else
                {
                    if (perm.What is IListEntity)
                    {
                        var as_list = perm.What as IListEntity;
                        // Lists of entities are expanded item by item and each item is recorded
                        // separately; lists of non-entities fall through and are recorded as the
                        // list itself.
                        if (typeof(Entity).IsAssignableFrom(as_list.ItemType))
                        {
                            foreach (var searchEntity in as_list.Items.OfType<Entity>())
                            {
                                handlePermissionPair(rootContainer, searchEntity, parentQuals, perm, string.Format("{0} -> {1}", logHeader, perm.What.ToString()));
                            }
                            continue;
                        }
                    }

                    handlePermissionPair(rootContainer, perm.What, parentQuals, perm, logHeader);
                }
            }
        }

        /// <summary>
        /// Turns one row and its target into rule entries for the root, using the qualifier path
        /// from the root down to this row.
        /// </summary>
        void handlePermissionPair(IPermissionContainer rootContainer, Entity entity, List<QualEntity> parentQuals, PermissionQPair perm, string logHeader)
        {
            // A fresh copy is taken because parentQuals is popped by the caller after recursion
            // and must not alter entries already recorded.
            var qual_list = new List<QualEntity>();
            qual_list.AddRange(parentQuals);
            qual_list.Add(new QualEntity(perm.When, perm.Invert));

            bool deny = perm.Deny;

            // Doors get only Entry and Exit entries and return early, so no Read entry is ever
            // recorded for a door.
            if (entity is Door)
            {
                if (perm.DoorEntryPermitted)
                {
                    record_permission(deny, logHeader, rootContainer, entity, qual_list, PermissionAction.Entry);
                }
                if (perm.DoorExitPermitted)
                {
                    record_permission(deny, logHeader, rootContainer, entity, qual_list, PermissionAction.Exit);
                }
                if (perm.DoorExitPermitted)
                {
                    record_permission(deny, logHeader, rootContainer, entity, qual_list, PermissionAction.Exit);
                }
                return;
            }

            // Example: an area row with Arm and IncludesDoors set, for an area that is the entry
            // area of door D, records Arm on the area and Entry on D; the area itself gets no Read
            // entry.
            if (entity is Area)
            {
                if (perm.Arm)
                {
                    record_permission(deny, logHeader, rootContainer, entity, qual_list, PermissionAction.Arm);
                }
                if (perm.Disarm)
                {
                    record_permission(deny, logHeader, rootContainer, entity, qual_list, PermissionAction.DisArm);
                }
                if (perm.IncludesDoors)
                {
                    // Area doors are added only when IncludesDoors is set on the row.
                    if (entry_door_lookup.ContainsKey(entity.ID))
                    {
                        foreach (var door in entry_door_lookup[entity.ID])
                        {
                            record_permission(deny, logHeader, rootContainer, door, qual_list, PermissionAction.Entry);
                        }
                    }
                    if (exit_door_lookup.ContainsKey(entity.ID))
                    {
                        foreach (var door in exit_door_lookup[entity.ID])
                        {
                            record_permission(deny, logHeader, rootContainer, door, qual_list, PermissionAction.Exit);
                        }
                    }
                }
                return;
            }

            // A location always expands to the doors filed under its ID and then falls through, so
            // it also gets a Read entry for itself.
            if (entity is Location)
            {
                if (entry_door_lookup.ContainsKey(entity.ID))
                {
                    foreach (var door in entry_door_lookup[entity.ID])
                    {
                        record_permission(deny, logHeader, rootContainer, door, qual_list, PermissionAction.Entry);
                    }
                }
                if (exit_door_lookup.ContainsKey(entity.ID))
                {
                    foreach (var door in exit_door_lookup[entity.ID])
                    {
                        record_permission(deny, logHeader, rootContainer, door, qual_list, PermissionAction.Exit);
                    }
                }
            }

            // Every other entity type is recorded only as Read.
            record_permission(deny, logHeader, rootContainer, entity, qual_list);
        }

        /// <summary>
        /// Finds or creates the shared rule for this root and entity+action, then adds the
        /// qualifier chain to its deny or grant side along with the path text for logging.
        /// </summary>
        void record_permission(bool deny, string logHeader, IPermissionContainer rootContainer, Entity entity, List<QualEntity> qualList, PermissionAction action = PermissionAction.Read)
        {
            var action_key = new EntityActionKey(entity, action);
            var entry_key = Tuple.Create(rootContainer.EntityID, action_key);

            if (!EntriesByKey.TryGetValue(entry_key, out PermissionRule rule))
            {
                rule = new PermissionRule
                {
                    Who = rootContainer,
                    What = action_key
                };
                EntriesByKey.Add(entry_key, rule);
            }

            // Deny and grant chains accumulate separately on one rule, so a single deny row and
            // several grant rows for the same key all end up on that one rule.
            var summary = deny ? rule.DenyWhen : rule.IfNotDeniedGrantWhen;
            summary.AddEntry(new QualEntityList(qualList));
            summary.Names.Add(logHeader);
        }

        /// <summary>
        /// Reads all door, area, auxiliary, lift car, lift floor, permission group and location
        /// rows once when constructed.
        /// </summary>
        private class ListCache
        {
            private List<DoorList> doorLists;
            private List<AreaList> areaLists;
            private List<AuxiliaryList> auxiliaryLists;
            private List<LiftCarList> liftCarLists;
            private List<LiftFloorList> liftFloorLists;
            private List<PermissionGroup> permissionGroups;
            private List<Location> locations;

            public ListCache(ISession db)
            {
                doorLists = db.CreateQuery<DoorList>().ToList();
                areaLists = db.CreateQuery<AreaList>().ToList();
                auxiliaryLists = db.CreateQuery<AuxiliaryList>().ToList();
                liftCarLists = db.CreateQuery<LiftCarList>().ToList();
                liftFloorLists = db.CreateQuery<LiftFloorList>().ToList();
                permissionGroups = db.CreateQuery<PermissionGroup>().ToList();
                locations = db.CreateQuery<Location>().ToList();
            }
        }
    }
}
