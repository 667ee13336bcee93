/*
 * Collects per-controller updates from callers and persists them on a single background thread.
 * EnqueuePage runs under syncRoot: it appends an update to that controller's queue, records the
 * controller id once in a FIFO of pending ids, and signals the worker. RunWorker repeatedly takes
 * the next pending id, detaches that controller's whole queue and folds every queued job into the
 * first update. It then hands the result to SavePage, which applies it to state loaded through a
 * session and commits in one transaction. The state field records the stage the worker last
 * reached, and that value is included when a loop failure is logged.
 */
namespace Singletons
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using System.Threading;
    using IXLAVO.Logging;
    using IXLAVO.ORM;

    internal class PageWriter
    {
        private int workerId;
        private Thread workerThread;
        private DatabaseManager databaseManager;
        private AutoResetEvent wakeEvent;
        /// <summary>
        /// Incremented after every SavePage call, including one whose transaction was rolled back,
        /// since SavePage catches its own failures.
        /// </summary>
        private ulong flushedBatchCount;
        /// <summary>
        /// Stage marker: 0 while claiming work, 1 while merging, 2 before saving, 3 inside
        /// SavePage, 4 after commit, 5 after rollback, 6 after an exception in the loop.
        /// </summary>
        private int state;
        private bool isRunning;

        private readonly object syncRoot = new object();
        /// <summary>
        /// Holds each controller id at most once, in the order its first pending update arrived;
        /// guarded by syncRoot together with cachedPages.
        /// </summary>
        private Queue<int> pendingIds = new Queue<int>();
        /// <summary>
        /// CachedPageCount reads this without the lock, so that count is only a snapshot.
        /// </summary>
        internal Dictionary<int, Queue<ControllerStateCache.ControllerUpdate>> cachedPages = new Dictionary<int, Queue<ControllerStateCache.ControllerUpdate>>();

        /// <summary>
        /// Starts the worker immediately; as a background thread it does not keep the process
        /// alive, and RunWorker never returns.
        /// </summary>
        internal PageWriter(DatabaseManager databaseManager,
                            int workerId)
        {
            this.databaseManager = databaseManager;
            this.workerId = workerId;
            wakeEvent = new AutoResetEvent(false);
            workerThread = new Thread(RunWorker);
            workerThread.IsBackground = true;
            workerThread.Name = ResourceStrings.FromMilliseconds(4670) + this.workerId;
            workerThread.Start();
        }

        public int WorkerId
        {
            get { return workerId; }
        }

        public int CachedPageCount
        {
            get { return cachedPages.Count; }
        }

        public ulong FlushedBatchCount
        {
            get { return flushedBatchCount; }
        }

        public int State
        {
            get { return state; }
        }

        public bool IsRunning
        {
            get { return isRunning; }
            private set { isRunning = value; }
        }

        internal void EnqueuePage(ControllerStateCache.ControllerUpdate update)
        {
            lock (syncRoot)
            {
                // If the worker has just taken this controller's queue, a fresh queue is created
                // here, so updates arriving during a save form the next batch.
                if (!cachedPages.Keys.Contains(update.controllerId))
                {
                    cachedPages[update.controllerId] = new Queue<ControllerStateCache.ControllerUpdate>();
                }

                cachedPages[update.controllerId].Enqueue(update);

                // Queue.Contains is a linear scan; the check keeps each id in the pending queue
                // only once.
                if (!pendingIds.Contains(update.controllerId))
                {
                    pendingIds.Enqueue(update.controllerId);
                }

                // Wakes the worker early from its 50 ms wait; AutoResetEvent releases one waiter
                // and then resets.
                wakeEvent.Set();
            }
        }

        private void RunWorker()
        {
            while (true)
            {
                AutoLog autoLog =
                    new AutoLog(LogLevel.Debug,
                                     ResourceStrings.FromMilliseconds(4249));
                try
                {
                    autoLog.WarningIfLongerThanMS(5000L);

                    autoLog.IgnoreIfShorterThanMS(250L);
                    Queue<ControllerStateCache.ControllerUpdate> pageQueue = null;
                    var pendingCount = 0;
                    state = 0;
                    lock (syncRoot)
                    {
                        pendingCount = pendingIds.Count;
                        if (pendingCount > 0)
                        {
                            // The id and its queue are removed under the same lock, so later
                            // EnqueuePage calls start a new pending entry instead of adding to the
                            // batch being merged.
                            int controllerId = pendingIds.Dequeue();
                            if (cachedPages.ContainsKey(controllerId))
                            {
                                pageQueue = cachedPages[controllerId];
                                cachedPages.Remove(controllerId);
                            }

                            // After the decrement, pendingCount tells whether more ids remain; if
                            // so, a round with nothing to save skips the wait and loops straight
                            // on.
                            pendingCount--;
                        }
                    }

                    state = 1;
                    ControllerStateCache.ControllerUpdate merged = null;

                    if (pageQueue != null && pageQueue.Any())
                    {
                        // Example: updates A with jobs j1, j2 and B with job j3 for one controller
                        // become A holding j1, j2, j3; B is dropped, so only A's other fields,
                        // such as forceFlush, reach SavePage.
                        merged = pageQueue.Dequeue();
                        while (pageQueue.Count > 0)
                        {
                            var next =
                                pageQueue.Dequeue();
                            while (next.jobs.Count > 0)
                            {
                                merged.jobs
                                      .Enqueue(next
                                                   .jobs.Dequeue
                                                   ());
                            }
                        }

                        // Consolidate runs once, on the combined job list.
                        merged.Consolidate();
                    }

                    state = 2;
                    if (merged != null)
                    {
                        SavePage(merged);
                        flushedBatchCount++;
                    }
                    else if (pendingCount < 1)
                    {
                        // Waits at most 50 ms, so the loop keeps polling even if no signal
                        // arrives.
                        wakeEvent.WaitOne(50);
                    }

                    autoLog.SetMessage(
                        ResourceStrings.FromMilliseconds(4340),
                        CachedPageCount, FlushedBatchCount);
                }
                catch (Exception e)
                {
                    autoLog.SetMessage(
                        ResourceStrings.FromMilliseconds(4423));
                    Log.WriteException(LogLevel.Error, e,
                                   ResourceStrings.FromMilliseconds(4436), state, workerId);
                    state = 6;
                    // Pauses one second so a repeating failure does not spin the loop.
                    Thread.Sleep(1000);
                }
                finally
                {
                    if (autoLog != null)
                    { autoLog.Dispose(); }
                }
            }
        }

        /// <summary>
        /// Each call uses its own session and a ReadCommitted transaction; errors are logged and
        /// rolled back here rather than thrown, so RunWorker sees them only as state 5.
        /// </summary>
        private void SavePage(ControllerStateCache.ControllerUpdate update
        )
        {
            state = 3;
            using (ISession session = databaseManager.GetSession())
            {
                using (ITransaction transaction =
                    session.BeginTransaction(IsolationLevel.ReadCommitted)
                    )
                {
                    try
                    {
                        ControllerStateCache.ControllerLoader loader =
                            new ControllerStateCache.ControllerLoader(
                            update.controllerId,
                            update.controllerName,
                            session);
                        // The value ApplyToState returns for the loaded state is stored as isDirty
                        // before Save runs.
                        loader.isDirty =
                            update.ApplyToState(
                            loader.LoadedState);
                        loader.forceFlush =
                            update.forceFlush;
                        loader.Save(session);
                        transaction.Commit();

                        state = 4;
                    }
                    catch (Exception e)
                    {
                        Log.WriteException(LogLevel.Warning, e,
                                       ResourceStrings.FromMilliseconds(4574) +
                                       update
                                           .controllerName +
                                       ResourceStrings.FromMilliseconds(4641));
                        transaction.Rollback();
                        state = 5;
                    }
                }
            }
        }
    }
}
