/*
 * Keeps one process-wide cache of live state monitors for schematic maps, and turns their state
 * changes into alarm-count summaries that roll up included child maps. TrackMap walks a map's
 * included children, creating a monitor for each map it visits, and records all of the map's
 * descendants. A monitor's StateChanged marks that map's tracker dirty and raises
 * EntityStateChanged for each tracked map that is or includes it. GetStateChange polls lazily:
 * only dirty trackers pull changes from their monitor. Database change messages for cached
 * schematic maps rebuild the monitor, the affected hierarchies and the tracker, and one instance
 * lock guards the shared dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Util;

namespace App.Reporting
{
    public sealed class SchematicStateCache
    {
        //Constructor
        #region Constructor

        /// <summary>
        /// Private constructor to implement the singleton pattern
        /// </summary>
        private SchematicStateCache()
        {
            // Subscribing here means the first access to Instance needs ServerApplication.Current
            // and its messaging services to exist already.
            ServerApplication.Current.DbManager.MessagingServices.MessageReceived += _messagingServices_MessageReceived;
        }

        private void _messagingServices_MessageReceived(object sender, IXLAVO.ORM.MessageReceivedEventArgs e)
        {
            IXLAVO.ORM.DataChangedMessage dataChangedMessage = e.Message as IXLAVO.ORM.DataChangedMessage;
            if (dataChangedMessage == null) return;

            // IsAssignableFrom also accepts types derived from SchematicMap; any other entity type
            // is ignored.
            if (typeof(SchematicMap).IsAssignableFrom(dataChangedMessage.EntityType) == false) return;

            // Only Guid identities are considered, and maps with no cached monitor are skipped, so
            // maps that were never tracked or visited cost nothing here.
            foreach (Guid guid in dataChangedMessage.Identities.OfType<Guid>())
            {
                Guid identity = guid;
                if (!_schematicsMapFullStates.ContainsKey(identity)) continue;
                // lock is reentrant for the same thread, so the nested locks taken by
                // GetSchematicsMapFullState and MarkDirty inside this block do not deadlock.
                lock(_syncLock)
                {
                    SchematicMapStateMonitor tmp = _schematicsMapFullStates[guid];
                    // The old monitor is disposed and dropped so that the next call builds a fresh
                    // one from the changed map definition, with a new StateChanged subscription.
                    tmp?.Dispose();
                    _schematicsMapFullStates.Remove(guid);
                    SchematicMapStateMonitor schematicsMapFullState = GetSchematicsMapFullState(identity);
                    //Need to clear out any cached child maps
                    foreach (Guid schematicsMapWithChildId in _schematicsMapChildHierarchy.Where(kvp => kvp.Key == identity || kvp.Value.Contains(identity)).Select(kvp => kvp.Key).ToList())
                    {
                        AssignMapChildHierarchy(schematicsMapWithChildId);
                    }
                    // Dropping the tracker discards per-item changes gathered under the old
                    // definition. MarkDirty then creates a new tracker, which starts dirty, and
                    // notifies the map and its ancestors.
                    _schematicsMapChangedTrackers.Remove(guid);
                    MarkDirty(identity);
                }
            }

        }
        #endregion

        //Fields
        #region Fields
        private static SchematicStateCache _instance;
        private static object _syncLockStatic = new object();
        /// <summary>
        /// Lazily creates the single instance. The static lock stops two threads from each building
        /// one and subscribing twice to the messaging service.
        /// </summary>
        public static SchematicStateCache Instance
        {
            get
            {
                lock (_syncLockStatic)
                {
                    return _instance ?? (_instance = new SchematicStateCache());
                }
            }
        }

        /// <summary>
        /// Guards the three dictionaries and the trackers' contents.
        /// </summary>
        private object _syncLock = new object();

        /// <summary>
        /// Rebuilds the set of child maps included by a map
        /// </summary>
        /// <param name="schematicsMapWithChildId"></param>
        private void AssignMapChildHierarchy(Guid schematicsMapWithChildId)
        {
            // Worked case: A includes B, and B includes C and A. The walk visits A, B and C, stops
            // at A the second time, and then removes A, so A's entry becomes {B, C}.
            HashSet<Guid> allIncludedChildren = new HashSet<Guid>();
            AssignMapChildHierarchy(schematicsMapWithChildId, allIncludedChildren);
            // The root is removed even when a cycle reaches it again, so a map never appears among
            // its own descendants and is not counted twice by GetStateChange.
            bool removed = allIncludedChildren.Remove(schematicsMapWithChildId);
            _schematicsMapChildHierarchy[schematicsMapWithChildId] = allIncludedChildren;
        }

        private void AssignMapChildHierarchy(Guid schematicsMapWithChildId, HashSet<Guid> allIncludedChildren)
        {
            // The visited check ends the recursion on cycles and on maps reachable by several
            // paths, so each descendant is added once.
            if (allIncludedChildren.Contains(schematicsMapWithChildId)) return;
            bool added = allIncludedChildren.Add(schematicsMapWithChildId);
            // Visiting a map creates and starts its monitor if none is cached, so tracking a map
            // also starts monitoring every descendant.
            foreach (Guid mapId in GetSchematicsMapFullState(schematicsMapWithChildId).IncludedChildMapIds)
            {
                AssignMapChildHierarchy(mapId, allIncludedChildren);
            }
        }

        /// <summary>
        /// Initialize a FullState object for a map
        /// </summary>
        /// <param name="schematicsMapWithChildId"></param>
        /// <returns></returns>
        private SchematicMapStateMonitor GetSchematicsMapFullState(Guid schematicsMapWithChildId)
        {
            SchematicMapStateMonitor schematicsMapFullState = null;
            lock (_syncLock)
            {
                if (_schematicsMapFullStates.TryGetValue(schematicsMapWithChildId, out schematicsMapFullState) == false)
                {
                    schematicsMapFullState = new SchematicMapStateMonitor();
                    // Child and geo-reference monitoring are turned off, so each monitor covers
                    // only its own map; child maps are combined by this cache through the
                    // hierarchy instead.
                    schematicsMapFullState.IgnoreChildMapMonitoring = true;
                    schematicsMapFullState.IgnoreGeoRefMonitoring = true;
                    schematicsMapFullState.InitializeMap(schematicsMapWithChildId);
                    //When state changes occur for this state object, mark it dirty so it can be refreshed the next time it is polled
                    schematicsMapFullState.StateChanged += delegate { MarkDirty(schematicsMapWithChildId);};
                    _schematicsMapFullStates[schematicsMapWithChildId] = schematicsMapFullState;
                }
            }
            return schematicsMapFullState;
        }

        private void MarkDirty(Guid schematicsMapWithChildId)
        {
            List<KeyValuePair<Guid, HashSet<Guid>>> hierarchy;
            lock (_syncLock)
            {
                // If no tracker exists yet, a new one is created; it already starts dirty.
                GetSchematicsMapChangeTracker(schematicsMapWithChildId).Dirty = true;
                // The hierarchy is copied under the lock and the events are raised after it is
                // released, so handlers run against a stable snapshot.
                hierarchy = _schematicsMapChildHierarchy.ToList();
            }
            //Notify any parent maps that this one has changed
            foreach (KeyValuePair<Guid, HashSet<Guid>> kvp in hierarchy)
            {
                // Worked case: with the hierarchy {A: {B, C}, B: {C}}, marking C fires for A and
                // B, and marking A fires only for A. A map that is neither a key nor a descendant
                // raises no event.
                if (kvp.Key == schematicsMapWithChildId || kvp.Value.Contains(schematicsMapWithChildId))
                { 
                    OnChildMapEntityStateChanged(kvp.Key);
                }
            }
        }

        /// <summary>
        /// A hierarchy of schematics maps. This is for combining state changes from child maps.
        /// </summary>
        private Dictionary<Guid, HashSet<Guid>> _schematicsMapChildHierarchy = new Dictionary<Guid, HashSet<Guid>>();
        /// <summary>
        /// A cache containing <see cref="SchematicMapStateMonitor"/> instances. Each instance in the cache will actively monitor the resource's schematics for state changes.
        /// </summary>
        private Dictionary<Guid, SchematicMapStateMonitor> _schematicsMapFullStates = new Dictionary<Guid, SchematicMapStateMonitor>();
        /// <summary>
        /// A mapping of schematics maps to a tracker containing a boolean value indicating whether the map has had state changes since its last poll.
        /// </summary>
        private Dictionary<Guid, CachedMapState> _schematicsMapChangedTrackers = new Dictionary<Guid, CachedMapState>();
        #endregion

        //Methods
        #region Methods
        /// <summary>
        /// Ensures the child map hierarchy of a map is cached
        /// </summary>
        /// <param name="schematicsMapWithChildId">The id of the map</param>
        public void TrackMap(Guid schematicsMapWithChildId)
        {
            lock (_syncLock)
            {
                // Repeated calls are cheap. Once a map is present, its set changes only when a
                // database change message rebuilds it.
                if (_schematicsMapChildHierarchy.ContainsKey(schematicsMapWithChildId))
                {
                    return;
                }
                AssignMapChildHierarchy(schematicsMapWithChildId);
            }
        }

        /// <summary>
        /// Fires whenever the state of an entity in a schematics map, or a stored map itself changes
        /// Fires with the map id in the event args
        /// </summary>
        public event EventHandler<EventArgs<Guid>> EntityStateChanged;

        /// <summary>
        /// The method used to fire the EntityStateChanged event
        /// </summary>
        /// <param name="schematicsMapWithChildId"></param>
        private void OnChildMapEntityStateChanged(Guid schematicsMapWithChildId)
        {
            EventHandler<EventArgs<Guid>> handler = EntityStateChanged;
            // The handler is copied into a local first, so a subscriber that leaves between the
            // check and the call cannot cause a null call. The sender is always null, and the map
            // id travels in the event args.
            handler?.Invoke(null, new EventArgs<Guid>(schematicsMapWithChildId));
        }

        /// <summary>
        /// Used to get child maps' state changes rolled into one set of state changes.
        /// </summary>
        /// <param name="schematicsStateChangeCriteria"></param>
        /// <returns></returns>
        public SchematicsEntityStateChange GetStateChange(Guid schematicsStateChangeCriteria)
        {
            SchematicsEntityStateChange toReturn = GetSchematicsStateChanges(schematicsStateChangeCriteria);
            HashSet<Guid> childMapIds = null;
            // A map that was never tracked has no hierarchy entry, so only its own summary is
            // returned.
            if (_schematicsMapChildHierarchy.TryGetValue(schematicsStateChangeCriteria, out childMapIds))
            {
                // The set holds all descendants, not just direct children, and each one appears
                // once. A grandchild reached through two parents is therefore added only once.
                foreach (Guid childMapId in childMapIds)
                {
                    SchematicsEntityStateChange changesForChild = GetSchematicsStateChanges(childMapId);
                    // Only alarm counts are rolled up; other fields come from the map's own
                    // summary. Worked case: a root with AlarmCount 2 and descendants with 1 and 3
                    // returns 6.
                    toReturn.Alert.AlarmCount += changesForChild.Alert.AlarmCount;
                    toReturn.Alert.AlarmCountPriority1 += changesForChild.Alert.AlarmCountPriority1;
                    toReturn.Alert.AlarmCountPriority2 += changesForChild.Alert.AlarmCountPriority2;
                    toReturn.Alert.AlarmCountPriority3 += changesForChild.Alert.AlarmCountPriority3;
                    toReturn.Alert.AlarmCountPriority4 += changesForChild.Alert.AlarmCountPriority4;
                    toReturn.Alert.AlarmCountPriority5 += changesForChild.Alert.AlarmCountPriority5;
                    toReturn.Alert.AlarmCountPriority6 += changesForChild.Alert.AlarmCountPriority6;
                    toReturn.Alert.AlarmCountPriority7 += changesForChild.Alert.AlarmCountPriority7;
                    toReturn.Alert.AlarmCountPriority8 += changesForChild.Alert.AlarmCountPriority8;
                    toReturn.Alert.AlarmCountPriority9 += changesForChild.Alert.AlarmCountPriority9;
                    toReturn.Alert.AlarmCountPriority10 += changesForChild.Alert.AlarmCountPriority10;
                    toReturn.Alert.AlarmCountPriority11 += changesForChild.Alert.AlarmCountPriority11;
                    toReturn.Alert.AlarmCountPriority12 += changesForChild.Alert.AlarmCountPriority12;
                    toReturn.Alert.AlarmCountPriority13 += changesForChild.Alert.AlarmCountPriority13;
                    toReturn.Alert.AlarmCountPriority14 += changesForChild.Alert.AlarmCountPriority14;
                    toReturn.Alert.AlarmCountPriority15 += changesForChild.Alert.AlarmCountPriority15;
                    toReturn.Alert.AlarmCountPriority16 += changesForChild.Alert.AlarmCountPriority16;
                }
            }
            return toReturn;
        }

        /// <summary>
        /// Used to get just the state changes of a single map
        /// </summary>
        private SchematicsEntityStateChange GetSchematicsStateChanges(Guid schematicsStateChangeCriteria)
        {
            lock (_syncLock)
            {
                CachedMapState changedTracker = GetSchematicsMapChangeTracker(schematicsStateChangeCriteria);
                // Changes are pulled from the monitor only after a StateChanged or a database
                // change has marked the map dirty; otherwise the cached per-item changes are
                // summarized again.
                if (changedTracker.Dirty)
                {
                    SchematicMapStateMonitor schematicsMapFullState;
                    _schematicsMapFullStates.TryGetValue(schematicsStateChangeCriteria, out schematicsMapFullState);
                    // A map without a cached monitor contributes nothing, and its dirty flag is
                    // still cleared, so it reports zero counts until it is marked dirty again.
                    if (schematicsMapFullState != null)
                    {
                        changedTracker.ApplyChanges(schematicsMapFullState.GetStateChanges().StateChanges);
                    }
                    changedTracker.Dirty = false;
                }
                return changedTracker.Summarize();
            }
        }

        /// <summary>
        /// Every caller already holds _syncLock, which this method relies on instead of locking
        /// itself.
        /// </summary>
        private CachedMapState GetSchematicsMapChangeTracker(Guid schematicsStateChangeCriteria)
        {
            CachedMapState toReturn;
            if (_schematicsMapChangedTrackers.TryGetValue(schematicsStateChangeCriteria, out toReturn) == false)
            {
                toReturn = new CachedMapState(schematicsStateChangeCriteria);
                _schematicsMapChangedTrackers.Add(schematicsStateChangeCriteria, toReturn);
            }
            return toReturn;
        }

        /// <summary>
        /// Used to track whether a map's state information is dirty, the current map state, the state changes since the last check on the map, and whether the map has changed since the last check
        /// </summary>
        private sealed class CachedMapState
        {
            /// <summary>
            /// Dirty is set to true here, overriding the property's false initializer, so the first
            /// poll of a new tracker always pulls from the monitor.
            /// </summary>
            public CachedMapState(Guid id)
            {
                ID = id;
                Changes = new Dictionary<object, SchematicsEntityStateChange>();
                Dirty = true;
            }

            public Guid ID { get; set; }

            public bool Dirty { get; set; } = false;

            /// <summary>
            /// Keyed by each item's ID as reported in its state change. Entries are added or
            /// overwritten but never removed.
            /// </summary>
            public Dictionary<object, SchematicsEntityStateChange> Changes { get; set; }

            public SchematicsEntityStateChange Summarize()
            {
                // The result is keyed by the map's ID, and its alarm counts are the sum over every
                // item entry; an empty tracker yields all-zero counts.
                SchematicsEntityStateChange toReturn = new SchematicsEntityStateChange(ID);
                foreach(SchematicsEntityStateChange stateChange in Changes.Values)
                {
                    toReturn.Alert.AlarmCount += stateChange.Alert.AlarmCount;
                    toReturn.Alert.AlarmCountPriority1 += stateChange.Alert.AlarmCountPriority1;
                    toReturn.Alert.AlarmCountPriority2 += stateChange.Alert.AlarmCountPriority2;
                    toReturn.Alert.AlarmCountPriority3 += stateChange.Alert.AlarmCountPriority3;
                    toReturn.Alert.AlarmCountPriority4 += stateChange.Alert.AlarmCountPriority4;
                    toReturn.Alert.AlarmCountPriority5 += stateChange.Alert.AlarmCountPriority5;
                    toReturn.Alert.AlarmCountPriority6 += stateChange.Alert.AlarmCountPriority6;
                    toReturn.Alert.AlarmCountPriority7 += stateChange.Alert.AlarmCountPriority7;
                    toReturn.Alert.AlarmCountPriority8 += stateChange.Alert.AlarmCountPriority8;
                    toReturn.Alert.AlarmCountPriority9 += stateChange.Alert.AlarmCountPriority9;
                    toReturn.Alert.AlarmCountPriority10 += stateChange.Alert.AlarmCountPriority10;
                    toReturn.Alert.AlarmCountPriority11 += stateChange.Alert.AlarmCountPriority11;
                    toReturn.Alert.AlarmCountPriority12 += stateChange.Alert.AlarmCountPriority12;
                    toReturn.Alert.AlarmCountPriority13 += stateChange.Alert.AlarmCountPriority13;
                    toReturn.Alert.AlarmCountPriority14 += stateChange.Alert.AlarmCountPriority14;
                    toReturn.Alert.AlarmCountPriority15 += stateChange.Alert.AlarmCountPriority15;
                    toReturn.Alert.AlarmCountPriority16 += stateChange.Alert.AlarmCountPriority16;
                }
                return toReturn;
            }

            private SchematicsEntityStateChange GetOrCreateItemStateChanges(object itemId)
            {
                SchematicsEntityStateChange toReturn;
                if(Changes.TryGetValue(itemId, out toReturn) == false)
                {
                    toReturn = new SchematicsEntityStateChange(itemId);
                    Changes.Add(itemId, toReturn);
                }
                return toReturn;
            }

            /// <summary>
            /// Each incoming change replaces the stored item's fields with the latest ones, so an
            /// item keeps contributing its last reported alarm counts until a later change
            /// overwrites them.
            /// </summary>
            public void ApplyChanges(List<SchematicsEntityStateChange> stateChanges)
            {
                foreach(SchematicsEntityStateChange change in stateChanges)
                {
                    SchematicsEntityStateChange tmp = GetOrCreateItemStateChanges(change.ID);
                    tmp.Alert = change.Alert;
                    tmp.IntegratedState = change.IntegratedState;
                    tmp.CustomItem = change.CustomItem;
                    tmp.State = change.State;
                    tmp.ControllerStatus = change.ControllerStatus;
                }
            }
        }
        #endregion
    }
}
