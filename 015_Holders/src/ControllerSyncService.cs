/*
 * Keeps connected controllers in step with database changes on a timer. Each tick reads changed
 * rows past the controllers' row-version watermarks, turns them into sync operations and hands
 * them to each controller's ControllerSync handle. Handles join and leave through AddHandle and
 * RemoveHandle, and every read or write of the handle map locks the map itself. Changes arrive in
 * three streams (model, Aurm user and other user), each with its own watermark. After a batch, the
 * largest row version per stream is pushed back to the handles, and a batch that stops short of
 * the database maximum makes the timer run again at once.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using IXLAVO.ORM;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Controllers;
using IXLAVO.Util;
using IXLAVO.Logging;


namespace Holders
{
    /// <summary>
    /// The timer does not run until Start sets a period. Stop and Dispose set mDisposed, so a batch
    /// that is being sent gives up before its next change.
    /// </summary>
    public sealed class ControllerSyncService : IDisposable
    {
        /// <summary>
        /// Start clears this flag and Stop and Dispose set it. SyncChanges reads it before each
        /// change, so setting it ends a running batch early without advancing the watermarks.
        /// </summary>
        bool mDisposed;
        // Minimum Interval Between Updates*
        const int MIN_INTERVAL_UPDATES_TO_CONTROLLERS_MS = 60000;

        /// <summary>
        /// Drives tmrUpdateControllersAfterModeChanged_Callback. ScheduleNow sets its due time to
        /// 0, and Start, Stop and ChangePeriod set its period.
        /// </summary>
        NonReEntrantTimer tmrUpdateControllersAfterModeChanged;

        /// <summary>
        /// Replaced at the start of every tick that has online controllers. The builders in
        /// SyncGlobalEntity, SyncEntity and SyncMacros share it, and so do the sent-id bookkeeping
        /// in SyncChanges and RaiseWarnings, so all of them must run inside that tick.
        /// </summary>
        ControllerStateWriter stateWriter;

        /// <summary>
        /// Registered handles keyed by Controller.ID, with at most one handle per ID. The
        /// dictionary is also the lock object, and every method here that touches it takes that
        /// lock.
        /// </summary>
        Dictionary<int, ControllerSync> _ControllerServerData = new Dictionary<int, ControllerSync>();

        /// <summary>
        /// UTC time of the last controller state refresh. Starting at MinValue makes the first
        /// CheckControllerStatus call query at once.
        /// </summary>
        DateTime _LastControllerStatusCheck = DateTime.MinValue;

        public ControllerSyncService() 
        {
            // Timeout.Infinite is passed here, so the callback only starts firing once Start sets
            // the period.
            tmrUpdateControllersAfterModeChanged = new NonReEntrantTimer(tmrUpdateControllersAfterModeChanged_Callback, StringResources.GetString(2717), null, System.Threading.Timeout.Infinite);
        }

        public void Start()
        {
            // Clears the stop flag so a restarted service can finish whole batches again.
            mDisposed = false;
            // Starts regular passes one minute apart.
            tmrUpdateControllersAfterModeChanged.ChangePeriod(MIN_INTERVAL_UPDATES_TO_CONTROLLERS_MS);
        }

        public void Stop()
        {
            // Makes a SyncChanges loop that is already running return before its next change.
            mDisposed = true;
            // An infinite period stops further regular passes.
            tmrUpdateControllersAfterModeChanged.ChangePeriod(Timeout.Infinite);
        }

        /// <summary>
        /// Registers a controller's handle, replacing any handle already stored for the same
        /// controller ID, then triggers an immediate pass so the new connection is synced without
        /// waiting a full period.
        /// </summary>
        internal void AddHandle(ControllerSync c)
        {
            lock (_ControllerServerData)
            {
                ControllerSync s;

                // A handle already stored for this ID means a second connection for the same
                // controller. The old entry is logged and then overwritten below.
                if (_ControllerServerData.TryGetValue(c.Controller.ID, out s))
                {
                    Logger.Log(LogLevel.ERROR, StringResources.GetString(329), c.Controller.ToString(), c.ControllerRef?.ToString() ?? "", s.ControllerRef?.ToString() ?? "");

                    // Any exception while stopping the old connection is ignored, so the new
                    // handle is still stored.
                    try
                    {
                        if (s?.ControllerRef != null)
                        {
                            if (c?.ControllerRef != null)
                            {
                                if (s?.ControllerRef != c?.ControllerRef)
                                {
                                    //If the connection is different, disconnect the old one (in case it is still alive)
                                    s?.ControllerRef?.Stop();
                                }
                            }
                        }
                    }
                    catch (Exception)
                    {
                        //silently hide this
                    }
                }

                // The indexer adds or overwrites, so a duplicate ID never throws here.
                _ControllerServerData[c.Controller.ID] = c;
            }

            // Called after the lock is released, so the timer change does not happen while the map
            // is held.
            ScheduleNow();
        }

        /// <summary>
        /// Unregisters a handle only if it is the exact instance stored for that controller ID.
        /// </summary>
        internal void RemoveHandle(ControllerSync c)
        {
            lock (_ControllerServerData)
            {
                ControllerSync s;
                if (!_ControllerServerData.TryGetValue(c.Controller.ID, out s))
                {
                    Logger.Log(LogLevel.ERROR, StringResources.GetString(677), c.Controller.ToString());
                    return;
                }

                // The ID may already point to a newer handle that AddHandle put in place. Removing
                // by ID alone would then drop the live connection, so a stale handle is only
                // logged.
                if (c != s)
                {
                    Logger.Log(LogLevel.ERROR, StringResources.GetString(883), c.Controller.ToString());
                    return;
                }

                _ControllerServerData.Remove(c.Controller.ID);
            }
        }

        /// <summary>
        /// A due time of 0 asks the timer to run the callback as soon as it can, ahead of the
        /// regular period.
        /// </summary>
        public void ScheduleNow()
        {
            tmrUpdateControllersAfterModeChanged.ChangeDueTime(0);
        }

        public void ChangePeriod(TimeSpan period)
        {
            // The cast truncates fractional milliseconds. For example, 1.5 s becomes 1500 and 0.4
            // ms becomes 0.
            tmrUpdateControllersAfterModeChanged.ChangePeriod((int)period.TotalMilliseconds);
        }

        /// <summary>
        /// One sync pass: it picks connected handles, opens a session, builds a fresh state writer,
        /// sends changes and then raises out-of-sync warnings.
        /// </summary>
        void tmrUpdateControllersAfterModeChanged_Callback(object o)
        {            
            try
            {
                List<ControllerSync> handles = GetOnlineControllers();
                // With no connected controllers there are no watermarks to read from, so no
                // session is opened.
                if (handles.Count == 0)
                {
                    return;
                }

                using (ISession session = ControllerCoordinator.Instance.CreateOrmSession())
                {
                    // A new writer per pass means SentEntityIds only holds entities sent in this
                    // pass when RaiseWarnings reads it.
                    stateWriter = new ControllerStateWriter(session);
                    stateWriter.User = UserContext.Current;
                    SyncChanges(session, handles);
                    // Must run after SyncChanges, because it reads the sent ids that SyncChanges
                    // recorded.
                    RaiseWarnings(session);
                }
            }
            catch (Exception ex)
            {
                // Every exception is caught here, so one failed pass is logged and the next timer
                // tick still runs.
                Logger.Log(LogLevel.CRITICAL, ex, StringResources.GetString(1103));
            }
        }

        /// <summary>
        /// Fetches one batch of changes newer than the least advanced handle, sends each change to
        /// the controllers that are behind on it, advances the handle watermarks and reschedules if
        /// more rows may remain.
        /// </summary>
        private void SyncChanges(ISession session, List<ControllerSync> handles)
        {
            RowVersionWatermarks watermarks = new RowVersionWatermarks();
            // Math.Min folds in each handle, so each Min field ends no higher than the least
            // advanced controller's value for that stream. For example, handles at 100 and 150
            // leave 100, and the query then starts after 100.
            foreach (ControllerSync handle in handles)
            {
                watermarks.MinHighestModelRowVersionGenerated = Math.Min(watermarks.MinHighestModelRowVersionGenerated, handle.HighestRowVersionGenerated);
                watermarks.MinHighestAurmUserModelRowVersionGenerated = Math.Min(watermarks.MinHighestAurmUserModelRowVersionGenerated, handle.HighestAurmUserRowVersionGenerated);
                watermarks.MinHighestUserModelRowVersionGenerated = Math.Min(watermarks.MinHighestUserModelRowVersionGenerated, handle.HighestUserRowVersionGenerated);
            }

            // Keyed by controller ID so that ControlModule changes can find the matching known
            // controller.
            Dictionary<int, Controller> controllers = handles.Select(p => p.Controller).ToDictionary(p => p.ID);

            // Times only the database read, and the time is reported in the AutoLog message below.
            Stopwatch stopwatch = Stopwatch.StartNew();
            long maxRowVersion;
            // Fills the Largest fields of watermarks with the last row version of each stream's
            // batch (0 if that stream was empty) and returns the database maximum through
            // maxRowVersion.
            List<IRowVersionedObject> changes = GetChanges(session, handles.ToDictionary(p => p.Controller.ID), watermarks, out maxRowVersion);
            stopwatch.Stop();

            // Nothing was read in any stream, so the watermarks stay as they are and no reschedule
            // happens.
            if (changes.Count == 0 && watermarks.LargestRowVersionGenerated == 0 && watermarks.LargestUserRowVersionGenerated == 0 && watermarks.LargestAurmUserRowVersionGenerated == 0)
            {
                Logger.Log(LogLevel.WARNING, StringResources.GetString(1178), handles.Count, watermarks.MinHighestModelRowVersionGenerated, watermarks.MinHighestAurmUserModelRowVersionGenerated, watermarks.MinHighestUserModelRowVersionGenerated);
                return;
            }

            StringBuilder message = new StringBuilder();
            message.Append(StringResources.GetString(1424));
            // Each stream's range is added to the log text only when that stream returned rows.
            if (watermarks.LargestRowVersionGenerated > 0)
            {
                message.Append(StringResources.GetString(1541));
                message.Append(watermarks.MinHighestModelRowVersionGenerated);
                message.Append(StringResources.GetString(1588));
                message.Append(watermarks.LargestRowVersionGenerated);
                message.Append(StringResources.GetString(1597));
            }
            if (watermarks.LargestUserRowVersionGenerated > 0)
            {
                message.Append(StringResources.GetString(1600));
                message.Append(watermarks.MinHighestAurmUserModelRowVersionGenerated);
                message.Append(StringResources.GetString(1588));
                message.Append(watermarks.LargestUserRowVersionGenerated);
                message.Append(StringResources.GetString(1597));
            }
            if (watermarks.LargestAurmUserRowVersionGenerated > 0)
            {
                message.Append(StringResources.GetString(1653));
                message.Append(watermarks.MinHighestUserModelRowVersionGenerated);
                message.Append(StringResources.GetString(1588));
                message.Append(watermarks.LargestAurmUserRowVersionGenerated);
                message.Append(StringResources.GetString(1597));
            }

            using (new AutoLog(LogLevel.WARNING, message.ToString(), handles.Count, changes.Count, stopwatch.ElapsedMilliseconds))
            {
                foreach (IRowVersionedObject change in changes)
                {
                    // Returning here also skips UpdateHighestRowVersions, so the rest of the batch
                    // is read again on a later pass.
                    if (mDisposed)
                    {
                        return;
                    }

                    try
                    {
                        GlobalEntity globalEntity = change as GlobalEntity;
                        // Global entities whose ID carries a nonzero controller group go only to
                        // controllers in that group through SyncGlobalEntity.
                        if (globalEntity != null && EntityIds.GetControllerGroup(globalEntity.ID) != 0)
                        {
                            int syncOrder = 0;
                            User user = change as User;
                            if (globalEntity.Type == EntityType.User && user != null)
                            {
                                // The sync order selects which watermark a handle is compared
                                // with: 1 for Aurm users, 2 for other users and 0 for everything
                                // else, matching the SyncGroupOrder values used in GetChanges.
                                syncOrder = user.IsAurmUser ? 1 : 2;
                            }
                            SyncGlobalEntity(globalEntity, controllers.Values, syncOrder);
                        }
                        else
                        {
                            Entity entity = change as Entity;
                            if (entity != null)
                            {
                                // For class id 257 that is a ControlModule, the module's parent
                                // controller is compared with the known controller. A different
                                // ConfigVersion stops that controller's connection, and the change
                                // is still synced afterwards.
                                if (entity.ClassID == 257)
                                {
                                    ControlModule module = entity as ControlModule;
                                    if (module != null)
                                    {
                                        Controller moduleController = module.Parent as Controller;
                                        Controller knownController;
                                        if (moduleController != null && controllers.TryGetValue(module.ControllerID, out knownController))
                                        {
                                            if (knownController.ConfigVersion != moduleController.ConfigVersion)
                                            {
                                                ReconnectController(knownController, moduleController.ConfigVersion);
                                            }
                                        }
                                    }
                                }

                                int syncOrder = 0;
                                User user = change as User;
                                if (entity.Type == EntityType.User && user != null)
                                {
                                    syncOrder = user.IsAurmUser ? 1 : 2;
                                }
                                SyncEntity(entity, controllers.Values, syncOrder);
                            }
                            else
                            {
                                DeletedEntity deletedEntity = change as DeletedEntity;
                                if (deletedEntity != null)
                                {
                                    // Deletions are sent with sync order 0 whatever the deleted
                                    // type was.
                                    SyncDeletedEntity(deletedEntity, controllers.Values, 0);
                                }
                            }
                        }

                        // Every entity in the batch is recorded as sent for every controller in
                        // the pass, with the set created on first use. RaiseWarnings later passes
                        // these sets to the warning cache.
                        foreach (Controller controller in controllers.Values)
                        {
                            if (controller == null)
                            {
                                continue;
                            }

                            Entity sentEntity = change as Entity;
                            if (sentEntity != null)
                            {
                                HashSet<long> sentEntityIds;
                                if (!stateWriter.SentEntityIds.TryGetValue(controller.ID, out sentEntityIds))
                                {
                                    sentEntityIds = new HashSet<long>();
                                    stateWriter.SentEntityIds.Add(controller.ID, sentEntityIds);
                                }
                                sentEntityIds.Add(sentEntity.ID);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failing change is logged and raised as a controller sync error event.
                        // The loop goes on with the next change, and the watermarks still advance
                        // past it.
                        Logger.Log(LogLevel.ERROR, ex, StringResources.GetString(1696), change);
                        ControllerCoordinator.Instance.GenerateControllerEvent(ReviewBase.Transitions.CONTROLLER_SYNC_ERROR, ReviewBase.Levels.ERROR, DateTime.Now,
                            string.Format(StringResources.GetString(1789), change, ex.Message));
                    }
                }
            }

            // Runs when at least one stream returned rows. Streams that returned none leave the
            // handles' values unchanged.
            if (watermarks.LargestRowVersionGenerated != 0 || watermarks.LargestUserRowVersionGenerated != 0 || watermarks.LargestAurmUserRowVersionGenerated != 0)
            {
                UpdateHighestRowVersions(controllers, watermarks);
            }

            // A stream whose last row is below the snapshot maximum may have more rows waiting.
            // For example, with a maximum of 900 and a model batch ending at 700, the timer is set
            // to run again at once instead of waiting for the period.
            if ((watermarks.LargestRowVersionGenerated != 0 && watermarks.LargestRowVersionGenerated != maxRowVersion)
                || (watermarks.LargestUserRowVersionGenerated != 0 && watermarks.LargestUserRowVersionGenerated != maxRowVersion)
                || (watermarks.LargestAurmUserRowVersionGenerated != 0 && watermarks.LargestAurmUserRowVersionGenerated != maxRowVersion))
            {
                ScheduleNow();
            }
        }

        /// <summary>
        /// Opens a warning group, collects out-of-sync warning ids for the entities sent in this
        /// pass and always releases the group.
        /// </summary>
        private void RaiseWarnings(ISession session)
        {
            List<Guid> raised = new List<Guid>();
            Guid batchId = Singletons.WarningCache.Instance.CreateWarningGroup();
            try
            {
                raised = Singletons.WarningCache.Instance.FindWarningIds(session, batchId, WarningType.CONTROLLER_OUT_OF_SYNC, stateWriter.SentEntityIds).ToList();
            }
            finally
            {
                // Runs even if the lookup throws, in which case the group is released with an
                // empty list.
                Singletons.WarningCache.Instance.ReleaseWarningGroup(batchId, raised);
            }
        }

        /// <summary>
        /// Raises a reconfigured event for the controller and stops its current connection.
        /// </summary>
        private void ReconnectController(Controller controller, ushort configVersion)
        {
            ControllerSync handle = null;
            lock (_ControllerServerData)
            {
                // The lookup happens under the lock, but the event and Stop run after it is
                // released, so a slow stop does not hold up other users of the map.
                if (!_ControllerServerData.TryGetValue(controller.ID, out handle))
                {
                    return;
                }
            }

            if (handle == null)
            {
                return;
            }

            ControllerCoordinator.Instance.GenerateControllerEvent(ReviewBase.Transitions.CONTROLLER_RECONFIGURED, ReviewBase.Levels.ERROR, DateTime.Now, controller,
                string.Format(StringResources.GetString(1890), controller.Name, controller.SerialNumber));
            handle.ControllerRef.Stop();
        }

        /// <summary>
        /// Sends a global entity only to controllers in its controller group whose watermark for
        /// the given sync order is below the entity's row version.
        /// </summary>
        private void SyncGlobalEntity(GlobalEntity globalEntity, IEnumerable<Controller> controllers, int syncOrder)
        {
            ushort controllerGroup = (ushort)globalEntity.ControllerGroup.GroupNumber;

            lock (_ControllerServerData)
            {
                // For example, an entity at row version 500 with syncOrder 2 goes to a handle
                // whose HighestUserRowVersionGenerated is 480, but not to one at 500.
                Func<ControllerSync, bool> isBehind;
                if (syncOrder == 1)
                {
                    isBehind = handle => handle.HighestAurmUserRowVersionGenerated < globalEntity.RowVersion;
                }
                else if (syncOrder == 2)
                {
                    isBehind = handle => handle.HighestUserRowVersionGenerated < globalEntity.RowVersion;
                }
                else
                {
                    isBehind = handle => handle.HighestRowVersionGenerated < globalEntity.RowVersion;
                }

                controllers = controllers.Where(controller =>
                {
                    if (controller.ControllerGroup.GroupNumber != controllerGroup)
                    {
                        return false;
                    }
                    ControllerSync handle;
                    if (_ControllerServerData.TryGetValue(controller.ID, out handle))
                    {
                        return isBehind(handle);
                    }
                    return false;
                }).ToList();
            }

            // Nothing to send, so no session or builder is created.
            if (!controllers.Any())
            {
                return;
            }

            using (ISession session = ControllerCoordinator.Instance.CreateOrmSession())
            {
                if (!globalEntity.IsDeleted)
                {
                    // An entity missing from the entity index is marked deleted before the builder
                    // sees it, so the operations it builds reflect that.
                    bool isDeleted = !ControllerCoordinator.Instance.EntityIndex.Exists(session, globalEntity.ID);
                    if (isDeleted)
                    {
                        globalEntity.IsDeleted = isDeleted;
                    }
                }

                ControllerOperationBuilder builder = new ControllerOperationBuilder(session, stateWriter);
                builder.AddEntity((Entity)globalEntity, controllers);
                List<SyncOperation> operations = builder.GetOperations();
                // Reset runs after GetOperations has returned the list.
                builder.Reset();
                DispatchOperations(operations, syncOrder);
            }
        }

        /// <summary>
        /// Same selection as SyncGlobalEntity without the controller group check: every listed
        /// controller whose handle lags the entity's row version for this sync order.
        /// </summary>
        private void SyncEntity(Entity entity, IEnumerable<Controller> controllers, int syncOrder)
        {
            lock (_ControllerServerData)
            {
                Func<ControllerSync, bool> isBehind;
                if (syncOrder == 1)
                {
                    isBehind = handle => handle.HighestAurmUserRowVersionGenerated < entity.RowVersion;
                }
                else if (syncOrder == 2)
                {
                    isBehind = handle => handle.HighestUserRowVersionGenerated < entity.RowVersion;
                }
                else
                {
                    isBehind = handle => handle.HighestRowVersionGenerated < entity.RowVersion;
                }

                controllers = controllers.Where(controller =>
                {
                    ControllerSync handle;
                    if (_ControllerServerData.TryGetValue(controller.ID, out handle))
                    {
                        return isBehind(handle);
                    }
                    return false;
                }).ToList();
            }

            using (ISession session = ControllerCoordinator.Instance.CreateOrmSession())
            {
                if (!entity.IsDeleted)
                {
                    bool isDeleted = !ControllerCoordinator.Instance.EntityIndex.Exists(session, entity.ID);
                    if (isDeleted)
                    {
                        entity.IsDeleted = isDeleted;
                    }
                }

                ControllerOperationBuilder builder = new ControllerOperationBuilder(session, stateWriter);
                builder.AddEntity(entity, controllers);
                List<SyncOperation> operations = builder.GetOperations();
                builder.Reset();
                DispatchOperations(operations, syncOrder);
            }
        }

        /// <summary>
        /// Sends each built operation to its controller's current handle, tagging it with the sync
        /// order first.
        /// </summary>
        private void DispatchOperations(List<SyncOperation> operations, int syncOrder)
        {
            foreach (SyncOperation operation in operations)
            {
                ControllerSync handle;
                lock (_ControllerServerData)
                {
                    // A controller removed since the operation was built is skipped, and the
                    // dispatch itself happens outside the lock.
                    if (!_ControllerServerData.TryGetValue(operation.Controller.ID, out handle))
                    {
                        continue;
                    }
                }

                operation.SyncOrder = syncOrder;
                handle.DispatchOperation(operation, syncOrder);
            }
        }

        /// <summary>
        /// Sends a delete for the removed entity to each controller that still holds a record at
        /// its address. A removed macro instead causes the full macro set to be resent.
        /// </summary>
        private void SyncDeletedEntity(DeletedEntity deletedEntity, IEnumerable<Controller> controllers, int syncOrder)
        {
            if (deletedEntity.Entity is Macro)
            {
                // Every macro is rebuilt for each controller through SyncMacros rather than
                // deleting a single record.
                SyncMacros(controllers, syncOrder);
                return;
            }

            ushort controllerGroupId = EntityIds.GetControllerGroup(deletedEntity.ID);
            // A global entity with a nonzero controller group only affects controllers in that
            // group. Otherwise every controller in the pass is considered.
            if (deletedEntity.Entity is GlobalEntity && controllerGroupId != 0)
            {
                controllers = controllers.Where(controller => controller.ControllerGroup.GroupNumber == controllerGroupId).ToList();
            }

            IXLAVO.Integriti.WELLEVIO.EntityKey reference = EntityReferences.Create(deletedEntity.Entity);
            foreach (Controller controller in controllers)
            {
                // An empty reference has no address to delete, so every controller is skipped.
                if (reference.IsEmpty())
                {
                    continue;
                }

                if (!ControllerOperationBuilder.IsSupported(controller, deletedEntity.Entity))
                {
                    continue;
                }

                GlobalEntity globalEntity = deletedEntity.Entity as GlobalEntity;
                // The global entity is skipped when its scope is above the scope that EntityScopes
                // requires for this controller, which depends on whether its ConfigVersion is
                // nonzero.
                if (globalEntity != null && globalEntity.Scope > EntityScopes.GetRequired(deletedEntity.Entity.ScopeType, controller.ConfigVersion != 0, true))
                {
                    continue;
                }

                ControllerSync handle;
                lock (_ControllerServerData)
                {
                    if (!_ControllerServerData.TryGetValue(controller.ID, out handle))
                    {
                        continue;
                    }
                }

                ControllerRecord record = ControllerRecordCache.Get(controller.ID).Find(reference.Address);
                // The delete is sent only when the controller's record cache shows a nonzero
                // handle, index or slot at that address.
                if (record.Handle != 0u || record.Index != 0 || record.Slot != 0)
                {
                    SyncOperation operation = new SyncOperation(SyncOperation.Operations.Delete, controller, reference);
                    Entity referencedEntity = EntityReferences.Resolve(reference, controller);
                    // The operation carries two ids: first the entity currently resolved at that
                    // reference on this controller (0 if none), then the deleted entity's own ID.
                    operation.AddEntityId(referencedEntity != null ? referencedEntity.ID : 0L);
                    operation.RowVersion = deletedEntity.RowVersion;
                    operation.AddEntityId(deletedEntity.ID);
                    operation.SyncOrder = syncOrder;
                    handle.DispatchOperation(operation, syncOrder);
                }
            }
        }

        /// <summary>
        /// Builds and sends the macro operations one controller at a time with a single builder.
        /// </summary>
        private void SyncMacros(IEnumerable<Controller> controllers, int syncOrder)
        {
            using (ISession session = ControllerCoordinator.Instance.CreateOrmSession())
            {
                ControllerOperationBuilder builder = new ControllerOperationBuilder(session, stateWriter);
                foreach (Controller controller in controllers)
                {
                    builder.AddMacros(controller);
                    DispatchOperations(builder.GetOperations(), syncOrder);
                    // Resetting after each controller keeps its operations out of the next
                    // controller's list.
                    builder.Reset();
                }
            }
        }

        /// <summary>
        /// Moves each handle's per-stream watermark to the largest row version read in this batch.
        /// Controllers unregistered during the pass are skipped.
        /// </summary>
        private void UpdateHighestRowVersions(Dictionary<int, Controller> controllers, RowVersionWatermarks watermarks)
        {
            foreach (int controllerId in controllers.Keys)
            {
                ControllerSync handle;
                lock (_ControllerServerData)
                {
                    if (!_ControllerServerData.TryGetValue(controllerId, out handle))
                    {
                        continue;
                    }
                }

                // A zero Largest value means that stream returned no rows, so its watermark is
                // left alone.
                if (watermarks.LargestRowVersionGenerated != 0)
                {
                    handle.UpdateHighestRowVersion(watermarks.LargestRowVersionGenerated);
                }
                if (watermarks.LargestUserRowVersionGenerated != 0)
                {
                    handle.UpdateHighestUserRowVersion(watermarks.LargestUserRowVersionGenerated);
                }
                if (watermarks.LargestAurmUserRowVersionGenerated != 0)
                {
                    handle.UpdateHighestAurmRowVersion(watermarks.LargestAurmUserRowVersionGenerated);
                }
            }
        }

        /// <summary>
        /// Reads one bounded batch from PastAndPresentEntities in a transaction and returns loaded
        /// entities plus DeletedEntity markers, sorted by row version.
        /// </summary>
        private static List<IRowVersionedObject> GetChanges(ISession session, Dictionary<int, ControllerSync> handlesById, RowVersionWatermarks highWaterMarks, out long maxRowVersion)
        {
            List<IRowVersionedObject> changes = new List<IRowVersionedObject>();
            using (ITransaction transaction = session.BeginTransaction())
            {
                // The maximum is taken once before the queries, so all three stay below the same
                // snapshot and rows written later wait for the next pass.
                long currentMaxRowVersion = maxRowVersion = RowVersionSource.Get(session).GetMaxRowVersion(session);
                List<int> controllerIds = handlesById.Keys.ToList();
                // ID -1 pulls in rows that are not tied to any controller, alongside rows for the
                // controllers in this pass.
                controllerIds.Add(-1);
                // Caps the whole batch. Model and Aurm user rows take up to 500 each and user rows
                // take what is left: for example 500 model and 200 Aurm rows leave 1300 user rows,
                // so the user stream always gets at least 1000.
                int maxResults = 2000;
                List<PastAndPresentEntities> pending = new List<PastAndPresentEntities>();
                int modelCount = 0;
                int aurmUserCount = 0;

                using (AutoLog log = new AutoLog(LogLevel.WARNING, StringResources.GetString(2080)))
                {
                    log.IgnoreIfShorterThanMS(1000L);
                    List<PastAndPresentEntities> modelChanges = session.CreateLinqQuery<PastAndPresentEntities>()
                        .Where(p => !p.IsPremonition
                            && p.RowVersion > highWaterMarks.MinHighestModelRowVersionGenerated
                            && p.RowVersion <= currentMaxRowVersion
                            && !SyncEntityTypes.GetExcluded().Contains(p.TypeId)
                            && controllerIds.Contains(p.Controller_ID)
                            && p.SyncGroupOrder == 0)
                        .OrderBy(p => p.RowVersion)
                        .Take(500)
                        .ToList();
                    log.AppendToMessage(StringResources.GetString(2111), modelChanges.Count);
                    if (modelChanges.Any())
                    {
                        pending.AddRange(modelChanges);
                        modelCount = modelChanges.Count;
                        // Rows are ordered by row version, so the last one is the highest read in
                        // this stream.
                        highWaterMarks.LargestRowVersionGenerated = modelChanges.Last().RowVersion;
                    }
                    else
                    {
                        highWaterMarks.LargestRowVersionGenerated = 0;
                    }
                }

                using (AutoLog log = new AutoLog(LogLevel.WARNING, StringResources.GetString(2080)))
                {
                    log.IgnoreIfShorterThanMS(1000L);
                    List<PastAndPresentEntities> aurmUserChanges = session.CreateLinqQuery<PastAndPresentEntities>()
                        .Where(p => !p.IsPremonition
                            && p.RowVersion > highWaterMarks.MinHighestAurmUserModelRowVersionGenerated
                            && p.RowVersion <= currentMaxRowVersion
                            && !SyncEntityTypes.GetExcluded().Contains(p.TypeId)
                            && controllerIds.Contains(p.Controller_ID)
                            && p.SyncGroupOrder == 1)
                        .OrderBy(p => p.RowVersion)
                        .Take(500)
                        .ToList();
                    log.AppendToMessage(StringResources.GetString(2214), aurmUserChanges.Count);
                    if (aurmUserChanges.Any())
                    {
                        pending.AddRange(aurmUserChanges);
                        aurmUserCount = aurmUserChanges.Count;
                        highWaterMarks.LargestAurmUserRowVersionGenerated = aurmUserChanges.Last().RowVersion;
                    }
                    else
                    {
                        highWaterMarks.LargestAurmUserRowVersionGenerated = 0;
                    }
                }

                using (AutoLog log = new AutoLog(LogLevel.WARNING, StringResources.GetString(2080)))
                {
                    log.IgnoreIfShorterThanMS(1000L);
                    List<PastAndPresentEntities> userChanges = session.CreateLinqQuery<PastAndPresentEntities>()
                        .Where(p => !p.IsPremonition
                            && p.RowVersion > highWaterMarks.MinHighestUserModelRowVersionGenerated
                            && p.RowVersion <= currentMaxRowVersion
                            && !SyncEntityTypes.GetExcluded().Contains(p.TypeId)
                            && controllerIds.Contains(p.Controller_ID)
                            && p.SyncGroupOrder == 2)
                        .OrderBy(p => p.RowVersion)
                        .Take(maxResults - (modelCount + aurmUserCount))
                        .ToList();
                    log.AppendToMessage(StringResources.GetString(2323), userChanges.Count);
                    if (userChanges.Any())
                    {
                        pending.AddRange(userChanges);
                        highWaterMarks.LargestUserRowVersionGenerated = userChanges.Last().RowVersion;
                    }
                    else
                    {
                        highWaterMarks.LargestUserRowVersionGenerated = 0;
                    }
                }

                // Nothing in any stream, so an empty list is returned.
                if (!pending.Any())
                {
                    return changes;
                }

                // The query used the lowest watermark across handles, so each row is checked again
                // against its own controller's watermark. For example, with handles at 100 and
                // 150, a row at 120 for the second controller is dropped. Rows with ID -1 never
                // index handlesById.
                IEnumerable<PastAndPresentEntities> modelPending = pending.Where(p => !p.IsDeleted && !p.IsOutOfScope && p.SyncGroupOrder == 0
                    && (p.Controller_ID == -1 || p.RowVersion > handlesById[p.Controller_ID].HighestRowVersionGenerated));
                IEnumerable<PastAndPresentEntities> aurmUserPending = pending.Where(p => !p.IsDeleted && !p.IsOutOfScope && p.SyncGroupOrder == 1
                    && (p.Controller_ID == -1 || p.RowVersion > handlesById[p.Controller_ID].HighestAurmUserRowVersionGenerated));
                IEnumerable<PastAndPresentEntities> userPending = pending.Where(p => !p.IsDeleted && !p.IsOutOfScope && p.SyncGroupOrder == 2
                    && (p.Controller_ID == -1 || p.RowVersion > handlesById[p.Controller_ID].HighestUserRowVersionGenerated));

                // Rows are grouped by entity type so that each type is loaded with one query by
                // ID.
                foreach (IGrouping<EntityType, PastAndPresentEntities> group in modelPending.Concat(aurmUserPending).Concat(userPending).GroupBy(p => p.TypeId))
                {
                    Type type = EntityTypeMap.Get(group.Key).ObjectType;
                    // Rows whose type has no object type in the map are only counted in a warning
                    // and are not synced.
                    if (type == null)
                    {
                        Logger.Log(LogLevel.WARNING, StringResources.GetString(2422), group.Count().ToString(), group.Key.ToString());
                    }
                    else
                    {
                        changes.AddRange(session.CreateCriteria(type).Where(IXLAVO.ORM.Filter.AnyOf(StringResources.GetString(2580), group.Select(p => p.ID))).List().Cast<Entity>());
                    }
                }

                // Deleted and out-of-scope rows become DeletedEntity markers that keep their row
                // version. They are not checked against per-controller watermarks here.
                foreach (PastAndPresentEntities removed in pending.Where(p => p.IsDeleted || p.IsOutOfScope))
                {
                    DeletedEntity deletedEntity = new DeletedEntity(removed.ID);
                    deletedEntity.RowVersion = removed.RowVersion;
                    changes.Add(deletedEntity);
                }
            }

            // Sorting merges the three streams and the markers into one ascending row-version
            // order for SyncChanges.
            changes.Sort(CompareRowVersions);
            return changes;
        }

        /// <summary>
        /// Ascending by row version: 5 against 3 gives 1, 3 against 5 gives -1, and equal versions
        /// give 0.
        /// </summary>
        private static int CompareRowVersions(IRowVersionedObject x, IRowVersionedObject y)
        {
            if (x.RowVersion >= y.RowVersion)
            {
                return x.RowVersion > y.RowVersion ? 1 : 0;
            }
            return -1;
        }

        /// <summary>
        /// Refreshes the stored controller states and then returns only the handles whose
        /// peripheral reports as connected.
        /// </summary>
        private List<ControllerSync> GetOnlineControllers()
        {
            lock (_ControllerServerData)
            {
                CheckControllerStatus();

                List<ControllerSync> ready = _ControllerServerData.Values.Where(p => p.IsPeripheralConnected()).ToList();
                if (ready.Count != _ControllerServerData.Count)
                {
                    // Logs how many registered handles were left out of this pass.
                    Logger.Log(LogLevel.DEBUG, StringResources.GetString(2585), _ControllerServerData.Count - ready.Count);
                }
                return ready;
            }
        }

        /// <summary>
        /// Copies the current ControllerState from the database onto each registered controller, at
        /// most once per second.
        /// </summary>
        private void CheckControllerStatus()
        {
            // For example, a check at 10:00:00.5 UTC makes any call before 10:00:01.5 return
            // without querying.
            if (_LastControllerStatusCheck.AddSeconds(1d) > DateTime.UtcNow)
                return;

            // The time is stamped before the query, so a failing query also waits a second before
            // the next attempt.
            _LastControllerStatusCheck = DateTime.UtcNow;

            try
            {
                using (ISession session = ControllerCoordinator.Instance.CreateOrmSession())
                {
                    // Only called inside GetOnlineControllers' lock, so this deferred ID sequence
                    // and the loop below read the map while AddHandle and RemoveHandle cannot
                    // change it.
                    IEnumerable<int> ids = _ControllerServerData.Values.Select(p => p.Controller.ID);
                    Dictionary<int, ControllerState> states = session.CreateLinqQuery<ControllerState>()
                        .Where(p => ids.Contains(p.ID)).ToDictionary(p => p.ID);

                    foreach (ControllerSync connection in _ControllerServerData.Values)
                    {
                        ControllerState state;
                        // Controllers with no state row keep their current state.
                        if (states.TryGetValue(connection.Controller.ID, out state))
                        {
                            connection.Controller.SetState(state);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        public void Dispose()
        {
            // Setting the flag first makes a batch that is being sent stop before its next change.
            mDisposed = true;
            tmrUpdateControllersAfterModeChanged.Dispose();
        }
    }
}
