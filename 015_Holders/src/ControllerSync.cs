/*
 * Synchronises one controller's entity data with the server database. StartSync first reconciles
 * the stored row-version watermarks with the controller's partition. It then starts a background
 * thread that runs a full, changes-only or reset sync, chosen from the conflict-resolution mode,
 * the transient flag and the licence. That thread blocks on an auto-reset event, which FinishSync
 * sets when the channel reports the end of a sync; Stop sets the same event before joining the
 * thread. Outgoing SyncOperations pass through the Dispatch methods, which filter against
 * in-memory watermarks that only move upward. Records uploaded by the controller either get server
 * data pushed back or are applied or deleted locally, and progress is stored through
 * ControllerStateHelper.
 */
using IXLAVO.Integriti.WELLEVIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Integriti.DbObjects.EntityManager;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.XML;
using Microsoft.Win32;

namespace Holders
{
    /// <summary>
    /// One instance serves one controller connection and is wired to two channels. The listener
    /// channel carries the sync protocol messages: reset, start, entry request, end sync and ping.
    /// The command channel queues SyncOperations and local-delete commands. The instance is driven
    /// both by its own worker thread and by callbacks from those channels, so several fields are
    /// read and written from more than one thread.
    /// </summary>
    internal sealed class ControllerSync
    {
        #region Private Fields

        /// <summary>
        /// Set by Stop and cleared by StartSync. Every polling loop on the worker thread (pending
        /// changes, struct refresh, row-version wait) checks it so the thread can exit.
        /// RegisterWithService and UnregisterFromService also check it, so a stopping instance is
        /// not re-added to the service.
        /// </summary>
        private bool stopping;
        private ControllerSyncService syncService;
        private ControllerConnection3 connection;
        private ControllerChannel channel;
        private ControllerChannel3 commandChannel;
        private Thread processingThread;
        private bool isTransient;
        /// <summary>
        /// Non-null only between PrepareRestart and the next FinishSync. While set, it is handed to
        /// each EntitySyncProcessor created in ApplyControllerChange. FinishSync then applies
        /// whatever was deferred against it and clears it.
        /// </summary>
        private DeferredSyncToken deferredSyncToken;
        /// <summary>
        /// In-memory watermarks, one per row-version kind (0 model, 1 user, 2 aurm in the
        /// versionKind switches). DispatchRowOperation, DispatchUserOperation and
        /// DispatchAurmOperation drop operations older than these. StartSync seeds them from the
        /// stored state or the partition, the UpdateHighest methods raise them, and RunResetSync
        /// zeroes them.
        /// </summary>
        private long highestRowVersionGenerated;
        private long highestUserRowVersionGenerated;
        private long highestAurmUserRowVersionGenerated;
        /// <summary>
        /// False while the first sync pass is still running. DispatchRowOperation reads it together
        /// with processingThread.IsAlive to divert comms-task operations during that window.
        /// RunFullSync and RunChangesSync set it true even when they fail. RunResetSync does not
        /// set it.
        /// </summary>
        private bool firstDone;
        /// <summary>
        /// Auto-reset, so a Set from FinishSync that arrives before the worker reaches
        /// WaitForSyncEnd stays signalled and releases the next WaitOne instead of being lost. Stop
        /// also sets it so a worker blocked in WaitForSyncEnd can return and be joined.
        /// </summary>
        private AutoResetEvent connectionEstablishedEvent = new AutoResetEvent(false);
        /// <summary>
        /// Struct types whose DeleteLocals command has been sent but not yet acknowledged. The set
        /// is locked on every access because ProcessStructTypes fills and polls it on one thread
        /// while HandleDeleteLocals drains it from channel callbacks.
        /// </summary>
        private HashSet<STRUCT_TYPE_T> structsToRefresh = new HashSet<STRUCT_TYPE_T>();
        /// <summary>
        /// Static, so it is shared by every ControllerSync in the process. It allows at most four
        /// ProcessPendingUpload calls at once across all controllers; a fifth caller blocks in Wait
        /// until one of them releases in its finally block.
        /// </summary>
        private static SemaphoreSlim clawbackSemaphore = new SemaphoreSlim(4);

        #endregion

        #region Constructors

        /// <summary>
        /// Stores the collaborators and registers with both channels. Channel callbacks can reach
        /// this instance from the moment the constructor returns, before StartSync has run.
        /// </summary>
        public ControllerSync(ControllerConnection3 connection, ControllerSyncService syncService,
            ControllerChannel channel, ControllerChannel3 commandChannel, bool isTransient)
        {
            this.connection = connection;
            this.syncService = syncService;
            this.channel = channel;
            this.commandChannel = commandChannel;
            this.isTransient = isTransient;
            this.channel.SetListener(this);
            this.commandChannel.SetCommandSink(this);
        }

        #endregion

        #region Public Properties

        internal long HighestRowVersionGenerated
        {
            get { return highestRowVersionGenerated; }
            set { highestRowVersionGenerated = value; }
        }

        internal long HighestUserRowVersionGenerated
        {
            get { return highestUserRowVersionGenerated; }
            set { highestUserRowVersionGenerated = value; }
        }

        internal long HighestAurmUserRowVersionGenerated
        {
            get { return highestAurmUserRowVersionGenerated; }
            set { highestAurmUserRowVersionGenerated = value; }
        }

        internal IXLAVO.Integriti.DbObjects.Controller Controller
        {
            get { return connection.Controller; }
        }

        internal ControllerConnection3 ControllerRef
        {
            get { return connection; }
        }

        #endregion

        #region Sync Lifecycle

        /// <summary>
        /// Must run before any sync traffic. It loads the stored watermarks and refuses to start on
        /// a partitioned controller whose firmware is below the required version. If the
        /// controller's partition differs from the last good one, it re-derives the watermarks from
        /// that partition. It then records a zero pending count, resets the channel and launches
        /// the worker thread chosen by CreateSyncThreadStart.
        /// </summary>
        internal void StartSync()
        {
            firstDone = false;
            // -1 is used when there is no stored state. That value never equals 65535 and differs
            // from any assigned partition, so a controller with no state always goes through the
            // resync branch below.
            int syncServerId = -1;
            IXLAVO.Integriti.DbObjects.Controllers.ControllerState state = ControllerStateHelper.GetState(connection.Controller.ID);
            if (state != null)
            {
                HighestRowVersionGenerated = state.HighestModelRowVersion;
                HighestUserRowVersionGenerated = state.HighestUserModelRowVersion;
                HighestAurmUserRowVersionGenerated = state.HighestAurmUserModelRowVersion;
                syncServerId = state.LastGoodPartitionID;
            }

            // The firmware gate applies only to partitioned controllers. On failure it records a
            // hardware warning and returns before the channel reset and before any thread is
            // started. No sync runs until StartSync is called again with newer firmware.
            if (connection.Controller.PartitionID > 0)
            {
                if (EntitySyncProcessor.IsFirmwareOlderThan(connection.Controller.FirmwareVersionFormatted, 19, 0, 34941))
                {
                    var warningRegistry = Singletons.WarningCache.Instance;
                    var warning = new HardwareWarning(connection.Controller, WarningType.ControllerFirmwareIncompatible, ErrorType.None);
                    warning.Text = IXLAVO.Util.TS.Translate(StringResources.GetString(22400));
                    warningRegistry.AddOrUpdateWarning(warning);
                    return;
                }
            }

            // Reached only when the firmware check passed or did not apply. A warning left by an
            // earlier failed attempt is therefore cleared once the controller qualifies.
            Singletons.WarningCache.Instance.ClearWarnings(new HardwareWarning(connection.Controller, WarningType.ControllerFirmwareIncompatible, ErrorType.None));

            // syncServerId can only be 65535 here if it came from stored state, so state is
            // non-null when LastGoodPartitionID is assigned below. Adopting the controller's
            // partition makes the next check match, so the resync branch is skipped.
            if (syncServerId == 65535)
            {
                if (Controller.PartitionID > 0)
                {
                    DateTime lastSyncTime = Controller.LastSyncTime;
                    DateTime now = DateTime.Now;
                    // Only a controller whose last sync was less than seven days before now gets
                    // the partition adopted. For example, with now on day 10, a last sync on day 4
                    // qualifies and one on day 2 does not.
                    if (lastSyncTime > now.AddDays(-7d))
                    {
                        Logger.Action(LogLevel.Warning, StringResources.GetString(22566),
                            Controller.ToString(), Controller.PartitionID, syncServerId);
                        syncServerId = Controller.PartitionID;
                        state.LastGoodPartitionID = syncServerId;
                        ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                            new ControllerStateHelper.SyncServerIdState(Controller.PartitionID, null), false, false);
                        Logger.Action(LogLevel.Warning, StringResources.GetString(22776),
                            Controller.ToString(), syncServerId);
                    }
                }
            }

            // A partition mismatch means the stored watermarks belong to a different partition.
            // The block refreshes struct types where ShouldRefreshStructs allows it and counts a
            // resync. It then replaces each watermark with the partition's current row version
            // minus one.
            if (syncServerId != Controller.PartitionID)
            {
                if (ShouldRefreshStructs(syncServerId))
                {
                    ProcessStructTypes(true);
                }

                ControllerOperationCounter.Current.Increment(ControllerOperationMessage.Operation.Resync);

                long rowVersion = 0L;
                long userRowVersion = 0L;
                long aurmRowVersion = 0L;
                if (Controller.PartitionID > 0)
                {
                    using (ISession session = ControllerCoordinator.Instance.CreateOrmSession())
                    {
                        // Each database value is reduced by one before it is used. For example, a
                        // stored user row version of 101 becomes 100, which becomes the watermark,
                        // so the latest row itself is still at or above the watermark and is
                        // dispatched again. A result of 1 or less gives 0 or below and leaves the
                        // watermark unchanged.
                        userRowVersion = Convert.ToInt64(SyncDatabase.For(session).GetUserRowVersion(session, (int)Controller.PartitionID)) - 1L;
                        if (userRowVersion > 0L)
                        {
                            HighestUserRowVersionGenerated = userRowVersion;
                        }

                        aurmRowVersion = Convert.ToInt64(SyncDatabase.For(session).GetAurmRowVersion(session, (int)Controller.PartitionID)) - 1L;
                        if (aurmRowVersion > 0L)
                        {
                            HighestAurmUserRowVersionGenerated = aurmRowVersion;
                        }

                        rowVersion = Convert.ToInt64(SyncDatabase.For(session).GetRowVersion(session, (int)Controller.PartitionID)) - 1L;
                        if (rowVersion > 0L)
                        {
                            HighestRowVersionGenerated = rowVersion;
                        }
                    }
                }

                // The new partition is persisted as the sync server id first. Only the kinds that
                // produced a positive value have both their live and recorded row-version states
                // overwritten.
                ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                    new ControllerStateHelper.SyncServerIdState(Controller.PartitionID, null), false, false);
                if (rowVersion > 0L)
                {
                    ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                        new ControllerStateHelper.RowVersionState(rowVersion, true, new ControllerStateHelper.RecordedRowVersionState(rowVersion, null)), true, false);
                }
                if (userRowVersion > 0L)
                {
                    ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                        new ControllerStateHelper.UserRowVersionState(userRowVersion, true, new ControllerStateHelper.RecordedUserRowVersionState(userRowVersion, null)), true, false);
                }
                if (aurmRowVersion > 0L)
                {
                    ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                        new ControllerStateHelper.AurmRowVersionState(aurmRowVersion, true, new ControllerStateHelper.RecordedAurmRowVersionState(aurmRowVersion, null)), true, false);
                }

                Logger.Action(LogLevel.Warning, StringResources.GetString(22903),
                    Controller.ToString(), Controller.PartitionID, syncServerId, rowVersion, userRowVersion, aurmRowVersion);
            }

            Logger.Action(LogLevel.Debug, StringResources.GetString(23353),
                HighestRowVersionGenerated, Controller.Name);
            // The pending count is cleared before the channel reset, so counts left by an earlier
            // session do not carry over.
            ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                new ControllerStateHelper.PendingCountState(0, true, null), false, false);
            // stopping is cleared only after the reset has been sent. A Stop issued earlier, with
            // no thread yet, is therefore overridden by this restart.
            channel.SendReset();
            stopping = false;

            // CreateSyncThreadStart may throw for an unsupported conflict mode. That throw happens
            // on the caller's thread before any thread object exists, so processingThread keeps
            // its previous value.
            ThreadStart start = CreateSyncThreadStart();
            processingThread = new Thread(start);
            processingThread.IsBackground = true;
            processingThread.Start();
        }

        /// <summary>
        /// Signals the event before joining, because the worker may be blocked in WaitForSyncEnd
        /// with no FinishSync coming. RemoveHandle is called unconditionally, including after a
        /// reset sync that had already unregistered.
        /// </summary>
        public void Stop()
        {
            stopping = true;
            connectionEstablishedEvent.Set();
            if (processingThread != null)
            {
                processingThread.Join();
            }
            syncService.RemoveHandle(this);
        }

        /// <summary>
        /// The token makes uploads processed from now until the next FinishSync defer their
        /// effects. FinishSync applies them in one pass through ApplyDeferredSync.
        /// </summary>
        public void PrepareRestart()
        {
            Logger.Action(LogLevel.Warning, StringResources.GetString(23472), Controller.Name);
            deferredSyncToken = new DeferredSyncToken();
        }

        /// <summary>
        /// Picks the worker body. A transient connection whose stored state demands a reset gets
        /// RunResetSync. Otherwise ServerWins and ControllerWins give RunFullSync and ChangesOnly
        /// gives RunChangesSync. A trial licence forces ChangesOnly whatever the controller is
        /// configured with.
        /// </summary>
        private ThreadStart CreateSyncThreadStart()
        {
            bool resetRequired = false;
            IXLAVO.Integriti.DbObjects.Controllers.ControllerState state = ControllerStateHelper.GetState(connection.Controller.ID);
            if (state != null)
            {
                resetRequired = state.ResetRequired;
            }

            // The non-short-circuit & means both flags are evaluated, but a reset is chosen only
            // when both are true. resetRequired stays false when there is no stored state.
            if (isTransient & resetRequired)
            {
                return new ThreadStart(RunResetSync);
            }

            IXLAVO.Integriti.DbObjects.Controller.ConflictResolutionModes mode = connection.Controller.ConflictResolutionMode;
            if (Singletons.LicenseManager2.Instance.IsTrialProduct())
            {
                mode = IXLAVO.Integriti.DbObjects.Controller.ConflictResolutionModes.ChangesOnly;
            }

            switch (mode)
            {
                case IXLAVO.Integriti.DbObjects.Controller.ConflictResolutionModes.ServerWins:
                case IXLAVO.Integriti.DbObjects.Controller.ConflictResolutionModes.ControllerWins:
                    return new ThreadStart(RunFullSync);
                case IXLAVO.Integriti.DbObjects.Controller.ConflictResolutionModes.ChangesOnly:
                    return new ThreadStart(RunChangesSync);
                default:
                    // Any other conflict mode is rejected here, on the thread that called
                    // StartSync.
                    throw new InvalidOperationException(StringResources.GetString(23559));
            }
        }

        /// <summary>
        /// Full sync order: mark Starting, which also returns the state whose SyncIndex the entry
        /// request uses; send start sync and the entry request; register with the service; then
        /// poll until the database has no rows above the permanent watermarks. After that it marks
        /// Synchronising, ends the sync and waits for FinishSync unless the upload behaviour is
        /// VerifyOnly, pings transient connections and marks Complete.
        /// </summary>
        private void RunFullSync()
        {
            try
            {
                // UpdateState returns the updated state, so the SyncIndex read on the next lines
                // reflects this write.
                IXLAVO.Integriti.DbObjects.Controllers.ControllerState state = ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                    new ControllerStateHelper.SyncProgressState(IXLAVO.Integriti.DbObjects.ControllerStateBase.ProgressStatus.Starting, null), false, false);
                channel.SendStartSync();
                channel.SendEntryRequest((uint)state.SyncIndex);
                RegisterWithService();
                WaitForPendingChanges();
                ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                    new ControllerStateHelper.SyncProgressState(IXLAVO.Integriti.DbObjects.ControllerStateBase.ProgressStatus.Synchronising, null), false, false);

                // With VerifyOnly, no end-sync message is sent and the thread does not wait for
                // FinishSync, so it moves straight to Complete.
                if (Controller.UploadSyncBehaviour != IXLAVO.Integriti.DbObjects.Controller.UploadSyncBehaviours.VerifyOnly)
                {
                    channel.SendEndSync();
                    WaitForSyncEnd();
                }

                if (isTransient)
                {
                    channel.SendPing();
                }

                ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                    new ControllerStateHelper.SyncCompleteState(true,
                        new ControllerStateHelper.SyncProgressState(IXLAVO.Integriti.DbObjects.ControllerStateBase.ProgressStatus.Complete, null)), false, false);
                // Set before the multi-server step. A failure in UpdateServerAddresses is caught
                // below and does not reset it.
                firstDone = true;

                // Server addresses are written into the comms task only when the controller has
                // multi-server enabled and the licence has the MultiServer feature.
                if (Controller.MultiServerMode == IXLAVO.Integriti.DbObjects.Controller.MultiServerModes.Enabled)
                {
                    if (ControllerCoordinator.Instance.LicenseManager.HasFeature(FeatureType.MultiServer))
                    {
                        UpdateServerAddresses();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Action(LogLevel.Error, ex, StringResources.GetString(23664));
            }
            // Repeated outside the try, so firstDone becomes true even when the sync threw.
            // Comms-task operations are then no longer diverted by DispatchRowOperation.
            firstDone = true;
        }

        /// <summary>
        /// Changes-only sync: mark Synchronising and take the returned sync index. Send a
        /// remove-entry for that index and block until FinishSync. Then regenerate missing card
        /// data, register with the service, ping if transient and mark Complete.
        /// </summary>
        private void RunChangesSync()
        {
            try
            {
                uint syncIndex = (uint)ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                    new ControllerStateHelper.SyncProgressState(IXLAVO.Integriti.DbObjects.ControllerStateBase.ProgressStatus.Synchronising, null), false, false).SyncIndex;
                // Index 0 takes the restart path. Uploads received before FinishSync are then
                // deferred under the new token and applied when the sync end arrives.
                if (syncIndex == 0u)
                {
                    PrepareRestart();
                }
                channel.SendRemoveEntry(syncIndex);
                // Blocks until FinishSync or Stop sets the event. Card data is regenerated only
                // after the controller has finished sending.
                WaitForSyncEnd();
                RefreshCardsMissingData();
                RegisterWithService();
                if (isTransient)
                {
                    channel.SendPing();
                }
                ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                    new ControllerStateHelper.SyncProgressState(IXLAVO.Integriti.DbObjects.ControllerStateBase.ProgressStatus.Complete,
                        new ControllerStateHelper.SyncCompleteState(true, null)), false, false);
            }
            catch (Exception ex)
            {
                Logger.Action(LogLevel.Error, ex, StringResources.GetString(24987));
            }
            firstDone = true;
        }

        /// <summary>
        /// Reset sync: zero all three watermarks in memory and in stored state, request entry 0,
        /// wait out pending changes and end the sync. It then clears isTransient and the
        /// connection's controller state and registers again. It does not wait for FinishSync and
        /// leaves firstDone unchanged.
        /// </summary>
        private void RunResetSync()
        {
            try
            {
                // Each kind is zeroed in memory before its stored state is overwritten. Until
                // then, Dispatch calls for that kind already pass every operation whose row
                // version is zero or more.
                HighestUserRowVersionGenerated = 0L;
                ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                    new ControllerStateHelper.UserRowVersionState(0L, true, new ControllerStateHelper.RecordedUserRowVersionState(0L, null)), true, false);
                HighestAurmUserRowVersionGenerated = 0L;
                ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                    new ControllerStateHelper.AurmRowVersionState(0L, true, new ControllerStateHelper.RecordedAurmRowVersionState(0L, null)), true, false);
                HighestRowVersionGenerated = 0L;
                ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                    new ControllerStateHelper.RowVersionState(0L, true, new ControllerStateHelper.RecordedRowVersionState(0L, null)), true, false);
                ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                    new ControllerStateHelper.SyncProgressState(IXLAVO.Integriti.DbObjects.ControllerStateBase.ProgressStatus.Starting, null), false, false);
                // Entry 0 is requested regardless of the stored SyncIndex that RunFullSync would
                // use.
                channel.SendEntryRequest(0u);
                RegisterWithService();
                WaitForPendingChanges();
                UnregisterFromService();
                channel.SendEndSync();
                ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                    new ControllerStateHelper.SyncProgressState(IXLAVO.Integriti.DbObjects.ControllerStateBase.ProgressStatus.Synchronising, null), false, false);
                // Clearing the flag means a later CreateSyncThreadStart on this instance cannot
                // choose the reset path again, even if the stored state still demands one.
                isTransient = false;
                connection.ClearControllerState();
                // The unregister and register pair around the end-sync keeps the service from
                // driving this handle while the connection state is being cleared.
                RegisterWithService();
                ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                    new ControllerStateHelper.SyncProgressState(IXLAVO.Integriti.DbObjects.ControllerStateBase.ProgressStatus.Complete, null), false, false);
            }
            catch (Exception ex)
            {
                Logger.Action(LogLevel.Error, ex, StringResources.GetString(25058));
            }
        }

        /// <summary>
        /// A trial licence never registers with the service. Only a non-stopping instance is added,
        /// so a late call after Stop does not leave a stale handle behind.
        /// </summary>
        private void RegisterWithService()
        {
            if (Singletons.LicenseManager2.Instance.IsTrialProduct())
            {
                return;
            }
            if (!stopping)
            {
                syncService.AddHandle(this);
            }
        }

        /// <summary>
        /// Skipped while stopping, because Stop itself removes the handle.
        /// </summary>
        private void UnregisterFromService()
        {
            if (!stopping)
            {
                syncService.RemoveHandle(this);
            }
        }

        /// <summary>
        /// Polls HasPendingChanges with a delay read from the registry, 5000 ms by default, until
        /// nothing is pending or Stop is called. A progress line is logged every 25 attempts, about
        /// every 125 s at the default delay. It is logged at Error level only when the count is
        /// also a multiple of 720, which first happens at attempt 3600.
        /// </summary>
        private void WaitForPendingChanges()
        {
            int delay = (int)Singletons.RegistryPaths.GetValue(Registry.LocalMachine, Singletons.RegistryPaths.ServerKeyPath, StringResources.GetString(25151), 5000);
            int attempts = 0;
            bool pending = HasPendingChanges();
            while (pending && !stopping)
            {
                attempts++;
                // 25 and 720 share only the factor 5, so their common multiples are 3600, 7200 and
                // so on; every other 25th attempt logs at Information.
                if (attempts % 25 == 0)
                {
                    Logger.Action(attempts % 720 == 0 ? LogLevel.Error : LogLevel.Information,
                        StringResources.GetString(25192), Controller, attempts);
                }
                Thread.Sleep(delay);
                pending = HasPendingChanges();
            }
        }

        /// <summary>
        /// Checks the three row-version kinds against their permanent watermarks inside one
        /// read-committed transaction. The non-short-circuit | runs all three queries even when the
        /// first already reports pending rows.
        /// </summary>
        private bool HasPendingChanges()
        {
            using (ISession session = ControllerCoordinator.Instance.CreateOrmSession())
            {
                // The stored state is fetched three times, once per watermark, rather than held in
                // one variable.
                long rowVersion = ControllerStateHelper.GetState(connection.Controller.ID).HighestModelRowVersionPermanent;
                long userRowVersion = ControllerStateHelper.GetState(connection.Controller.ID).HighestUserModelRowVersionPermanent;
                long aurmRowVersion = ControllerStateHelper.GetState(connection.Controller.ID).HighestAurmUserModelRowVersionPermanent;
                using (ITransaction transaction = session.BeginTransaction(IsolationLevel.ReadCommitted))
                {
                    bool rowsPending = SyncDatabase.For(session).HasPendingRows(session, connection.Controller.ID, (int)connection.Controller.PartitionID, rowVersion);
                    bool usersPending = SyncDatabase.For(session).HasPendingUserRows(session, (int)connection.Controller.PartitionID, userRowVersion);
                    bool aurmPending = SyncDatabase.For(session).HasPendingAurmRows(session, (int)connection.Controller.PartitionID, aurmRowVersion);
                    return rowsPending | usersPending | aurmPending;
                }
            }
        }

        /// <summary>
        /// Consumes one signal of the auto-reset event. A FinishSync that happened earlier releases
        /// this call at once.
        /// </summary>
        private void WaitForSyncEnd()
        {
            connectionEstablishedEvent.WaitOne();
        }

        /// <summary>
        /// Returns false if the controller's last state reports the peripheral as Disconnected or
        /// the command channel's backlog is not below its limit. Either condition alone is enough.
        /// </summary>
        internal bool IsPeripheralConnected()
        {
            if (Controller.LastState.PeripheralState == IXLAVO.Integriti.DbObjects.Controllers.ControllerState.PeripheralConnectivityState.Disconnected
                || !commandChannel.IsBacklogBelowLimit)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the cards in this controller's partition whose field, named by the resource
        /// string, is null or empty. Each one regenerates its missing data and is saved in a single
        /// session.
        /// </summary>
        private void RefreshCardsMissingData()
        {
            using (ISession session = ControllerCoordinator.Instance.CreateOrmSession())
            {
                List<Card> cards = session.CreateQuery<Card>()
                    .Where(IXLAVO.ORM.Filter.And(
                        IXLAVO.ORM.Filter.Or(
                            IXLAVO.ORM.Filter.IsNull(StringResources.GetString(25344)),
                            IXLAVO.ORM.Filter.Equal(StringResources.GetString(25344), "")),
                        IXLAVO.ORM.Filter.Equal(StringResources.GetString(25365), Controller.PartitionID)))
                    .List();
                foreach (Card card in cards)
                {
                    card.GenerateMissingData();
                    session.Save(card);
                }
            }
        }

        /// <summary>
        /// Runs the deferred work captured under deferredSyncToken in its own session. FinishSync
        /// clears the token after this returns.
        /// </summary>
        private void ApplyDeferredSync()
        {
            using (ISession session = ControllerCoordinator.Instance.CreateOrmSession())
            {
                new EntitySyncProcessor(session, null).ApplyDeferred(Controller, deferredSyncToken);
            }
        }

        /// <summary>
        /// ChangesOnly never refreshes. ServerWins skips the refresh only on the master server when
        /// the last good partition id is 65535. Every other case refreshes, for example
        /// ControllerWins on any server, or ServerWins on a non-master server.
        /// </summary>
        private bool ShouldRefreshStructs(int syncServerId)
        {
            if (Controller.ConflictResolutionMode == IXLAVO.Integriti.DbObjects.Controller.ConflictResolutionModes.ChangesOnly)
            {
                return false;
            }
            if (Controller.ConflictResolutionMode == IXLAVO.Integriti.DbObjects.Controller.ConflictResolutionModes.ServerWins)
            {
                if (ServerRole.IsMasterServer() && syncServerId == 65535)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Sends DeleteLocals for every struct type whose CLR type derives from GlobalEntity. When
        /// waitForCompletion is true, it clears and refills the pending set and polls every 500 ms
        /// until HandleDeleteLocals has removed every entry or Stop is called. With false, the
        /// commands are sent and the method returns at once.
        /// </summary>
        internal void ProcessStructTypes(bool waitForCompletion)
        {
            if (waitForCompletion)
            {
                // The clear removes entries left by an earlier wait that ended through Stop, so
                // they cannot hold this wait open.
                lock (structsToRefresh)
                {
                    structsToRefresh.Clear();
                }
            }

            foreach (STRUCT_TYPE_T structType in Enum.GetValues(typeof(STRUCT_TYPE_T)).Cast<STRUCT_TYPE_T>())
            {
                StructTypeRegistry.Entry entry = StructTypeRegistry.Lookup(structType);
                if (typeof(GlobalEntity).IsAssignableFrom(entry.ClrType))
                {
                    if (waitForCompletion)
                    {
                        // The type is added before its command is sent. A reply that arrives
                        // immediately therefore finds the entry to remove instead of leaving it
                        // stuck in the set.
                        lock (structsToRefresh)
                        {
                            structsToRefresh.Add(structType);
                        }
                    }
                    commandChannel.DeleteLocals(structType);
                }
            }

            if (!waitForCompletion)
            {
                return;
            }

            try
            {
                // The set is checked under the lock, but the sleep happens outside it, so
                // HandleDeleteLocals is never blocked for the 500 ms. Exceptions from the wait are
                // swallowed and the method simply returns.
                while (!stopping)
                {
                    lock (structsToRefresh)
                    {
                        if (!structsToRefresh.Any())
                        {
                            return;
                        }
                    }
                    Thread.Sleep(500);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Channel callback for the acknowledgement. Removing a type that is not in the set does
        /// nothing, so duplicate replies are harmless.
        /// </summary>
        internal void HandleDeleteLocals(PayloadMessage<WELLEVIO_DELETE_LOCALS_CMD_T> reply)
        {
            lock (structsToRefresh)
            {
                structsToRefresh.Remove(reply.Payload.m_struct_type_to_delete);
            }
        }

        #endregion

        #region Server Addresses

        /// <summary>
        /// Fills empty slots in the Integriti comms task with addresses of recent servers. The task
        /// is saved, and if its row version moved, the method waits up to five minutes for the
        /// controller to reach that version and then restarts the comms task. It returns early when
        /// the task is missing, is not an Integriti task, or gains no new address.
        /// </summary>
        private void UpdateServerAddresses()
        {
            using (ISession session = ControllerCoordinator.Instance.CreateOrmSession())
            {
                // The comms task id is built from the controller id, the CommsTask entity type and
                // this connection's comms task index.
                long commsTaskId = NaturalKey.Create((ushort)connection.Controller.ID, EntityType.CommsTask, connection.CommsTaskReference.Index);
                CommsTask commsTask = session.GetObject<CommsTask>(commsTaskId);
                if (commsTask == null || commsTask.CommsTaskConfiguration == null
                    || commsTask.CommsTaskConfiguration.CommsTaskType != CommsTask.CommsTaskType.Integriti)
                {
                    Logger.Action(LogLevel.Error, StringResources.GetString(23727),
                        connection.Controller.SerialNumber, connection.CommsTaskReference.Index);
                    return;
                }

                IntegritiCTProgramming configuration = commsTask.CommsTaskConfiguration as IntegritiCTProgramming;
                Logger.Action(LogLevel.Warning, StringResources.GetString(23869),
                    connection.Controller.SerialNumber, commsTask.ToString());

                // The last server IP recorded for the controller is used as the prefix that
                // GetServerAddresses uses to pick each server's closest address.
                string serverAddress = ControllerStateHelper.GetState(connection.Controller.ID).LastServerIPAddress;
                List<Tuple<int, string>> slots = GetServerSlots(configuration);
                // A slot counts as free when its address is null, empty or equal to the resource
                // string compared here.
                List<int> freeSlots = slots
                    .Where(slot => string.IsNullOrEmpty(slot.Item2) || string.Equals(slot.Item2, StringResources.GetString(51142)))
                    .Select(slot => slot.Item1)
                    .ToList();
                List<string> addresses = GetServerAddresses(session, serverAddress);
                // Addresses already present in any slot are removed, so each server address
                // appears at most once across the four slots.
                List<string> newAddresses = addresses.Except(slots.Select(slot => slot.Item2)).ToList();

                Logger.Action(LogLevel.Warning, StringResources.GetString(23954),
                    connection.Controller.SerialNumber, freeSlots.Count, newAddresses.Count,
                    string.Join(StringResources.GetString(24296), addresses), serverAddress);

                // ApplyServerAddresses returns false only when either list is empty. In that case
                // nothing is saved.
                if (!ApplyServerAddresses(configuration, freeSlots, newAddresses))
                {
                    return;
                }

                // The row version is read before and after the save. If it did not move, the save
                // wrote nothing and no restart is needed.
                long previousRowVersion = commsTask.RowVersion;
                session.Save(commsTask);
                string rowVersionKey = string.Format(StringResources.GetString(24301), (object)commsTask.ID);
                long rowVersion = SyncDatabase.For(session).GetRowVersion(session, rowVersionKey);
                if (previousRowVersion == rowVersion)
                {
                    return;
                }

                Logger.Action(LogLevel.Warning, StringResources.GetString(24330), connection.Controller.SerialNumber);
                // The restart is skipped if the wait timed out or Stop was called during it.
                if (!WaitForRowVersion(session, rowVersion) || stopping)
                {
                    return;
                }

                RestartCommsTask(session, commsTask);
            }
        }

        /// <summary>
        /// Builds a Restart action on the comms task with an Always predicate and initialises it.
        /// It serialises the action with the session's XML serializer and hands it to the
        /// connection as an InvokeActionMessage under a new Guid.
        /// </summary>
        private void RestartCommsTask(ISession session, CommsTask commsTask)
        {
            Logger.Action(LogLevel.Warning, StringResources.GetString(24484), connection.Controller.SerialNumber);
            var action = new CommsTaskAction();
            action.CommsTask = commsTask;
            action.ActionType = CommsTaskActionType.Restart;
            action.Predicate = ActionPredicate.Always;
            DBObjectXMLSerializer serializer = session.XmlSerializer;
            action.Initialise();
            // The session is attached to the message, so the action is processed against the same
            // session that saved the comms task.
            InvokeActionMessage message = new InvokeActionMessage(Guid.NewGuid(), serializer.Serialize(action), null, ActionEdgeType.None);
            message.AttachSession(session);
            connection.ProcessInvokeAction(message);
        }

        /// <summary>
        /// Polls a scalar query for the controller's current row version every 500 ms. Returns true
        /// once it is at or above the target, and false after more than five minutes or when Stop
        /// is called. For example, a target of 900 with reads of 850 then 905 returns true on the
        /// second poll.
        /// </summary>
        private bool WaitForRowVersion(ISession session, long rowVersion)
        {
            DateTime start = DateTime.Now;
            while (!stopping)
            {
                long currentRowVersion = (long)session.ExecuteScalar(StringResources.GetString(24597), new object[] { connection.Controller.ID });
                if (currentRowVersion >= rowVersion)
                {
                    return true;
                }

                TimeSpan waited = DateTime.Now - start;
                // The timeout is checked before each sleep, so the final poll can happen just
                // under five minutes after the start.
                if (waited.TotalMinutes > 5d)
                {
                    Logger.Action(LogLevel.Warning, StringResources.GetString(24735), connection.Controller.SerialNumber);
                    return false;
                }

                Thread.Sleep(500);
                Logger.Action(LogLevel.Debug, StringResources.GetString(24848),
                    connection.Controller.SerialNumber, rowVersion, currentRowVersion);
            }
            return false;
        }

        /// <summary>
        /// Pairs free slots with new addresses in order, up to the shorter list. For example, free
        /// slots [1, 3] and addresses [A, B, C] put A in slot 1 and B in slot 3 and drop C.
        /// Alternate slots copy the primary port and set their path type to the matching redundant
        /// TCP type. Returns true if at least one slot was assigned.
        /// </summary>
        private static bool ApplyServerAddresses(IntegritiCTProgramming configuration, List<int> freeSlots, List<string> addresses)
        {
            bool changed = false;
            for (int i = 0; i < Math.Min(freeSlots.Count, addresses.Count); i++)
            {
                changed = true;
                switch (freeSlots[i])
                {
                    case 0:
                        configuration.IPAddress = addresses[i];
                        configuration.Port = configuration.Port;
                        break;
                    case 1:
                        configuration.IPAddressAlt1 = addresses[i];
                        configuration.PortAlt1 = configuration.Port;
                        configuration.Path2.PathType = IXLAVO.Integriti.DbObjects.Controller.ConnectionTypes.RedundantAlt_TCP_1;
                        break;
                    case 2:
                        configuration.IPAddressAlt2 = addresses[i];
                        configuration.PortAlt2 = configuration.Port;
                        configuration.Path3.PathType = IXLAVO.Integriti.DbObjects.Controller.ConnectionTypes.RedundantAlt_TCP_2;
                        break;
                    case 3:
                        configuration.IPAddressAlt3 = addresses[i];
                        configuration.PortAlt3 = configuration.Port;
                        configuration.Path4.PathType = IXLAVO.Integriti.DbObjects.Controller.ConnectionTypes.RedundantAlt_TCP_3;
                        break;
                }
            }
            return changed;
        }

        /// <summary>
        /// Slot numbers 0 to 3 are the ones ApplyServerAddresses switches on: the primary address
        /// and the three alternates.
        /// </summary>
        private List<Tuple<int, string>> GetServerSlots(IntegritiCTProgramming configuration)
        {
            var slots = new List<Tuple<int, string>>();
            slots.Add(Tuple.Create(0, configuration.IPAddress));
            slots.Add(Tuple.Create(1, configuration.IPAddressAlt1));
            slots.Add(Tuple.Create(2, configuration.IPAddressAlt2));
            slots.Add(Tuple.Create(3, configuration.IPAddressAlt3));
            return slots;
        }

        /// <summary>
        /// Takes at most four servers with type value 2, newest heartbeat first. For each it picks
        /// the one non-empty address sharing the longest leading run of characters with prefix. A
        /// server with no usable address adds nothing, so the list can hold fewer than four
        /// entries.
        /// </summary>
        private List<string> GetServerAddresses(ISession session, string prefix)
        {
            var addresses = new List<string>();
            List<ServerInstance> servers = session.CreateLinqQuery<ServerInstance>()
                .Where(server => (int)server.ServerType == 2)
                .OrderByDescending(server => server.Heartbeat)
                .Take(4)
                .ToList();

            foreach (ServerInstance server in servers)
            {
                string address = server.IPAddresses
                    .Where(ipAddress => !string.IsNullOrEmpty(ipAddress.IPAddress))
                    .Select(ipAddress => ipAddress.IPAddress)
                    .ToList()
                    .OrderByDescending(candidate =>
                    {
                        int common = 0;
                        while (common < Math.Min(candidate.Length, prefix.Length) && candidate[common] == prefix[common])
                        {
                            common++;
                        }
                        return common;
                    })
                    .FirstOrDefault();
                if (address != null)
                {
                    addresses.Add(address);
                }
            }
            return addresses;
        }

        #endregion

        #region Row Versions

        /// <summary>
        /// Routes an operation by versionKind: 0 model rows, 1 user rows, 2 aurm rows. Any other
        /// value drops the operation silently.
        /// </summary>
        internal void DispatchOperation(SyncOperation operation, int versionKind)
        {
            switch (versionKind)
            {
                default:
                    return;
                case 0:
                    DispatchRowOperation(operation);
                    return;
                case 1:
                    DispatchUserOperation(operation);
                    return;
                case 2:
                    DispatchAurmOperation(operation);
                    return;
            }
        }

        /// <summary>
        /// Drops model operations older than the watermark, except for CSYS struct types. During
        /// the first sync pass it swaps operations for this connection's comms task, or any CCTK
        /// struct, for a refresh of CPAR item 1. Everything else goes to the command channel.
        /// </summary>
        private void DispatchRowOperation(SyncOperation operation)
        {
            // Strictly greater, so an operation equal to the watermark still passes. With a
            // watermark of 100, row version 99 is dropped unless its struct is CSYS, and 100 is
            // sent.
            if (HighestRowVersionGenerated > operation.RowVersion)
            {
                if (operation.Reference.StructType != STRUCT_TYPE_T.CSYS)
                {
                    return;
                }
            }

            // The diversion applies only while the worker thread is alive and firstDone is false.
            // Once the first pass ends, these operations are enqueued normally.
            if (processingThread != null)
            {
                if (processingThread.IsAlive && !firstDone)
                {
                    if ((operation.Reference.EntityType == ENTITY_ENUM_T.ENTITY_COMMS_TASK
                         && operation.Reference.ItemNumber == connection.CommsTaskReference.Index)
                        || operation.Reference.StructType == STRUCT_TYPE_T.CCTK)
                    {
                        // The diverted operation itself is never enqueued. QueueRefresh may also
                        // decide not to enqueue the replacement refresh.
                        QueueRefresh(new EntityKey(STRUCT_TYPE_T.CPAR, 1), null, 0u);
                        return;
                    }
                }
            }

            commandChannel.Enqueue(operation);
        }

        /// <summary>
        /// Same staleness rule as the model kind, with no struct-type exceptions and no first-sync
        /// diversion.
        /// </summary>
        private void DispatchUserOperation(SyncOperation operation)
        {
            if (HighestUserRowVersionGenerated > operation.RowVersion)
            {
                return;
            }
            commandChannel.Enqueue(operation);
        }

        private void DispatchAurmOperation(SyncOperation operation)
        {
            if (HighestAurmUserRowVersionGenerated > operation.RowVersion)
            {
                return;
            }
            commandChannel.Enqueue(operation);
        }

        /// <summary>
        /// The watermark only moves up. A value equal to the current one is written again and
        /// logged, and a lower one is ignored. For example, from 100, an input of 90 is ignored and
        /// 120 raises it. The Update methods for the other two kinds follow the same rule.
        /// </summary>
        internal void UpdateHighestRowVersion(long rowVersion)
        {
            if (HighestRowVersionGenerated > rowVersion)
            {
                return;
            }
            HighestRowVersionGenerated = rowVersion;
            Logger.Action(LogLevel.Debug, StringResources.GetString(25386), rowVersion, Controller.Name);
        }

        internal void UpdateHighestUserRowVersion(long rowVersion)
        {
            if (HighestUserRowVersionGenerated > rowVersion)
            {
                return;
            }
            HighestUserRowVersionGenerated = rowVersion;
            Logger.Action(LogLevel.Debug, StringResources.GetString(25530), rowVersion, Controller.Name);
        }

        internal void UpdateHighestAurmRowVersion(long rowVersion)
        {
            if (HighestAurmUserRowVersionGenerated > rowVersion)
            {
                return;
            }
            HighestAurmUserRowVersionGenerated = rowVersion;
            Logger.Action(LogLevel.Debug, StringResources.GetString(25680), rowVersion, Controller.Name);
        }

        /// <summary>
        /// Writes only the live row-version state for the given kind, leaving the recorded state
        /// alone. Unknown kinds are ignored.
        /// </summary>
        internal void ApplyStateUpdate(long rowVersion, int versionKind)
        {
            switch (versionKind)
            {
                default:
                    return;
                case 0:
                    ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                        new ControllerStateHelper.RowVersionState(rowVersion, false, null), false, false);
                    return;
                case 1:
                    ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                        new ControllerStateHelper.UserRowVersionState(rowVersion, false, null), false, false);
                    return;
                case 2:
                    ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                        new ControllerStateHelper.AurmRowVersionState(rowVersion, false, null), false, false);
                    return;
            }
        }

        /// <summary>
        /// Checks the new row version against the stored one for its kind, then writes both the
        /// recorded and live states. If the value changed, the sync service period is shortened to
        /// one second. Unknown kinds write nothing, but 0 compared with a new non-zero value still
        /// shortens the period.
        /// </summary>
        internal void RecordRowVersion(long rowVersion, int versionKind)
        {
            IXLAVO.Integriti.DbObjects.Controllers.ControllerState state = ControllerStateHelper.GetState(connection.Controller.ID);
            long previousRowVersion = 0L;
            switch (versionKind)
            {
                case 0:
                    previousRowVersion = state != null ? state.HighestModelRowVersion : 0L;
                    CheckRowVersion(rowVersion, previousRowVersion, versionKind);
                    ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                        new ControllerStateHelper.RecordedRowVersionState(rowVersion,
                            new ControllerStateHelper.RowVersionState(rowVersion, false, null)), false, false);
                    break;
                case 1:
                    previousRowVersion = state != null ? state.HighestUserModelRowVersion : 0L;
                    CheckRowVersion(rowVersion, previousRowVersion, versionKind);
                    ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                        new ControllerStateHelper.RecordedUserRowVersionState(rowVersion,
                            new ControllerStateHelper.UserRowVersionState(rowVersion, false, null)), false, false);
                    break;
                case 2:
                    previousRowVersion = state != null ? state.HighestAurmUserModelRowVersion : 0L;
                    CheckRowVersion(rowVersion, previousRowVersion, versionKind);
                    ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                        new ControllerStateHelper.RecordedAurmRowVersionState(rowVersion,
                            new ControllerStateHelper.AurmRowVersionState(rowVersion, false, null)), false, false);
                    break;
            }

            // With no stored state, previousRowVersion is 0, so any non-zero input counts as a
            // change.
            if (previousRowVersion != rowVersion)
            {
                syncService.ChangePeriod(TimeSpan.FromSeconds(1d));
            }
        }

        /// <summary>
        /// Logs an Error when a positive previous version is higher than the new one, for example
        /// 500 followed by 450. Logs a Warning when there was no previous version. It only logs and
        /// never blocks the update in RecordRowVersion.
        /// </summary>
        private void CheckRowVersion(long rowVersion, long previousRowVersion, int versionKind)
        {
            if (previousRowVersion > 0L)
            {
                if (rowVersion < previousRowVersion)
                {
                    Logger.Action(LogLevel.Error, StringResources.GetString(25820),
                        Controller, versionKind, previousRowVersion, rowVersion);
                    return;
                }
            }

            if (previousRowVersion == 0L)
            {
                Logger.Action(LogLevel.Warning, StringResources.GetString(26038),
                    Controller, versionKind, rowVersion);
            }
        }

        /// <summary>
        /// Channel callback for the end of a sync. It zeroes the pending count and records the
        /// finished index, then signals the event that releases WaitForSyncEnd. If PrepareRestart
        /// left a token, it runs the deferred work once and clears the token.
        /// </summary>
        internal void FinishSync(uint syncIndex)
        {
            ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                new ControllerStateHelper.PendingCountState(0, true, new ControllerStateHelper.SyncFinishedState(syncIndex, null)), true, false);
            // The event is set before the deferred work runs, so the worker thread can continue
            // while ApplyDeferredSync is still applying changes on this thread.
            connectionEstablishedEvent.Set();
            if (deferredSyncToken != null)
            {
                ApplyDeferredSync();
                deferredSyncToken = null;
            }
        }

        #endregion

        #region Controller Data

        /// <summary>
        /// Handles records uploaded by the controller in one partition-scoped session, after
        /// storing the record count as the pending count. Server-authoritative types are checked
        /// against server data; for the rest, the controller's change is applied to the database.
        /// </summary>
        internal void ProcessPendingUploads(EntityRecordCommand command)
        {
            using (ISession session = ControllerCoordinator.Instance.CreateOrmSession())
            {
                session.SetPartition(Controller.PartitionID);
                ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                    new ControllerStateHelper.PendingCountState(command.Records.Count, false, null), false, false);

                foreach (EntityRecordCommand.EntityRecord item in command.Records)
                {
                    StructTypeRegistry.Entry entry = StructTypeRegistry.Lookup(item.TheId.StructType);
                    // Decided per record from its struct type's registry entry, so one batch can
                    // take both paths.
                    if (IsServerAuthoritative(entry))
                    {
                        ProcessPendingUpload(session, item, entry);
                    }
                    else
                    {
                        Logger.Action(LogLevel.Information, StringResources.GetString(26214), Controller, item.TheId);
                        ApplyControllerChange(session, item);
                    }
                }
            }
        }

        /// <summary>
        /// Reconciles one uploaded record with server data according to the controller's upload
        /// behaviour: existence checks only, a queued refresh, or a full byte comparison that
        /// pushes server data back when the bytes differ. Any exception is logged and the record
        /// falls back to a queued refresh. The static semaphore is always released in the finally
        /// block.
        /// </summary>
        private void ProcessPendingUpload(ISession session, EntityRecordCommand.EntityRecord item, StructTypeRegistry.Entry entry)
        {
            try
            {
                // Limits concurrent clawback work to four across all controllers; this thread
                // blocks here while four others hold it.
                clawbackSemaphore.Wait();
                long globalId = EntityIdResolver.Resolve(item.TheId, Controller, StringResources.GetString(26271));
                using (AutoLog autoLog = new AutoLog(LogLevel.Debug, StringResources.GetString(26312), Controller.ToString(), item.TheId))
                {
                    autoLog.WarningIfLongerThanMS(100L);
                    autoLog.ErrorIfLongerThanMS(1000L);
                    // The AutoLog is created before the behaviour switch. Its Warning and Error
                    // thresholds of 100 ms and 1000 ms cover the whole per-record reconciliation.
                    switch (Controller.UploadSyncBehaviour)
                    {
                        case IXLAVO.Integriti.DbObjects.Controller.UploadSyncBehaviours.SkipCommsTasks:
                            // With SkipCommsTasks, comms tasks and their actions get the full
                            // Standard handling, and every other type only gets an existence
                            // check.
                            if (entry.EntityType == EntityType.CommsTask || entry.EntityType == EntityType.CommsTaskAction)
                            {
                                goto default;
                            }
                            RefreshIfMissing(session, globalId, item, autoLog);
                            return;
                        case IXLAVO.Integriti.DbObjects.Controller.UploadSyncBehaviours.VerifyAll:
                        case IXLAVO.Integriti.DbObjects.Controller.UploadSyncBehaviours.VerifyOnly:
                            RefreshIfMissing(session, globalId, item, autoLog);
                            return;
                        // With GlobalEntitiesOnly, global entities only get an existence check.
                        // Other types fall through to the Standard path, which queues a refresh
                        // for them.
                        case IXLAVO.Integriti.DbObjects.Controller.UploadSyncBehaviours.GlobalEntitiesOnly:
                            if (entry.IdentityType != EntityIdentityType.GlobalEntity)
                            {
                                goto default;
                            }
                            RefreshIfMissing(session, globalId, item, autoLog);
                            return;
                        case IXLAVO.Integriti.DbObjects.Controller.UploadSyncBehaviours.Standard:
                        default:
                            // In the Standard path, non-global entities always get a refresh,
                            // whatever their data.
                            if (entry.IdentityType != EntityIdentityType.GlobalEntity)
                            {
                                QueueRefresh(item.TheId, null, item.FetchTimestampID);
                                return;
                            }

                            GlobalEntity entity = (GlobalEntity)session.GetObject(entry.ClrType, globalId);
                            // A record with no server entity is refreshed through the command
                            // channel directly, not through QueueRefresh, so the QueueRefresh
                            // database checks are skipped here.
                            if (entity == null)
                            {
                                commandChannel.Enqueue(new SyncOperation(SyncOperation.Operations.Refresh, Controller, item.TheId));
                                autoLog.AppendToMessage(StringResources.GetString(26365));
                                return;
                            }

                            autoLog.AppendToMessage(StringResources.GetString(26452), entity.ToString());
                            var processor = new EntitySyncProcessor(session, null);
                            processor.AddEntity(entity, new List<IXLAVO.Integriti.DbObjects.Controller> { Controller });
                            List<SyncOperation> operations = processor.GetOperations();
                            // Exactly one operation with at least 12 data bytes is needed, because
                            // IsSameData starts comparing at offset 12. Any other shape falls back
                            // to a queued refresh.
                            if (operations.Count != 1 || operations.First().Data == null || operations.First().Data.Length < 12)
                            {
                                autoLog.AppendToMessage(StringResources.GetString(26463), operations.Count);
                                if (operations.Count > 0)
                                {
                                    string dataLength = operations.First().Data != null
                                        ? operations.First().Data.Length.ToString()
                                        : StringResources.GetString(20866);
                                    autoLog.AppendToMessage(StringResources.GetString(26588), dataLength);
                                }
                                QueueRefresh(item.TheId, null, item.FetchTimestampID);
                                return;
                            }

                            SyncOperation operation = operations.Single();
                            // Identical bytes mean the controller already holds the server's data,
                            // so nothing is sent.
                            if (IsSameData(item, operation))
                            {
                                autoLog.AppendToMessage(StringResources.GetString(26617));
                                return;
                            }

                            // A row version of 0 is never above any watermark. A pending
                            // out-of-band write record is saved and linked to the operation before
                            // it is enqueued.
                            operation.RowVersion = 0L;
                            var pendingWrite = new PendingOutOfBandControllerWrite(entity.ID, Controller.ID);
                            operation.SetPendingWrite(pendingWrite);
                            session.Save(pendingWrite);
                            commandChannel.Enqueue(operation);
                            autoLog.AppendToMessage(StringResources.GetString(26660));
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The refresh fallback runs inside the catch, while the semaphore is still held;
                // the finally block releases it afterwards.
                Logger.Action(LogLevel.Error, ex, StringResources.GetString(26721));
                QueueRefresh(item.TheId, null, item.FetchTimestampID);
            }
            finally
            {
                clawbackSemaphore.Release();
            }
        }

        /// <summary>
        /// Enqueues a refresh only when no entity with the global id exists. autoLog may be null,
        /// in which case nothing is appended.
        /// </summary>
        private void RefreshIfMissing(ISession session, long globalId, EntityRecordCommand.EntityRecord item, AutoLog autoLog)
        {
            if (!SyncDatabase.For(session).EntityExists(session, globalId))
            {
                commandChannel.Enqueue(new SyncOperation(SyncOperation.Operations.Refresh, Controller, item.TheId));
                if (autoLog != null)
                {
                    autoLog.AppendToMessage(StringResources.GetString(26365));
                }
            }
        }

        /// <summary>
        /// Compares the uploaded bytes with the server-generated ones after skipping a header. The
        /// main record is compared from offset 12, or 16 for user entities. Each sub-record, when
        /// there are any, is compared over a window 4 bytes further in.
        /// </summary>
        private bool IsSameData(EntityRecordCommand.EntityRecord item, SyncOperation operation)
        {
            if (item.FetchData.Length != operation.Data.Length)
            {
                return false;
            }

            // Example: 60 data bytes and SubRecordCount 2 give recordLength 20. The main
            // comparison covers bytes 12 to 19. Then offset becomes 16, so sub-record 1 covers
            // bytes 36 to 39 and sub-record 2 covers bytes 56 to 59.
            int recordLength = operation.Data.Length / (operation.SubRecordCount + 1);
            int offset = 12;
            // For user entities the extra 4 bytes shrink the compared window of each record by 4
            // as well, because Take uses recordLength minus offset.
            if (item.TheId.EntityType == ENTITY_ENUM_T.ENTITY_USER)
            {
                offset += 4;
            }

            IEnumerable<byte> received = item.FetchData.Skip(offset).Take(recordLength - offset);
            IEnumerable<byte> expected = operation.Data.Skip(offset).Take(recordLength - offset);
            if (!received.SequenceEqual(expected))
            {
                return false;
            }

            // Sub-record windows start at offset plus a multiple of recordLength. Without
            // sub-records, only the main window is compared.
            if (operation.SubRecordCount > 0)
            {
                offset += 4;
                for (int subRecord = 1; subRecord <= operation.SubRecordCount; subRecord++)
                {
                    received = item.FetchData.Skip(offset + subRecord * recordLength).Take(recordLength - offset);
                    expected = operation.Data.Skip(offset + subRecord * recordLength).Take(recordLength - offset);
                    if (!received.SequenceEqual(expected))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Handles delete notifications from the controller. Server-authoritative types get a
        /// refresh, so the server data is pushed back; other types are deleted locally. Users are
        /// skipped when the licence has ExternalUserManagement. A failing delete raises a
        /// controller event and a log entry, and the loop moves on to the next record.
        /// </summary>
        internal void ProcessDataSync(GenericCommand command)
        {
            using (ISession session = ControllerCoordinator.Instance.CreateOrmSession())
            {
                session.SetPartition(Controller.PartitionID);
                // Read once before the loop and applied to every record in the batch.
                bool usersManagedExternally = ControllerCoordinator.Instance.LicenseManager.HasFeature(FeatureType.ExternalUserManagement);
                ControllerStateHelper.UpdateState(ControllerRef.Controller.ID, ControllerRef.Controller.SerialNumber,
                    new ControllerStateHelper.PendingCountState(command.Records.Count, false, null), false, false);

                foreach (GenericCommand.Item item in command.Records)
                {
                    StructTypeRegistry.Entry entry = StructTypeRegistry.Lookup(item.TheId.StructType);
                    // For a server-authoritative type, the controller's deletion is answered with
                    // a refresh instead of a local delete.
                    if (IsServerAuthoritative(entry))
                    {
                        QueueRefresh(item.TheId, null, item.FetchTimestampID);
                    }
                    else
                    {
                        try
                        {
                            long globalId = EntityIdResolver.Resolve(item.TheId, Controller, StringResources.GetString(26871));
                            EntityType entityType = NaturalKey.GetEntityType(globalId);
                            // The entity type comes from the resolved global id, not from the
                            // record's struct type.
                            if (entityType == EntityType.User & usersManagedExternally)
                            {
                                Logger.Action(LogLevel.Debug, StringResources.GetString(26902), Controller.Name);
                                continue;
                            }
                            session.Delete(EntityTypeRegistry.Get(entityType).ClrType, globalId);
                        }
                        catch (Exception ex)
                        {
                            // The delete runs inside the try, so a failure on one record does not
                            // stop the rest of the batch.
                            ControllerCoordinator.Instance.GenerateControllerEvent(ReviewBase.Transitions.ControllerEntityDeleteFailed, ReviewBase.Levels.Error,
                                DateTime.UtcNow, Controller,
                                string.Format(StringResources.GetString(27062), item.TheId.ToString(), Controller.Name));
                            Logger.Action(LogLevel.Error, ex, StringResources.GetString(27062),
                                item.TheId.ToString(), Controller.Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Resolves the global id and runs two update statements keyed by it. If either affects a
        /// row, the sync service period is cut to two seconds and no operation is enqueued. Only
        /// when neither affects a row is a Refresh queued on the command channel.
        /// </summary>
        private void QueueRefresh(EntityKey reference, byte[] data, uint sequence)
        {
            long globalId = EntityIdResolver.Resolve(reference, Controller, StringResources.GetString(27189));
            using (ISession session = ControllerCoordinator.Instance.CreateOrmSession())
            {
                // The second statement runs only when the first affected no rows.
                if (session.ExecuteNonQuery(StringResources.GetString(27220), new object[] { globalId }) > 0)
                {
                    syncService.ChangePeriod(TimeSpan.FromSeconds(2d));
                    return;
                }
                if (session.ExecuteNonQuery(StringResources.GetString(27347), new object[] { globalId }) > 0)
                {
                    syncService.ChangePeriod(TimeSpan.FromSeconds(2d));
                    return;
                }
                var operation = new SyncOperation(SyncOperation.Operations.Refresh, Controller, reference);
                commandChannel.Enqueue(operation);
            }
        }

        /// <summary>
        /// Returns true when the server's data wins. For a global entity in ServerToController
        /// global mode it is always true. In every other case, including a global entity under
        /// another global mode, the result comes from LocalDataSyncMode alone.
        /// </summary>
        private bool IsServerAuthoritative(StructTypeRegistry.Entry entry)
        {
            if (entry.IdentityType != EntityIdentityType.GlobalEntity
                || Controller.GlobalDataSyncMode != IXLAVO.Integriti.DbObjects.Controller.DataSyncModes.ServerToController)
            {
                return Controller.LocalDataSyncMode == IXLAVO.Integriti.DbObjects.Controller.DataSyncModes.ServerToController;
            }
            return true;
        }

        /// <summary>
        /// Copies the uploaded bytes into a ControllerUpload and processes them, with any
        /// deferred-sync token attached. A failed result raises an event and rejects the upload. On
        /// success, changed objects and deletions are committed in one transaction, rolled back on
        /// error with an event, a fatal log and a health event. If the processor asks for a reset,
        /// the connection is stopped.
        /// </summary>
        private void ApplyControllerChange(ISession session, EntityRecordCommand.EntityRecord item)
        {
            var upload = new ControllerUpload(Controller, item.TheId);
            upload.Data = new byte[item.FetchData.Length];
            Array.Copy(item.FetchData, upload.Data, upload.Data.Length);

            var processor = new EntitySyncProcessor(session, null);
            // While a token is set, the processor runs under it, and FinishSync later applies what
            // it deferred.
            processor.DeferredSyncToken = deferredSyncToken;
            List<DBObject> savedObjects;
            List<DBObject> deletedObjects;
            // On failure the method returns before any transaction is opened, so the reset check
            // at the end is skipped.
            if (processor.ProcessUpload(upload, out savedObjects, out deletedObjects) != EntitySyncProcessor.Result.Success)
            {
                ControllerCoordinator.Instance.GenerateControllerEvent(ReviewBase.Transitions.ControllerChangeRejected, ReviewBase.Levels.Warning,
                    DateTime.UtcNow,
                    string.Format(StringResources.GetString(27448), item.TheId.ToString(), upload.Controller.Name));
                processor.Reject();
                return;
            }

            // Saves and deletes are committed together, so a failure in any of them rolls all of
            // them back.
            using (ITransaction transaction = session.BeginTransaction())
            {
                try
                {
                    foreach (DBObject savedObject in savedObjects)
                    {
                        var changeToken = savedObject.ChangeToken;
                        // Objects whose change token has no changes are skipped rather than
                        // written.
                        if (savedObject.ChangeToken.HasChanges)
                        {
                            session.ApplyChanges(changeToken);
                        }
                    }
                    foreach (DBObject deletedObject in deletedObjects)
                    {
                        session.Delete(deletedObject);
                    }
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    // After a rollback the method still goes on to the RequiresReset check.
                    transaction.Rollback();
                    ControllerCoordinator.Instance.GenerateControllerEvent(ReviewBase.Transitions.ControllerChangeRejected, ReviewBase.Levels.Warning,
                        DateTime.UtcNow,
                        string.Format(StringResources.GetString(27567), item.TheId.ToString(), upload.Controller.Name));
                    Logger.Action(LogLevel.Fatal, ex, StringResources.GetString(27692),
                        item.TheId.ToString(), upload.Controller.Name);
                    Singletons.HealthMonitorService.Instance.HandleHealthEvent(HealthMonitorLogEventTypes.ControllerSyncError);
                }
            }

            // Only the master server publishes the user notification. Every server raises the
            // reset event and stops the connection.
            if (processor.RequiresReset)
            {
                if (ServerRole.IsMasterServer())
                {
                    ControllerCoordinator.Instance.PublishMessage(new NotificationMessage(NotificationTypes.Warning, Controller.ID,
                        IXLAVO.Util.TS.Translate(StringResources.GetString(27815)),
                        IXLAVO.Util.TS.Translate(StringResources.GetString(27876))));
                }
                ControllerCoordinator.Instance.GenerateControllerEvent(ReviewBase.Transitions.ControllerSyncReset, ReviewBase.Levels.Information,
                    DateTime.UtcNow, connection.Controller,
                    string.Format(StringResources.GetString(28120), connection.Controller.Name, connection.Controller.SerialNumber));
                // Stopping the connection ends this session with the controller; its next
                // StartSync resynchronises from the stored state.
                connection.Stop();
            }
        }

        #endregion
    }
}
