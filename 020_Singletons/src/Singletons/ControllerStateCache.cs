/*
 * Keeps an in-memory copy of each controller's state, applies field updates to that copy at once,
 * and batches the same updates for later writing. UpdateController applies a job chain to the
 * cached state and, under m_lock, appends it to the pending ControllerBatch. A timer tick or a
 * signalNow request wakes the controller thread, which swaps the pending batch for an empty one
 * and queues it. The worker thread drains that queue, merging up to ten batches, and hands each
 * controller's ControllerUpdate to a PageWriter chosen by controller id. SetSession should supply
 * the database manager before any state is loaded, and Stop starts both threads and the timer.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;

using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using Microsoft.Win32;
using Controllers = IXLAVO.Integriti.DbObjects.Controllers;

namespace Singletons
{
    /// <summary>
    /// All shared state is built once in the static constructor. The threads created there run only
    /// after Stop starts them, except that EnsureWorkerThread___ can start a fresh worker thread.
    /// </summary>
    public static class ControllerStateCache
    {
        /// <summary>
        /// Its callback only wakes the controller thread. Its period is set from FlushInterval when
        /// Stop runs.
        /// </summary>
        static NonReEntrantTimer m_timerUpdateWorker;

        /// <summary>
        /// Period handed to the timer by Stop. The int is passed by value at that call, so later
        /// writes to this field do not reach a timer that is already running.
        /// </summary>
        public static int FlushInterval = 1000;

        /// <summary>
        /// Thread that drains QueueDiffJobs. EnsureWorkerThread___ may replace this reference with
        /// a new thread.
        /// </summary>
        static Thread m_thUpdateWorkers;

        /// <summary>
        /// Each time m_resetEventController is signalled, this thread moves the pending batch into
        /// QueueDiffJobs.
        /// </summary>
        static Thread m_thControllerUpdateWorkers;

        //Signal for workers
        static AutoResetEvent m_resetEventWorker;

        /// <summary>
        /// Set by the timer callback and by UpdateController when signalNow is true. As an
        /// AutoResetEvent, several sets made before the controller thread waits collapse into one
        /// wake-up. That is enough, because one wake-up takes the whole pending batch.
        /// </summary>
        static AutoResetEvent m_resetEventController;

        static TimeSpan m_spanForceControllerUpdate = TimeSpan.FromMinutes(30);
        /// <summary>
        /// Deadline for the next writer-load log entry. It is pushed forward by 30 minutes each
        /// time the entry is written, so the entry appears at most once per period, on the first
        /// worker pass after the deadline.
        /// </summary>
        static DateTimeOffset m_dateForceControllerUpdate = DateTimeOffset.Now.Add(m_spanForceControllerUpdate);

        /// <summary>
        /// Set by SetSession. While it is null, GetController's GetSession call throws inside its
        /// try, and a blank state is cached instead.
        /// </summary>
        static DatabaseManager m_databaseManager = null;

        /// <summary>
        /// Read from the registry value ControllerWorkerCount, defaulting to 5. It sizes
        /// ControllerWorkers and is the divisor that maps a controller id to a writer, so it must
        /// be positive. A registry value that is not an int makes the cast fail inside the static
        /// constructor.
        /// </summary>
        static int WorkerCount = 0;


        /// <summary>
        /// Batches handed over by the controller thread, oldest first. Only WorkerThread___
        /// dequeues them.
        /// </summary>
        static ConcurrentQueue<ControllerBatch> QueueDiffJobs;

        //Don't update the same controller instance from multiple threads
        static PageWriter[] ControllerWorkers;

        /// <summary>
        /// Runs once, before the class is first used. No batch leaves m_diffControllerJobs until
        /// Stop starts the controller thread, because Work_Controllers___ is only called from that
        /// thread.
        /// </summary>
        static ControllerStateCache()
        {
            QueueDiffJobs = new ConcurrentQueue<ControllerBatch>();

            WorkerCount = (int)Microsoft.Win32.Registry.LocalMachine.GetValue(RegistryPaths.ServiceParameters, "ControllerWorkerCount", 5);
            ControllerWorkers = new PageWriter[WorkerCount];

            m_diffControllerJobs = new ControllerBatch();
            m_lock = new object();
            m_dictLoadedStates = new ConcurrentDictionary<int, Controllers.ControllerState>();
            m_resetEventWorker = new AutoResetEvent(false);
            m_resetEventController = new AutoResetEvent(false);
            Thread t = new Thread(WorkerThread___);

            t.IsBackground = true;
            t.Name = "ControllerWorker";
            m_thUpdateWorkers = t;
            Thread t2 = new Thread(ControllerWorkThread___);

            t2.IsBackground = true;
            t2.Name = "ControllerWorkThread";
            m_thControllerUpdateWorkers = t2;

            // Created with a period argument of -1. The working period is applied only in Stop.
            m_timerUpdateWorker = new NonReEntrantTimer(Timer_Callback___, "ServerCommon.ControllerState", null, -1);
        }

        /// <summary>
        /// Should run before the first GetController and before any PageWriter is created, since
        /// both use this manager. A failed load caches a blank state for that id for good.
        /// </summary>
        public static void SetSession(DatabaseManager databaseManager)
        {
            m_databaseManager = databaseManager;
        }

        /// <summary>
        /// Only signals. The batch hand-off runs on the controller thread, so the timer callback
        /// never takes m_lock.
        /// </summary>
        static void Timer_Callback___(object state)
        {
            m_resetEventController.Set();
        }

        /// <summary>
        /// Starts the controller thread, the worker thread and the periodic timer. A Thread object
        /// can be started once, so calling this a second time throws ThreadStateException on the
        /// first Start.
        /// </summary>
        public static void Stop()
        {
            m_thControllerUpdateWorkers.Start();
            m_thUpdateWorkers.Start();

            m_timerUpdateWorker.ChangePeriod(FlushInterval);
        }

        /// <summary>
        /// Starts a new worker thread if the current one has ended or has not been started yet, and
        /// logs that it did so. It runs under m_lock from UpdateController, so two callers cannot
        /// both replace the thread.
        /// </summary>
        static void EnsureWorkerThread___()
        {
            if (m_thUpdateWorkers.IsAlive)
            {
                return;
            }
            Log.Write(LogLevel.MANDATORY, ResourceStrings.FromMilliseconds(4715));
            Thread t = new Thread(WorkerThread___);
            t.IsBackground = true;
            t.Name = "ControllerWorker";
            m_thUpdateWorkers = t;
            m_thUpdateWorkers.Start();
        }

        /// <summary>
        /// Applies job to the shared cached state immediately, so readers see the change before it
        /// is persisted, and records it in the pending batch for controllerId. forceFlush is sticky
        /// within a batch: once any call sets it, later calls cannot clear it. controllerName is
        /// kept only from the first call for that id in each batch. signalNow hands the batch over
        /// without waiting for the next timer tick.
        /// </summary>
        public static Controllers.ControllerState UpdateController(int controllerId, string controllerName, ControllerJob job, bool signalNow = false, bool forceFlush = false)
        {
            lock (m_lock)
            {
                EnsureWorkerThread___();
                // On a cache miss this queries the database while m_lock is held, which blocks
                // other UpdateController callers until it returns.
                Controllers.ControllerState state = GetController(controllerId);
                if (state != null)
                {
                    // Apply walks to the end of the chain first, so the head job's field write
                    // lands last.
                    job.Apply(state);
                }
                // The key is present when an earlier call since the last hand-off touched this
                // controller. Appending keeps arrival order, which Consolidate relies on so that
                // the latest value wins.
                if (m_diffControllerJobs.updatesByController.ContainsKey(controllerId))
                {
                    ControllerUpdate update = m_diffControllerJobs.updatesByController[controllerId];
                    update.Enqueue(job);
                    // Logical OR: a true value from any earlier call survives.
                    if (!update.forceFlush)
                    {
                        update.forceFlush = forceFlush;
                    }
                    update.isDirty = true;
                }
                else
                {
                    // First update for this id in the current batch; its name is the one kept.
                    ControllerUpdate update = new ControllerUpdate(controllerId, controllerName);
                    update.Enqueue(job);
                    update.forceFlush = forceFlush;
                    update.isDirty = true;
                    m_diffControllerJobs.updatesByController[controllerId] = update;
                }
                // Without this, the batch waits for the next timer tick, or indefinitely if Stop
                // has not started the timer.
                if (signalNow)
                {
                    m_resetEventController.Set();
                }
            }
            // Read outside the lock. It returns the same cached instance that job was just applied
            // to.
            return GetController(controllerId);
        }

        /// <summary>
        /// WaitOne with no timeout only returns true, so this loop lasts as long as the thread. A
        /// failure is logged, followed by a 100 ms pause before the thread waits again.
        /// </summary>
        static void ControllerWorkThread___()
        {
            while (m_resetEventController.WaitOne())
            {
                try
                {
                    Work_Controllers___();
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.MANDATORY, ex, "ControllerThreadException");
                    System.Threading.Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Sole consumer of QueueDiffJobs. With more than one batch waiting, it merges up to ten
        /// into the oldest and processes them as one. With a single batch, it processes that batch
        /// directly. With none, it waits up to 50 ms on m_resetEventWorker, so a new batch is
        /// picked up as soon as Work_Controllers___ sets the event.
        /// </summary>
        static void WorkerThread___()
        {
            ControllerBatch queue = null;

            while (true)
            {
                try
                {
                    // Example: with 3 batches queued, the first is taken, the counter drops to 2,
                    // and both remaining batches are merged into it. With 15 queued, the counter
                    // is capped at 10, nine batches are merged, and five are left for the next
                    // pass.
                    int controllerWorkesr = QueueDiffJobs.Count;
                    if (controllerWorkesr > 1)
                    {
                        if (controllerWorkesr > 10)
                        {
                            controllerWorkesr = 10;
                        }
                        bool dequeued = QueueDiffJobs.TryDequeue(out queue);
                        controllerWorkesr--;
                        for (; controllerWorkesr > 0; controllerWorkesr--)
                        {
                            if (QueueDiffJobs.TryDequeue(out ControllerBatch tmp))
                            {
                                if (tmp.updatesByController.Count > 0)
                                {
                                    // Later batches merge into the earlier one, so their jobs
                                    // queue behind its jobs and the newest values stay last for
                                    // Consolidate.
                                    queue.Merge(tmp.updatesByController);
                                }
                            }
                        }
                        // Runs even when every merged batch was empty. In that case only the
                        // periodic load-log check has any effect.
                        WorkerThread_DifferentialExecute___(queue.updatesByController);
                    }
                    else if (QueueDiffJobs.TryDequeue(out ControllerBatch lastAction))
                    {
                        // A batch is empty when the timer fired with no updates pending since the
                        // last hand-off.
                        if (lastAction.updatesByController.Count > 0)
                        {
                            WorkerThread_DifferentialExecute___(lastAction.updatesByController);
                            // This loop does not sleep while work remains, so Yield gives other
                            // threads a turn between single-batch passes.
                            System.Threading.Thread.Yield();
                        }
                    }
                    else
                    {
                        //This will force a halt in the spinlock, it means we don't spin if we know we're not busy
                        //Means we don't have to "Sleep" between iterations
                        bool sig2 = m_resetEventWorker.WaitOne(50);
                    }
                }
                catch (Exception ex)
                {
                    // Batches dequeued in a pass that throws are not re-queued, so their updates
                    // are lost. The loop then pauses 100 ms and continues.
                    Log.WriteException(LogLevel.MANDATORY, ex, "WorkerInnerException");
                    System.Threading.Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Get the ControllerState of a Controller, a new ControllerState is cached if none can be loaded
        /// </summary>
        public static Controllers.ControllerState GetController(int controllerId)
        {
            // A cache hit returns the instance that UpdateController and every other caller share,
            // so changes made through Apply are visible to all of them.
            if (m_dictLoadedStates.ContainsKey(controllerId))
            {
                return m_dictLoadedStates[controllerId];
            }
            try
            {
                // If SetSession has not run, m_databaseManager is null and this line throws. The
                // catch below logs it, and a blank state is then cached.
                ISession session = m_databaseManager.GetSession();
                try
                {
                    // ReadUncommitted is used for this single GetObject read. No Commit is called,
                    // and the transaction is disposed in the finally block.
                    ITransaction transaction = session.BeginTransaction(IsolationLevel.ReadUncommitted);
                    try
                    {
                        var state = session.GetObject<Controllers.ControllerState>(controllerId);
                        if (state != null)
                        {
                            // Only a state found in the database is cached here. A missing row or
                            // any exception falls through to the blank state below.
                            m_dictLoadedStates[controllerId] = state;
                            return state;
                        }
                    }
                    finally
                    {
                        if (transaction != null)
                        {
                            transaction.Dispose();
                        }
                    }
                }
                finally
                {
                    if (session != null)
                    {
                        session.Dispose();
                    }
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.MANDATORY, ex, "");
            }

            // The blank state is cached but not saved, so later calls return it without querying
            // again. Nothing in this class removes entries from m_dictLoadedStates.
            m_dictLoadedStates[controllerId] = new Controllers.ControllerState(new Controller(controllerId));
            return m_dictLoadedStates[controllerId];
        }

        /// <summary>
        /// Batch collecting updates since the last hand-off. It is read, written and replaced only
        /// under m_lock.
        /// </summary>
        static ControllerBatch m_diffControllerJobs;
        /// <summary>
        /// Guards m_diffControllerJobs and serialises UpdateController calls, including their
        /// database load on a cache miss.
        /// </summary>
        static object m_lock;
        /// <summary>
        /// Maps controller id to the in-memory state that jobs are applied to. Entries stay for the
        /// life of the process.
        /// </summary>
        static ConcurrentDictionary<int, Controllers.ControllerState> m_dictLoadedStates;

        /// <summary>
        /// Swaps the pending batch for a fresh one under the lock, so UpdateController never adds
        /// to a batch the worker thread is already reading. The captured batch is then queued and
        /// the worker is woken.
        /// </summary>
        static void Work_Controllers___()
        {
            ControllerBatch capturedDiff;
            lock (m_lock)
            {
                capturedDiff = m_diffControllerJobs;
                m_diffControllerJobs = new ControllerBatch();
            }
            // Enqueued even when empty, so every timer tick produces one batch.
            QueueDiffJobs.Enqueue(capturedDiff);
            m_resetEventWorker.Set();
        }

        /// <summary>
        /// Routes each controller's update to writer id % WorkerCount, so one controller always
        /// goes to the same PageWriter. For example, with 5 writers, controllers 7 and 12 both go
        /// to writer 2. Writers are created on first use. After routing, if the deadline has
        /// passed, it logs the counters of each existing writer and sets the next deadline.
        /// </summary>
        static void WorkerThread_DifferentialExecute___(Dictionary<int, ControllerUpdate> diff)
        {
            foreach (int taskKey in diff.Keys)
            {
                int workerIndex = taskKey % WorkerCount;
                if (ControllerWorkers[workerIndex] == null)
                {
                    // A writer is created only when a controller first maps to its index, so
                    // indexes that no controller maps to stay null.
                    ControllerWorkers[workerIndex] = new PageWriter(m_databaseManager, workerIndex);
                }
                ControllerWorkers[workerIndex].EnqueuePage(diff[taskKey]);
            }

            if (m_dateForceControllerUpdate < DateTimeOffset.Now)
            {
                Log.Write(LogLevel.Info, "Controller Worker Load " + String.Join(" ", ControllerWorkers.Where(c => c != null).Select(c => string.Format(ResourceStrings.FromMilliseconds(280125), c.WorkerId, c.CachedPageCount, c.FlushedBatchCount, c.State))));
                m_dateForceControllerUpdate = DateTimeOffset.Now.Add(m_spanForceControllerUpdate);
            }
        }

        /// <summary>
        /// Loads one controller's state through a session owned by the caller. If no row is found,
        /// or the fetch throws, it creates a new state and saves it. Later it saves that state when
        /// isDirty is set. Each database step is wrapped in an AutoLog with
        /// WarningIfLongerThanMS(300). On failure the thresholds are reset to zero, the message is
        /// replaced and the exception is logged.
        /// </summary>
        internal class ControllerLoader
        {
            string m_controllerName;
            /// <summary>
            /// Both flags are set from outside this class. Save clears isDirty after a successful
            /// write.
            /// </summary>
            internal bool forceFlush;
            internal bool isDirty;
            Controllers.ControllerState m_databaseState;

            internal ControllerLoader(int targetControllerId, string controllerName, ISession session)
            {
                m_controllerName = controllerName;

                using (AutoLog w = new AutoLog(LogLevel.Info, m_controllerName + "IL_FetchControllerStates::IL_FetchDatabaseState___()" + (forceFlush ? ResourceStrings.FromMilliseconds(279782) : ResourceStrings.FromMilliseconds(13032))))
                {
                    w.WarningIfLongerThanMS(300L);
                    try
                    {
                        m_databaseState = session.GetObject<Controllers.ControllerState>(targetControllerId);
                    }
                    catch (Exception ex)
                    {
                        w.WarningIfLongerThanMS(0L);
                        w.IgnoreIfShorterThanMS(0L);
                        w.SetMessage(ResourceStrings.FromMilliseconds(279793));
                        Log.WriteException(LogLevel.MANDATORY, ex, "IL_FetchDatabaseState___ exception");
                    }
                }
                // m_databaseState is null both when no row exists and when the fetch threw. Either
                // way a new state is created and saved.
                if (m_databaseState == null)
                {
                    using (AutoLog w2 = new AutoLog(LogLevel.Info, m_controllerName + ResourceStrings.FromMilliseconds(279991) + (forceFlush ? ResourceStrings.FromMilliseconds(279782) : ResourceStrings.FromMilliseconds(13032))))
                    {
                        w2.WarningIfLongerThanMS(300L);
                        try
                        {
                            m_databaseState = new Controllers.ControllerState(new Controller(targetControllerId));
                            session.Save(m_databaseState);
                        }
                        catch (Exception ex2)
                        {
                            w2.WarningIfLongerThanMS(0L);
                            w2.IgnoreIfShorterThanMS(0L);
                            w2.SetMessage(ResourceStrings.FromMilliseconds(279793));
                            Log.WriteException(LogLevel.MANDATORY, ex2, "IL_FetchDatabaseState___ CreateNonExists exception");
                        }
                    }
                }
            }

            /// <summary>
            /// Null only when constructing the new state itself threw. A state whose save failed is
            /// still returned.
            /// </summary>
            internal Controllers.ControllerState LoadedState
            {
                get
                {
                    return m_databaseState;
                }
            }

            /// <summary>
            /// Writes the state only when isDirty is set. The flag is cleared only after
            /// session.Save returns, so a failed save leaves it set for a later call. Both
            /// forceFlush branches issue the same Save call.
            /// </summary>
            internal void Save(ISession session)
            {
                using (AutoLog w = new AutoLog(LogLevel.Info, m_controllerName + "IL_FetchControllerStates::Update(ISession session)" + (forceFlush ? ResourceStrings.FromMilliseconds(279782) : ResourceStrings.FromMilliseconds(13032))))
                {
                    w.WarningIfLongerThanMS(300L);
                    try
                    {
                        // Returning here still disposes w through the using block.
                        if (!isDirty)
                        {
                            return;
                        }
                        if (forceFlush)
                        {
                            session.Save(m_databaseState);
                        }
                        else
                        {
                            session.Save(m_databaseState);
                        }
                        isDirty = false;
                    }
                    catch (Exception ex)
                    {
                        w.WarningIfLongerThanMS(0L);
                        w.IgnoreIfShorterThanMS(0L);
                        w.SetMessage(ResourceStrings.FromMilliseconds(279793));
                        Log.WriteException(LogLevel.MANDATORY, ex, "Controller Update Failed");
                    }
                }
            }

        }

        /// <summary>
        /// Base of a singly linked chain of field updates. Each subclass stores one value and
        /// writes it to one state field. Apply walks to the end of the chain first, so in a chain
        /// A→B→C, C writes first and A writes last.
        /// </summary>
        public class ControllerJob
        {
            protected ControllerJob nextJob;
            JobKind m_jobType;
            internal ControllerJob(JobKind kind, ControllerJob nextJob)
            {
                JobType = kind;
                this.nextJob = nextJob;
            }

            internal JobKind JobType
            {
                get
                {
                    return m_jobType;
                }
                private set
                {
                    m_jobType = value;
                }
            }

            /// <summary>
            /// Recurses before the subclass's own write, one call per link.
            /// </summary>
            public virtual void Apply(Controllers.ControllerState state)
            {
                if (nextJob == null)
                {
                    return;
                }
                nextJob.Apply(state);
            }

            /// <summary>
            /// Base rule used by Consolidate: it passes the request down the chain and, if no link
            /// has the requested kind, returns the previously kept job unchanged. The net result is
            /// the first matching job counted from the head, copied without its link, or the old
            /// job.
            /// </summary>
            internal virtual ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (nextJob != null)
                {
                    return nextJob.Chain(kind, job);
                }
                return job;
            }
        }

        /// <summary>
        /// Uses JobKind.None, so it occupies slot 0 of ControllerUpdate.latestJobs and is written
        /// first by ApplyToState.
        /// </summary>
        public class ValueJob : ControllerJob
        {
            long m_value;
            public ValueJob(long value, ControllerJob nextJob = null) : base(JobKind.None, nextJob)
            {
                m_value = value;
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                state.LastContiguousReview_Record = m_value;
            }

            /// <summary>
            /// A matching kind returns a detached copy that replaces whatever was kept for this
            /// kind. Every job type below without a replace flag follows the same pattern.
            /// </summary>
            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind == JobType)
                {
                    return new ValueJob(m_value, null);
                }
                return base.Chain(kind, job);
            }
        }

        public class TimestampJob : ControllerJob
        {
            DateTimeOffset m_value;
            public TimestampJob(DateTimeOffset timestamp, ControllerJob nextJob = null) : base(JobKind.Timestamp, nextJob)
            {
                // Rebuilt from its ticks and offset, which gives an equal DateTimeOffset value.
                m_value = new DateTimeOffset(timestamp.Ticks, timestamp.Offset);
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                state.LastContiguousReview_Time = m_value;
            }

            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind == JobType)
                {
                    return new TimestampJob(m_value, null);
                }
                return base.Chain(kind, job);
            }
        }

        /// <summary>
        /// The isRelative argument, stored as m_bReplace, chooses replacement. True sets
        /// DialupFails to the value; false adds the value to it. For example, with DialupFails 3,
        /// CountJob(2) gives 5 and CountJob(2, true) gives 2.
        /// </summary>
        public class CountJob : ControllerJob
        {
            int m_value;
            bool m_bReplace;
            public CountJob(int value, bool isRelative = false, ControllerJob nextJob = null) : base(JobKind.Count, nextJob)
            {
                m_value = value;
                m_bReplace = isRelative;
            }

            public int Amount
            {
                get
                {
                    return m_value;
                }
            }

            public bool IsRelative
            {
                get
                {
                    return m_bReplace;
                }
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                int diff;
                if (!m_bReplace)
                {
                    diff = state.DialupFails + m_value;
                }
                else
                {
                    diff = m_value;
                }
                state.DialupFails = diff;
            }

            /// <summary>
            /// Combines this job with the one kept so far. A replacing job discards the kept one.
            /// An adding job folds into the kept one and keeps its mode: kept CountJob(5, true)
            /// plus CountJob(2) becomes CountJob(7, true), which sets 7, while kept additive 3 plus
            /// additive 2 becomes additive 5. With nothing kept, the job stays additive.
            /// </summary>
            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind != JobType)
                {
                    return base.Chain(kind, job);
                }
                if (IsRelative)
                {
                    return new CountJob(m_value, true, null);
                }
                // Here job is the value kept in the Count slot, so it is either null or a
                // CountJob.
                CountJob leftOverAdd = (job as CountJob);
                if (leftOverAdd != null)
                {
                    return new CountJob(m_value + leftOverAdd.Amount, leftOverAdd.IsRelative, null);
                }
                return new CountJob(m_value, false, null);
            }
        }

        public class FlagsJob : ControllerJob
        {
            uint m_value;
            public FlagsJob(uint value, ControllerJob nextJob = null) : base(JobKind.Flags, nextJob)
            {
                m_value = value;
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                state.DownloadCount = m_value;
            }

            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind == JobType)
                {
                    return new FlagsJob(m_value, null);
                }
                return base.Chain(kind, job);
            }
        }

        public class CodeJob : ControllerJob
        {
            ushort m_value;
            public CodeJob(ushort value, ControllerJob nextJob = null) : base(JobKind.Code, nextJob)
            {
                m_value = value;
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                state.DoorUserCount = m_value;
            }

            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind == JobType)
                {
                    return new CodeJob(m_value, null);
                }
                return base.Chain(kind, job);
            }
        }

        public class ProgressJob : ControllerJob
        {
            ControllerStateBase.ProgressStatus m_value;
            public ProgressJob(ControllerStateBase.ProgressStatus value, ControllerJob nextJob = null) : base(JobKind.Progress, nextJob)
            {
                m_value = value;
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                state.EngineeringProgramming = m_value;
            }

            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind == JobType)
                {
                    return new ProgressJob(m_value, null);
                }
                return base.Chain(kind, job);
            }
        }

        public class FlagJob : ControllerJob
        {
            bool m_value;
            public FlagJob(bool value, ControllerJob nextJob = null) : base(JobKind.Flag, nextJob)
            {
                m_value = value;
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                state.FirstSyncStatus = m_value;
            }

            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind == JobType)
                {
                    return new FlagJob(m_value, null);
                }
                return base.Chain(kind, job);
            }
        }

        public class TimeoutJob : ControllerJob
        {
            long m_value;
            public TimeoutJob(long value, ControllerJob nextJob = null) : base(JobKind.Timeout, nextJob)
            {
                m_value = value;
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                state.Timeout = m_value;
            }

            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind == JobType)
                {
                    return new TimeoutJob(m_value, null);
                }
                return base.Chain(kind, job);
            }
        }

        /// <summary>
        /// With isRelative false, Apply keeps the larger of the current Duration and the value.
        /// With true, it overwrites. For example, with Duration 50, DurationJob(40) leaves 50 and
        /// DurationJob(40, true) sets 40.
        /// </summary>
        public class DurationJob : ControllerJob
        {
            long m_value;
            bool m_bReplace;
            public DurationJob(long duration, bool isRelative = false, ControllerJob nextJob = null) : base(JobKind.Duration, nextJob)
            {
                m_value = duration;
                m_bReplace = isRelative;
            }

            public long Duration
            {
                get
                {
                    return m_value;
                }
            }

            public bool IsRelative
            {
                get
                {
                    return m_bReplace;
                }
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                long diff;
                if (!m_bReplace)
                {
                    diff = Math.Max(state.Duration, m_value);
                }
                else
                {
                    diff = m_value;
                }
                state.Duration = diff;
            }

            /// <summary>
            /// Unlike CountJob, values are not combined. The newer value replaces the kept one but
            /// inherits the kept job's mode. For example, kept DurationJob(100, true) followed by
            /// DurationJob(40) yields DurationJob(40, true), which overwrites with 40.
            /// </summary>
            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind == JobType)
                {
                    if (m_bReplace)
                    {
                        return new DurationJob(m_value, true, null);
                    }
                    if (job != null)
                    {
                        // The cast holds because the Duration slot only receives DurationJob
                        // instances.
                        return new DurationJob(m_value, ((DurationJob)job).IsRelative, null);
                    }
                    return new DurationJob(m_value, false, null);
                }
                return base.Chain(kind, job);
            }
        }

        public class IntervalJob : ControllerJob
        {
            long m_value;
            public IntervalJob(long value, ControllerJob nextJob = null) : base(JobKind.Interval, nextJob)
            {
                m_value = value;
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                state.Interval = m_value;
            }

            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind == JobType)
                {
                    return new IntervalJob(m_value, null);
                }
                return base.Chain(kind, job);
            }
        }

        /// <summary>
        /// Same max-or-overwrite rule and mode inheritance as DurationJob, applied to
        /// IntervalAdjust.
        /// </summary>
        public class IntervalAdjustJob : ControllerJob
        {
            long m_value;
            bool m_bReplace;
            public IntervalAdjustJob(long interval, bool isRelative = false, ControllerJob nextJob = null) : base(JobKind.IntervalAdjust, nextJob)
            {
                m_value = interval;
                m_bReplace = isRelative;
            }

            public long Interval
            {
                get
                {
                    return m_value;
                }
            }

            public bool IsRelative
            {
                get
                {
                    return m_bReplace;
                }
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                long diff;
                if (!m_bReplace)
                {
                    diff = Math.Max(state.IntervalAdjust, m_value);
                }
                else
                {
                    diff = m_value;
                }
                state.IntervalAdjust = diff;
            }

            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind == JobType)
                {
                    if (m_bReplace)
                    {
                        return new IntervalAdjustJob(m_value, true, null);
                    }
                    if (job != null)
                    {
                        // The IntervalAdjust slot only receives IntervalAdjustJob instances, so
                        // this cast holds.
                        return new IntervalAdjustJob(m_value, ((IntervalAdjustJob)job).IsRelative, null);
                    }
                    return new IntervalAdjustJob(m_value, false, null);
                }
                return base.Chain(kind, job);
            }
        }

        public class CounterJob : ControllerJob
        {
            long m_value;
            public CounterJob(long value, ControllerJob nextJob = null) : base(JobKind.Counter, nextJob)
            {
                m_value = value;
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                state.Counter = m_value;
            }

            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind == JobType)
                {
                    return new CounterJob(m_value, null);
                }
                return base.Chain(kind, job);
            }
        }

        /// <summary>
        /// Same max-or-overwrite rule and mode inheritance as DurationJob, applied to
        /// CounterAdjust.
        /// </summary>
        public class CounterAdjustJob : ControllerJob
        {
            long m_value;
            bool m_bReplace;
            public CounterAdjustJob(long counter, bool isRelative = false, ControllerJob nextJob = null) : base(JobKind.CounterAdjust, nextJob)
            {
                m_value = counter;
                m_bReplace = isRelative;
            }

            public long Counter
            {
                get
                {
                    return m_value;
                }
            }

            public bool IsRelative
            {
                get
                {
                    return m_bReplace;
                }
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                long diff;
                if (!m_bReplace)
                {
                    diff = Math.Max(state.CounterAdjust, m_value);
                }
                else
                {
                    diff = m_value;
                }
                state.CounterAdjust = diff;
            }

            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind == JobType)
                {
                    if (m_bReplace)
                    {
                        return new CounterAdjustJob(m_value, true, null);
                    }
                    if (job != null)
                    {
                        // The CounterAdjust slot only receives CounterAdjustJob instances, so this
                        // cast holds.
                        return new CounterAdjustJob(m_value, ((CounterAdjustJob)job).IsRelative, null);
                    }
                    return new CounterAdjustJob(m_value, false, null);
                }
                return base.Chain(kind, job);
            }
        }

        public class DateJob : ControllerJob
        {
            DateTime m_value;
            public DateJob(DateTime value, ControllerJob nextJob = null) : base(JobKind.Date, nextJob)
            {
                m_value = value;
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                state.Date = m_value;
            }

            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind == JobType)
                {
                    return new DateJob(m_value, null);
                }
                return base.Chain(kind, job);
            }
        }

        public class LastCheckJob : ControllerJob
        {
            DateTime m_value;
            public LastCheckJob(DateTime value, ControllerJob nextJob = null) : base(JobKind.LastCheck, nextJob)
            {
                m_value = value;
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                state.LastCheck = m_value;
            }

            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind == JobType)
                {
                    return new LastCheckJob(m_value, null);
                }
                return base.Chain(kind, job);
            }
        }

        public class NameJob : ControllerJob
        {
            string m_value;
            public NameJob(string value, ControllerJob nextJob = null) : base(JobKind.Name, nextJob)
            {
                m_value = value;
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                state.L2CTrimServerVersion = m_value;
            }

            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind == JobType)
                {
                    return new NameJob(m_value, null);
                }
                return base.Chain(kind, job);
            }
        }

        public class ConnectionTypeJob : ControllerJob
        {
            Controller.ConnectionTypes m_value;
            public ConnectionTypeJob(Controller.ConnectionTypes value, ControllerJob nextJob = null) : base(JobKind.ConnectionType, nextJob)
            {
                m_value = value;
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                state.CurrentConnectionType = m_value;
            }

            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind == JobType)
                {
                    return new ConnectionTypeJob(m_value, null);
                }
                return base.Chain(kind, job);
            }
        }

        public class ServerJob : ControllerJob
        {
            ServerInstance m_value;
            public ServerJob(ServerInstance value, ControllerJob nextJob = null) : base(JobKind.Server, nextJob)
            {
                m_value = value;
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                state.LastServer = m_value;
            }

            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind == JobType)
                {
                    return new ServerJob(m_value, null);
                }
                return base.Chain(kind, job);
            }
        }

        public class AddressJob : ControllerJob
        {
            string m_value;
            public AddressJob(string value, ControllerJob nextJob = null) : base(JobKind.Address, nextJob)
            {
                m_value = value;
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                state.CurrentAddress = m_value;
            }

            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind == JobType)
                {
                    return new AddressJob(m_value, null);
                }
                return base.Chain(kind, job);
            }
        }

        public class ConnectStatusJob : ControllerJob
        {
            ControllerStateBase.ConnectStatus m_value;
            public ConnectStatusJob(ControllerStateBase.ConnectStatus value, ControllerJob nextJob = null) : base(JobKind.ConnectStatus, nextJob)
            {
                m_value = value;
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                state.ConnectionStatus = m_value;
            }

            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind == JobType)
                {
                    return new ConnectStatusJob(m_value, null);
                }
                return base.Chain(kind, job);
            }
        }

        public class StatusCodeJob : ControllerJob
        {
            uint m_value;
            public StatusCodeJob(uint value, ControllerJob nextJob = null) : base(JobKind.StatusCode, nextJob)
            {
                m_value = value;
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                state.AuthoritySequence = m_value;
            }

            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind == JobType)
                {
                    return new StatusCodeJob(m_value, null);
                }
                return base.Chain(kind, job);
            }
        }

        public class PeripheralConnectivityJob : ControllerJob
        {
            Controllers.ControllerState.PeripheralConnectivityState m_value;
            public PeripheralConnectivityJob(Controllers.ControllerState.PeripheralConnectivityState value, ControllerJob nextJob = null) : base(JobKind.PeripheralConnectivity, nextJob)
            {
                m_value = value;
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                state.UEKConnection = m_value;
            }

            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind == JobType)
                {
                    return new PeripheralConnectivityJob(m_value, null);
                }
                return base.Chain(kind, job);
            }
        }

        /// <summary>
        /// Its slot is JobKind.Value, distinct from ValueJob, which uses JobKind.None.
        /// </summary>
        public class ByteJob : ControllerJob
        {
            byte m_value;
            public ByteJob(byte value, ControllerJob nextJob = null) : base(JobKind.Value, nextJob)
            {
                m_value = value;
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                state.Latch = m_value;
            }

            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind == JobType)
                {
                    return new ByteJob(m_value, null);
                }
                return base.Chain(kind, job);
            }
        }

        public class DescriptionJob : ControllerJob
        {
            string m_value;
            public DescriptionJob(string value, ControllerJob nextJob = null) : base(JobKind.Description, nextJob)
            {
                m_value = value;
            }

            public override void Apply(Controllers.ControllerState state)
            {
                base.Apply(state);
                state.Description = m_value;
            }

            internal override ControllerJob Chain(JobKind kind, ControllerJob job)
            {
                if (kind == JobType)
                {
                    return new DescriptionJob(m_value, null);
                }
                return base.Chain(kind, job);
            }
        }

        /// <summary>
        /// Per-controller record within one batch. jobs holds every queued chain in arrival order.
        /// Consolidate reduces them to one detached job per JobKind in latestJobs, and ApplyToState
        /// writes those. forceFlush and isDirty are OR-merged by UpdateController and
        /// ControllerBatch.Merge.
        /// </summary>
        public class ControllerUpdate
        {
            internal string controllerName;
            internal int controllerId;
            internal bool forceFlush;
            internal bool isDirty;
            internal Queue<ControllerJob> jobs = new Queue<ControllerJob>();
            /// <summary>
            /// One slot per JobKind from None to Reserved24. Reserved25 is only the loop bound, so
            /// the 25 slots match the 25 kinds before it.
            /// </summary>
            ControllerJob[] latestJobs = new ControllerJob[25];

            public ControllerUpdate(int controllerId, string controllerName)
            {
                this.controllerId = controllerId;
                this.controllerName = controllerName;
            }

            public void Enqueue(ControllerJob job)
            {
                // No consolidation happens here. Chains pile up until Consolidate runs.
                jobs.Enqueue(job);
            }

            /// <summary>
            /// Drains jobs in order. For each chain, every kind slot takes that chain's value of
            /// that kind, if the chain has one. Later chains therefore overwrite earlier ones,
            /// except additive CountJobs, which accumulate. Slots persist between calls. For
            /// example, chains [Timestamp t1 → Count +1] then [Count +2] leave Timestamp t1 and
            /// Count +3.
            /// </summary>
            public void Consolidate()
            {
                while (jobs.Count != 0)
                {
                    ControllerJob item = jobs.Dequeue();
                    for (JobKind kind = JobKind.None; kind < JobKind.Reserved25; kind++)
                    {
                        latestJobs[(int)kind] = item.Chain(kind, latestJobs[(int)kind]);
                    }
                }
            }

            /// <summary>
            /// Writes each kept job in JobKind order and reports whether any slot was filled. Slots
            /// are not cleared, so a second call writes the same values again. Kept jobs are
            /// detached copies, so each writes only its own field.
            /// </summary>
            public bool ApplyToState(Controllers.ControllerState state)
            {
                bool applied = false;
                for (JobKind kind = JobKind.None; kind < JobKind.Reserved25; kind++)
                {
                    if (latestJobs[(int)kind] != null)
                    {
                        applied = true;
                        latestJobs[(int)kind].Apply(state);
                    }
                }
                return applied;
            }
        }

        /// <summary>
        /// All updates gathered between two hand-offs, keyed by controller id.
        /// </summary>
        public class ControllerBatch
        {
            internal Dictionary<int, ControllerUpdate> updatesByController = new Dictionary<int, ControllerUpdate>();
            public ControllerBatch()
            {
            }

            /// <summary>
            /// Folds a later batch into this one. For a shared id, the flags are OR-merged and the
            /// other update's queued jobs are moved behind this one's, leaving the other queue
            /// empty. For a new id, the other batch's ControllerUpdate object itself is adopted.
            /// Only queued jobs move, not filled latestJobs slots.
            /// </summary>
            internal void Merge(Dictionary<int, ControllerUpdate> otherTaskQueue)
            {
                foreach (int otherTaskKey in otherTaskQueue.Keys)
                {
                    if (this.updatesByController.Keys.Contains(otherTaskKey))
                    {
                        if (!this.updatesByController[otherTaskKey].forceFlush)
                        {
                            this.updatesByController[otherTaskKey].forceFlush = otherTaskQueue[otherTaskKey].forceFlush;
                        }
                        if (!this.updatesByController[otherTaskKey].isDirty)
                        {
                            this.updatesByController[otherTaskKey].isDirty = otherTaskQueue[otherTaskKey].isDirty;
                        }
                        while (otherTaskQueue[otherTaskKey].jobs.Count > 0)
                        {
                            // Dequeue-and-enqueue keeps the other batch's job order behind the
                            // existing jobs.
                            this.updatesByController[otherTaskKey].jobs.Enqueue(otherTaskQueue[otherTaskKey].jobs.Dequeue());
                        }
                    }
                    else
                    {
                        this.updatesByController[otherTaskKey] = otherTaskQueue[otherTaskKey];
                    }
                }
            }
        }

        /// <summary>
        /// Indexes ControllerUpdate.latestJobs. Consolidate and ApplyToState loop from None up to,
        /// but excluding, Reserved25. The 25-slot array and both loops therefore depend on
        /// Reserved25 staying the 26th member, with every used kind before it.
        /// </summary>
        internal enum JobKind
        {
            None,
            Timestamp,
            Count,
            Flags,
            Code,
            Progress,
            Flag,
            Timeout,
            Duration,
            Interval,
            IntervalAdjust,
            Counter,
            CounterAdjust,
            Date,
            LastCheck,
            Name,
            ConnectionType,
            Server,
            Address,
            ConnectStatus,
            StatusCode,
            PeripheralConnectivity,
            Value,
            Description,
            Reserved24,
            Reserved25,
        }
    }
}
