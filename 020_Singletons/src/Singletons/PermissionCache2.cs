/*
 * Keeps permission summaries, the precomputed allow and deny rules of each permission group, in a
 * size-bounded in-memory dictionary, and answers permission questions for containers from them. On
 * an application server with maintenance on, ClearSummaries loads door and list entities and
 * indexes them into area-to-door and list-membership maps. It then walks each managed group's rows
 * recursively with BuildSummary, saves the serialized result and queues the group id for a
 * broadcast invalidation message. HasPermission, EvaluateAction and GetActionConditions match each
 * container row against the entity, its list membership and the actions from WhatActionsFor, then
 * merge in the referenced group's summary from GetSummary, which falls back to the stored
 * serialized copy. Hit counts from GetSummary and LoadSummaries decide which summaries TrimCache
 * drops when the cache reaches its limit.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using System.IO;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.ORM;
using IXLAVO.Util.CompactSerializer;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace Singletons
{
    /// <summary>
    /// Threadsafe caching for <see cref="PermissionSummary"/> and its lookup lists.
    /// </summary>
    public class PermissionCache2
        : 
        IPermissionSummaryService, IDisposable
    {
        #region Variables

        /// <summary>
        /// Backing store for PermissionSummaryMaintenanceEnabled; the constructor sets it and
        /// ClearSummaries checks it before any rebuild.
        /// </summary>
        private bool 
            maintenanceEnabled;

        /// <summary>
        /// Upper bound on cached summaries. Zero or less means nothing is ever added to summaries
        /// by any of the three adding paths, and a trim cuts the cache back to half this value.
        /// </summary>
        private int 
            maxCachedSummaries;

        protected DatabaseManager 
            Context;

        /// <summary>
        /// Identifies this server both when selecting the groups it manages and as the origin of
        /// invalidation messages; Guid.Empty when the database manager has no server instance.
        /// </summary>
        private Guid 
            serverId;
        private Formatter 
            formatter;

        /// <summary>
        /// Cached summaries keyed by permission group id. ProcessGroups, LoadSummaries and
        /// GetSummary fill it; entries leave only through RefreshSummaries and Dispose.
        /// </summary>
        private ConcurrentDictionary<Int64, PermissionSummary> 
            summaries = new ConcurrentDictionary<Int64, PermissionSummary>();
        /// <summary>
        /// Lookup counts per group id, bumped by GetSummary and LoadSummaries even on misses and
        /// never reset; TrimCache evicts the cached ids with the lowest totals.
        /// </summary>
        private ConcurrentDictionary<Int64, Int32> 
            hitCounts = 
                new ConcurrentDictionary<Int64, Int32>();
        /// <summary>
        /// Maps each list id (area, door, auxiliary, lift car and lift floor lists) to the ids of
        /// its members; IndexEntities replaces it as a whole and IsItemOrInList reads it.
        /// </summary>
        private ConcurrentDictionary<Int64, HashSet<Int64>> 
            listItemCache = new ConcurrentDictionary<Int64, 
                HashSet<Int64>>();

        /// <summary>
        /// Area id to the doors that have it as entry or second entry area; WhatActionsFor turns
        /// each of these doors into an IsOff action.
        /// </summary>
        private ConcurrentDictionary<Int64, List<Int64>> 
            activatingDoorIds = new ConcurrentDictionary<Int64, List<Int64>>();
        /// <summary>
        /// Area id to the doors that have it as exit or second exit area; WhatActionsFor turns each
        /// of these doors into an IsOn action.
        /// </summary>
        private ConcurrentDictionary<Int64, List<Int64>>
            deactivatingDoorIds = new ConcurrentDictionary<Int64, List<Int64>>();

        /// <summary>
        /// Earliest time TrimCache may run again; MinValue lets the first trim happen as soon as
        /// the cache fills.
        /// </summary>
        private DateTimeOffset 
            nextTrim = DateTimeOffset.MinValue;

        /// <summary>
        /// Schedules PublishInvalidations after a save. Ids collect in pendingInvalidations until
        /// that call runs, so several saves made before it runs share one message.
        /// </summary>
        private ThrottledAction
            invalidationThrottle = new ThrottledAction(
                TimeSpan.FromSeconds(1d));
        /// <summary>
        /// Group ids saved since the last broadcast, guarded by pendingLock; being a set, a group
        /// saved twice is announced once.
        /// </summary>
        private HashSet<Int64>
            pendingInvalidations = new HashSet<Int64>();
        private object
            pendingLock = new object();
        #endregion

        #region Constructors

        /// <summary>
        /// Copies the server id, the cache size and the maintenance switch from the server instance
        /// into fields once, at construction.
        /// </summary>
        public PermissionCache2(
            DatabaseManager ProviderFactory)
        {
            Context = ProviderFactory;

            serverId
                = ProviderFactory.ServerInstance != null 
                    ? ProviderFactory.ServerInstance.ID : Guid.Empty;

            // Formatter
            formatter = new Formatter();
            // Serializes a blank summary into a throwaway stream; any exception is swallowed, so a
            // failure here does not stop construction.
            try
            {
                using (MemoryStream Stream = new MemoryStream())
                {
                    formatter.Serialize(Stream, new PermissionSummary());
                }
            }
            catch (Exception)
            {
            }
            
            // The cache size comes from the server instance, or is 100 when there is none.
            maxCachedSummaries
                = Context.ServerInstance != null 
                ? Context.ServerInstance.PermissionCacheSize : 100;

            // Sizes from 1 to 49 are raised to 50, while zero and negative values pass through and
            // turn caching off; for example 20 becomes 50 and 0 stays 0.
            if (maxCachedSummaries > 0 && maxCachedSummaries < 50)
            {
                maxCachedSummaries = 50;
            }
            
            // Maintenance is on only for an application server instance that has not disabled
            // summary maintenance; with no server instance it is off.
            PermissionSummaryMaintenanceEnabled 
                = Context.ServerInstance != null 
                && Context.ServerInstance.ServerType == ServerType.ApplicationServer 
                && Context.ServerInstance != null 
                && !Context.ServerInstance.DisablePermissionSummaryMaintenance;
        }
        #endregion

        #region Mains thread methods

        /// <summary>
        /// Same dictionary as listItemCache; IndexEntities assigns through this property to swap in
        /// a freshly built map.
        /// </summary>
        private ConcurrentDictionary<Int64, HashSet<Int64>>
            m_listCache 
        {
            get { return listItemCache; }
            set { listItemCache = value; }
        }


        /// <summary>
        /// If true, then the cache will be automatically updated with changes to entities. 
        /// </summary>
        public bool 
            PermissionSummaryMaintenanceEnabled
        {
            get
            {
                return this.maintenanceEnabled;
            }

            protected set
            {
                this.maintenanceEnabled = value;
            }
        }
        
        
        /// <summary>
        /// Create the <see cref="PermissionSummary"/> for the groups whose summaries are managed by this server.
        /// </summary>
        public virtual void ClearSummaries()
        {
            // Returns at once when maintenance is off, so no group is rebuilt or saved through
            // this method.
            if (!this.PermissionSummaryMaintenanceEnabled)
                return;

            var Session = Context.GetSession();
            try
            {
                // Get all groups whose summary is managed by this server
                var Groups = Session.CreateLinqQuery<PermissionGroup>()
                    .Where(Group => Group.ServerManagingPermissionSummary.ID == 
                        serverId)
                    .ToList();
                // Nothing is loaded when this server manages no groups.
                if (!Groups.Any()) return;
                // The linked entities must be indexed before ProcessGroups runs, because
                // BuildSummary expands area and list rows through the door and list maps that
                // IndexEntities fills.
                var PreLoadedData = LoadLinkedEntities(Session);
                ProcessGroups(Session, Groups);
            }
            finally
            {
                // The session is disposed even when building or saving throws.
                if (Session != null)
                {
                    Session.Dispose();
                }
            }
        }

        /// <summary>
        /// Loads every door, list, location and permission group inside a read-uncommitted
        /// transaction, which may see rows other sessions have not yet committed, then rebuilds the
        /// door and list indexes before returning the loaded lists.
        /// </summary>
        protected LinkedEntityLists LoadLinkedEntities(ISession 
            Session)
        {
            using (var Trans = Session.BeginTransaction(
                IsolationLevel.ReadUncommitted))
            {
                var Data = new LinkedEntityLists(Session);
                IndexEntities(Data);
                return Data;
            }
        }

        /// <summary>
        /// Rebuilds, reduces, serializes and saves one summary per group, refreshes the cache and
        /// queues the id for broadcast; an exception for one group is logged as a warning and the
        /// loop moves on to the next group.
        /// </summary>
        protected void ProcessGroups(ISession 
            Session, IEnumerable<PermissionGroup> 
            Groups)
        {
            //  Do the most recently created perm groups first.
            foreach (var PermissionGroup in Groups.OrderByDescending(
                Group => Group.CreationDate))
            {
                try
                {
                    var PermissionSummary = new PermissionSummary();

                    // Each group starts from an empty summary, with itself as the only ancestor,
                    // no inherited conditions and no negation.
                    BuildSummary(PermissionGroup, 
                        PermissionSummary, 
                        PermissionGroup.Name, 
                        new List<Int64>() { PermissionGroup.ID }, 
                        new List<PermissionCondition>(),
                        false);

                    // Reduction runs before serialization, so both the stored and the cached copy
                    // hold the reduced form.
                    PermissionSummary.DoReduction();

                    bool SummarySaved = false;
                    using (MemoryStream Stream = new MemoryStream())
                    {
                        formatter.Serialize(Stream, PermissionSummary);
                        // The returned flag tells whether the store accepted the bytes; only then
                        // is the group queued for invalidation.
                        SummarySaved = ProviderExtensions.ToDialect(Session).SavePermissionSummary(Session, PermissionGroup.ID, Stream.ToArray());
                    }

                    // && binds tighter than ||, so the summary is cached when it was saved and an
                    // older copy is already cached, or when no copy is cached and the cache holds
                    // fewer than half its limit. With a limit of 100, a new group is added only
                    // while fewer than 50 summaries are cached.
                    if (this.maxCachedSummaries > 0 && SummarySaved && this.summaries.ContainsKey(PermissionGroup.ID) || 
                        (!this.summaries.ContainsKey(PermissionGroup.ID) && this.summaries.Count < this.maxCachedSummaries / 2))
                    {
                        this.summaries.AddOrUpdate(PermissionGroup.ID, PermissionSummary, 
                            (Key, OldValue) => PermissionSummary);
                    }

                    if (SummarySaved)
                    {
                        // The lock keeps this add from interleaving with PublishInvalidations
                        // copying and clearing the set.
                        lock (this.pendingLock)
                        {
                            this.pendingInvalidations.Add(PermissionGroup.ID);
                        }
                        this.invalidationThrottle.Debounce(this.PublishInvalidations, false);
                    }
                }
                catch (Exception E1)
                {
                    // The failing group's id goes into the warning, and the remaining groups are
                    // still processed.
                    Log.WriteException(LogLevel.Warn, E1, "Couldn't update Permissions for Permission Group {0}.", PermissionGroup == null ? (Int64?)null : PermissionGroup.ID);
                }
            }
        }
        
        
        /// <summary>
        /// Rebuilds the area-to-door maps and the list membership cache from the loaded entities.
        /// The maps are built fresh and then swapped in, so stale links do not survive a rebuild.
        /// </summary>
        protected void IndexEntities(LinkedEntityLists 
            Data)
        {
            // Fresh maps are built locally and assigned only at the end, so readers keep using the
            // previous maps until the swap and never see a half-built index.
            var ActivatingDoorIds = new ConcurrentDictionary<Int64, List<Int64>>();
            var DeactivatingDoorIds = new ConcurrentDictionary<Int64, List<Int64>>();

            // Load up the references.
            foreach (var Door in Data.Doors)
            {
                if (Door.Areas.EntryArea != null)
                {
                    // The update lambda appends to the list already stored, so an area that is the
                    // entry area of doors 7 and 9 maps to [7, 9]; a door whose two entry areas are
                    // the same area is listed twice under it.
                    ActivatingDoorIds.AddOrUpdate(Door.Areas.EntryArea.ID, new List<Int64>() { Door.ID }, 
                        (Key, IdList) =>
                    {
                        IdList.Add(Door.ID); return IdList;
                    }
                    );
                }
                // Exit areas go to the deactivating map, mirroring the entry handling above.
                if (Door.Areas.ExitArea != null)
                {
                    DeactivatingDoorIds.AddOrUpdate(Door.Areas.ExitArea.ID, new List<Int64>() { Door.ID }, 
                        (Key, IdList) =>
                    {
                        IdList.Add(Door.ID); return IdList;
                    }
                    );
                }

                // A second entry area also activates the door, so one door can be listed under two
                // areas.
                if (Door.Areas.SecondEntryArea != null)
                {
                    ActivatingDoorIds.AddOrUpdate(Door.Areas.SecondEntryArea.ID, new List<Int64>() { Door.ID }, 
                        (Key, IdList) =>
                    {
                        IdList.Add(Door.ID); return IdList;
                    }
                    );
                }

                // Likewise a second exit area deactivates the door.
                if (Door.Areas.SecondExitArea != null)
                {
                    DeactivatingDoorIds.AddOrUpdate(Door.Areas.SecondExitArea.ID, new List<Int64>() { Door.ID }, 
                        (Key, IdList) =>
                    {
                        IdList.Add(Door.ID); return IdList;
                    }
                    );
                }
            }

            // All list kinds share one map keyed by list id. GetOrAdd keeps the first set stored
            // for an id, so if a door list had the same id as an area list, the area list's
            // members would be kept.
            var ListCache = new ConcurrentDictionary<Int64, HashSet<Int64>>();

            foreach (var AreaLists in Data.AreaLists)
            {
                ListCache.GetOrAdd(AreaLists.ID, AreaLists.Areas.Select(Area => Area.ID).ToHashSet());
            }

            foreach (var DoorLists in Data.DoorLists)
            {
                ListCache.GetOrAdd(DoorLists.ID, DoorLists.Doors.Select(Door => Door.ID).ToHashSet());
            }

            foreach (var AuxLists in Data.AuxLists)
            {
                ListCache.GetOrAdd(AuxLists.ID, AuxLists.Auxiliaries.Select(Auxiliary => Auxiliary.ID).ToHashSet());
            }

            foreach (var LiftCarLists in Data.LiftCarLists)
            {
                ListCache.GetOrAdd(LiftCarLists.ID, LiftCarLists.LiftCars.Select(LiftCar => LiftCar.ID).ToHashSet());
            }

            foreach (var LiftFloorLists in Data.LiftFloorLists)
            {
                ListCache.GetOrAdd(LiftFloorLists.ID, LiftFloorLists.LiftFloors.Select(LiftFloor => LiftFloor.ID).ToHashSet());
            }

            this.activatingDoorIds = ActivatingDoorIds;
            this.deactivatingDoorIds = DeactivatingDoorIds;
            this.m_listCache = ListCache;
        }


        /// <summary>
        /// Recursive method to iterate through permission group list conditions and add them to the <see cref="PermissionSummary"/>.
        /// </summary>
        /// <param name="PermissionGroup">The <see cref="IXLAVO.Integriti.DbObjects.PermissionGroup"/> to populate.</param>
        /// <param name="PermissionSummary">The summary to populate.</param>
        /// <param name="PermissionGroupFullName">The name of this <see cref="IXLAVO.Integriti.DbObjects.PermissionGroup"/> and all ancestors.</param>
        /// <param name="Ancestors">All of the ancestors of this group.</param>
        /// <param name="ConditionsInEffect">The conditions of all groups above in the permission group hierarchy.</param>
        /// <param name="Not">True if a group above negates the permissions.</param>
        internal void BuildSummary(PermissionGroup
            PermissionGroup, PermissionSummary 
            PermissionSummary, string
            PermissionGroupFullName, List<Int64> 
            Ancestors, List<PermissionCondition> 
            ConditionsInEffect, 
            bool
            Not)
        {
            // Rows with no target, and rows whose condition type is Never, add nothing to the
            // summary.
            foreach (PermissionQPair Pair in PermissionGroup.PermissionRows)
            {
                if (Pair.What != null)
                {
                    if (Pair.GetConditionStatementType() != ConditionType.Never)
                    {
                        var SubPermissionGroup = Pair.What as PermissionGroup;
                        if (SubPermissionGroup != null) // Is child a group?
                        {
                            // Ancestors holds the path from the root group, so a group reached
                            // again through any chain is logged and skipped instead of recursing
                            // forever; A containing B containing A stops at the second A.
                            if (Ancestors.Contains(SubPermissionGroup.ID))
                            {
                                Log.Write(LogLevel.Warn, Strings.Permissions_RecursiveGroupFound, SubPermissionGroup.ID, SubPermissionGroup.Name);
                                continue;
                            }
                            // The subgroup id and its row's condition are pushed before recursing
                            // and popped afterwards, so sibling rows see only their own path.
                            Ancestors.Add(SubPermissionGroup.ID);

                            ConditionsInEffect.Add(PermissionCondition.CreatePermissionCondition(Pair));

                            // A deny row sets Not for everything below it, and it stays set at
                            // deeper levels; the full name grows by a separator and the subgroup
                            // name at each level.
                            this.BuildSummary(SubPermissionGroup, PermissionSummary, string.Concat(PermissionGroupFullName, ResourceStrings.FromMilliseconds(25570), SubPermissionGroup.Name), Ancestors, ConditionsInEffect, Not || Pair.Deny);
                            ConditionsInEffect.RemoveAt(ConditionsInEffect.Count - 1);

                            Ancestors.Remove(SubPermissionGroup.ID);
                        }
                        else
                        {

                            // For a non-group row the actions come from WhatActionsFor, and the
                            // row's condition is appended to the inherited ones for the statement
                            // chains.
                            List<WhatAction> WhatActions = this.WhatActionsFor(Pair.What.ID, Pair).ToList();
                            PermissionCondition Condition = PermissionCondition.CreatePermissionCondition(Pair);
                            ConditionsInEffect.Add(Condition);
                            // A statement is an allow only when neither this row nor any group
                            // above it denies; an allow row for door D inside a group reached
                            // through a deny row lands in DenyWhen.
                            AddStatements(PermissionSummary,
                                PermissionGroupFullName,
                                Ancestors, ConditionsInEffect, !Not && !Pair.Deny, WhatActions);

                            // Add all permissions for any lists
                            var List = Pair.What as IListEntity;
                            if (List != null)
                            {
                                // For a list, each member's actions are added too, with the list
                                // id temporarily in Ancestors and the list name appended to the
                                // full name, so these chains can be told apart from the list's own
                                // entry.
                                Ancestors.Add(Pair.What.ID);
                                var CurItem = string.Concat(PermissionGroupFullName, ResourceStrings.FromMilliseconds(25570), Pair.What.Name);
                                WhatActions = new List<WhatAction>();
                                foreach (var Item in List.Items.OfType<Entity>())
                                {
                                    WhatActions.AddRange(this.WhatActionsFor(Item.ID, Pair));
                                }
                                AddStatements(PermissionSummary, CurItem, Ancestors, ConditionsInEffect, !Not && !Pair.Deny, WhatActions);

                                Ancestors.Remove(Pair.What.ID);
                            }

                            // Pops the condition pushed for this row before the next row is
                            // processed.
                            ConditionsInEffect.Remove(Condition);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For every action, finds or creates its WhenCondition in the summary and adds one chain
        /// to either its allow or its deny rules.
        /// </summary>
        private static void AddStatements(PermissionSummary 
            PermissionSummary, string 
            PermissionGroupFullName, List<Int64> 
            Ancestors, List<PermissionCondition> 
            ConditionsInEffect, bool 
            IsPositive, List<WhatAction> 
            WhatActions)
        {
            foreach (WhatAction Action in WhatActions)
            {
                WhenCondition ActualEntry = PermissionSummary.GetOrAdd(Action);
                PermissionRules PermList;
                if (IsPositive == false)
                {
                    PermList = ActualEntry.DenyWhen;
                }
                else
                {
                    PermList = ActualEntry.AllowWhen;
                }

                // ToList snapshots the condition and ancestor stacks, because BuildSummary keeps
                // pushing to and popping from those same lists after this call.
                PermList.AddRule(new ConditionStatementChain(ConditionsInEffect.ToList(), PermissionGroupFullName, Ancestors.ToList()));
            }
        }

        #endregion

        #region Background Thread Methods


        /// <summary>
        /// Cleans out the cache to maintain the maximum size. The least used permission summaries are removed first.
        /// </summary>
        private void TrimCache()
        {
            // Nothing is trimmed while the cache is below its limit or before nextTrim; with a
            // limit of 100, a trim can start once 100 summaries are cached.
            if (this.summaries.Count < this.maxCachedSummaries || this.nextTrim > DateTimeOffset.UtcNow) return;
            // Picks the cached ids with the fewest hits, enough to bring the count to half the
            // limit: with a limit of 100 and 120 cached, the 70 least used go and 50 remain.
            // Cached ids with no hit count, such as those added only by ProcessGroups, are never
            // picked.
            var expendableids = 
                this.hitCounts.Where(Entry => this.summaries.ContainsKey(Entry.Key)).OrderBy(
                    Entry => Entry.Value)
                    .Take(
                        this.summaries.Count - this.maxCachedSummaries / 2)
                    .Select(Entry => Entry.Key);
            
            RefreshSummaries(expendableids);

            this.nextTrim = this.nextTrim.AddDays(1d);
        }

        /// <summary>
        /// Drops the given ids from the cache; ids that are not cached are ignored, and GetSummary
        /// reloads a dropped id from the store on its next lookup.
        /// </summary>
        public void RefreshSummaries(IEnumerable<Int64> Ids)
        {
            foreach (var id in Ids)
            {
                PermissionSummary _;
                this.summaries.TryRemove(id, out _);
            }
        }


        /// <summary>
        /// Copies and clears the pending ids under the lock, then broadcasts outside it, so ids
        /// saved during the broadcast wait for the next message instead of blocking.
        /// </summary>
        private void PublishInvalidations()
        {
            List<Int64> ids;
            lock (this.pendingLock)
            {
                ids = this.pendingInvalidations.ToList();
                this.pendingInvalidations.Clear();
            }


            var Provider = Context.MessagingServices;
            PermissionCachesInvalidatedMessage M = new PermissionCachesInvalidatedMessage();
            M.OriginatingServerInstance = serverId;
            M.AffectedEntities = ids;
            Provider.BroadcastMessage(M);
        }

        #endregion

        /// <summary>
        /// Does the specified container have permission for the specified action.
        /// </summary>
        /// <param name="Container">The entity whose permissions are checked.</param>
        /// <param name="Action">The action.</param>
        /// <returns></returns>
        public Boolean HasPermission(IPermissionContainer 
            Container, WhatAction
            Action)
        {
            // The result starts false and only granting rows set it, while one unconditional deny
            // returns false at once, whatever rows came before.
            Boolean 
                Found = false;

            foreach (PermissionQPair Pair in Container.PermissionRows)
            {
                if (Pair.What != null)
                {
                    #region Entry

                    // A row matches directly when it names the entity, or a list containing it,
                    // and its derived actions include the requested one; otherwise the row falls
                    // through to the group-summary check below.
                    if (IsItemOrInList(
                            Pair,
                            Action.EntityId))
                    {
                        if (
                            WhatActionsFor(Action.EntityId, Pair).Contains(
                                Action))
                        {
                            // Only a deny whose condition is Always settles the answer; a
                            // conditional deny or a Never row is skipped, so this yes-or-no check
                            // counts unconditional denies only.
                            if (Pair.Deny)
                            {
                                if (Pair.GetConditionStatementType() == ConditionType.Always)
                                {
                                    return false;
                                }
                            }

                            if (Pair.Deny || Pair.GetConditionStatementType() == ConditionType.Never)
                            {
                                continue;
                            }

                            // Any matching grant whose condition is not Never counts, even a
                            // conditional one.
                            Found = true;
                            continue;
                        }
                    }

                    // GetSummary counts a hit and may read the store for the row's target,
                    // returning false when no summary exists for it.
                    PermissionSummary RootSummary;
                    if (this.GetSummary(
                            Pair.What.ID,
                            out RootSummary))
                    {
                        WhenCondition TheWhenEntry;

                        if (RootSummary.TryGetWhenForWhat(Action, out TheWhenEntry))
                        {
                            // The group's rules for the action are first narrowed by the row's own
                            // condition and deny flag, so a deny row turns the group's grants into
                            // denies.
                            WhenCondition Filtered = FilterWhenCondition(TheWhenEntry, Pair);

                            if (Filtered.DenyWhen.ConditionType == ConditionType.Always)
                            {
                                return false;
                            }

                            if (Filtered.AllowWhen.ConditionType != ConditionType.Never)
                            {
                                Found = true;
                            }
                        }
                    }

                    #endregion
                }
            }

            // False when no row granted, including a container with no rows.
            return Found;
        }

        /// <summary>
        /// Does the specified container have permissions for anything on the specified controller.
        /// </summary>
        /// <param name="Container">The entity whose permissions are checked.</param>
        /// <param name="ControllerId">The controller.</param>
        /// <returns></returns>
        public Boolean HasPermissionById(IPermissionContainer Container, int ControllerId)
        {
            // Returns true on the first row that reaches the controller through a group summary, a
            // controller entity or a list of controller entities, and false otherwise; deny flags
            // and conditions are not consulted.
            Boolean Found = false;
            foreach (PermissionQPair Pair in Container.PermissionRows)
            {
                if (Pair.What != null)
                {
                    #region Entry
                    PermissionSummary RootSummary;
                    if (this.GetSummary(Pair.What.ID, out RootSummary)
                        && RootSummary.HasPermissionToController(ControllerId))
                    {
                        return true;
                    }

                    IControllerEntity ControllerEntity = Pair.What as IControllerEntity;
                    if (ControllerEntity != null)
                    {
                        if (ControllerEntity.ControllerID == ControllerId)
                        {
                            return true;
                        }

                    }

                    IListEntity list = Pair.What as IListEntity;
                    if (list != null)
                    {
                        // Lists whose item type is not a controller entity are skipped without
                        // reading their items.
                        if (typeof(IControllerEntity).IsAssignableFrom(list.ItemType))
                        {
                            if (list.Items.OfType<IControllerEntity>().Any(Entity => Entity.ControllerID == ControllerId))
                            {
                                return true;
                            }
                        }
                    }
                    #endregion
                }
            }

            return Found;
        }

        /// <summary>
        /// Can the action occur for this entity given its permissions.
        /// </summary>
        /// <param name="Container">The entity whose permissions are checked.</param>
        /// <param name="Action">The action</param>
        /// <param name="Oracle">For determining context, which is used if the permissions dictate the action needs a WHEN condition.</param>
        /// <returns></returns>
        public ActionAllowed EvaluateAction(IPermissionContainer 
            Container, WhatAction
            Action, IStateOracle
            Oracle)
        {
            // Every matching row and group rule is collected into one WhenCondition, and the
            // oracle decides once at the end, so conditional allows and denies are weighed against
            // the current state.
            WhenCondition Combined = new WhenCondition();

            foreach (PermissionQPair Pair in Container.PermissionRows)
            {
                if (Pair.What != null)
                {
                    #region Entry

                    if (IsItemOrInList(
                            Pair,
                            Action.EntityId))
                    {
                        if (
                            WhatActionsFor(Action.EntityId, Pair).Contains(
                                Action))
                        {
                            // A direct match adds a one-condition chain, with an empty name and no
                            // ancestors, to the deny or allow side according to the row.
                            PermissionRules Plist = Pair.Deny
                                                         ? Combined.DenyWhen
                                                         : Combined.AllowWhen;

                            List<PermissionCondition> Conditions = new List<PermissionCondition>(); 
                            Conditions.Add(PermissionCondition.CreatePermissionCondition(Pair));
                            Plist.AddRule(new ConditionStatementChain(Conditions, "", null));

                            continue;
                        }
                    }

                    PermissionSummary RootSummary;
                    if (this.GetSummary(
                            Pair.What.ID,
                            out RootSummary))
                    {
                        WhenCondition TheWhenEntry;

                        if (RootSummary.TryGetWhenForWhat(Action, out TheWhenEntry))
                        {
                            WhenCondition NewWhen = FilterWhenCondition(
                                TheWhenEntry,
                                Pair);

                            // Group rules, already filtered by the row, are merged chain by chain
                            // into both sides.
                            Combined.AllowWhen.AddConditionChains(NewWhen.AllowWhen);
                            Combined.DenyWhen.AddConditionChains(NewWhen.DenyWhen);
                        }
                    }

                    #endregion
                }
            }
            return Combined.IsValid(Oracle);
        }


        #region Helper Methods

        /// <summary>
        /// Matches the row's own target id, then membership of the entity in the target's list;
        /// until IndexEntities has run, that map is empty and only direct ids match.
        /// </summary>
        private bool IsItemOrInList(PermissionQPair 
            Pair, long 
            EntityId)
        {
            if (Pair.What == null) return false;
            if (Pair.What.ID == EntityId) return true;
            HashSet<Int64> summarygroups;
            if (this.m_listCache.TryGetValue(Pair.What.ID, out summarygroups))
            {
                if (summarygroups.Contains(EntityId)) return true;
            }

            return false;
        }

        /// <summary>
        /// Gets a copy of the <see cref="WhenCondition"/> with the conditions of the pair applied.
        /// </summary>
        /// <param name="WhenCon">The <see cref="WhenCondition"/> to process.</param>
        /// <param name="Pair">The pair that includes the group.</param>
        private static WhenCondition FilterWhenCondition(
            WhenCondition 
            WhenCon, PermissionQPair
            Pair)
        {
            // Works on a copy, so the summary held in the cache stays unchanged.
            WhenCondition 
                TheNewEntry = WhenCon.CopyCondition();
            // The row's condition is appended to every chain on both sides, so the group's rules
            // apply only while the row's condition also holds.
            if (Pair.When != null || Pair.HasCondition)
            {
                TheNewEntry.AllowWhen.AddConditionToAllChains(PermissionCondition.CreatePermissionCondition(Pair));
                TheNewEntry.DenyWhen.AddConditionToAllChains(PermissionCondition.CreatePermissionCondition(Pair));
                TheNewEntry.AllowWhen.DoReduction();
                TheNewEntry.DenyWhen.DoReduction();
            }

            // For a deny row, everything the group would allow becomes a deny and the allow side
            // is emptied; the group's own denies stay denies.
            if (Pair.Deny)
            {
                TheNewEntry.DenyWhen.AddConditionChains(TheNewEntry.AllowWhen);
                TheNewEntry.AllowWhen.ClearConditions();
            }


            TheNewEntry.AllowWhen.DoReduction();
            TheNewEntry.DenyWhen.DoReduction();

            return TheNewEntry;
        }


        /// <summary>
        /// Loads all of the <see cref="PermissionSummary"/>s passed in.
        /// </summary>
        /// <param name="Session">The session to read with.</param>
        /// <param name="Ids">The ids of the permission groups.</param>
        public Dictionary<Int64, PermissionSummary> LoadSummaries(ISession 
            Session, IEnumerable<Int64> 
            Ids)
        {
            // TrimCache runs before the results are cached, so trimming makes room for them.
            var Result = LoadSummariesCore(Session, Ids);

            TrimCache();

            // Each result counts as one hit. Results are handled in ascending id order, so when
            // space runs out the lower ids get cached first.
            foreach (var Pair in Result.OrderBy(
                Entry => Entry.Key))
            {
                this.hitCounts.AddOrUpdate(Pair.Key, 1, (idKey, count) => count + 1);

                // A zero or negative limit skips caching, but the loaded summaries are still
                // returned.
                if (this.maxCachedSummaries > 0)
                {
                    if (this.summaries.Count < this.maxCachedSummaries)
                    {
                        this.summaries.AddOrUpdate(Pair.Key, Pair.Value, (Key, OldValue) => Pair.Value);
                    }
                }
            }

            return Result;
        }

        private Dictionary<Int64, PermissionSummary> LoadSummariesCore(ISession 
            Session, IEnumerable<Int64> 
            Ids)
        {
            // Fills the result in three tiers: the in-memory cache, then serialized rows in the
            // store, then building from the group rows; each tier's count is appended to the
            // diagnostic log message.
            using (var log = new AutoLog(LogLevel.Diagnostic, ResourceStrings.FromMilliseconds(25577), Ids.Count()))
            {
                var RetVal = new Dictionary<Int64, PermissionSummary>();

                var tempPermissions = new HashSet<Int64>();
                foreach (var id in Ids)
                {
                    PermissionSummary summary;
                    // Cache hits here go through TryGetSummary, which does not count a hit.
                    if (this.TryGetSummary(id, out summary))
                    {
                        RetVal.Add(id, summary);
                    }
                    else
                    {
                        tempPermissions.Add(id);
                    }
                }

                var count1 = RetVal.Count();
                log.AppendToMessage(ResourceStrings.FromMilliseconds(25692), count1);

                if (!tempPermissions.Any())
                {
                    return RetVal;
                }

                // One query fetches all stored summaries that are still missing.
                foreach (var summarized in Session.CreateLinqQuery<PermissionGroupPermissionSummary>()
                    .Where(Stored => tempPermissions.Contains(Stored.ID)).ToList())
                {
                    // A row that throws while deserializing is skipped and its id stays pending,
                    // so the group is built from its rows in the next tier.
                    try
                    {
                        RetVal.Add(summarized.ID, 
                            DeserializeSummary(summarized.PermissionSummarySerialised));
                        tempPermissions.Remove(summarized.ID);
                    }
                    catch (Exception)
                    {
                    }
                }

                var count2 = RetVal.Count() - count1;
                log.AppendToMessage(ResourceStrings.FromMilliseconds(25732), count2);

                if (!tempPermissions.Any())
                {
                    return RetVal;
                }

                // still some left? we will produce the summary.
                var groups = Session.CreateLinqQuery<PermissionGroup>()
                    .Where(Group => tempPermissions.Contains(Group.ID)).ToList();
                // Ids with no matching group are left out of the result. Summaries built here are
                // returned without reduction and are not saved to the store.
                foreach (var group in groups)
                {
                    var PermissionSummary = new PermissionSummary();

                    this.BuildSummary(group, PermissionSummary, group.Name, 
                        new List<Int64>() { group.ID }, 
                        new List<PermissionCondition>(), false);

                    RetVal.Add(group.ID, 
                        PermissionSummary);
                }

                var count3 = RetVal.Count() - count1 - count2;
                log.AppendToMessage(ResourceStrings.FromMilliseconds(25759), count3);

                return RetVal;
            }
        }


        /// <summary>
        /// Returns a dictionary of all actions and whens for this <see cref="IPermissionContainer"/>.
        /// </summary>
        /// <param name="Container">The <see cref="IPermissionContainer"/> to read the permissions for.</param>
        /// <returns></returns>
        public Dictionary<WhatAction, WhenCondition> GetActionConditions(IPermissionContainer 
            Container)
        {
            // Uses GetSummaryOrNull, so group summaries are counted, read from the store when
            // missing and cached.
            return GetActionConditions(Container, 
                this.GetSummaryOrNull);
        }

        public Dictionary<WhatAction, WhenCondition> GetActionConditions(IPermissionContainer 
            Container, Func<Int64, PermissionSummary> 
            SummaryLookup)
        {
            // For a permission group its summary already holds all its rules and is returned as it
            // is; a missing summary gives an empty dictionary.
            PermissionGroup Group = Container as PermissionGroup;
            if (Group != null)
            {
                var Summary = SummaryLookup(Group.ID);
                if (Summary == null)
                {
                    return new Dictionary<WhatAction, WhenCondition>();
                }
                return Summary.GetSummarisedPermissions();
            }


            var Result = new Dictionary<WhatAction, WhenCondition>();
            foreach (PermissionQPair Pair in Container.PermissionRows)
            {
                if (Pair.What != null)
                {
                    #region Entry

                    // For a subgroup row, each of the group's entries is filtered by the row and
                    // merged into any entry already collected for the same action.
                    PermissionGroup SubGroup = Pair.What as PermissionGroup;
                    if (SubGroup != null)
                    {
                        PermissionSummary RootSummary = SummaryLookup(SubGroup.ID);
                        if (RootSummary != null)
                        {
                            foreach (var when2 in RootSummary.GetSummarisedPermissions())
                            {
                                WhenCondition value1 = FilterWhenCondition(when2.Value, Pair);

                                WhenCondition Existing;
                                if (!Result.TryGetValue(when2.Key, out Existing))
                                {
                                    Result.Add(when2.Key, value1);
                                }
                                else
                                {
                                    Existing.AllowWhen.AddConditionChains(value1.AllowWhen);
                                    Existing.DenyWhen.AddConditionChains(value1.DenyWhen);
                                }
                            }
                        }
                    }

                    // We want to process the Pair as an isolated statement.
                    List<WhatAction> WhatActions = new List<WhatAction>(); 

                    // The row also contributes its own actions, those of each list member and of
                    // the target itself. This runs for group rows too, so a group row with no
                    // state or switch condition adds an IsActive entry for the group id.
                    IListEntity list = Pair.What as IListEntity;
                    if (list != null)
                    {
                        foreach (var item in list.Items.OfType<Entity>())
                        {
                            WhatActions.AddRange(WhatActionsFor(item.ID, Pair));
                        }
                    }
                    WhatActions.AddRange(WhatActionsFor(Pair.What.ID, Pair));

                    foreach (WhatAction WhatAction in WhatActions)
                    {
                        if (!Result.TryGetValue(WhatAction, out WhenCondition Conditions))
                        {
                            Result.Add(WhatAction, Conditions = new WhenCondition());
                        }

                        PermissionRules pl = Pair.Deny
                                                 ? Conditions.DenyWhen
                                                 : Conditions.AllowWhen;

                        var c = new List<PermissionCondition>();
                        c.Add(PermissionCondition.CreatePermissionCondition(Pair));
                        // Each direct action gets a one-condition chain, named after the list when
                        // the target is a list and unnamed otherwise.
                        pl.AddRule(new ConditionStatementChain(c, Pair.What is IListEntity ? Pair.What.Name : "", null));
                    }

                    #endregion
                }
            }

            return Result;
        }

        /// <summary>
        /// Keeps only actions whose entity type, read from the entity id, is in HasTypes. Entries
        /// with no chains on either side pass through whole; the others keep only their applicable
        /// chains and are dropped when none remain.
        /// </summary>
        public Dictionary<WhatAction, WhenCondition> GetActionConditions(IPermissionContainer 
            Container, HashSet<EntityType> 
            HasTypes)
        {
            var All = GetActionConditions(Container);

            var Result = new Dictionary<WhatAction, WhenCondition>();

            foreach (var thing in All)
            {
                var type = NaturalKey.GetEntityType(thing.Key.EntityId);
                if (HasTypes.Contains(type))
                {
                    if (!thing.Value.AllowWhen.ConditionChains.Any() && !thing.Value.DenyWhen.ConditionChains.Any())
                    {
                        Result.Add(thing.Key, thing.Value);
                        continue;
                    }

                    var result = FilterByEntityTypes(HasTypes, thing.Value, type);
                    if (result.AllowWhen.ConditionChains.Any() || result.DenyWhen.ConditionChains.Any())
                    {
                        Result.Add(thing.Key, result);
                    }
                }
            }

            return Result;
        }

        /// <summary>
        /// Builds a new WhenCondition from the applicable chains of each side, leaving the input
        /// unchanged.
        /// </summary>
        private WhenCondition FilterByEntityTypes(HashSet<EntityType> 
            HasTypes, WhenCondition 
            When, EntityType 
            Type)
        {
            var b = new WhenCondition();

            foreach (ConditionStatementChain s in When.AllowWhen.ConditionChains)
            {
                if (IsConditionApplicable(s, HasTypes, Type))
                {
                    b.AllowWhen.AddRule(s);
                }
            }

            foreach (ConditionStatementChain s in When.DenyWhen.ConditionChains)
            {
                if (IsConditionApplicable(s, HasTypes, Type))
                {
                    b.DenyWhen.AddRule(s);
                }
            }

            return b;
        }


        /// <summary>
        /// Filters a statement chain for a specific entity type
        /// </summary>
        /// <param name="Statement">The statement chain.</param>
        /// <param name="HasTypes">The allowed entity types</param>
        /// <param name="Type">The entity type of the action.</param>
        /// <returns></returns>
        public Boolean IsConditionApplicable(ConditionStatementChain 
            Statement, HashSet<EntityType> 
            HasTypes, EntityType 
            Type)
        {
            var ListItemType = EntityManager.ConvertListTypeToEntityType(Type);

            var IsIs = Statement.ChainEntities.HasFlag(Options.First) && HasTypes.Contains(EntityType.DoorList);

            var IsChild = Statement.ChainEntities.HasFlag(Options.Second) && ListItemType != EntityType.None && HasTypes.Contains(ListItemType);

            // A chain applies only when neither exclusion holds; for example a chain flagged with
            // Options.First is dropped whenever DoorList is among the requested types, whatever
            // Type is.
            return !IsIs && !IsChild;
        }

        #region GetSummary

        /// <summary>
        /// Gets the summary from the cache.
        /// </summary>
        /// <param name="Id">The id of the permission group.</param>
        /// <param name="Summary">The actions of the entity with all of the permissions of parents too.</param>
        /// <returns></returns>
        internal bool TryGetSummary(Int64 
            Id, out PermissionSummary 
            Summary)
        {
            // Reads only the in-memory cache; it neither counts a hit nor touches the store.
            return summaries.TryGetValue(Id, out Summary);
        }

        private bool GetSummary(Int64 
            Id, out PermissionSummary 
            Summary)
        {
            // The hit is counted before the lookup, so misses and ids that never get cached also
            // build up counts.
            this.hitCounts.AddOrUpdate(
                Id, 
                1, 
                (Key, 
                    Count) => 
                    Count + 1);
            if (TryGetSummary(Id, out Summary))
                return true;

            PermissionGroupPermissionSummary summary;
            // On a miss, a short-lived session reads the serialized row in a read-uncommitted
            // transaction; no summary is built here when the row is absent.
            using (var Session = Context.GetSession())
            {
                using (var Trans = Session.BeginTransaction(IsolationLevel.ReadUncommitted))
                {
                    summary = Session.GetObject<PermissionGroupPermissionSummary>(Id);
                }
            }

            // A missing row gives null and a false result; an exception from deserializing is not
            // caught here and reaches the caller.
            var v = DeserializeSummary(summary != null ? summary.PermissionSummarySerialised : null);

            if (v == null)
            {
                return false;
            }

            // Trimming runs before adding, so the new entry can be added once the cache has been
            // cut back below its limit.
            TrimCache();

            if (this.maxCachedSummaries > 0)
            {
                // A full cache still returns the loaded summary, only without keeping it.
                if (this.summaries.Count < this.maxCachedSummaries)
                {
                    this.summaries.AddOrUpdate(
                        Id, 
                        v, 
                        (Key, 
                            OldValue) => 
                            v);
                }
            }

            Summary = v;
            return true;
        }

        /// <summary>
        /// Adapts GetSummary to the lookup function GetActionConditions takes, returning null when
        /// nothing is stored.
        /// </summary>
        private PermissionSummary GetSummaryOrNull(Int64 Id)
        {
            PermissionSummary Summary;
            if (!GetSummary(Id, out Summary))
            {
                return null;
            }
            return Summary;
        }

        /// <summary>
        /// An iterator, so the door maps are read only when the caller enumerates, and a caller
        /// that enumerates twice repeats the work.
        /// </summary>
        private IEnumerable<WhatAction> WhatActionsFor(long
            EntityId, PermissionQPair
            Pair)
        {
            // State rows yield only the state abilities they include, not even IsActive.
            if (Pair.IsStateCondition)
            {
                if (Pair.IncludesOff)
                {
                    yield return new WhatAction(EntityId, PermissionAbilities.IsOff);
                }

                if (Pair.IncludesOn)
                {
                    yield return new WhatAction(EntityId, PermissionAbilities.IsOn);
                }

                if (Pair.IncludesContingency)
                {
                    yield return new WhatAction(EntityId, PermissionAbilities.IsInContingency);
                }

                yield break;
            }

            // Switch rows yield the activation abilities they include and, when doors are
            // included, IsOff for doors the entity is an entry area of and IsOn for doors it is an
            // exit area of; no IsActive follows.
            if (Pair.IsSwitchCondition)
            {
                #region switch
                if (Pair.IncludesActivated)
                {
                    yield return new WhatAction(EntityId, PermissionAbilities.IsActivated);
                }

                if (Pair.IncludesDeactivated)
                {
                    yield return new WhatAction(EntityId, PermissionAbilities.IsDeactivated);
                }

                if (Pair.IncludesDoors)
                {
                    if (this.activatingDoorIds.TryGetValue(EntityId, out List<Int64> 
                        ActivatingIds))
                    {
                        foreach (var item in ActivatingIds)
                        {
                            yield return new WhatAction(item, PermissionAbilities.IsOff);
                        }
                    }

                    if (this.deactivatingDoorIds.TryGetValue(EntityId, out List<Int64> 
                        DeactivatingIds))
                    {
                        foreach (var item in DeactivatingIds)
                        {
                            yield return new WhatAction(item, PermissionAbilities.IsOn);
                        }
                    }
                }
                #endregion

                yield break;
            }

            // For a location, with id 3 as entry area of doors 7 and 9 and exit area of door 12,
            // the yields are (7, IsOff), (9, IsOff), (12, IsOn) and then (3, IsActive).
            if (Pair.What is Location)
            {
                if (this.activatingDoorIds.TryGetValue(EntityId, out List<Int64>
                    LocationActivatingIds))
                {
                    foreach (var item in LocationActivatingIds)
                    {
                        yield return new WhatAction(item, PermissionAbilities.IsOff);
                    }
                }

                if (this.deactivatingDoorIds.TryGetValue(EntityId, out List<Int64>
                    LocationDeactivatingIds))
                {
                    foreach (var item in LocationDeactivatingIds)
                    {
                        yield return new WhatAction(item, PermissionAbilities.IsOn);
                    }
                }
            }

            // Every row that is neither a state nor a switch row ends with IsActive on the entity
            // itself.
            yield return new WhatAction(EntityId, PermissionAbilities.IsActive);
        }


        /// <summary>
        /// Read the serialized data from the database back into its <see cref="PermissionSummary"/> object.
        /// </summary>
        /// <param name="Data">The <see cref="PermissionSummary"/> in serialized form, so it can be converted back.</param>
        /// <returns>The deserialized object.</returns>
        internal PermissionSummary DeserializeSummary(byte[] 
            Data)
        {
            // Null data gives null, and data that deserializes to another type also gives null
            // because of the as cast; the stream is disposed even when the formatter throws.
            if (Data == null) return null;
            MemoryStream Stream = new MemoryStream(Data);
            PermissionSummary o;
            try
            {
                o = formatter.Deserialize(Stream) as PermissionSummary;
            }
            finally
            {
                if (Stream != null)
                {
                    Stream.Dispose();
                }
            }

            return o;
        }
        #endregion

        #endregion

        #region Destructor
        public void Dispose()
        {
            // The instance must not be used afterwards, since lookups, loads and trims read the
            // summaries field that becomes null here; the door and list maps are left as they are.
            this.summaries.Clear();
            this.summaries = null;
        }
        #endregion

        #region Inner classes


        /// <summary>
        /// Snapshot of the entities IndexEntities needs, loaded eagerly in the constructor with one
        /// query per entity type.
        /// </summary>
        protected class LinkedEntityLists 
        {
            private List<DoorList> doorLists;
            private List<AreaList> areaLists;
            private List<AuxiliaryList> auxLists;
            private List<LiftCarList> liftCarLists;
            private List<LiftFloorList> liftFloorLists;
            private List<PermissionGroup> permissionGroups;
            private List<Location> locations;
            /// <summary>
            /// A plain field rather than a property; IndexEntities reads it to build the
            /// area-to-door maps.
            /// </summary>
            internal List<Door> Doors;

            /// <summary>
            /// Every query runs in full here, so construction cost grows with the total number of
            /// lists, groups, locations and doors.
            /// </summary>
            public LinkedEntityLists(ISession 
                Session)
            {
                this.DoorLists = Session.CreateQuery<DoorList>().ToList();
                this.AreaLists = Session.CreateQuery<AreaList>().ToList();
                this.AuxLists = Session.CreateQuery<AuxiliaryList>().ToList();
                this.LiftCarLists = Session.CreateQuery<LiftCarList>().ToList();
                this.LiftFloorLists = Session.CreateQuery<LiftFloorList>().ToList();
                this.PermissionGroups = Session.CreateQuery<PermissionGroup>().ToList();
                
                this.locations = Session.CreateQuery<Location>().ToList();
                
                this.Doors = Session.CreateQuery<Door>().ToList();
            }

            public List<DoorList> DoorLists
            {
                get { return this.doorLists; }
                set { this.doorLists = value; }
            }

            public List<AreaList> AreaLists
            {
                get { return this.areaLists; }
                set { this.areaLists = value; }
            }

            public List<AuxiliaryList> AuxLists
            {
                get { return this.auxLists; }
                set { this.auxLists = value; }
            }

            public List<LiftCarList> LiftCarLists
            {
                get { return this.liftCarLists; }
                set { this.liftCarLists = value; }
            }

            public List<LiftFloorList> LiftFloorLists
            {
                get { return this.liftFloorLists; }
                set { this.liftFloorLists = value; }
            }

            public List<PermissionGroup> PermissionGroups
            {
                get { return this.permissionGroups; }
                set { this.permissionGroups = value; }
            }
        }
        
        #endregion
    }

}
