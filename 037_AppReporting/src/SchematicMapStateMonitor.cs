/*
 * Tracks the live state of the objects placed on one schematic map and hands out changes in
 * batches. InitializeMap loads the map and parses its element XML into typed state providers and
 * child maps. It then queues every monitored id, so the first batch carries the full initial
 * state. Database messages and child-map cache events add ids to pending sets under syncRoot and
 * request a throttled StateChanged. A listener answers by calling GetStateChanges, which drains
 * those sets and queries states, custom items, alerts, controller status and geo-located alerts
 * into one MapStateChanges. Dispose detaches the handlers and the throttle.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace App.Reporting
{
    /// <summary>
    /// Expected use: set the Ignore flags, call InitializeMap, subscribe to StateChanged, call
    /// GetStateChanges on each event, then Dispose. One instance follows one map at a time. Message
    /// and cache handlers can run on other threads while the listener drains changes.
    /// </summary>
    public sealed class SchematicMapStateMonitor : ISchematicMapStateQuery
    {
        /// <summary>
        /// Null until InitializeMap runs. While it is null, IsGeoMonitoringEnabled is false and no
        /// location work is done.
        /// </summary>
        SchematicMap map;

        /// <summary>
        /// Null means geo tracking has not started. The first GetLocationStateChanges call creates
        /// it and seeds it with active alerts, and InitializeMap resets it to null so the next
        /// drain seeds it again. It holds only providers currently inside the map, and the message
        /// handler queues alert data changes only for keys already here.
        /// </summary>
        ConcurrentDictionary<TypedIdentifier, GeoLocationSummary> locationMonitoring;
        /// <summary>
        /// True from the first RequestUpdate until GetStateChanges or StartMonitoring clears it.
        /// While it is true, further requests do not schedule another notification.
        /// </summary>
        bool updatePending = false;
        private bool ignoreChildMapMonitoring = false;
        private bool ignoreGeoRefMonitoring;
        private List<Guid> includedChildMapIds;
        /// <summary>
        /// Only set by this initializer, so an unfinalized geo reference never disables geo
        /// monitoring here.
        /// </summary>
        private bool includeUnfinalizedGeoReferences = true;
        /// <summary>
        /// Filled by LoadStateProviders. Each ID is a boxed long or Guid, depending on how its XML
        /// text parsed.
        /// </summary>
        private List<TypedIdentifier> stateProviders = new List<TypedIdentifier>();
        /// <summary>
        /// Raw boxed ids (long or Guid) of providers whose type is in monitoredTypes. Identities in
        /// incoming messages are matched against this set by value.
        /// </summary>
        private HashSet<object> monitoredIds = new HashSet<object>();
        /// <summary>
        /// Holds raw ids for monitored objects and TypedIdentifier values for child maps.
        /// GetEntityStateChanges routes each entry by its runtime type.
        /// </summary>
        private HashSet<object> pendingChanges = new HashSet<object>();
        /// <summary>
        /// Guids of child maps registered with SchematicStateCache. Only cache events for these
        /// maps are queued.
        /// </summary>
        private HashSet<object> childMapIds = new HashSet<object>();
        /// <summary>
        /// Guards updatePending and both pending sets, which are written by message threads and
        /// drained by GetStateChanges.
        /// </summary>
        private object syncRoot = new object();
        private HashSet<TypedIdentifier> pendingLocationChanges = new HashSet<TypedIdentifier>();
        /// <summary>
        /// Coalesces bursts of requests into one StateChanged raise through a 20 ms window.
        /// </summary>
        private ThrottledAction updateThrottle = new ThrottledAction(TimeSpan.FromMilliseconds(20));

        /// <summary>
        /// Provider types whose ids are watched. IsAssignableFrom also admits subclasses.
        /// </summary>
        private static List<Type> monitoredTypes = new List<Type> { typeof(IntegratedDevice), typeof(Entity), typeof(CustomItemInstance) };
        /// <summary>
        /// Entity types of a DataChangedMessage that count as state changes for watched ids.
        /// CustomItemInstance appears in both lists because the instance itself is reloaded as its
        /// state.
        /// </summary>
        private static List<Type> stateTypes = new List<Type> { typeof(EntityState), typeof(IntegratedDeviceState), typeof(CustomItemInstance) };

        public event EventHandler StateChanged;

        /// <summary>
        /// Example: three messages arrive close together. The first sets updatePending and
        /// schedules RaiseStateChanged, and the other two return at the check. Their ids still sit
        /// in the pending sets, so one GetStateChanges returns all three, and only that call allows
        /// a new notification to be scheduled.
        /// </summary>
        void RequestUpdate()
        {
            lock (syncRoot)
            {
                if (updatePending) return;
                updatePending = true;
            }

            // Called after the lock is released, so syncRoot is not held while the throttle is
            // handed the callback.
            updateThrottle.Debounce(RaiseStateChanged, false);
        }

        /// <summary>
        /// InitializeMap, StartMonitoring and Dispose all read this. Set it before InitializeMap
        /// and keep that value until Dispose so the child-map handler is attached and detached
        /// consistently.
        /// </summary>
        public bool IgnoreChildMapMonitoring
        {
            get => ignoreChildMapMonitoring;
            set => ignoreChildMapMonitoring = value;
        }

        /// <summary>
        /// Read by IsGeoMonitoringEnabled on every check. Setting it to true stops location queries
        /// and location queuing from the next check on.
        /// </summary>
        public bool IgnoreGeoRefMonitoring
        {
            get => ignoreGeoRefMonitoring;
            set => ignoreGeoRefMonitoring = value;
        }

        /// <summary>
        /// Starts empty and is replaced by LoadStateProviders with the child maps whose sibling
        /// property-bag value matches. This class does not read it afterwards.
        /// </summary>
        public List<Guid> IncludedChildMapIds
        {
            get => includedChildMapIds;
            set => includedChildMapIds = value;
        }

        public SchematicMapStateMonitor()
        {
            IncludedChildMapIds = new List<Guid>();
            // The subscription starts at construction. Messages that arrive before InitializeMap
            // are filtered against an empty monitoredIds, so they queue nothing except alert
            // updates when geo monitoring is enabled.
            ServerApplication.Current.DbManager.MessagingServices.MessageReceived += OnMessageReceived;
        }

        /// <summary>
        /// Geo monitoring requires a loaded map with an element presenter and
        /// IgnoreGeoRefMonitoring left false.
        /// </summary>
        bool IsGeoMonitoringEnabled
        {
            get
            {
                if (map == null || map.ElementPresenter == null ||
                    (!includeUnfinalizedGeoReferences && !map.GeoReferencedCoordinatesFinalized) || IgnoreGeoRefMonitoring)
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Can be called again to switch maps. Earlier providers, ids and location tracking are
        /// dropped first so the new map's XML does not mix with the old one.
        /// </summary>
        public void InitializeMap(Guid id)
        {
            if (map != null)
            {
                monitoredIds.Clear();
                stateProviders.Clear();
                locationMonitoring = null;
            }

            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                map = session.GetObject<SchematicMap>(id);
                // Runs while the session is still open because it reads map.MapData.
                LoadStateProviders();
            }

            // Queues every provider before the child-map handler is attached, so the first drain
            // covers the whole map.
            StartMonitoring();

            // Any handler from a previous call is removed first, so OnChildMapStateChanged is
            // attached at most once and Dispose removes it.
            if (!IgnoreChildMapMonitoring)
            {
                SchematicStateCache.Instance.EntityStateChanged -= OnChildMapStateChanged;
                SchematicStateCache.Instance.EntityStateChanged += OnChildMapStateChanged;
            }
        }

        /// <summary>
        /// The cache raises this for every map it tracks. Only ids in childMapIds are queued, as a
        /// TypedIdentifier that GetEntityStateChanges resolves through the cache.
        /// </summary>
        void OnChildMapStateChanged(object sender, EventArgs<Guid> e)
        {
            if (childMapIds.Contains(e.Data))
            {
                lock (syncRoot)
                {
                    pendingChanges.Add(new TypedIdentifier(typeof(SchematicMap), e.Data));
                }

                RequestUpdate();
            }
        }

        /// <summary>
        /// With no element XML it returns with no providers, and IncludedChildMapIds keeps its old
        /// value. Every element matched by the pooled name is read for an id and a type child
        /// element, so each such element must contain both.
        /// </summary>
        void LoadStateProviders()
        {
            if (string.IsNullOrEmpty(map?.MapData?.ElementsXML))
            {
                return;
            }

            var document = XDocument.Parse(map.MapData.ElementsXML);
            var stateProviderElements = document.Descendants(StringPool.ReadString(23796)).Select(e => new { IDElement = e.Element(StringPool.ReadString(1952)).Value, TypeElement = e.Element(StringPool.ReadString(38222)).Value });

            foreach (var element in stateProviderElements)
            {
                TypedIdentifier typedIdentifier = new TypedIdentifier();
                typedIdentifier.TypeSerialized = element.TypeElement;
                long intID = 0;
                Guid guidID = Guid.Empty;

                // The id text is tried as Int64 first, then as a Guid. For example "42" becomes
                // long 42, while a GUID string fails the Int64 parse and is stored as a Guid. Text
                // that parses as neither drops the entry.
                if (Int64.TryParse(element.IDElement, out intID))
                {
                    typedIdentifier.ID = intID;
                    stateProviders.Add(typedIdentifier);
                }
                else if (Guid.TryParse(element.IDElement, out guidID))
                {
                    typedIdentifier.ID = guidID;
                    stateProviders.Add(typedIdentifier);
                }
            }

            var availableMapIds = new HashSet<Guid>();
            // A second pass over the same elements keeps those whose type text equals
            // SchematicMap's assembly-qualified name exactly. The comparison is ordinal, so a
            // differently formatted type name does not match.
            var childMapElements = document.Descendants(StringPool.ReadString(23796)).Where(e => typeof(SchematicMap).AssemblyQualifiedName.Equals(e.Element(StringPool.ReadString(38222)).Value));
            foreach (var childMapElement in childMapElements)
            {
                // The property-bag element is a sibling of the provider element, found through its
                // parent. A missing bag skips the entry.
                var childPropertyBagElement = childMapElement.Parent.Element(StringPool.ReadString(23829));
                if (childPropertyBagElement != null)
                {
                    if (StringPool.ReadString(23876).Equals(childPropertyBagElement.Value))
                    {
                        Guid id;
                        // Child map ids that are not valid Guids are skipped here, although the
                        // first pass may still have added them to stateProviders with a long id.
                        if (Guid.TryParse(childMapElement.Element(StringPool.ReadString(1952)).Value, out id))
                        {
                            availableMapIds.Add(id);
                        }
                    }
                }
            }

            IncludedChildMapIds = availableMapIds.ToList();
        }

        /// <summary>
        /// Resets the pending state, then queues every provider so the first GetStateChanges
        /// returns the full picture.
        /// </summary>
        void StartMonitoring()
        {
            monitoredIds.Clear();

            lock (syncRoot)
            {
                pendingChanges.Clear();
                pendingLocationChanges.Clear();
                updatePending = false;
            }

            foreach (var item in stateProviders)
            {
                if (monitoredTypes.Any(t => t.IsAssignableFrom(item.Type)))
                {
                    monitoredIds.Add(item.ID);
                    lock (syncRoot)
                    {
                        // Monitored objects are queued by raw ID, while child maps below are
                        // queued as the whole TypedIdentifier so the two kinds can be told apart
                        // when drained.
                        pendingChanges.Add(item.ID);
                    }
                }
                else if (!IgnoreChildMapMonitoring)
                {
                    if (typeof(SchematicMap).IsAssignableFrom(item.Type))
                    {
                        // SchematicMap ids are cast to Guid, so a child map id stored as a long
                        // would throw here.
                        childMapIds.Add((Guid)item.ID);
                        lock (syncRoot)
                        {
                            pendingChanges.Add(item);
                        }

                        // Asks the shared cache to follow this child map. Its changes come back
                        // through EntityStateChanged.
                        SchematicStateCache.Instance.TrackMap((Guid)item.ID);
                    }
                }
            }
        }

        public SchematicMap GetMapData()
        {
            return map;
        }

        /// <summary>
        /// Loads the current database object for every provider under the current operator's
        /// session and permissions. Providers are grouped by type so each type needs one query. Ids
        /// that the query does not return are simply absent from the result.
        /// </summary>
        public Dictionary<TypedIdentifier, DBObject> GetAssociatedObjects()
        {
            var associatedObjects = new Dictionary<TypedIdentifier, DBObject>();
            using (var session = new Singletons.OperatorSession(ServerApplication.Current.GetDatabaseSession(), OperatorContext2.OperatorContext.CurrentOperator, OperatorContext2.OperatorContext.Permissions))
            {
                foreach (var providerType in stateProviders.GroupBy(provider => provider.Type))
                {
                    var results = ((IXLAVO.ORM.ISession)session).CreateQuery(providerType.Key).Where(Filter.AnyOf(StringPool.ReadString(1952), providerType.Select(provider => provider.ID).Distinct())).List();
                    var stateProviderObjects = results.OfType<DBObject>();

                    foreach (var stateProvider in stateProviderObjects)
                    {
                        associatedObjects.Add(new TypedIdentifier(stateProvider), stateProvider);
                    }
                }
            }

            return associatedObjects;
        }

        /// <summary>
        /// Swaps out both pending sets and clears updatePending in one locked step. The database
        /// work then runs outside the lock, and changes that arrive meanwhile land in fresh sets
        /// for the next round.
        /// </summary>
        public MapStateChanges GetStateChanges()
        {
            List<object> changedIds;
            List<TypedIdentifier> locationChanges;
            lock (syncRoot)
            {
                updatePending = false;
                changedIds = pendingChanges.ToList();
                locationChanges = pendingLocationChanges.ToList();
                pendingChanges.Clear();
                pendingLocationChanges.Clear();
            }

            return new MapStateChanges
            {
                StateChanges = GetEntityStateChanges(changedIds),
                LocationStateChanges = GetLocationStateChanges(locationChanges),
            };
        }

        /// <summary>
        /// Returns an empty list when geo monitoring is off. It also returns an empty list without
        /// a database query when tracking already exists and nothing is pending. The first call
        /// after InitializeMap seeds tracking even with no pending changes.
        /// </summary>
        private List<GeoLocationSummary> GetLocationStateChanges(List<TypedIdentifier> locationChanges)
        {
            var summaries = new List<GeoLocationSummary>();
            if (!IsGeoMonitoringEnabled)
            {
                return summaries;
            }

            var initializing = false;
            var monitoredLocations = locationMonitoring;
            if (monitoredLocations == null)
            {
                monitoredLocations = locationMonitoring = new ConcurrentDictionary<TypedIdentifier, GeoLocationSummary>();
                initializing = true;
            }

            if (locationChanges.Count == 0 && !initializing)
            {
                return summaries;
            }

            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                using (session.BeginTransaction(IsolationLevel.ReadUncommitted))
                {
                    if (initializing)
                    {
                        // Selects active alerts with a non-zero coordinate on any axis. Take(500)
                        // limits the list by priority order before IsInsideMap filters it in
                        // memory, so fewer than 500 alerts may remain.
                        var db = session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.Alert.Alert>().Where(alert => Enumerable.Contains(IXLAVO.Integriti.DbObjects.Alert.Alert.ActiveAlertStates, alert.State) && (alert.XPosition != 0 || alert.YPosition != 0 || alert.ZPosition != 0));
                        var alertsInMap = db.OrderBy(alert => alert.Priority).Take(500).ToList().Where(IsInsideMap);
                        locationChanges.AddRange(alertsInMap.Select(alert => new TypedIdentifier(typeof(IXLAVO.Integriti.DbObjects.Alert.Alert), alert.ID)));
                    }

                    // Runs one query per provider type and keeps only results that implement
                    // ILocationProvider. Intersects is true when the provider lies inside the map
                    // and is not a cleared alert. For example, a cleared alert inside the map is
                    // treated as outside.
                    var providerResults = from typeGroup in locationChanges.GroupBy(identifier => identifier.Type)
                                          let providers = session.CreateQuery(typeGroup.Key).Where(Filter.AnyOf(StringPool.ReadString(1952), typeGroup.Select(identifier => identifier.ID))).List()
                                          from provider in providers.OfType<ILocationProvider>()
                                          let insideMap = App.Mqtt.GeoHelpers.IsInsideContainer(provider, map)
                                          let providerAlert = provider as IXLAVO.Integriti.DbObjects.Alert.Alert
                                          let isCleared = (providerAlert != null &&
                                                           providerAlert.State == IXLAVO.Integriti.DbObjects.Alert.Alert.AlertStates.Cleared)
                                          let intersects = (isCleared
                                              ? false
                                              : insideMap)
                                          let providerIdentifier = new TypedIdentifier(provider.GetType(), ((DBObject)provider).GetIdentity())
                                          select new
                                          {
                                              PositionProvider = provider,
                                              Intersects = intersects,
                                              Identifier = providerIdentifier
                                          };

                    foreach (var providerResult in providerResults)
                    {
                        if (providerResult.Intersects)
                        {
                            // GetOrAdd reuses the existing summary for a tracked provider. Its
                            // subject, text and location are refreshed each time, and it is
                            // reported again.
                            var es = monitoredLocations.GetOrAdd(providerResult.Identifier, id => new GeoLocationSummary(providerResult.PositionProvider));
                            es.Subject = providerResult.PositionProvider as DBObject;
                            es.Summary = GetSummary(providerResult.PositionProvider);
                            es.Location.UpdateFrom(providerResult.PositionProvider);
                            summaries.Add(es);
                        }
                        else
                        {
                            // Only providers that were being tracked are reported as leaving, with
                            // status OutOfBounds. An untracked provider outside the map produces
                            // nothing.
                            if (monitoredLocations.TryRemove(providerResult.Identifier, out var es))
                            {
                                es.LocationStatus = GeoLocationSummary.GeoLocationStatus.OutOfBounds;
                                summaries.Add(es);
                            }
                        }
                    }
                }
            }

            return summaries;
        }

        /// <summary>
        /// Uses the alert message for alerts and the object name for other such objects. Anything
        /// else gets an empty string.
        /// </summary>
        private string GetSummary(ILocationProvider locationProvider)
        {
            if (locationProvider is IXLAVO.Integriti.DbObjects.Alert.Alert alert)
            {
                return alert.Message;
            }

            if (locationProvider is AbstractIntegritiObject integritiObject)
            {
                return integritiObject.Name;
            }

            return "";
        }

        /// <summary>
        /// Merges results from several queries into one SchematicsEntityStateChange per id. Changes
        /// lists them in dictionary enumeration order.
        /// </summary>
        class StateChangeCollector
        {
            Dictionary<object, SchematicsEntityStateChange> changes = new Dictionary<object, SchematicsEntityStateChange>();

            public List<SchematicsEntityStateChange> Changes
            {
                get { return changes.Values.ToList(); }
            }

            SchematicsEntityStateChange GetOrCreate(object id)
            {
                if (!changes.TryGetValue(id, out var change))
                {
                    change = new SchematicsEntityStateChange(id);
                    changes.Add(id, change);
                }

                return change;
            }

            internal void AddEntityState(EntityState state)
            {
                GetOrCreate(state.ID).State = state;
            }

            /// <summary>
            /// Creates the AlarmSummary on the first alert for an id, then increments the total and
            /// the counter for the alert's priority. For example, two High alerts and one Low alert
            /// give AlarmCount 3, AlarmCountPriority1 2 and AlarmCountPriority5 1. A priority that
            /// is not listed raises only AlarmCount.
            /// </summary>
            internal void AddAlert(object id, IXLAVO.Integriti.DbObjects.Alert.Alert alert)
            {
                var change = GetOrCreate(id);
                if (change.Alert == null) change.Alert = new AlarmSummary();
                var summary = GetOrCreate(id).Alert;
                summary.AlarmCount += 1;
                switch (alert.Priority)
                {
                    case IXLAVO.Integriti.DbObjects.Alert.AlertPriority.High:
                        var summary1 = GetOrCreate(id).Alert;
                        summary1.AlarmCountPriority1 += 1;
                        break;
                    case IXLAVO.Integriti.DbObjects.Alert.AlertPriority.SlightlyHigh:
                        var summary2 = GetOrCreate(id).Alert;
                        summary2.AlarmCountPriority2 += 1;
                        break;
                    case IXLAVO.Integriti.DbObjects.Alert.AlertPriority.Normal:
                        var summary3 = GetOrCreate(id).Alert;
                        summary3.AlarmCountPriority3 += 1;
                        break;
                    case IXLAVO.Integriti.DbObjects.Alert.AlertPriority.SlightlyLow:
                        var summary4 = GetOrCreate(id).Alert;
                        summary4.AlarmCountPriority4 += 1;
                        break;
                    case IXLAVO.Integriti.DbObjects.Alert.AlertPriority.Low:
                        var summary5 = GetOrCreate(id).Alert;
                        summary5.AlarmCountPriority5 += 1;
                        break;
                    case IXLAVO.Integriti.DbObjects.Alert.AlertPriority.VeryLow:
                        var summary6 = GetOrCreate(id).Alert;
                        summary6.AlarmCountPriority6 += 1;
                        break;
                    case IXLAVO.Integriti.DbObjects.Alert.AlertPriority.Acknowledge:
                        var summary7 = GetOrCreate(id).Alert;
                        summary7.AlarmCountPriority7 += 1;
                        break;
                    case IXLAVO.Integriti.DbObjects.Alert.AlertPriority.Silent:
                        var summary8 = GetOrCreate(id).Alert;
                        summary8.AlarmCountPriority8 += 1;
                        break;
                    case IXLAVO.Integriti.DbObjects.Alert.AlertPriority.FailedPriority:
                        var summary9 = GetOrCreate(id).Alert;
                        summary9.AlarmCountPriority9 += 1;
                        break;
                    case IXLAVO.Integriti.DbObjects.Alert.AlertPriority.Priority10:
                        var summary10 = GetOrCreate(id).Alert;
                        summary10.AlarmCountPriority10 += 1;
                        break;
                    case IXLAVO.Integriti.DbObjects.Alert.AlertPriority.Priority11:
                        var summary11 = GetOrCreate(id).Alert;
                        summary11.AlarmCountPriority11 += 1;
                        break;
                    case IXLAVO.Integriti.DbObjects.Alert.AlertPriority.Priority12:
                        var summary12 = GetOrCreate(id).Alert;
                        summary12.AlarmCountPriority12 += 1;
                        break;
                    case IXLAVO.Integriti.DbObjects.Alert.AlertPriority.Priority13:
                        var summary13 = GetOrCreate(id).Alert;
                        summary13.AlarmCountPriority13 += 1;
                        break;
                    case IXLAVO.Integriti.DbObjects.Alert.AlertPriority.Priority14:
                        var summary14 = GetOrCreate(id).Alert;
                        summary14.AlarmCountPriority14 += 1;
                        break;
                    case IXLAVO.Integriti.DbObjects.Alert.AlertPriority.Priority15:
                        var summary15 = GetOrCreate(id).Alert;
                        summary15.AlarmCountPriority15 += 1;
                        break;
                    case IXLAVO.Integriti.DbObjects.Alert.AlertPriority.Priority16:
                        var summary16 = GetOrCreate(id).Alert;
                        summary16.AlarmCountPriority16 += 1;
                        break;
                }
            }

            internal void AddIntegratedDeviceState(IntegratedDeviceState state)
            {
                GetOrCreate(state.ID).IntegratedState = state;
            }

            internal void AddCustomItem(CustomItemInstance customItem)
            {
                GetOrCreate(customItem.ID).CustomItem = customItem;
            }

            /// <summary>
            /// Copies all five fields from the cached change, nulls included, so any value
            /// collected earlier for the same id is replaced.
            /// </summary>
            internal void MergeChange(SchematicsEntityStateChange mapChange)
            {
                var change = GetOrCreate(mapChange.ID);
                change.IntegratedState = mapChange.IntegratedState;
                change.CustomItem = mapChange.CustomItem;
                change.Alert = mapChange.Alert;
                change.State = mapChange.State;
                change.ControllerStatus = mapChange.ControllerStatus;
            }

            internal void SetControllerStatus(long id, ControllerStateBase controllerStatus)
            {
                GetOrCreate(id).ControllerStatus = controllerStatus;
            }
        }

        /// <summary>
        /// Example input: [5L, a Guid g, TypedIdentifier(SchematicMap, m)]. The long 5 gets its
        /// entity state, active alerts and any controller status. The Guid g is looked up both as a
        /// custom item and as an integrated device state with its uncleared alerts. The map m is
        /// merged from SchematicStateCache. Everything is read in one read-uncommitted transaction.
        /// </summary>
        private List<SchematicsEntityStateChange> GetEntityStateChanges(List<object> changedIds)
        {
            if (changedIds.Count == 0)
            {
                return new List<SchematicsEntityStateChange>();
            }

            var entityIds = changedIds.OfType<long>().ToList();
            var guidIds = changedIds.OfType<Guid>().ToList();
            var providerIdentifiers = changedIds.OfType<TypedIdentifier>();
            using (var session = ServerApplication.Current.GetDatabaseSession())
            {
                using (session.BeginTransaction(IsolationLevel.ReadUncommitted))
                {
                    var collector = new StateChangeCollector();
                    var entityStates = GetEntityStates(entityIds, session);
                    foreach (var state in entityStates)
                    {
                        collector.AddEntityState(state);
                    }

                    if (guidIds.Any())
                    {
                        // Guid ids are queried both as custom items and, later, as integrated
                        // device states, and each source fills in only the ids it finds.
                        foreach (var state in session.CreateQuery<CustomItemInstance>().Where(Filter.AnyOf(StringPool.ReadString(1952), guidIds)).List())
                        {
                            collector.AddCustomItem(state);
                        }
                    }

                    if (entityIds.Any())
                    {
                        // Loads affected-entity rows of active alerts for the long ids and groups
                        // them by entity. An id with no row yields an empty group, which adds
                        // nothing.
                        var alertLookup = session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.Alert.AlertAfectedEntity>().Where(affected => Enumerable.Contains(IXLAVO.Integriti.DbObjects.Alert.Alert.ActiveAlertStates, affected.Alert.State) && entityIds.Contains(affected.Entity.ID)).ToList().Where(affected => affected.Entity != null).ToLookup(affected => affected.Entity.ID);
                        foreach (var id in entityIds)
                        {
                            foreach (var alert in alertLookup[id])
                            {
                                collector.AddAlert(id, alert.Alert);
                            }
                        }
                    }

                    // Long ids that are control modules get their controller's state record as
                    // ControllerStatus.
                    foreach (var state in session.CreateQuery<ControlModule>().Where(Filter.AnyOf(StringPool.ReadString(1952), entityIds)).List())
                    {
                        var controllerState = session.GetObject<ControllerState>(state.Controller.ID);
                        collector.SetControllerStatus(state.ID, controllerState);
                    }

                    var integratedDeviceStates = GetIntegratedDeviceStates(guidIds, session);
                    if (integratedDeviceStates.Any())
                    {
                        // Device alerts count every state except Cleared, which is not the
                        // ActiveAlertStates test used for entity alerts above.
                        var deviceAlerts = session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.Alert.Alert>().Where(alert => alert.State != IXLAVO.Integriti.DbObjects.Alert.Alert.AlertStates.Cleared && alert.IntegratedDevice != null && integratedDeviceStates.Select(deviceState => deviceState.ID).Contains(alert.IntegratedDevice.ID)).ToList().ToLookup(alert => alert.IntegratedDevice.ID);
                        foreach (var state in integratedDeviceStates)
                        {
                            collector.AddIntegratedDeviceState(state);
                            foreach (var alert in deviceAlerts[state.ID])
                            {
                                collector.AddAlert(state.ID, alert);
                            }
                        }
                    }

                    foreach (var ct in providerIdentifiers)
                    {
                        if (typeof(SchematicMap).IsAssignableFrom(ct.Type))
                        {
                            // Child map ids are cast to Guid, matching how StartMonitoring
                            // registered them with the cache.
                            collector.MergeChange(SchematicStateCache.Instance.GetStateChange((Guid)ct.ID));
                        }
                    }

                    return collector.Changes;
                }
            }
        }

        /// <summary>
        /// Returns an empty list without querying when there are no ids.
        /// </summary>
        static List<EntityState> GetEntityStates(IEnumerable<long> entityIds, ISession session)
        {
            if (!entityIds.Any())
            {
                return new List<EntityState>();
            }

            var states = session.CreateQuery<EntityState>().Where(Filter.AnyOf(StringPool.ReadString(1952), entityIds)).List();
            foreach (var state in states)
            {
                if (state is InputState inputState)
                {
                    var stateMask = inputState.StateMask;
                }
            }

            return states;
        }

        /// <summary>
        /// Returns an empty list without querying when there are no Guid ids.
        /// </summary>
        List<IntegratedDeviceState> GetIntegratedDeviceStates(IEnumerable<Guid> deviceIds, ISession session)
        {
            if (!deviceIds.Any())
            {
                return new List<IntegratedDeviceState>();
            }

            return session.CreateQuery<IntegratedDeviceState>().Where(Filter.AnyOf(StringPool.ReadString(1952), deviceIds)).List();
        }

        /// <summary>
        /// A state DataChangedMessage queues only monitored ids. An alert DataChangedMessage queues
        /// only alerts already in locationMonitoring. A cleared or state-changed
        /// AlertUpdatedMessage queues the alert for a location recheck and any affected monitored
        /// ids. The finally block still requests an update if a later step throws after
        /// triggerUpdate was set.
        /// </summary>
        void OnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            var triggerUpdate = false;
            try
            {
                var message = e.Message as DataChangedMessage;
                if (message != null)
                {
                    if (stateTypes.Any(type => type.IsAssignableFrom(message.EntityType)))
                    {
                        var ids = message.Identities.Where(id => monitoredIds.Contains(id));
                        if (ids.Any())
                        {
                            lock (syncRoot)
                            {
                                pendingChanges.UnionWith(ids);
                            }

                            triggerUpdate = true;
                        }
                    }

                    // Location changes are ignored until the first drain has created
                    // locationMonitoring.
                    if (locationMonitoring != null)
                    {
                        if (IsGeoMonitoringEnabled)
                        {
                            if (typeof(IXLAVO.Integriti.DbObjects.Alert.Alert).IsAssignableFrom(message.EntityType))
                            {
                                var alertIdentifiers = message.Identities.Select(id => new TypedIdentifier(message.EntityType, id)).Where(identifier => locationMonitoring.ContainsKey(identifier)).ToList();
                                if (alertIdentifiers.Any())
                                {
                                    lock (syncRoot)
                                    {
                                        pendingLocationChanges.UnionWith(alertIdentifiers);
                                    }

                                    triggerUpdate = true;
                                }
                            }
                        }
                    }
                }

                if (e.Message is IXLAVO.Integriti.DbObjects.Messages.AlertUpdatedMessage alertMessage)
                {
                    if (alertMessage.ChangeType.HasFlag(IXLAVO.Integriti.DbObjects.Messages.AlertUpdateChangeType.Cleared) || alertMessage.ChangeType.HasFlag(IXLAVO.Integriti.DbObjects.Messages.AlertUpdateChangeType.StateChanged))
                    {
                        // An update is requested even if nothing matches. The resulting
                        // GetStateChanges then returns empty lists, because both helpers return
                        // early when nothing is pending.
                        triggerUpdate = true;
                        var affectedIds = alertMessage.AffectedEntityIDs.Select(identifier => identifier.ID).Where(id => monitoredIds.Contains(id));
                        lock (syncRoot)
                        {
                            if (IsGeoMonitoringEnabled)
                            {
                                // Adds the alert whether or not it is tracked, so an alert that
                                // moves into the map can start being tracked on the next drain.
                                pendingLocationChanges.Add(new TypedIdentifier(typeof(IXLAVO.Integriti.DbObjects.Alert.Alert), alertMessage.AlertID));
                            }

                            if (affectedIds.Any())
                            {
                                pendingChanges.UnionWith(affectedIds);
                            }
                        }
                    }
                }
            }
            finally
            {
                if (triggerUpdate)
                {
                    RequestUpdate();
                }
            }
        }

        /// <summary>
        /// Detaches the message handler and the child-map handler that InitializeMap attached, then
        /// disposes the throttle.
        /// </summary>
        public void Dispose()
        {
            ServerApplication.Current.DbManager.MessagingServices.MessageReceived -= OnMessageReceived;
            if (!IgnoreChildMapMonitoring)
            {
                SchematicStateCache.Instance.EntityStateChanged -= OnChildMapStateChanged;
            }

            updateThrottle.Dispose();
        }

        void RaiseStateChanged()
        {
            // Copies the delegate first, so an unsubscribe on another thread between the null
            // check and the call cannot leave a null handler. Sender and arguments are passed as
            // null.
            EventHandler eventHandler = StateChanged;
            if (eventHandler == null) return;
            eventHandler(null, null);
        }

        /// <summary>
        /// Used only to filter the seed alerts. Location changes call the same helper directly.
        /// </summary>
        bool IsInsideMap(IXLAVO.Integriti.DbObjects.Alert.Alert alert)
        {
            return App.Mqtt.GeoHelpers.IsInsideContainer(alert, map);
        }
    }
}
