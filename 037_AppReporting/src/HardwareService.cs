/*
 * Turns controller, LAN module and Unibus module records into HardwareInfo snapshots, answers
 * hardware queries, and pushes batched HardwareChanged events to subscribers. Data-change messages
 * and a periodic heartbeat check both feed QueueChanges, which records entity type, identity and
 * change kind in a shared pending dictionary under pendingLock and hands RaiseHardwareChanged to a
 * throttle. RaiseHardwareChanged swaps the dictionary out, loads or fabricates HardwareInfo for
 * each entry, and raises one event with the whole batch. Controller snapshots pass through
 * HasChanged, which compares them with the last one sent, and get pending-sync and warning counts
 * from a static cache refreshed from the database at most every 3.5 seconds.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.DTO;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.Util;

namespace App.Reporting
{
    using ChangeType = IXLAVO.ORM.ChangeType;
    /// <summary>
    /// Subscribes to the messaging service and starts the heartbeat timer in its constructor;
    /// Dispose must be called to stop the timer and throttle and to unsubscribe.
    /// </summary>
    public sealed class HardwareService : IHardwareServices
    {
        /// <summary>
        /// Interval handed to the heartbeat timer, in milliseconds (10 seconds).
        /// </summary>
        private const int HeartbeatCheckIntervalMs = 10000;
        /// <summary>
        /// Runs CheckHeartbeats; it is created in the constructor and disposed in Dispose.
        /// </summary>
        private readonly NonReEntrantTimer heartbeatTimer;

        /// <summary>
        /// A deleted entity can no longer be loaded, so the change is reported as a HardwareInfo
        /// carrying only its ID. Subscribers get the kind and number and nothing else.
        /// </summary>
        private List<HardwareInfo> CreateDeletedHardwareInfo(Type entityType,
                                                             object id)
        {
            List<HardwareInfo> result = new List<HardwareInfo>();
            HardwareInfoType type = default(HardwareInfoType);

            // Only int and long ids are converted; an id of any other type leaves the number at 0.
            long numericId = 0;
            if (id.GetType() == typeof(int))
            {
                numericId = (int)id;
            }

            if (id.GetType() == typeof(long))
            {
                numericId = (long)id;
            }

            // Control modules map to the LAN module kind, like other LANModuleBase types. Any type
            // not matched here keeps the default HardwareInfoType value.
            if (entityType == typeof(Controller))
            {
                type = HardwareInfoType.Controller;
            }
            else if (entityType == typeof(ControlModule))
            {
                type = HardwareInfoType.LANModule;
            }
            else if (typeof(LANModuleBase).IsAssignableFrom(entityType))
            {
                type = HardwareInfoType.LANModule;
            }
            else if (typeof(UnibusModule).IsAssignableFrom(entityType))
            {
                type = HardwareInfoType.UnibusModule;
            }

            HardwareInfoID    hwID        = new HardwareInfoID(type, numericId);
            HardwareInfo      fakeHwInfo  = new HardwareInfo
                                            {
                                                ID = hwID
                                            };
            result.Add(fakeHwInfo);

            // The list only ever holds the one non-null item, so this filter keeps it as is.
            return result.Where(info => info != null).ToList();
        }
        /// <summary>
        /// Loads the current state of a changed entity and converts it into zero or more
        /// HardwareInfo items, ending with HasChanged so unchanged controller snapshots are
        /// dropped.
        /// </summary>
        private List<HardwareInfo> LoadHardwareInfo(ISession session, Type entityType, object id)
        {
            List<HardwareInfo> result = new List<HardwareInfo>();

            Type actualType = entityType;

            // Any LANModuleBase subtype is loaded through the slim type, which is what the LAN
            // module and Unibus converters accept.
            if (typeof(LANModuleBase).IsAssignableFrom(actualType))
            {
                actualType = typeof(LANModuleBaseSlim);
            }

            Object thisType = session.GetObject(actualType, id);

            // The entity may have been removed since the change was queued; an empty list then
            // yields no event entry.
            if (thisType == null)
            {
                return result;
            }

            // A LAN module change also re-reports each of its Unibus modules, since their status
            // and parent depend on the module.
            if (thisType is LANModuleBaseSlim)
            {
                result.AddRange(GetUnibusModuleInfos((LANModuleBaseSlim)thisType));
            }

            // A control module is shown as its controller, so the controller's snapshot is
            // reported in its place.
            if (thisType is ControlModule controlModule && ((ControllerEntity)controlModule).Controller is Controller controller)
            {
                result.Add(ToHardwareInfo(controller));
            }
            else if (thisType is LANModuleBaseSlim lanModuleBaseSlim)
            {
                // ToLanModuleHardwareInfo may return null here, for example when the module has no
                // controller; HasChanged removes such entries.
                result.Add(ToLanModuleHardwareInfo(lanModuleBaseSlim));
            }
            else if (thisType is ControllerBase cb)
            {
                result.Add(ToHardwareInfo(cb));
            }
            else if (thisType is UnibusModule unibusModule)
            {
                // A Unibus module with no LAN module has no parent or site to report, so it is
                // skipped.
                if (unibusModule.LANModule != null)
                {
                    result.Add(ToUnibusHardwareInfo(unibusModule, unibusModule.LANModule));
                }
            }

            return result.Where(HasChanged).ToList();
        }

        /// <summary>
        /// Last controller snapshot sent per hardware ID, read and written by HasChanged and shared
        /// across throttled batches.
        /// </summary>
        private readonly ConcurrentDictionary<HardwareInfoID, HardwareInfo> lastControllerInfo = new ConcurrentDictionary<HardwareInfoID, HardwareInfo>();

        /// <summary>
        /// Filters the outgoing list. Nulls are dropped. Every non-controller item passes, and that
        /// includes third-party controllers, whose type is ThirdPartyController. A controller item
        /// passes only if it differs from the stored snapshot, which it then replaces. Example: two
        /// heartbeats with identical status give one event, not two.
        /// </summary>
        private bool HasChanged(HardwareInfo info)
        {
            if (info == null)
                return false;

            if (info._Type != HardwareInfoType.Controller)
                return true;

            if (lastControllerInfo.TryGetValue(info.ID, out var prv))
            {
                if (prv.Equals(info))
                    return false;
            }

            lastControllerInfo[info.ID] = info;
            return true;
        }
        /// <summary>
        /// Used by QueueChanges to defer RaiseHardwareChanged. Because each run drains everything
        /// queued so far, many QueueChanges calls can be served by a single event.
        /// </summary>
        private ThrottledAction changeThrottle = new ThrottledAction(
            TimeSpan.FromSeconds(1.1),
            TimeSpan.FromSeconds(0.1));

        public event EventHandler<ListDataChangedEventArgs<HardwareInfo>> HardwareChanged;

        /// <summary>
        /// Guards pendingChanges, which message handlers and the heartbeat timer write while
        /// RaiseHardwareChanged swaps it out.
        /// </summary>
        private readonly object                                        pendingLock = new object();
        /// <summary>
        /// Keyed by entity type plus identity, so each entity appears once per batch with its
        /// latest change kind.
        /// </summary>
        private          Dictionary<TypedIdentifier, ChangeType> pendingChanges = new Dictionary<TypedIdentifier, ChangeType>();
        private void QueueChanges(ChangeType changeType, Type entityType,
                                  IEnumerable<object>       identities)
        {
            // Only creates, updates and deletes produce hardware events; any other change kind is
            // dropped before anything is queued.
            if (changeType != ChangeType.Create && changeType != ChangeType.Update && changeType != ChangeType.Delete
            ) return;

            lock (pendingLock)
            {
                // Null identities are skipped, so a message with only nulls queues nothing but
                // still schedules a raise.
                foreach (var typedIdentifier in identities.Where(identity => identity != null)
                                                          .Select(identity =>
                                                                      new TypedIdentifier(entityType,
                                                                                          identity)))
                {
                    // The latest change kind wins: an Update followed by a Delete for the same
                    // entity is sent as a Delete.
                    if (pendingChanges.ContainsKey(typedIdentifier))
                    {
                        pendingChanges[typedIdentifier] = changeType;
                    }
                    else
                    {
                        pendingChanges.Add(typedIdentifier, changeType);
                    }
                }
            }

            // Scheduled outside the lock so the throttle never runs while pendingLock is held.
            changeThrottle.DebounceWithNagles(() => { RaiseHardwareChanged(); }, 60000);
        }

        /// <summary>
        /// Pairs an outgoing snapshot with the change kind that produced it, keyed by
        /// HardwareInfoID while a batch is built.
        /// </summary>
        private sealed class PendingChange
        {
            public HardwareInfo hardwareInfo;
            public ChangeType   changeType;
        }

        /// <summary>
        /// Holds per-controller pending-sync and warning counts, filled by one database query
        /// shared by every controller snapshot, so building many snapshots does not query per
        /// controller.
        /// </summary>
        private class HardwareStatusCache
        {
            /// <summary>
            /// Copies Item1 into PendingSync and Item2 into Warnings. A controller with no row in
            /// the cached dictionary keeps the values it already had.
            /// </summary>
            public void ApplyCachedStatus(ControllerHardwareInfo info)
            {
                lock (syncRoot)
                {
                    // Runs under syncRoot, so concurrent callers wait for a single refresh and
                    // never see a half-assigned dictionary.
                    RefreshIfStale();
                    if (cachedCounts.TryGetValue((int)info._ID,
                                                 out Tuple<int, int> ap))
                    {
                        info.PendingSync = ap.Item1;
                        info.Warnings    = ap.Item2;
                    }
                }
            }

            private void RefreshIfStale()
            {
                // Reuses the counts for 3500 ms. Example: a call 2 s after a refresh uses the
                // cache; one at 4 s queries again. Before the first load cachedCounts is null, so
                // that call always queries.
                if (cachedCounts != null && (DateTime.UtcNow - lastRefreshUtc).TotalMilliseconds < 3500)
                {
                    return;
                }

                using (ISession session = ServerApplication.Current.GetDatabaseSession())
                {
                    cachedCounts = Singletons.ProviderExtensions.ToDialect(session).GetPendingSyncAndWarningCounts(session);
                    // The timestamp is taken after the query finishes, so a slow query does not
                    // shorten the next caching window.
                    lastRefreshUtc = DateTime.UtcNow;
                }
            }

            private DateTime lastRefreshUtc;
            private Dictionary<int, Tuple<int, int>> cachedCounts;
            private readonly object syncRoot = new object();
        }

        /// <summary>
        /// Static, so every HardwareService instance shares one cache and one refresh schedule.
        /// </summary>
        private static readonly HardwareStatusCache statusCache = new HardwareStatusCache();

        /// <summary>
        /// Drains pending changes and raises HardwareChanged once with the resulting snapshots. It
        /// runs from the throttle, not from the code that queued the changes.
        /// </summary>
        private void RaiseHardwareChanged()
        {
            Dictionary<TypedIdentifier, ChangeType> changes;
            EventHandler<ListDataChangedEventArgs<HardwareInfo>> handler;
            lock (pendingLock)
            {
                // Swapping in a new dictionary lets QueueChanges keep adding entries while this
                // batch is loaded outside the lock.
                changes        = pendingChanges;
                pendingChanges = new Dictionary<TypedIdentifier, ChangeType>();
            }

            handler = HardwareChanged;
            // With no subscriber the drained changes are dropped, not kept for later.
            if (handler == null)
                return;

            Dictionary<HardwareInfoID, PendingChange> data =
                new Dictionary<HardwareInfoID, PendingChange>();
            using (AutoLog autoLog = new AutoLog(LogLevel.Debug, StringPool.ReadString(26112), changes.Count))
            {
                // Passes 500 ms to the AutoLog created just above for this batch.
                autoLog.IgnoreIfShorterThanMS(500);
                using (ISession session = ServerApplication.Current.GetDatabaseSession())
                {
                    // Read-uncommitted is used for this read-only batch; the commit below only
                    // closes the transaction.
                    using (var tx = session.BeginTransaction(System.Data.IsolationLevel.ReadUncommitted))
                    {
                        foreach (KeyValuePair<TypedIdentifier, ChangeType> entry in changes)
                        {
                            // Deletions are fabricated since the row is gone; creates and updates
                            // are loaded from this session.
                            var res = entry.Value == ChangeType.Delete
                                          ? CreateDeletedHardwareInfo(entry.Key.Type, entry.Key.ID)
                                          : LoadHardwareInfo(session, entry.Key.Type, entry.Key.ID);

                            foreach (var info in res.Where(item => item != null))
                            {
                                var change = new PendingChange()
                                             {
                                                 hardwareInfo = info,
                                                 changeType   = entry.Value
                                             };
                                // Keyed by HardwareInfoID, so when several entities resolve to the
                                // same hardware, for example a controller and its control module,
                                // only the last one handled is sent.
                                data[info.ID] = change;
                            }
                        }

                        tx.Commit();
                    }
                }

                // No event is raised if every entry was filtered out, for instance when all
                // controller snapshots were unchanged.
                if (data.Any())
                {
                    ListDataChangedEventArgs<HardwareInfo> arg = new ListDataChangedEventArgs<HardwareInfo>
                                                                 {
                                                                     Items = data.Values.Select(pending => new DataChangedEventArgs<HardwareInfo>(pending.changeType, pending.hardwareInfo)).ToList()
                                                                 };
                    handler(this, arg);
                }
            }
        }

        public HardwareService()
        {
            // Every data-change broadcast reaches OnMessageReceived, which decides what becomes a
            // hardware change.
            ServerApplication
               .Current
               .DbManager
               .MessagingServices
               .MessageReceived += OnMessageReceived;

            heartbeatTimer =
                
                new NonReEntrantTimer(CheckHeartbeats,
                                      StringPool.ReadString(26916),
                                      null,
                                      HeartbeatCheckIntervalMs);
        }

        /// <summary>
        /// Builds a full snapshot of every controller, LAN module and Unibus module. It does not go
        /// through HasChanged, so it leaves the last-sent controller snapshots untouched.
        /// </summary>
        public List<HardwareInfo> GetSystemHardware(int systemID)
        {
            List<HardwareInfo> result;
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                // ToHardwareInfo throws for a ControllerBase that is neither a Controller nor a
                // ThirdPartyController, which aborts the whole call.
                result = session.CreateQuery<ControllerBase>()
                                .List()
                                .Select(ToHardwareInfo)
                                .ToList();

                List<LANModuleBaseSlim> lanmbs        = session.CreateQuery<LANModuleBaseSlim>().List();
                List<UnibusModule>      unibusModules = session.CreateQuery<UnibusModule>().List();

                // Control modules and modules without a controller come back as null here and are
                // removed by the final filter.
                result.AddRange(lanmbs.Select(ToLanModuleHardwareInfo));

                // Unibus modules are collected through their LAN module, which supplies their
                // parent and site.
                foreach (var lanmb in lanmbs)
                    result.AddRange(GetUnibusModuleInfos(lanmb));
            }

            return result.Where(info => info != null).ToList();
        }

        /// <summary>
        /// Assigns a controller to the site identified by keywordId, using a DummySite reference
        /// built from the id rather than a site loaded from the database.
        /// </summary>
        public void SetSite(int keywordId, object hardwareId)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                Controller c = session.GetObject<Controller>(hardwareId);
                c.Site = NavigationGroup.DummySite<SiteKeyword>(keywordId);
                session.Save(c);
            }
        }

        /// <summary>
        /// Picks the snapshot type by the controller's runtime class; any other ControllerBase
        /// subtype raises an exception that includes its controller type description.
        /// </summary>
        private HardwareInfo ToHardwareInfo(ControllerBase controllerBase)
        {
            if (controllerBase is Controller controller)
            {
                return ToControllerHardwareInfo(controller);
            }

            if (controllerBase is ThirdPartyController thirdPartyController)
            {
                return ToThirdPartyHardwareInfo(thirdPartyController);
            }

            throw new Exception(StringPool.ReadString(26775) + Misc.Description(controllerBase.ControllerType) + StringPool.ReadString(26913));
        }

        /// <summary>
        /// Builds a controller snapshot from the entity and its state, then overlays the
        /// pending-sync and warning counts from the shared cache.
        /// </summary>
        private static ControllerHardwareInfo ToControllerHardwareInfo(Controller controller)
        {
            ControllerHardwareInfo info = new ControllerHardwareInfo()
                                          {
                                              SiteID = controller.Site == null ? 1 : (int?)controller.Site.ID,
                                              GroupType = controller.Site?.NavigationGroupType ?? default(NavigationGroup.Types),
                                              ID = new HardwareInfoID(HardwareInfoType.Controller, controller.ID),
                                              Name = controller.Name,
                                              SerialNumber = controller.SerialNumber,
                                              FirmwareVersion = controller.FirmwareVersionFormatted,
                                              FirmwareStream = (int)controller.FirmwareVersionStream,
                                              Status = GetHardwareStatus(controller),
                                              Uploading = controller.State?.UploadingFromHardware ?? 0
                                          };

            statusCache.ApplyCachedStatus(info);

            return info;
        }
        /// <summary>
        /// Third-party snapshots have no site fallback: SiteID stays null when there is no site.
        /// ControllerType records the runtime class so clients can tell third-party kinds apart.
        /// </summary>
        private static ThirdPartyControllerHardwareInfo ToThirdPartyHardwareInfo(ThirdPartyController controller)
        {
            ThirdPartyControllerHardwareInfo info = new ThirdPartyControllerHardwareInfo()
                                                    {
                                                        SiteID = controller.Site == null
                                                                     ? (int?)null
                                                                     : controller.Site.ID,
                                                        GroupType = controller.Site?.NavigationGroupType ?? default(NavigationGroup.Types),
                                                        Status = GetHardwareStatus(controller),
                                                        ID = new HardwareInfoID(HardwareInfoType.ThirdPartyController, controller.ID),
                                                        Name = controller.Name,
                                                        ControllerType = controller.GetType()
                                                    };
            
            // ApplyCachedStatus takes a ControllerHardwareInfo, so the third-party snapshot gets
            // the same count overlay as a regular controller.
            statusCache.ApplyCachedStatus(info);

            return info;
        }

        /// <summary>
        /// Loads the controller by id in its own session and defers to the overload that takes the
        /// entity.
        /// </summary>
        public static HardwareStatus GetHardwareStatus(int                                           controllerId)
        {
            HardwareStatus result = default(HardwareStatus);
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                Controller c  = session.GetObject<Controller>(controllerId);
                ControllerState      cs = session.GetObject<ControllerState>(controllerId);
                result = GetHardwareStatus(c);
            }

            return result;
        }

        /// <summary>
        /// Maps connection and sync state to one status. A missing controller or state gives the
        /// default value.
        /// </summary>
        public static HardwareStatus GetHardwareStatus(ControllerBase                                controller)
        {
            HardwareStatus result = default(HardwareStatus);

            var cs = controller?.State;
            if (cs == null)
                return result;
            // A ConnectionStatus other than Disconnected or Connected leaves the default status.
            switch (cs.ConnectionStatus)
            {
                case ControllerState.ConnectStatus.Disconnected:
                    result = HardwareStatus.Offline;
                    break;
                case ControllerState.ConnectStatus.Connected:
                    // Example: Connected with NeedsSyncing gives OnlineNotSynced. Any sync value
                    // not listed here falls to OnlineFirmware.
                    switch (cs.DataSync)
                    {
                        case ControllerState.ProgressStatus.NoNeedForSync:
                            result = HardwareStatus.Online;
                            break;
                        case ControllerState.ProgressStatus.NeedsSyncing:
                            result = HardwareStatus.OnlineNotSynced;
                            break;
                        case ControllerState.ProgressStatus.InProgress:
                            result = HardwareStatus.OnlineSycning;
                            break;
                        default:
                            result = HardwareStatus.OnlineFirmware;
                            break;
                    }

                    break;
            }

            // A timed-out heartbeat overrides everything above, so a controller still marked
            // Connected but silent reports Offline before CheckHeartbeats has updated its row.
            if (cs.IsHeartbeatTimedOut)
                result = HardwareStatus.Offline;
            return result;
        }

        /// <summary>
        /// Produces one snapshot per Unibus module attached to the LAN module, in the order of its
        /// collection.
        /// </summary>
        private static List<HardwareInfo> GetUnibusModuleInfos(LANModuleBaseSlim lanModule)
        {
            var hwis = new List<HardwareInfo>();
            foreach (var e in lanModule.UnibusModules)
            {
                var hwi = ToUnibusHardwareInfo(e, lanModule);

                hwis.Add(hwi);
            }

            return hwis;
        }

        /// <summary>
        /// Status starts from the module's own bus presence and is then capped by its parent's
        /// condition.
        /// </summary>
        private static HardwareInfo ToUnibusHardwareInfo(                  UnibusModule unibusModule,
                                                                           ILANModuleBaseCommon lanModule)
        {
            HardwareInfo result = new HardwareInfo
                                  {
                                      ID = new HardwareInfoID(HardwareInfoType.UnibusModule, unibusModule.ID),
                                      SiteID = lanModule.Site == null ? (int?)null : lanModule.Site.ID,
                                      Name = EntityManager.GetUnibusModuleAddress(lanModule.ID, unibusModule.UnibusType, unibusModule.UnibusNumber),
                                      SerialNumber = unibusModule.SerialNumber,
                                      MacAddress = unibusModule.MacAddress,
                                      FirmwareVersion = unibusModule.FirmwareVersion,
                                  };
            result.Status = HardwareStatus.Offline;
            if (unibusModule.PresentOnBus)
            {
                result.Status = HardwareStatus.Online;
            }

            // On a control module the parent is the controller. Only Online, OnlineFirmware and
            // OnlineUploading keep a present module online; for example, a controller in
            // OnlineSycning forces it Offline.
            if (lanModule.ModuleType == ModuleType.ControlModule)
            {
                result.ParentID = new HardwareInfoID(HardwareInfoType.Controller, lanModule.Controller.ID);
                switch (GetHardwareStatus(lanModule.Controller))
                {
                    case HardwareStatus.Online:
                    case HardwareStatus.OnlineFirmware:
                    case HardwareStatus.OnlineUploading:
                        break;
                    default:
                        result.Status = HardwareStatus.Offline;
                        break;
                }
            }
            else
            {
                // On any other LAN module the parent is that module. It only forces Offline when
                // the module has a ModuleState saying it is off the bus; without a state the
                // module's own presence stands.
                result.ParentID = new HardwareInfoID(HardwareInfoType.LANModule, lanModule.ID);
                if (lanModule.State is ModuleState state)
                {
                    if (!state.PresentOnBus)
                    {
                        result.Status = HardwareStatus.Offline;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null for control modules, which are represented by their controller, and for
        /// modules with no controller, so callers must filter nulls.
        /// </summary>
        private static HardwareInfo ToLanModuleHardwareInfo(LANModuleBaseSlim lanModule)
        {
            if (lanModule.ModuleType == ModuleType.ControlModule || lanModule.Controller == null)
            {
                return null;
            }

            HardwareInfo result = new HardwareInfo
            {
                ID = new HardwareInfoID(HardwareInfoType.LANModule, lanModule.ID),
                ParentID = new HardwareInfoID(HardwareInfoType.Controller, lanModule.Controller.ID),
                Name = lanModule.Name
            };

            if (lanModule.Site != null)
            {
                result.SiteID = lanModule.Site.ID;
            }
            
            // Without a ModuleState the snapshot keeps its default status and has no firmware
            // version.
            if (lanModule.State is ModuleState s)
            {
                result.FirmwareVersion = s.FirmwareVersion;
                // An offline controller makes its LAN module Offline whatever the module's own bus
                // presence says.
                if (GetHardwareStatus(lanModule.Controller) == HardwareStatus.Offline)
                {
                    result.Status = HardwareStatus.Offline;
                }
                else
                {
                    result.Status = s.PresentOnBus ? HardwareStatus.Online : HardwareStatus.Offline;
                }
            }

            return result;
        }

        /// <summary>
        /// Looks up the controller state row matching the hardware item's numeric ID and returns
        /// IPAddress.None when there is no row or no current address.
        /// </summary>
        public IPAddress GetHardwareItemIPAddress(HardwareInfoID id)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                ControllerState cs = session.CreateQuery<ControllerState>().Where(Filter.Equal(StringPool.ReadString(1952), id.ID)).FirstResult();
                if (cs == null || cs.CurrentAddress == null || cs.CurrentAddress == "")
                {
                    return IPAddress.None;
                }

                // Parses the part of CurrentAddress before a separator string. The address must
                // contain that separator; if IndexOf returns -1, Substring throws.
                return IPAddress.Parse(cs.CurrentAddress.Substring(0, cs.CurrentAddress.IndexOf(StringPool.ReadString(26221))));
            }
        }

        /// <summary>
        /// Each call returns a new discovery service; the caller owns it.
        /// </summary>
        public IControllerDiscoveryContext CreateControllerDiscovery() => new ControllerDiscoveryService();

        /// <summary>
        /// Stamps the current operator's user on the message when there is one, otherwise leaves
        /// DoerUser as the caller set it, then broadcasts it.
        /// </summary>
        public void SendControllerCommand(ControllerOperationMessage msg)
        {
            Operator oper = OperatorContext2.OperatorContext.CurrentOperator;
            if (oper != null)
                if (oper.User != null)
                    msg.DoerUser = oper.User;

            ServerApplication
               .Current
               .DbManager
               .MessagingServices
               .BroadcastMessage(msg);
        }

        public void SendControllerCommand(HardwareInfoID              hwId,
                                          ControllerOperationMessage.Operation operation)
        {
            // The target is sent as the hardware ID's natural key. Unlike the other overload,
            // DoerUser is overwritten, becoming null when no operator is current.
            ControllerOperationMessage message = new ControllerOperationMessage {Action = operation, EntityKey = hwId.NaturalKey};
            message.DoerUser = OperatorContext2.OperatorContext.CurrentOperator?.User;

            ServerApplication
               .Current
               .DbManager
               .MessagingServices
               .BroadcastMessage(message);
        }

        /// <summary>
        /// Passes the message to the messaging service unchanged.
        /// </summary>
        public void MoveReviewPointer(ReviewPointerManipulationMessage message)
        {
            ServerApplication
               .Current
               .DbManager
               .MessagingServices
               .BroadcastMessage(message);
        }

        /// <summary>
        /// The timer is disposed before the throttle, since CheckHeartbeats queues changes through
        /// it.
        /// </summary>
        public void Dispose()
        {
            heartbeatTimer.Dispose();
            changeThrottle.Dispose();
            ServerApplication
               .Current
               .DbManager
               .MessagingServices
               .MessageReceived -= OnMessageReceived;
        }

        /// <summary>
        /// Timer callback: finds connected controllers whose heartbeat has timed out, marks them
        /// offline, and queues an update so subscribers see the new status.
        /// </summary>
        private void CheckHeartbeats(object state)
        {
            try
            {
                // Skipped entirely while the database is not connected; the next tick tries again.
                if (ServerApplication.Current.DatabaseState != ServerApplication.DatabaseStatus.CONNECTED)
                {
                    return;
                }

                using (ISession session = ServerApplication.Current.GetDatabaseSession())
                {
                    List<ControllerStateBase> offControlllerStates = session.CreateLinqQuery<ControllerStateBase>().Where(controllerState => controllerState.ConnectionStatus == ControllerState.ConnectStatus.Connected).ToList();
                    List<ControllerBase> onlineControllers = session.CreateQuery<ControllerBase>().List();

                    // Identities are boxed to object to match the shape QueueChanges and
                    // MarkControllersOffline expect.
                    var offlineCsIds = offControlllerStates.Where(controllerState => controllerState.IsHeartbeatTimedOut).Select(controllerState => (object)controllerState.ID).ToList();
                    if (!offlineCsIds.Any())
                    {
                        return;
                    }

                    MarkControllersOffline(offlineCsIds);
                    // Queued as ControllerBase, so LoadHardwareInfo loads the base type and
                    // ToHardwareInfo picks the right snapshot. The update is queued even if
                    // marking failed, since MarkControllersOffline handles its own exceptions.
                    QueueChanges(ChangeType.Update, typeof(ControllerBase), offlineCsIds);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed so a failed tick does not affect later
                // ticks.
                Log.WriteException(LogLevel.Error, ex, StringPool.ReadString(26229));
            }
        }

        /// <summary>
        /// Marks the given controllers Disconnected in a serializable transaction, writes a fatal
        /// offline review for each, and after commit raises heartbeat warnings for directly
        /// connected controllers.
        /// </summary>
        private static void MarkControllersOffline(List<object> controllerIds)
        {
            try
            {
                using (ISession session = ServerApplication.Current.GetDatabaseSession())
                {
                    using (ITransaction tx = session.BeginTransaction(System.Data.IsolationLevel.Serializable))
                    {
                        // Takes a named database lock before re-reading states, so concurrent
                        // offline marking is serialized.
                        Singletons.ProviderExtensions.ToDialect(session).AcquireLock(session, StringPool.ReadString(26294));

                        // The states are re-read and re-checked inside the transaction, so a
                        // controller that reconnected since CheckHeartbeats looked is left alone.
                        var offlineControllerStatesToday = session.CreateLinqQuery<ControllerState>()
                                                                  .Where(controllerState => controllerState.ConnectionStatus == ControllerState.ConnectStatus.Connected && controllerIds.Contains(controllerState.ID)
                                                                   )
                                                                  .ToList();
                        foreach (ControllerState controllerState in
                            offlineControllerStatesToday.Where(timedOutState => timedOutState.IsHeartbeatTimedOut))
                        {
                            controllerState.ConnectionStatus = ControllerState.ConnectStatus.Disconnected;
                            session.Save(controllerState);
                            Log.Write(LogLevel.Information, StringPool.ReadString(26301), controllerState.ID.ToString());

                            // Each controller marked offline also gets a Fatal HardwareOffline
                            // review naming the controller and its serial number.
                            ServerApplication.Current.DbManager.CurrentProvider.TrackReview(new Review(DateTimeOffset.Now, controllerState.Controller.Actor,
                                                                                                    ReviewBase.Transitions
                                                                                                              .HardwareOffline,
                                                                                                    ReviewBase.Levels.Fatal,
                                                                                                    TS.TranslateFS(
                                                                                                                   StringPool.ReadString(26372),
                                                                                                                   controllerState.Controller.Name,
                                                                                                                   controllerState.Controller.SerialNumber),
                                                                                                    controllerState.Controller));
                        }

                        tx.Commit();

                        // Exec after. Paranoid system lets us set warnings if there is a chance it didnt commit. 
                        // We dont want to add a warnings if commit failed for whatever reason. 
                        Singletons.ProviderExtensions.ToDialect(session).AcquireLock(session, StringPool.ReadString(26489));
                        // The warning pass works on the same list read inside the transaction.
                        var offlineControllerStates = offlineControllerStatesToday;
                        foreach (ControllerState controllerState in
                            offlineControllerStates.Where(directState => directState.Controller.ConnectionMode == Controller.ConnectionModes.DirectConnect))
                        {
                            // Only directly connected controllers get a FailedLastHeartbeat
                            // warning; its details include the name and the last heartbeat time.
                            Singletons.WarningCache warningManager = Singletons.WarningCache.Instance;
                            HardwareWarning hwWarn        = new HardwareWarning(
                                                                controllerState.Controller,
                                                                WarningType.FailedLastHeartbeat,
                                                                ErrorType.General)
                                                            {
                                                                Text = controllerState.Controller.Name,
                                                                Details = TS.TranslateFS(
                                                                     StringPool.ReadString(26502),
                                                                     controllerState.Controller.Name,
                                                                     controllerState.LastHeartbeatTimeUtc)
                                                            };
                            warningManager.AddOrUpdateWarning(hwWarn);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged at Fatal and not rethrown; if the commit did not happen, no
                // review or warning is kept.
                Log.WriteException(LogLevel.Fatal, ex, StringPool.ReadString(26601));
            }
        }

        /// <summary>
        /// Resets the names of the listed module entities to their defaults and saves them. The
        /// rules depend on the entity kind and on its LAN module's type.
        /// </summary>
        public void SetInputAndAuxiliaryNamesToDefaults(long[] ids)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                var moduleEntities = session.CreateQuery<ModuleEntity>().Where(Filter.AnyOf(StringPool.ReadString(1952), ids)).List();
                foreach (ModuleEntity me in moduleEntities)
                {
                    // Inputs get a system-zone default when they are system zones, and the regular
                    // input default otherwise.
                    if (me is Input input)
                    {
                        if (input.IsSystemZone)
                        {
                            me.Name = PermissionProviderBase.GetDefaultSystemZoneName(input, me.LANModule.LANModuleType); // System Zone Name
                        }
                        else
                        {
                            me.Name = PermissionProviderBase.GetDefaultInputName(input, me.LANModule.LANModuleType);  // Input Name
                        }
                    }
                    if (me is Auxiliary aux)
                    {
                        me.Name = PermissionProviderBase.GetDefaultAuxiliaryName(aux, me.LANModule.LANModuleType); // Auxiliary Name
                    }

                    // Every loaded entity is saved, including ones that are neither inputs nor
                    // auxiliaries and whose name is unchanged.
                    session.Save(me);
                }
            }
        }

        /// <summary>
        /// Turns data-change broadcasts into queued hardware changes. The matching uses
        /// IsAssignableFrom, so subclasses of each listed type match as well.
        /// </summary>
        private void OnMessageReceived(object                  sender,
                                       MessageReceivedEventArgs e)
        {
            DataChangedMessage message = e.Message as DataChangedMessage;
            if (message == null)
            {
                return;
            }

            if (typeof(ControllerState).IsAssignableFrom(message.EntityType))
            {
                // State changes are queued under the owning controller type with the same
                // identities, which relies on a state's ID matching its controller's ID.
                QueueChanges(message.ChangeType, typeof(Controller), (List<object>)message.Identities);
                return;
            }

            if (typeof(ThirdPartyControllerState).IsAssignableFrom(message.EntityType))
            {
                QueueChanges(message.ChangeType, typeof(ThirdPartyController), (List<object>)message.Identities);
                return;
            }

            if (typeof(ModuleState).IsAssignableFrom(message.EntityType))
            {
                ((List<object>)message.Identities).ForEach(identity =>
                {
                    // Each module state identity is a long natural key. The real entity type is
                    // decoded from it, and the identity is queued alone under that type.
                    Type entityType = EntityManager.GetEntityInfo(NaturalKey.GetEntityType((long)identity)).Type;
                    QueueChanges(message.ChangeType,
                                 entityType,
                                 new List<object> { identity });
                });
                return;
            }

            // Hardware entity changes are queued under the message's own entity type; any type not
            // matched by these checks is ignored.
            if (typeof(LANModuleBase).IsAssignableFrom(message.EntityType) || typeof(ControllerBase).IsAssignableFrom(message.EntityType))
            {
                QueueChanges(message.ChangeType, message.EntityType, (List<object>)message.Identities);
                return;
            }

            if (typeof(UnibusModule).IsAssignableFrom(message.EntityType))
            {
                QueueChanges(message.ChangeType, message.EntityType, (List<object>)message.Identities);
            }
        }
    }
}
