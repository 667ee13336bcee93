/*
 * Collects status reports from controllers on the callers' threads and writes them to the database
 * from one background worker thread. The Apply and Queue methods merge each report under syncLock
 * into the shared pending SyncState, so a newer report for the same key replaces an older one, and
 * then signal wakeEvent. The worker swaps the whole batch out, groups entity updates by state type
 * and writes them in chunks of BatchSize, each chunk in its own transaction. It then records
 * discovered OSDP readers and expansion kit connectivity. Between batches it sleeps for a
 * registry-configured delay so that more updates can coalesce.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Integriti.DbObjects.MappedPath;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using Microsoft.Win32;

namespace Holders
{
    public static class ControllerStatusSync
    {
        private const Int32 ClockSkewMinutes = 5;
        /// <summary>
        /// Largest number of entity updates written in one transaction by FlushPending.
        /// </summary>
        public const int BatchSize = 1000;
        /// <summary>
        /// The worker thread is the only caller of FlushPending, RefreshSettings and
        /// CleanUpControllerStates, so the timing fields below are used without a lock.
        /// </summary>
        static Thread workerThread;
        /// <summary>
        /// Auto-reset, so several Set calls made while the worker is busy collapse into a single
        /// wake-up, and that wake-up then flushes everything queued so far.
        /// </summary>
        static AutoResetEvent wakeEvent = new AutoResetEvent(false);
        /// <summary>
        /// Shared between producer threads and the worker, and only read or replaced while holding
        /// syncLock; FlushPending swaps in a fresh instance rather than clearing this one.
        /// </summary>
        static SyncState pending = new SyncState();
        static object syncLock = new object();
        static DateTime lastSettingsRead = DateTime.MinValue;
        /// <summary>
        /// Milliseconds the worker sleeps after each flush; refreshed from the registry at most
        /// once a minute, with a default of 50.
        /// </summary>
        static Int32 pollingDelay = 50;
        static DateTime lastCleanup = DateTime.MinValue;


        /// <summary>
        /// Marks the worker as a background thread, so it does not keep the process alive on
        /// shutdown.
        /// </summary>
        static ControllerStatusSync()
        {
            workerThread = new Thread(WorkerLoop);
            workerThread.IsBackground = true;
            workerThread.Name = StringResources.GetString(10153);
        }

        public static void Stop()
        {
            // Thread.Abort raises ThreadAbortException inside WorkerLoop; the catch there logs it,
            // but the runtime re-raises it at the end of the catch block, which ends the loop.
            workerThread.Abort();
        }

        /// <summary>
        /// Turns a lift status into one LiftFloorState per changed floor and merges them into the
        /// pending update keyed by the lift's natural key. Reports for any other entity type are
        /// ignored.
        /// </summary>
        public static void ApplyLiftStatus(Controller controller, WELLEVIO_LIFT_BIG_STATUS_T status)
        {
            if (status.m_entity.GetEntityType() != ENTITY_ENUM_T.ENTITY_TYPE_LIFT)
            {
                return;
            }

            long liftId = NaturalKey.Create((ushort)controller.ID, EntityType.Lift, status.m_entity.m_lift.m_num);

            var floors = new Dictionary<string, LiftFloorState>();
            // Floor indexes are zero-based in the status arrays, but floor natural keys are
            // one-based: index 0 becomes floor 1, and index 254 becomes floor 255.
            for (byte floor = 0; floor < Byte.MaxValue; floor++)
            {
                if (status.m_changed_floors[floor])
                {
                    var floorState = new LiftFloorState();
                    floorState.FloorID = NaturalKey.Create((ushort)controller.ID, EntityType.LiftFloor, (UInt32)(floor + 1));
                    floorState.LiftID = liftId;
                    floorState.State = status.m_free_floors[floor] ? LiftFloorStates.Free : LiftFloorStates.NoAccess;
                    // Keyed by the floor's natural key, so the batch holds at most one state per
                    // floor.
                    floors[floorState.NaturalKey] = floorState;
                }
            }
            // A status with no changed floors queues nothing and does not wake the worker.
            if (floors.Count == 0)
            {
                return;
            }

            lock (syncLock)
            {
                if (!pending.Entities.ContainsKey(liftId))
                {
                    pending.Entities[liftId] = new EntityUpdate { EntityId = liftId, EntityType = typeof(LiftFloorState), Controller = controller, LiftFloors = floors };
                }
                else
                {
                    // A lift that is already pending keeps its existing entry, and only the floors
                    // in this report overwrite their earlier states, so floors reported earlier in
                    // the same batch are still written.
                    var pendingFloors = pending.Entities[liftId].LiftFloors;
                    foreach (var floorState in floors.Values)
                    {
                        pendingFloors[floorState.NaturalKey] = floorState;
                    }
                }
            }

            wakeEvent.Set();
        }

        /// <summary>
        /// Stores at most one expansion kit reading per controller connection. When several
        /// matching statuses arrive, the last one wins, and a later call replaces a reading that
        /// has not been flushed yet.
        /// </summary>
        public static void ApplyExpansionKitStatus(Controller controller, IEnumerable<WELLEVIO_UEK_BIG_STATUS_T> statuses)
        {
            // Without a connection there is no controller ID to key the reading by, so the whole
            // report is dropped.
            if (controller.Connection == null)
            {
                return;
            }

            foreach (var status in statuses)
            {
                // Only module number 1 that is also a module entity is taken as the expansion kit;
                // all other entries are skipped.
                if (status.m_entity.m_module.m_mod_num == 1)
                {
                    var entity = status.m_entity;
                    if (entity.GetEntityType() == ENTITY_ENUM_T.ENTITY_TYPE_MODULE)
                    {
                        lock (syncLock)
                        {
                            pending.ExpansionKits[controller.Connection.ControllerID] = new ExpansionKitInfo(status);
                        }
                    }
                }
            }

            // The worker is woken even when no status matched; it then finds nothing to write for
            // expansion kits.
            wakeEvent.Set();
        }

        /// <summary>
        /// Queues the latest OSDP status for each entity that can be resolved. Entities that
        /// resolve to 0 are unknown and are skipped.
        /// </summary>
        public static void ApplyOsdpStatus(Controller controller, IEnumerable<WELLEVIO_OSDP_BIG_STATUS_T> statuses)
        {
            bool changed = false;
            foreach (var status in statuses)
            {
                long entityId = EntityResolver.ResolveEntityId(new IXLAVO.Integriti.WELLEVIO.EntityKey(status.m_entity), controller, StringResources.GetString(8707)/* Controller 'ObjectName' */);
                if (entityId != 0)
                {
                    changed = true;

                    lock (syncLock)
                    {
                        // Both branches store the status under entityId, so a newer report
                        // replaces an unflushed older one.
                        if (!pending.OsdpStatuses.ContainsKey(entityId))
                        {
                            pending.OsdpStatuses.Add(entityId, status);
                        }
                        else
                        {
                            pending.OsdpStatuses[entityId] = status;
                        }
                    }
                }
            }

            // Wake up database thread
            if (changed)
            {
                wakeEvent.Set();
            }
        }

        /// <summary>
        /// Queues a generic entity status under the entity's ID. The stored state type is looked up
        /// by name from the entity type table. Statuses whose type cannot be resolved, and lift
        /// floor states, are not queued here.
        /// </summary>
        public static void QueueEntityStatus(Controller controller, ENTITY_T entity, object status, DateTimeOffset timestamp)
        {
            var entityRef = new IXLAVO.Integriti.WELLEVIO.EntityKey(entity);

            var entityId = EntityResolver.ResolveEntityId(entityRef, controller, StringResources.GetString(8738)/* CORE_ENTITY_PROPERTY_ID */);
            if (entityId == 0)
            {
                return;
            }

            // Type.GetType returns null when the qualified name cannot be loaded; the check below
            // then drops the status.
            var stateType = System.Type.GetType(TypeNames.Qualify(EntityTypeTable.GetInfo(entityRef.EntityType).StateTypeName).ToString());

            if (stateType == null
                || stateType == typeof(LiftFloorState))
            {
                return;
            }

            var stamp = timestamp.UtcDateTime;
            // timestamp.DateTime has an unspecified kind, so ToUniversalTime treats it as local
            // time before it is compared with the host's UTC clock.
            DateTime reported = timestamp.DateTime;
            DateTime controllerTime = reported.ToUniversalTime();

            // Rejects controller clocks more than five minutes ahead of the host. For example,
            // with host UTC at 10:00, a controller time of 10:06 is logged and replaced by the
            // host's current time; 10:04 is kept.
            if (controllerTime > DateTime.UtcNow + new TimeSpan(0, 5, 0))
            {
                Log.Write(LogLevel.Warning, IXLAVO.Util.TS.Translate(StringResources.GetString(8759)/*"Latency detected in controller {0} at {1}. Clock on controller might be ahead of host."*/),
                                                                     controller.Name,
                                                                     new IXLAVO.Integriti.WELLEVIO.EntityKey(entity).ToString(),
                                                                     controllerTime);
                stamp = DateTime.UtcNow;
            }

            lock (syncLock)
            {
                // The timestamp and controller of the first status queued for an entity in a batch
                // are kept; later statuses for that entity only add or replace properties.
                if (!pending.Entities.ContainsKey(entityId))
                {
                    pending.Entities[entityId] = new EntityUpdate { EntityId = entityId, EntityType = stateType, EntityKind = entity, Controller = controller, Properties = new Dictionary<Type, Object>(), Timestamp = stamp };
                }

                // Properties are keyed by the runtime type of the status, so each kind of status
                // keeps only its latest value per entity.
                pending.Entities[entityId].Properties[status.GetType()] = status;
            }

            // Wake up database thread
            wakeEvent.Set();
        }

        #region Methods Used By Thread
        /// <summary>
        /// Re-reads the polling delay at most once per minute of local time. A failed registry
        /// read, including a value that is not an Int32, is logged and leaves the previous delay in
        /// place.
        /// </summary>
        static void RefreshSettings()
        {
            // Check whether we should re-read
            if (lastSettingsRead + TimeSpan.FromMinutes(1) > DateTime.Now)
            {
                return;
            }

            lastSettingsRead = DateTime.Now;

            try
            {
                pollingDelay = (Int32)Singletons.RegistryPaths.GetValue(Registry.LocalMachine,
                                                              ServerRegistry.KeyPath,
                                                              StringResources.GetString(8937)/* "DbWriterMonitorPollingSpeed" */,
                                                              50/* Default value */);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Verbose, ex, StringResources.GetString(8972)/*"Error querying registry for 'DbWriterMonitorPollingSpeed'"*/);
            }
        }

        private static void WorkerLoop()
        {
            // WaitOne blocks until a producer signals. Updates queued during the sleep below leave
            // the event set, so the next pass starts at once.
            while (wakeEvent.WaitOne())
            {
                try
                {
                    // Flushing comes before the sleep, so the first update after an idle period is
                    // written without delay.
                    FlushPending();

                    RefreshSettings();

                    // Wait a little while to see if more updates come in for the next batch to check.
                    if (pollingDelay > 0) Thread.Sleep(pollingDelay);

                    CleanUpControllerStates();
                }
                catch (Exception ex)
                {
                    // Any failure in a pass is logged and the loop keeps waiting. Entries swapped
                    // out by FlushPending before the failure are not re-queued.
                    Log.WriteException(LogLevel.Warning, ex, StringResources.GetString(9055)/* "Failed to execute database commit operation" */);
                }
            }
        }

        /// <summary>
        /// At most once a minute, asks each connected controller to tidy its state details. Errors
        /// are ignored so that cleanup never stops the worker.
        /// </summary>
        private static void CleanUpControllerStates()
        {
            if (lastCleanup.AddMinutes(1) > DateTime.Now)
            {
                return;
            }

            lastCleanup = DateTime.Now;

            try
            {
                var connections = ControllerCoordinator.Instance.GetReviewsSnapshot();

                // Nothing to clean up.
                if (!connections.Any()) return;

                foreach (var connection in connections)
                {
                    var state = ControllerStateHelper.GetControllerState(connection.Controller.ID);
                    if (state != null)
                    {
                        connection.Controller.CleanUpStateDetails(state);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Writes one batch. The swap under the lock is the only time producers are blocked; after
        /// it, they keep filling a new SyncState while this batch is written outside the lock.
        /// </summary>
        private static void FlushPending()
        {
            SyncState batch;

            lock (syncLock)
            {
                batch = pending;
                pending = new SyncState();
            }

            // Groups updates by state type so that each chunk is written by a single WriteStates
            // call for one type.
            var updatesByType = new Dictionary<Type, List<EntityUpdate>>();

            foreach (var update in batch.Entities.Values)
            {
                if (!updatesByType.ContainsKey(update.EntityType))
                {
                    updatesByType.Add(update.EntityType, new List<EntityUpdate>());
                }
                updatesByType[update.EntityType].Add(update);
            }

            // One ORM session covers the entity states, OSDP readers and expansion kits of the
            // batch, but each chunk commits in its own transaction.
            using (var session = ControllerCoordinator.Instance.CreateOrmSession())
            {
                foreach (var updates in updatesByType.Values)
                {
                    foreach (var chunk in IXLAVO.Util.Misc.SplitEnumerable(updates, BatchSize))
                    {
                        var started = DateTime.UtcNow;

                        // All updates in a group share a type, so the first element gives the type
                        // of the whole chunk.
                        WriteStates(session, updates[0].EntityType, chunk);

                        int written = chunk.Count();

                        // Math.Max keeps the divisor at 0.001 or more, so a chunk that completes
                        // in zero milliseconds does not divide by zero.
                        Log.Write(LogLevel.Verbose, StringResources.GetString(9112)/*"Wrote {0} {1} states in {2}ms, average {3}/s"*/,
                                                          written,
                                                          updates[0].EntityType.Name,
                                                          (DateTime.UtcNow - started).TotalMilliseconds,
                                                          (double)written / Math.Max(0.001, (DateTime.UtcNow - started).TotalMilliseconds));
                    }
                }

                // OSDP readers and expansion kits are written only after every entity-state chunk
                // has been tried.
                WriteOsdpStatuses(session, batch.OsdpStatuses);
                WriteExpansionKitStates(session, batch.ExpansionKits);
            }
        }

        /// <summary>
        /// Updates each controller's peripheral-enumeration detail from its queued expansion kit
        /// reading and raises or clears the hardware warning for a flashing kit. Keys are
        /// controller IDs narrowed to Int32.
        /// </summary>
        static void WriteExpansionKitStates(ISession session, Dictionary<long, ExpansionKitInfo> expansionKits)
        {
            if (!expansionKits.Any())
            {
                return;
            }

            foreach (var entry in expansionKits)
            {
                // Controllers with no stored state are skipped.
                var state = ControllerStateHelper.GetControllerState((Int32)entry.Key);

                if (state == null)
                {
                    continue;
                }

                state.Refresh();
                // Captured before SetDetail so the log line can show the connectivity both before
                // and after the update.
                var originalConnectivity = state.UEKConnection;

                // The firmware version is stored only while the kit is online; in any other state
                // only the connectivity is stored.
                if (entry.Value.Connectivity == ControllerState.PeripheralConnectivityState.PCS_ONLINE)
                {
                    ControllerStateHelper.SetDetail((Int32)entry.Key, StringResources.GetString(9252)/* "Peripheral Enumeration" */, new ControllerStateHelper.StringState(entry.Value.Version, new ControllerStateHelper.ConnectivityState(entry.Value.Connectivity, null)), false, false);
                }
                else
                {
                    ControllerStateHelper.SetDetail((Int32)entry.Key, StringResources.GetString(9252)/* "Peripheral Enumeration" */, new ControllerStateHelper.ConnectivityState(entry.Value.Connectivity, null), false, false);
                }

                // The warning is keyed by controller, warning type and error type, so clearing
                // with a new HardwareWarning built from the same values removes the one added
                // here.
                if (state.UEKConnection == ControllerState.PeripheralConnectivityState.PCS_ONLINE_FLASHING)
                {
                    Singletons.WarningCache warnings = Singletons.WarningCache.Instance;
                    var warning = new HardwareWarning(state.Controller, WarningType.BadPeripheralsDetected, ErrorType.NO_ERROR);
                    warning.Description = IXLAVO.Util.TS.Translate(StringResources.GetString(9263)/*"Critical module not flashing"*/);
                    warnings.AddOrUpdateWarning(warning);
                }
                else
                {
                    Singletons.WarningCache.Instance.ClearWarnings(new HardwareWarning(state.Controller,
                                                                                      WarningType.BadPeripheralsDetected,
                                                                                      ErrorType.NO_ERROR));
                }

                Log.Write(LogLevel.Verbose, StringResources.GetString(9447)/*"Wrote peripheral state for Controller {0}, Original: {1} Current: {2}"*/,
                                               state.Controller.Name,
                                               EnumUtil.GetDescription(state.UEKConnection),
                                               EnumUtil.GetDescription(originalConnectivity));
            }
        }

        /// <summary>
        /// Records every recognised OSDP peripheral in the queued statuses as a discovered reader
        /// keyed by serial number, and tries to place each one into a free reader slot of its door
        /// module.
        /// </summary>
        static void WriteOsdpStatuses(ISession session, Dictionary<long, WELLEVIO_OSDP_BIG_STATUS_T> osdpStatuses)
        {
            var knownReaders = session.CreateQuery<DiscoveredSiferReader>().List();
            // ToDictionary throws if two stored readers share a serial; the exception leaves
            // FlushPending and is logged by WorkerLoop.
            var readersBySerial = knownReaders.ToDictionary(reader => reader.SerialNumber);

            int recorded = 0;

            foreach (var moduleId in osdpStatuses.Keys)
            {
                // A module that is not an IDoorAccessModule becomes null here. Its readers are
                // still recorded, but AssignReader refuses them, so the module is never saved.
                var module = session.GetObject<LANModuleBase>(moduleId) as IDoorAccessModule;

                bool changed = false;

                var status = osdpStatuses[moduleId];

                foreach (var osdp in status.m_osdp)
                {
                    string typeName;

                    var reader = CreateOsdpReader(osdp, out typeName);

                    // Device types not handled by CreateOsdpReader give null and are neither
                    // recorded nor assigned.
                    if (reader != null)
                    {
                        DiscoveredSiferReader discovered;
                        // Reuses the stored record for a known serial, so a reader that is seen
                        // again is updated in place rather than duplicated.
                        if (!readersBySerial.TryGetValue(osdp.m_serial.ToString(),
                                                         out discovered))
                        {
                            discovered = new DiscoveredSiferReader();
                            discovered.SerialNumber = osdp.m_serial.ToString();
                        }

                        string mode = osdp.m_flags.IsSecure ? IXLAVO.Util.TS.Translate(StringResources.GetString(9571)/*"Secure"*/) : IXLAVO.Util.TS.Translate(StringResources.GetString(9556)/*"Clear"*/);

                        var version = new PanelVersion(osdp.m_version, osdp.m_build);

                        discovered.ModuleID = moduleId;
                        discovered.Module = module as LANModuleBase;

                        discovered.Description = string.Format(StringResources.GetString(9584)/*"{0} ({1}) Version {2}"*/, typeName, mode, version.ToString());
                        discovered.VersionDetail = string.Format(StringResources.GetString(9647)/*"{0} (major) {1} (minor) {2} (??) {3} (??)"*/, version.Major,
                                                                                                                                   version.Minor,
                                                                                                                                   version.Revision,
                                                                                                                                   version.Build);
                        discovered.LastSeen = DateTime.UtcNow;
                        discovered.HardwareType = reader.HardwareType;

                        session.Save(discovered);

                        recorded++;

                        // The serial is copied onto the reader before AssignReader, because reader
                        // equality may depend on it.
                        reader.SerialNumber = discovered.SerialNumber;

                        if (AssignReader(module, reader))
                        {
                            changed = true;
                        }
                    }
                }

                // The module is saved once, after all of its peripherals have been processed, and
                // only if at least one reader was placed.
                if (changed)
                {
                    session.Save(module);
                }
            }

            if (recorded > 0)
            {
                Log.Write(LogLevel.Verbose, StringResources.GetString(9702)/*"Recorded {0} discovered OSDP reader(s)"*/, recorded);
            }
        }

        /// <summary>
        /// Return Reader configured for our OSDP peripheral.
        /// </summary>
        private static SiferReader CreateOsdpReader(WELLEVIO_OSDP_STATE_T osdp, out string typeName)
        {
            switch (osdp.m_type)
            {
                case OSDP_DEVICES_T.RDR_OSDP_PROXHID:
                    typeName = IXLAVO.Util.TS.Translate(StringResources.GetString(9769)/*"HID"*/);
                    return new SiferReader();

                case OSDP_DEVICES_T.RDR_OSDP_PROX:
                    typeName = IXLAVO.Util.TS.Translate(StringResources.GetString(9810)/*"Short Range"*/);
                    return new SiferReader();

                case OSDP_DEVICES_T.RDR_OSDP_PROXLONG:
                    typeName = IXLAVO.Util.TS.Translate(StringResources.GetString(9821)/*"Long Range"*/);
                    return new SiferLongRangeReader();

                default:
                    typeName = "";
                    return null;
            }
        }

        /// <summary>
        /// Writes one chunk of a single state type in a read-uncommitted transaction. A failure is
        /// logged and drops only this chunk; the next chunk is still attempted.
        /// </summary>
        private static void WriteStates(ISession session, Type entityType, IEnumerable<EntityUpdate> updates)
        {
            try
            {
                using (var transaction = session.BeginTransaction(IsolationLevel.ReadUncommitted))
                {
                    if (entityType == typeof(LiftFloorState))
                    {
                        WriteLiftFloorStates(session, entityType, updates);
                    }
                    else
                    {
                        WriteEntityStates(session, entityType, updates);
                    }

                    transaction.Commit();
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Warning, ex, StringResources.GetString(9860)/*"Failed to write state to database."*/);
            }
        }

        /// <summary>
        /// Lift floor states are saved directly from the queued objects, without loading any
        /// existing rows first.
        /// </summary>
        private static void WriteLiftFloorStates(ISession session, Type entityType, IEnumerable<EntityUpdate> updates)
        {
            foreach (var update in updates)
            {
                foreach (var floorState in update.LiftFloors.Values)
                {
                    session.Save(floorState);
                }
            }
        }

        /// <summary>
        /// Loads the chunk's existing states with one query filtered on its entity IDs, creates the
        /// missing ones, and applies each update.
        /// </summary>
        private static void WriteEntityStates(ISession session, Type entityType, IEnumerable<EntityUpdate> updates)
        {
            var existingStates = new Dictionary<long, EntityState>();

            var entityIds = updates.Select(
                update => update.EntityId)
                .ToList();

            foreach (EntityState existing in session.CreateQuery(entityType).Where(IXLAVO.ORM.Filter.AnyOf(StringResources.GetString(2580), entityIds)).List())
            {
                existingStates.Add(existing.ID, existing);
            }

            foreach (var update in updates)
            {
                EntityState state;
                if (!existingStates.TryGetValue(update.EntityId, out state))
                {
                    // The state type must derive from EntityState and have a public parameterless
                    // constructor; new states take the update's entity ID as their ID.
                    state = Activator.CreateInstance(entityType) as EntityState;
                    state.ID = update.EntityId;
                }
                ApplyEntityUpdate(session, state, update);
            }
        }

        /// <summary>
        /// Applies one queued update to a stored or new state, saves it, and publishes firmware
        /// progress for UNIBUS modules.
        /// </summary>
        private static void ApplyEntityUpdate(ISession session, EntityState state, EntityUpdate update)
        {
            // Skips updates older than the stored state. A stored timestamp more than 24 hours
            // past the local clock is not trusted and is overwritten. For example, stored 10:05
            // against update 10:00 skips the update, while a stored time two days ahead is
            // replaced.
            if (!state.IsNew && state.Timestamp > update.Timestamp && state.Timestamp < DateTime.Now + TimeSpan.FromHours(24))
            {
                return;
            }

            state.Timestamp = update.Timestamp;

            foreach (var status in update.Properties.Values)
            {
                StatusTranslator.ApplyStatus(update.Controller, state, status);

                // Module statuses also bring the module's peripheral list up to date, which
                // requires the state to be a ModuleState.
                if (status is WELLEVIO_MODULE_BIG_STATUS_T)
                {
                    ApplyModuleStatus(session, (ModuleState)(object)state, update, (WELLEVIO_MODULE_BIG_STATUS_T)status);
                }
            }

            try
            {
                // A save failure is logged for this entity only, and the progress message below is
                // still attempted.
                session.Save(state);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Warning, ex, StringResources.GetString(9949)/*"Failed to write {0} DbObject to database."*/, update.EntityId);
            }
            // Update Module State Cache if module state was updated
            try
            {
                ModuleState moduleState = state as ModuleState;
                if (moduleState != null && NaturalKey.GetModuleType(moduleState.ID) == ModuleType.UNIBUS)
                {
                    int progress = moduleState.DownloadPercent;

                    // With no download error, the reported progress is mapped into the upper half:
                    // 40 percent gives 50 + 20 = 70, and because of integer division 41 also gives
                    // 70. With an error, the raw percentage is reported.
                    if (moduleState.DownloadError == ModuleState.FirmwareUpdateError.None)
                        progress = 50 + (moduleState.DownloadPercent / 2);

                    ControllerCoordinator.Instance.PublishMessage(new ModuleStatusMessage(update.Controller.ID, moduleState.ModuleNumber, moduleState.DownloadError, progress, moduleState.DownloadPercent));
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Warning, ex, StringResources.GetString(10052)/*"Failed to Update Module State Cache on message ID {0}"*/, update.EntityId);
            }
        }

        /// <summary>
        /// Reconciles the peripherals reported in a module status with the UnibusModule rows stored
        /// under that module: known peripherals are updated, new ones are created, and missing ones
        /// are marked as not present.
        /// </summary>
        private static void ApplyModuleStatus(ISession session, ModuleState moduleState, EntityUpdate update, WELLEVIO_MODULE_BIG_STATUS_T status)
        {
            var seenIds = new HashSet<long>();

            var controllerNumber = NaturalKey.GetPartitionOrControllerID(update.EntityId);
            var moduleType = NaturalKey.GetModuleType(update.EntityId);
            var moduleNumber = NaturalKey.GetModuleNumber(update.EntityId);

            // The two bounds use the lowest and highest peripheral type and address for this
            // controller, module type and module number, so the query covers the ID range of
            // peripherals under this one module.
            var knownModules = session.CreateQuery<UnibusModule>().Add(
                                   IXLAVO.ORM.Filter.Between(StringResources.GetString(2580), EntityIdHelper.CreateUnibusModuleId(controllerNumber, moduleType, moduleNumber, UnibusType.RESERVED_0,          0),
                                                                                       EntityIdHelper.CreateUnibusModuleId(controllerNumber, moduleType, moduleNumber, UnibusType.RESERVED_LT_GATEWAY, 255))).List();

            StatusTranslator.ApplyModuleStatus(status, moduleState);

            var newModules = new List<UnibusModule>();

            var index = 0;

            while (index < status.m_unibus.Count)
            {
                UnibusModule module = null;

                var unibus = status.m_unibus[index];

                if (unibus.m_type != PERIPH_DEV_TYPE_T.PERIPH_DEV_TYPE_INVALID)
                {
                    // The peripheral ID is built from its type and DIP-switch address under this
                    // module, so two entries with the same type and address map to the same ID.
                    module = StatusTranslator.CreateUnibusModule(unibus.m_type, unibus.m_dip_switch, update.EntityId);

                    // The ID counts as seen even when it is a duplicate skipped below, so that
                    // peripheral is not marked missing.
                    seenIds.Add(module.ID);

                    var existing = knownModules.Find(delegate(UnibusModule candidate)
                                                     {
                                                         return candidate.ID == module.ID;
                                                     });

                    // A stored peripheral is updated in place instead of the freshly built object,
                    // so the existing row is changed rather than added again.
                    if (existing != null)
                    {
                        module = existing;
                    }
                    else
                    {
                        // A second entry with the same ID in one status is skipped entirely, so a
                        // new peripheral is created and saved only once.
                        if (newModules.Find(candidate => candidate.ID == module.ID) != null)
                        {
                            index++;
                            continue;
                        }
                        newModules.Add(module);
                    }

                    StatusTranslator.ApplyUnibusState(unibus, module);

                    session.Save(module);
                }

                index++;
            }

            // Only peripherals created in this pass get default Wiegand readers; peripherals that
            // were already stored keep their reader setup.
            AddWiegandReaders(session, newModules);

            // There were unibus modules which should be noted
            // as being present, but now aren't.
            foreach (var missing in knownModules.Where(candidate =>
            {
                return candidate.IsPresent && !seenIds.Contains(candidate.ID);
            }))
            {
                missing.IsPresent = false;
                session.Save(missing);
            }
        }

        /// <summary>
        /// For each newly created reader expander on a door access module, asks that module for two
        /// Wiegand readers, numbered 1 and 2, at the expander's address. Each changed module is
        /// saved once at the end.
        /// </summary>
        private static void AddWiegandReaders(ISession session, List<UnibusModule> newModules)
        {
            var changedModules = new Dictionary<long, LANModuleBase>();

            foreach (var unibus in newModules.Where(candidate => candidate.LANModule is IDoorAccessModule && candidate.UnibusType == UnibusType.READER_EXPANDER))
            {
                // A module already changed by an earlier expander is reused from the dictionary,
                // so readers from several expanders build up on the same object before it is
                // saved.
                if (!changedModules.TryGetValue(unibus.LANModule.ID, out var lanModule))
                {
                    lanModule = session.GetObject<LANModuleBase>(unibus.LANModule.ID);
                }

                // The lookup is by the module's ID; if the loaded object is not a door access
                // module, AssignReader receives null and does nothing.
                var doorModule = lanModule as IDoorAccessModule;

                // Right, now we have to do the ugly thing..
                // We have to ask for two UnibusWiegandReaders to be
                // created and present, for each side.
                var changed = false;
                {
                    var firstReader = new UnibusWiegandReader();
                    firstReader.UnibusAddress = unibus.Address;
                    firstReader.ReaderNumber = 1;

                    if (AssignReader(doorModule, firstReader))
                        changed = true;
                }

                {
                    var secondReader = new UnibusWiegandReader();
                    secondReader.UnibusAddress = unibus.Address;
                    secondReader.ReaderNumber = 2;

                    if (AssignReader(doorModule, secondReader))
                        changed = true;
                }

                if (changed)
                {
                    changedModules[lanModule.ID] = lanModule;
                }
            }

            foreach (var entry in changedModules)
            {
                session.Save(entry.Value);
            }
        }

        /// <summary>
        /// Places a reader into the first slot, counting from 0, that holds an external Wiegand
        /// access reader, and reports whether the module changed. It returns false for a null
        /// module, for a reader equal to one already fitted, or when no slot qualifies.
        /// </summary>
        static bool AssignReader(IDoorAccessModule module, Reader reader)
        {
            if (module == null)
            {
                return false;
            }

            if (module.Readers.Find(existing => existing.Equals(reader)) != null)
            {
                return false;
            }

            // Expects Readers to hold at least MaxReaders entries; only one slot is replaced per
            // call.
            for (var slot = 0; slot < module.MaxReaders; slot++)
            {
                var slotReader = module.Readers[slot];
                if (slotReader.ReaderPurpose == Reader.Purpose.Access
                    && slotReader.Location == Reader.ReaderLocations.External
                    && slotReader.HardwareType == ReaderHardwareType.Wiegand)
                {
                    module.SetReader(slot, reader);
                    return true;
                }
            }

            return false;
        }
        #endregion

        /// <summary>
        /// One pending write for an entity. Generic statuses use Properties and Timestamp, and lift
        /// updates use LiftFloors. EntityType decides which write path FlushPending takes.
        /// </summary>
        private sealed class EntityUpdate
        {
            internal long EntityId;
            internal Type EntityType;

            internal ENTITY_T EntityKind;

            internal Controller Controller;
            internal DateTime Timestamp;

            internal Dictionary<Type, Object> Properties;
            internal Dictionary<String, LiftFloorState> LiftFloors;
        }

        /// <summary>
        /// Snapshot of an expansion kit's firmware version and connectivity taken from one status
        /// report.
        /// </summary>
        private sealed class ExpansionKitInfo
        {
            public string Version;
            public ControllerState.PeripheralConnectivityState Connectivity;

            public ExpansionKitInfo(WELLEVIO_UEK_BIG_STATUS_T status)
            {
                Version = StatusTranslator.FormatVersion(status.m_current_version, status.m_current_build);
                switch (status.m_current_state)
                {
                    case EXPANSION_KIT_STATE_T.UEK_FLASHING:
                    {
                        Connectivity = ControllerState.PeripheralConnectivityState.PCS_ONLINE_FLASHING;
                        break;
                    }

                    case EXPANSION_KIT_STATE_T.UEK_ONLINE:
                    {
                        Connectivity = ControllerState.PeripheralConnectivityState.PCS_ONLINE;
                        break;
                    }

                    // EXPANSION_KIT_STATE_T.UEK_OFFLINE is also here to cater for
                    // the situation where no state is returned as it is a full state.
                    case EXPANSION_KIT_STATE_T.UEK_OFFLINE:
                    // Offline and any unrecognised state both map to offline connectivity.
                    default:
                    {
                        Connectivity = ControllerState.PeripheralConnectivityState.PCS_OFFLINE;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// One batch of pending work; producers fill it under syncLock and FlushPending takes it
        /// over whole. Keys are entity IDs for the first two maps and controller IDs for expansion
        /// kits.
        /// </summary>
        private sealed class SyncState
        {
            internal System.Collections.Generic.Dictionary<long, EntityUpdate> Entities = new System.Collections.Generic.Dictionary<long, ControllerStatusSync.EntityUpdate>();
            internal System.Collections.Generic.Dictionary<long, WELLEVIO_OSDP_BIG_STATUS_T> OsdpStatuses = new System.Collections.Generic.Dictionary<long, WELLEVIO_OSDP_BIG_STATUS_T>();
            internal System.Collections.Generic.Dictionary<long, ControllerStatusSync.ExpansionKitInfo> ExpansionKits = new System.Collections.Generic.Dictionary<long, ControllerStatusSync.ExpansionKitInfo>();
        }
    }
}
