/*
 * Filters batches of changed database entities into change sets for an elevator service, using
 * per-instance version thresholds and a collection of controller ids. The constructor fills that
 * collection from the deduplicated controller ids in the service settings' group and access-block
 * relationships. It also reads two version values from the service, and these later decide which
 * records are too old to act on. ProcessChangedEntities, also reached through
 * ISyncState.ApplyChanges, walks each batch in ascending order, caches lift floors and code
 * snippets, flags records that must not be converted, and builds a Change for every other record.
 * The finished set goes through SyncChanges and ProcessChanges, is handed to the pendingChanges
 * queue, and queueSignal is then passed to a helper.
 */
namespace Singletons {
    public partial class AccessProfileSync : ISyncState, System.IDisposable {
        private System.Threading.Thread syncThread;
        private IXLAVO.Util.NonReEntrantTimer connectionTimer;
        private VeldadexElevatorService2 elevatorService;
        private Veldadex1KClient veldadexClient;
        private CardBadgeHandler cardBadgeHandler;
        private bool isActive;
        private IXLAVO.Integriti.DbObjects.CodeSnippetCardCodec cardCodec;
        private long lastUpdateTicks;
        private long maxQueuedVersion;
        private string runningStateInfo;
        private long highestSyncedRowVersion;
        private long highestSyncedStateRowVersion;
        private long permissionedToOperatorId;
        /// <summary>
        /// Created unsignalled, so nothing waiting on it is released until the first batch finishes
        /// in ProcessChangedEntities.
        /// </summary>
        private readonly System.Threading.AutoResetEvent queueSignal = new System.Threading.AutoResetEvent(false);
        private TransitionRecorder transitionRecorder = new TransitionRecorder();
        /// <summary>
        /// A ConcurrentQueue, so batches can be appended here and counted through PendingCount from
        /// different threads without extra locking.
        /// </summary>
        private System.Collections.Concurrent.ConcurrentQueue<ChangeSet> pendingChanges = new System.Collections.Concurrent.ConcurrentQueue<ChangeSet>();
        private IXLAVO.Util.ThrottledAction throttledRefresh = new IXLAVO.Util.ThrottledAction(Delay.InvokeStatic(1d));
        /// <summary>
        /// The state starts as Initialising and changes only through SetRunningState, which a
        /// failed record in ProcessChangedEntities calls with Error.
        /// </summary>
        private IXLAVO.Integriti.DbObjects.Communication.RunningStates runningState = IXLAVO.Integriti.DbObjects.Communication.RunningStates.Initialising;
        /// <summary>
        /// Starts true, so a new instance reports itself disabled until a caller sets Disabled to
        /// false.
        /// </summary>
        private bool disabled = true;
        private System.Collections.Generic.HashSet<int> validControllers = new System.Collections.Generic.HashSet<int>();
        /// <summary>
        /// The constructor must finish before ProcessChangedEntities is useful, because it sets the
        /// version thresholds and the controller ids that the filtering compares against.
        /// </summary>
        public AccessProfileSync(VeldadexElevatorService2 service, Veldadex1KClient veldadex1KClient, IXLAVO.Integriti.Common.Communication.Veldadex1KServiceData serviceData) {
            elevatorService = service;
            veldadexClient = veldadex1KClient;
            // The two service-derived values passed here are read again at the end of the
            // constructor into lastUpdateTicks and maxQueuedVersion.
            Holder26.InvokeStatic(this, SingletonHolder1358.InvokeStatic(InstanceHolder0763.Invoke(SingletonHolder69.Invoke(service)), SingletonHolder03113.Invoke(SingletonHolder69.Invoke(service))));
            System.Collections.Generic.List<IXLAVO.Integriti.SharedTypes.DTO.Veldadex1KObjectControllerAssociations.VeldadexGroupControllerRelationship> groupRelationships = LiftHolder89.Invoke(elevatorService.ServiceSettings);
            // The selector delegates are created once and kept in DelegateCache, so later
            // constructions reuse the same instances instead of allocating new ones.
            System.Func<IXLAVO.Integriti.SharedTypes.DTO.Veldadex1KObjectControllerAssociations.VeldadexGroupControllerRelationship, object> groupSelector = AccessProfileSync.DelegateCache.groupControllerSelector;
            if (groupSelector == null) {
                groupSelector = new System.Func<IXLAVO.Integriti.SharedTypes.DTO.Veldadex1KObjectControllerAssociations.VeldadexGroupControllerRelationship, object>(AccessProfileSync.DelegateCache.HolidaySelectors.SelectGroupControllerId);
                AccessProfileSync.DelegateCache.groupControllerSelector = groupSelector;
            }
            // Enumerable.Union removes duplicates with the default object equality, so boxed ids
            // compare by value. A controller named by both a group and an access block, such as id
            // 7, is therefore visited only once.
            System.Collections.Generic.IEnumerator<object> controllerIds = FilteredEnumeratorFactory.Invoke(System.Linq.Enumerable.Union<object>(System.Linq.Enumerable.Select<IXLAVO.Integriti.SharedTypes.DTO.Veldadex1KObjectControllerAssociations.VeldadexGroupControllerRelationship, object>(groupRelationships, groupSelector), System.Linq.Enumerable.Select<IXLAVO.Integriti.SharedTypes.DTO.Veldadex1KObjectControllerAssociations.VeldadexAccessBlockControllerRelationship, object>(StateHolder020.Invoke(elevatorService.ServiceSettings), AccessProfileSync.DelegateCache.accessBlockControllerSelector ?? (AccessProfileSync.DelegateCache.accessBlockControllerSelector = new System.Func<IXLAVO.Integriti.SharedTypes.DTO.Veldadex1KObjectControllerAssociations.VeldadexAccessBlockControllerRelationship, object>(AccessProfileSync.DelegateCache.HolidaySelectors.SelectAccessBlockControllerId)))));
            try {
                while (SingletonHolder1179.Advance(controllerIds)) {
                    object controllerId = SingletonHolder0353.Invoke(controllerIds);
                    // The cast to int requires each selector to yield a boxed int; any other boxed
                    // type throws InvalidCastException and ends the constructor.
                    ServiceHolder005.Invoke(SliderControl.InvokeStatic(this), (int)controllerId);
                }
            } finally {
                // The enumerator is released in finally, so it is freed even when a cast or the
                // helper call throws partway through the ids.
                if (controllerIds != null) {
                    SingletonHolder595.ReleaseEnumerator(controllerIds);
                }
            }
            cardBadgeHandler = new CardBadgeHandler(service);
            // cardCodec is built only when the settings supply a value here; otherwise it stays
            // null.
            if (ComponentSlot032.Invoke(elevatorService.ServiceSettings) != null) {
                cardCodec = new IXLAVO.Integriti.DbObjects.CodeSnippetCardCodec(ComponentSlot032.Invoke(elevatorService.ServiceSettings));
            }
            // Cards are later compared against lastUpdateTicks and every other entity type against
            // maxQueuedVersion. Records at or below their threshold are skipped in
            // ProcessChangedEntities.
            lastUpdateTicks = InstanceHolder0763.Invoke(SingletonHolder69.Invoke(service));
            maxQueuedVersion = SingletonHolder03113.Invoke(SingletonHolder69.Invoke(service));
        }
        public IXLAVO.Integriti.DbObjects.Communication.RunningStates RunningState {
            get {
                return runningState;
            }
            private set {
                runningState = value;
            }
        }
        public string RunningStateInfo {
            get {
                return runningStateInfo;
            }
            private set {
                runningStateInfo = value;
            }
        }
        public System.Guid ClientId {
            get {
                return Sentinel134.Invoke(elevatorService);
            }
        }
        /// <summary>
        /// A new set is built on each read, and Card, CardFormat, LiftFloor, LiftFloorList and
        /// CodeSnippet are each passed with it to the same helper. The bool results of those calls
        /// are not used to decide what is returned.
        /// </summary>
        public System.Collections.Generic.HashSet<IXLAVO.Integriti.DbObjects.EntityType> SynchronisedTypes {
            get {
                System.Collections.Generic.HashSet<IXLAVO.Integriti.DbObjects.EntityType> types = EntityTypeSetProvider.InvokeStatic();
                bool card = SharedHolder0622.Invoke(types, IXLAVO.Integriti.DbObjects.EntityType.Card);
                SharedHolder0622.Invoke(types, IXLAVO.Integriti.DbObjects.EntityType.CardFormat);
                SharedHolder0622.Invoke(types, IXLAVO.Integriti.DbObjects.EntityType.LiftFloor);
                bool liftFloorList = SharedHolder0622.Invoke(types, IXLAVO.Integriti.DbObjects.EntityType.LiftFloorList);
                SharedHolder0622.Invoke(types, IXLAVO.Integriti.DbObjects.EntityType.CodeSnippet);
                return types;
            }
        }
        /// <summary>
        /// Like SynchronisedTypes, this builds a fresh set on every read, here involving only the
        /// Card state type.
        /// </summary>
        public System.Collections.Generic.HashSet<IXLAVO.Integriti.DbObjects.EntityStateType> SynchronisedStateTypes {
            get {
                System.Collections.Generic.HashSet<IXLAVO.Integriti.DbObjects.EntityStateType> types = SingletonHolder11313.InvokeStatic();
                bool card = InstanceHolder0474.Invoke(types, IXLAVO.Integriti.DbObjects.EntityStateType.Card);
                return types;
            }
        }
        /// <summary>
        /// Only the CLR type of Card is passed in, resolved from its type handle.
        /// </summary>
        public System.Collections.Generic.HashSet<System.Type> TypesToTriggerSync {
            get {
                System.Collections.Generic.HashSet<System.Type> types = InstanceHolder05510.InvokeStatic();
                bool card = InstanceHolder0923.Invoke(types, InstanceHolder1017.InvokeStatic(typeof(IXLAVO.Integriti.DbObjects.Card).TypeHandle));
                return types;
            }
        }
        public bool Disabled {
            get {
                return disabled;
            }
            set {
                disabled = value;
            }
        }
        public int PendingCount {
            get {
                return InstanceHolder1314.Invoke(pendingChanges);
            }
        }
        public long HighestSyncedRowVersion {
            get {
                return highestSyncedRowVersion;
            }
            set {
                highestSyncedRowVersion = value;
            }
        }
        public long HighestSyncedStateRowVersion {
            get {
                return highestSyncedStateRowVersion;
            }
            set {
                highestSyncedStateRowVersion = value;
            }
        }
        public System.Collections.Generic.HashSet<int> ValidControllers {
            get {
                return validControllers;
            }
            set {
                validControllers = value;
            }
        }
        public long PermissionedToOperatorId {
            get {
                return permissionedToOperatorId;
            }
            private set {
                permissionedToOperatorId = value;
            }
        }
        System.Guid ISyncState.SourceId {
            get {
                return ClientId;
            }
        }
        /// <summary>
        /// The interface's ControllerId is answered with the number of queued change sets, not with
        /// a controller id.
        /// </summary>
        int ISyncState.ControllerId {
            get {
                return PendingCount;
            }
        }
        void ISyncState.ApplyChanges(IXLAVO.ORM.ISession session, AclFilterBuilder filter, System.Collections.Generic.List<EntityChangeRecord> changes) {
            ProcessChangedEntities(session, filter, changes);
        }
        /// <summary>
        /// Records in one batch are handled independently. A record that throws is logged and the
        /// loop moves on, so one bad entity does not stop the rest or the queuing of the batch.
        /// </summary>
        public void ProcessChangedEntities(IXLAVO.ORM.ISession session, AclFilterBuilder filter, System.Collections.Generic.List<EntityChangeRecord> changes) {
            IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.Verbose, ResourceStrings.FromMilliseconds(254309));
            // A null list, an empty list or an inactive instance returns before anything is queued
            // or signalled.
            if ((changes != null ? !System.Linq.Enumerable.Any<EntityChangeRecord>(changes) : true) || !isActive) {
                return;
            }
            IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.Verbose, SingletonHolder0512.CreateConverter(ResourceStrings.FromMilliseconds(254414), StateHolder093.Invoke(changes)));
            ChangeSet changeSet = new ChangeSet();
            ObjectCache liftFloors = new ObjectCache();
            ObjectCache codeSnippets = new ObjectCache();
            // Sorting by the long key from SelectChangeOrder in ascending order means lift floors
            // and code snippets for a given key reach AddOrUpdate in that order.
            System.Collections.Generic.IEnumerator<EntityChangeRecord> orderedChanges = InstanceHolder0754.Invoke(System.Linq.Enumerable.OrderBy<EntityChangeRecord, long>(changes, AccessProfileSync.DelegateCache.changeOrderSelector ?? (AccessProfileSync.DelegateCache.changeOrderSelector = new System.Func<EntityChangeRecord, long>(AccessProfileSync.DelegateCache.HolidaySelectors.SelectChangeOrder))));
            try {
                while (SingletonHolder1179.Advance(orderedChanges)) {
                    EntityChangeRecord changeRecord = SingletonHolder12918.Invoke(orderedChanges);
                    try {
                        // A new closure per record lets the HasController lambda below see this
                        // record's permission container.
                        AccessProfileSync.PermissionClosure permissionClosure = new AccessProfileSync.PermissionClosure();
                        EntityRecord record = EntityRecord.Create(ServiceHolder094.Invoke(changeRecord));
                        IXLAVO.Integriti.DbObjects.EntityType entityType = InstanceHolder0256.InvokeStatic(SharedHolder087.Invoke(record));
                        System.Type entityClrType = SingletonHolder1204.InvokeStatic(SharedHolder087.Invoke(record));
                        // Only records whose CLR type passes the ControllerEntity check are tested
                        // against this instance's controller ids. Those whose controller is
                        // rejected are skipped without creating a Change.
                        if (StateHolder071.Invoke(InstanceHolder1017.InvokeStatic(typeof(IXLAVO.Integriti.DbObjects.ControllerEntity).TypeHandle), entityClrType)) {
                            if (!SingletonHolder0905.Invoke(SliderControl.InvokeStatic(this), SingletonHolder35.InvokeStatic(SharedHolder087.Invoke(record)))) {
                                continue;
                            }
                        }
                        // Cards and other types use different thresholds. With lastUpdateTicks 480
                        // and maxQueuedVersion 500, a card at version 490 is kept (490 > 480),
                        // while a lift floor at version 490 is dropped (490 <= 500).
                        if (entityType == IXLAVO.Integriti.DbObjects.EntityType.Card) {
                            if (SingletonHolder12913.Invoke(record) <= lastUpdateTicks) {
                                continue;
                            }
                        }
                        if (entityType != IXLAVO.Integriti.DbObjects.EntityType.Card) {
                            if (SingletonHolder12913.Invoke(record) <= maxQueuedVersion) {
                                continue;
                            }
                        }
                        // Lift floors are cached rather than queued on their own, so BuildSchedule
                        // can use floors from earlier in the same batch, and SyncChanges receives
                        // them all after the loop.
                        if (entityType == IXLAVO.Integriti.DbObjects.EntityType.LiftFloor) {
                            liftFloors.AddOrUpdate(InstanceHolder0239.Invoke(changeRecord), ServiceHolder094.Invoke(changeRecord));
                            continue;
                        }
                        // Code snippets are cached the same way and later passed to both
                        // SyncChanges and ProcessChanges.
                        if (entityType == IXLAVO.Integriti.DbObjects.EntityType.CodeSnippet) {
                            codeSnippets.AddOrUpdate(InstanceHolder0239.Invoke(changeRecord), ServiceHolder094.Invoke(changeRecord));
                            continue;
                        }
                        AccessProfileSync.AccessSchedule schedule;
                        object converted;
                        IXLAVO.Integriti.DbObjects.Entity entity;
                        string description, action;
                        Change change;
                        IXLAVO.Integriti.DbObjects.LiftFloorList liftFloorList;
                        // A floor list is flagged Delta when none of its floors satisfies
                        // MatchesLiftFloor, which includes a list with no floors, because Any
                        // returns false on an empty sequence.
                        if (entityType == IXLAVO.Integriti.DbObjects.EntityType.LiftFloorList) {
                            liftFloorList = (object)SingletonHolder322.Invoke(record) as IXLAVO.Integriti.DbObjects.LiftFloorList;
                            if (liftFloorList != null) {
                                if (!System.Linq.Enumerable.Any<IXLAVO.Integriti.DbObjects.LiftFloor>(Holder1124.Invoke(liftFloorList), new System.Func<IXLAVO.Integriti.DbObjects.LiftFloor, bool>(MatchesLiftFloor))) {
                                    record.Flags |= OptionFlags.Delta;
                                }
                            }
                        }
                        IXLAVO.ORM.DBObject dbObject = SingletonHolder322.Invoke(record);
                        // Only database objects that are permission containers take part in the
                        // Beta check.
                        permissionClosure.container = (object)dbObject as IXLAVO.Integriti.DbObjects.IPermissionContainer;
                        if (permissionClosure.container != null) {
                            // Beta is set when every controller id of this instance passes
                            // HasController. Enumerable.All returns true on an empty sequence, so
                            // with no controller ids every permission container is flagged Beta.
                            if (System.Linq.Enumerable.All<int>(SliderControl.InvokeStatic(this), new System.Func<int, bool>(permissionClosure.HasController))) {
                                record.Flags |= OptionFlags.Beta;
                            }
                        }
                        // The schedule is built before the flag check, so it is computed even for
                        // records that end up flagged and left unconverted.
                        schedule = BuildSchedule(session, entityType, record, liftFloors, codeSnippets);
                        // Any set flag, Delta or Beta, suppresses conversion, and the Change then
                        // carries null as its converted value.
                        converted = record.Flags == 0 ? ConvertEntity(record, schedule) : null;
                        entity = (object)SingletonHolder322.Invoke(record) as IXLAVO.Integriti.DbObjects.Entity;
                        // When the object is not an Entity, the log description falls back to the
                        // entity type name and the record's id, since there is no entity name to
                        // read.
                        description = entity == null ? Sentinel1112.InvokeStatic(ResourceStrings.FromMilliseconds(254501), InstanceHolder0349.InvokeStatic(entityType), InstanceHolder1337.InvokeStatic(SharedHolder087.Invoke(record))) : InstanceHolder13010.InvokeStatic(InstanceHolder0349.InvokeStatic(entityType), ResourceStrings.FromMilliseconds(10857), InstanceHolder097.Invoke(entity), ResourceStrings.FromMilliseconds(10862));
                        action = record.Flags != 0 ? ResourceStrings.FromMilliseconds(254539) : ResourceStrings.FromMilliseconds(254520);
                        IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.Verbose, InstanceHolder13010.InvokeStatic(ResourceStrings.FromMilliseconds(254556), description, ResourceStrings.FromMilliseconds(254617), action));
                        // A record counts as excluded exactly when at least one flag is set. That
                        // matches the null conversion above, and the Change copies the same flags
                        // on the next lines.
                        record.IsExcluded = (uint)(int)record.Flags != 0u;
                        change = Change.Create(record, converted);
                        change.Flags = record.Flags;
                        InstanceHolder1303.Invoke(SentinelHolder086.Invoke(changeSet), change);
                    } catch (System.Exception ex) {
                        // The fallback name is built from the change record itself, not from the
                        // EntityRecord, because the exception may come from EntityRecord.Create
                        // before any record exists.
                        IXLAVO.Integriti.DbObjects.Entity failedEntity = (object)(changeRecord != null ? ServiceHolder094.InvokeStatic(changeRecord) : null) as IXLAVO.Integriti.DbObjects.Entity;
                        string failedName;
                        if (failedEntity == null) {
                            failedName = null;
                        } else {
                            failedName = InstanceHolder097.Invoke(failedEntity);
                        }
                        // A null name arises both when the object is not an Entity and when the
                        // entity has no name. Either way, the type and id from the change record
                        // are used instead.
                        if (failedName == null) {
                            failedName = Sentinel1112.InvokeStatic(ResourceStrings.FromMilliseconds(254501), InstanceHolder0349.InvokeStatic(InstanceHolder0256.InvokeStatic(InstanceHolder0239.Invoke(changeRecord))), InstanceHolder1337.InvokeStatic(InstanceHolder0239.Invoke(changeRecord)));
                        }
                        string name = failedName;
                        SingletonHolder01312.InvokeStatic(IXLAVO.Logging.LogLevel.Error, ex, InstanceHolder13010.InvokeStatic(ResourceStrings.FromMilliseconds(254628), name, ResourceStrings.FromMilliseconds(168901), InstanceHolder04210.Invoke(ex)));
                        // The failure is recorded as a critical ErrorData event as well as in the
                        // log.
                        LogEvent(InstanceHolder0967.InvokeStatic(ResourceStrings.FromMilliseconds(254735)), IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.ErrorData, IXLAVO.Integriti.DbObjects.ReviewBase.Levels.Critical);
                        // The state moves to Error on the first failing record and is not reset in
                        // this method, even if later records succeed.
                        SetRunningState(IXLAVO.Integriti.DbObjects.Communication.RunningStates.Error, ResourceStrings.FromMilliseconds(254796));
                    }
                }
            } finally {
                // As in the constructor, the ordered enumerator is released even if logging inside
                // the catch throws.
                if (orderedChanges != null) {
                    SingletonHolder595.ReleaseEnumerator(orderedChanges);
                }
            }
            // Runs only after the whole batch has been walked, so the lift floor and code snippet
            // caches are complete when they are passed on.
            SyncChanges(session, liftFloors, codeSnippets, changeSet);
            ProcessChanges(codeSnippets, changeSet);
            // The batch is handed to the queue and queueSignal is used on every call that passes
            // the early return, including batches in which every record was skipped.
            SingletonHolder1316.Invoke(pendingChanges, changeSet);
            bool signalled = SingletonHolder804.Invoke(queueSignal);
        }
    }
}
