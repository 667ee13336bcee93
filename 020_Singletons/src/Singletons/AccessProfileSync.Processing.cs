/*
 * Mirrors local entity changes to an external elevator service and tracks the health of the link
 * to it. ProcessChanges turns cached objects into Change records, using ConvertEntity to build
 * payloads, and adds them to a ChangeSet. A background thread in ProcessQueue takes sets from
 * pendingChanges, publishes the outgoing ones through PublishChanges and handles sync requests one
 * at a time. Start and Stop bring up and tear down that thread, the heartbeat timer and the
 * ConnectionMonitor registration. The worker and the timer share isActive and RunningState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace Singletons
{
    /// <summary>
    /// Keeps the access profiles of the elevator system in step with the local configuration.
    /// </summary>
    public partial class AccessProfileSync : ISyncState, IDisposable
    {
        #region Constants

        private const LogLevel ExceptionLogLevel = LogLevel.Warning;
        private const LogLevel TraceLogLevel = LogLevel.Debug;

        /// <summary>
        /// These aliases set how link health is reported: a lost connection shows as the Error
        /// state, and a processing fault shows as the Warning state.
        /// </summary>
        private const IXLAVO.Integriti.DbObjects.Communication.RunningStates ConnectedState = IXLAVO.Integriti.DbObjects.Communication.RunningStates.Running;
        private const IXLAVO.Integriti.DbObjects.Communication.RunningStates StoppedState = IXLAVO.Integriti.DbObjects.Communication.RunningStates.Stopped;
        private const IXLAVO.Integriti.DbObjects.Communication.RunningStates ConnectionLostState = IXLAVO.Integriti.DbObjects.Communication.RunningStates.Error;
        private const IXLAVO.Integriti.DbObjects.Communication.RunningStates FaultedState = IXLAVO.Integriti.DbObjects.Communication.RunningStates.Warning;

        private const ReviewBase.Transitions StatusTransition = ReviewBase.Transitions.LiftHLIUserSync;
        private const ReviewBase.Transitions ErrorTransition = ReviewBase.Transitions.CommunicationHandlerError;
        private const ReviewBase.Levels ReviewLevel = ReviewBase.Levels.UserDetailed;

        /// <summary>
        /// Local entity kinds that ConvertEntity can turn into elevator payloads; any other kind is
        /// rejected.
        /// </summary>
        private const EntityType PersonEntityType = EntityType.User;
        private const EntityType PermissionGroupEntityType = EntityType.QPairGroup;
        private const EntityType TimePeriodEntityType = EntityType.TimePeriod;
        private const EntityType LiftFloorEntityType = EntityType.FloorList;
        private const EntityType SpecialDayEntityType = EntityType.Holiday;

        #endregion

        #region Private or Protected Methods

        /// <summary>
        /// Every object in the cache yields at most one Change. If converting or recording an
        /// object throws, that object is logged and skipped, and the loop continues with the next
        /// one.
        /// </summary>
        private void ProcessChanges(ObjectCache cache, ChangeSet changeSet)
        {
            HashSet<long> parents = null;

            foreach (var pair in cache.Objects)
            {
                try
                {
                    var record = EntityRecord.Create(pair.Value);

                    // A deleted entity has no payload, so its parent links are dropped and a
                    // null-payload change flagged Alpha is queued.
                    if (pair.Value is DeletedEntity)
                    {
                        elevatorService.Cache.Parents.Remove(record.Key);

                        var deleted = Change.Create(record, null);

                        deleted.Flags |= OptionFlags.Alpha;

                        changeSet.Changes.Add(deleted);

                        continue;
                    }

                    // An entity with no parent entry, or with an empty parent set, is handled like
                    // a deletion but flagged Delta instead of Alpha.
                    if (!elevatorService.Cache.Parents.TryGetValue(record.Key, out parents) || !parents.Any())
                    {
                        elevatorService.Cache.Parents.Remove(record.Key);

                        var orphaned = Change.Create(record, null);

                        orphaned.Flags |= OptionFlags.Delta;

                        changeSet.Changes.Add(orphaned);

                        continue;
                    }

                    // Only entities that still have parents are converted. The schedule is null
                    // here, so the builders that take one get null.
                    changeSet.Changes.Add(Change.Create(record, ConvertEntity(record, null)));
                }
                catch (Exception ex)
                {
                    // A deleted entity is not an Entity, so its name is built from its type and ID
                    // instead.
                    var name = (pair.Value as Entity)?.Name;

                    if (name == null)
                    {
                        name = string.Format(ResourceStrings.Get(254501), ((DeletedEntity)pair.Value).GetEntityType().ToString(), ((DeletedEntity)pair.Value).ID);
                    }

                    IXLAVO.Logging.Log.WriteException(ExceptionLogLevel, ex, string.Concat(ResourceStrings.Get(255820), name, ResourceStrings.Get(255769)));
                }
            }
        }

        /// <summary>
        /// Chooses a builder by the entity's type. Only the permission-group and time-period
        /// builders use the schedule.
        /// </summary>
        private object ConvertEntity(EntityRecord record, AccessSchedule schedule)
        {
            var entityType = (record.Entity as Entity).GetEntityType();

            switch (entityType)
            {
                case PersonEntityType:
                    return BuildPerson(record);
                case PermissionGroupEntityType:
                    return BuildPermissionEntry(record, schedule);
                case LiftFloorEntityType:
                    return BuildLiftFloorZones(record);
                case TimePeriodEntityType:
                    return BuildTimePeriodZones(record, schedule);
                case SpecialDayEntityType:
                    return CreateSpecialDay(record);
                default:
                    // An unsupported type throws here; ProcessChanges catches this and logs it
                    // against the entity's name.
                    throw new NotSupportedException(string.Concat(ResourceStrings.Get(255956), entityType.ToString(), ResourceStrings.Get(255991)));
            }
        }

        /// <summary>
        /// Starts the processing thread and the connection check timer
        /// </summary>
        public void Start()
        {
            if (isActive)
            {
                return;
            }

            try
            {
                // Set before the work that can throw; if anything below fails, the catch block
                // clears it so the finally block marks the state as faulted.
                isActive = true;

                // The initial sync runs on the calling thread before the worker starts, so its
                // failure aborts Start before any thread or timer exists.
                RunSync();

                syncThread = new Thread(ProcessQueue) { IsBackground = true };

                syncThread.Start();

                ConnectionMonitor.Current.Register(this);

                // Runs one heartbeat at once, so the online state is known before the timer's
                // first tick.
                CheckConnection(null);

                connectionTimer = new NonReEntrantTimer(CheckConnection, ResourceStrings.Get(256076), null, 5000);

                LogEvent(Translator.Translate(ResourceStrings.Get(256141)), StatusTransition, ReviewLevel);

                SetRunningState(ConnectedState, "");
            }
            catch
            {
                // Stop returns early once isActive is cleared, so the timer is released here.
                connectionTimer?.Dispose();

                isActive = false;

                throw;
            }
            finally
            {
                // Runs after the catch block has cleared isActive and before the exception
                // propagates, so a failed start is left in the faulted state.
                if (!isActive)
                {
                    SetRunningState(FaultedState, ResourceStrings.Get(256202));
                }
            }
        }

        /// <summary>
        /// Heartbeat every 5 seconds to check the connection to the elevator system
        /// </summary>
        /// <param name="state"></param>
        private void CheckConnection(object state)
        {
            bool connected = false;

            try
            {
                // Blocks on the ping; the link counts as up only if the ping completes without
                // throwing.
                TaskExtensions2.GetResult(veldadexClient.PingSystemAsync());

                connected = true;
            }
            catch (Exception ex)
            {
                IXLAVO.Logging.Log.WriteException(ExceptionLogLevel, ex, ResourceStrings.Get(256295));
            }
            finally
            {
                if (connected)
                {
                    if (IsOffline)
                    {
                        ConnectionMonitor.Current.SetOnline(ClientId);
                    }

                    // Only a connection-lost state is cleared by a successful ping, so a
                    // processing fault stays visible until the worker succeeds again.
                    if (RunningState == ConnectionLostState)
                    {
                        SetRunningState(ConnectedState, "");
                    }

                    // The certificate check runs only after a successful ping, and its failure is
                    // logged without changing the running state.
                    try
                    {
                        TaskExtensions2.GetResult(veldadexClient.EnsureCertificateAsync());
                    }
                    catch (Exception ex)
                    {
                        IXLAVO.Logging.Log.WriteException(ExceptionLogLevel, ex, ResourceStrings.Get(256445));
                    }
                }
                else
                {
                    if (!IsOffline)
                    {
                        ConnectionMonitor.Current.SetOffline(ClientId);
                    }

                    // A failed ping does not overwrite a faulted state; only Connected or Stopped
                    // become ConnectionLost.
                    if (RunningState == ConnectedState || RunningState == StoppedState)
                    {
                        SetRunningState(ConnectionLostState, ResourceStrings.Get(256631));
                    }
                }
            }
        }

        /// <summary>
        /// Stop the timer and shutdown
        /// </summary>
        public void Stop()
        {
            if (!isActive)
            {
                return;
            }

            // The timer is disposed first, so a heartbeat cannot move the state away from Stopped
            // after it is set below.
            connectionTimer?.Dispose();

            isActive = false;

            cardBadgeHandler.UnsubscribeBadgeEvents();

            SetRunningState(StoppedState, "");

            // isActive is already false when the worker wakes here, so the worker leaves its loop
            // without waiting out the rest of its 10-second timeout.
            queueSignal.Set();

            // Persists the latest tick and version marks immediately instead of waiting for the
            // debounced save.
            SaveTicks();

            ConnectionMonitor.Current.SetOffline(ClientId);

            ConnectionMonitor.Current.Unregister(ClientId);

            LogEvent(Translator.Translate(ResourceStrings.Get(256688)), StatusTransition, ReviewLevel);
        }

        private void ProcessQueue()
        {
            IXLAVO.Logging.Log.Write(TraceLogLevel, ResourceStrings.Get(256749));

            ChangeSet changeSet = null;

            while (isActive)
            {
                // Waits only when the queue is empty; a signal or the 10-second timeout wakes it,
                // and the loop then re-checks isActive.
                if (pendingChanges.IsEmpty)
                {
                    queueSignal.WaitOne(TimeSpan.FromSeconds(10d));
                }

                // isActive is not checked again after the wait, so a set dequeued here is still
                // processed even if Stop ran during the wait.
                if (!pendingChanges.TryDequeue(out changeSet))
                {
                    continue;
                }

                IEnumerable<Change> changes;
                long maxVersion;

                try
                {
                    changes = changeSet.Changes.Where(DelegateCache.HolidaySelectors.IsOutgoing);

                    if (changes.Any())
                    {
                        PublishChanges(changes);

                        SetRunningState(ConnectedState, "");

                        // The saved version only moves forward. Example: with maxQueuedVersion at
                        // 40, a batch whose highest version is 42 raises it to 42 and schedules a
                        // save; a batch topping out at 38 leaves it at 40 and saves nothing.
                        maxVersion = changes.Max(DelegateCache.HolidaySelectors.SelectVersion);

                        if (maxQueuedVersion < maxVersion)
                        {
                            maxQueuedVersion = maxVersion;

                            throttledRefresh.Debounce(SaveTicks, true);
                        }
                    }
                }
                catch (Exception ex)
                {
                    IXLAVO.Logging.Log.WriteException(ExceptionLogLevel, ex, string.Concat(ResourceStrings.Get(256824), ex.Message));

                    LogEvent(ResourceStrings.Get(256982), ErrorTransition, ReviewLevel);

                    SetRunningState(FaultedState, ResourceStrings.Get(257069));
                }

                // Each sync request has its own try block, so one failing request does not stop
                // the others in the same set. These requests run even if publishing the outgoing
                // changes failed.
                foreach (var change in changeSet.Changes.Where(DelegateCache.HolidaySelectors.IsSyncRequest))
                {
                    try
                    {
                        IXLAVO.Logging.Log.Write(TraceLogLevel, ResourceStrings.Get(257192));

                        ProcessSyncRequest(change);

                        IXLAVO.Logging.Log.Write(TraceLogLevel, ResourceStrings.Get(257295));

                        // Entries are reloaded after each sync request so later changes see the
                        // refreshed state.
                        ReloadEntries();

                        SetRunningState(ConnectedState, "");

                        // lastUpdateTicks follows the same forward-only rule as maxQueuedVersion,
                        // keyed on each request's ticks.
                        if (lastUpdateTicks < change.Ticks)
                        {
                            lastUpdateTicks = change.Ticks;

                            throttledRefresh.Debounce(SaveTicks, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        IXLAVO.Logging.Log.WriteException(ExceptionLogLevel, ex, string.Concat(ResourceStrings.Get(257404), ex.Message));

                        LogEvent(ResourceStrings.Get(257531), ErrorTransition, ReviewLevel);

                        SetRunningState(FaultedState, ResourceStrings.Get(257606));
                    }
                }
            }

            IXLAVO.Logging.Log.Write(TraceLogLevel, ResourceStrings.Get(257695));

            // Reloads entries once more after the loop ends.
            ReloadEntries();
        }

        /// <summary>
        /// Fetches the current profile, applies the changes to it in three ordered batches, and
        /// then sends it back in a single update call. Any failure propagates to ProcessQueue,
        /// which marks the state as faulted.
        /// </summary>
        private void PublishChanges(IEnumerable<Change> changes)
        {
            var publisher = new ChangePublisher(veldadexClient.GetProfileAsync().Result);

            IXLAVO.Logging.Log.Write(TraceLogLevel, ResourceStrings.Get(257760));

            // The batches run in a fixed order, so items in a later batch are applied after
            // everything in the earlier batches.
            SyncItems(changes.Where(DelegateCache.HolidaySelectors.InFirstBatch), publisher);

            SyncItems(changes.Where(DelegateCache.HolidaySelectors.InSecondBatch), publisher);

            SyncItems(changes.Where(DelegateCache.HolidaySelectors.InThirdBatch), publisher);

            IXLAVO.Logging.Log.Write(TraceLogLevel, ResourceStrings.Get(257918));

            // Runs after all three batches, before the update request is built.
            SyncAll(publisher);

            TaskExtensions2.GetResult(veldadexClient.UpdateProfileAsync(publisher.BuildUpdateRequest()));
        }

        #endregion
    }
}
