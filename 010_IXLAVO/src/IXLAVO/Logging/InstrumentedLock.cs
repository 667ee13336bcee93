/*
 * Wraps Monitor.Enter and Monitor.Exit on a caller-supplied object, recording per-thread state and
 * timing and reporting each lock transition to optional callbacks. CreateAndEnter builds an
 * instance and acquires the monitor; Wait and Pulse pass through to Monitor while updating
 * counters; Dispose releases the monitor. Instances that lock the same object share one LockState,
 * which is looked up from a weak table keyed by that object. The shared state holds a map from
 * thread id to metadata, a count of threads blocked on entry and a count of threads waiting for a
 * pulse. Before each transition a snapshot is taken, so callbacks see the state and elapsed time
 * the thread is leaving.
 */
using IXLAVO.Util;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;

namespace IXLAVO.Logging
{
    /// <summary>
    /// One instance is meant to be created, entered and disposed by a single thread, because its
    /// metadata records the creating thread and Monitor.Exit must run on the owner.
    /// </summary>
    public class InstrumentedLock : IDisposable
    {
        /// <summary>
        /// Per-thread record of which monitor phase a thread is in and when that phase began,
        /// measured in Tick counts.
        /// </summary>
        public class CodePerformanceExtraMeta
        {
            public enum ThreadMonitorState
            {
                Free, WaitingForLock, InsideLock, WaitingForPulse
            }
            public string LockName { get; private set; }

            public int ManagedThreadId { get; private set; }

            public string ThreadName { get; private set; }

            public System.Threading.Thread Thread { get; private set; }

            /// <summary>
            /// Starts as WaitingForLock and the constructor stamps the time, so a snapshot taken
            /// right after Monitor.Enter measures how long the thread blocked.
            /// </summary>
            public ThreadMonitorState MonitorState { get; private set; } = ThreadMonitorState.WaitingForLock;

            public long TimeStampMS { get; private set; }

            /// <summary>
            /// Set when the thread already had an entry for this lock, meaning a nested acquire on
            /// the same object by the same thread.
            /// </summary>
            public bool IsRedundant { get; internal set; } = false;

            internal CodePerformanceExtraMeta(
                System.Threading.Thread thread,
                string lockName
                )
            {
                LockName = lockName;
                ManagedThreadId = thread.ManagedThreadId;
                ThreadName = thread.Name;
                Thread = thread;
                RefreshTimestamp();
            }

            internal void MarkWaitingForPulse()
            {
                MonitorState = ThreadMonitorState.WaitingForPulse;
                RefreshTimestamp();
            }
            internal void MarkInsideLock()
            {
                MonitorState = ThreadMonitorState.InsideLock;
                RefreshTimestamp();
            }
            internal void MarkFree()
            {
                // Unlike the other Mark methods, this one leaves the timestamp unchanged.
                MonitorState = ThreadMonitorState.Free;
            }

            internal void RefreshTimestamp()
            {
                TimeStampMS = Tick.Now.TickCount;
            }

            /// <summary>
            /// This is computed on each read, so a snapshot's elapsed time keeps growing from the
            /// instant it copied.
            /// </summary>
            public long ElapsedMilliseconds => Tick.Now.TickCount - TimeStampMS;

            public TimeSpan Elapsed => TimeSpan.FromMilliseconds(ElapsedMilliseconds);

            public string GetStatusText()
            {
                var code = $"{ThreadName} ({ManagedThreadId})";

                var @lock = "Unknown";
                switch (MonitorState)
                {
                    case ThreadMonitorState.InsideLock:
                        @lock = "enters and processes within {" + LockName + "}";
                        break;

                    case ThreadMonitorState.WaitingForLock:
                        @lock = "is requesting for {" + LockName + "}";
                        break;

                    case ThreadMonitorState.WaitingForPulse:
                        @lock = "is waiting for pulsing {" + LockName + "}";
                        break;

                    case ThreadMonitorState.Free:
                    default:
                        @lock = "free {" + LockName + "}";
                        break;
                }

                // Reads the live thread state, so a thread blocked in Enter or Wait shows as
                // sleeping at the moment this text is built.
                var state = ((Thread.ThreadState & ThreadState.WaitSleepJoin) != 0) ? "[Sleeping]" : "";
                var message = $"{Elapsed.ToPrettyFormat()}";

                var redundant = IsRedundant ? "REDUNDANT" : "";

                // For example, "REDUNDANTWorker (7)[Sleeping]  Lock Cache(42) is requesting for
                // ..." followed by the elapsed time; an empty flag or state adds nothing.
                return ""+redundant+code + state + " " + @lock + " " + message;
            }

            /// <summary>
            /// Gets a new snapshot
            /// </summary>
            public CodePerformanceExtraMeta Snapshot() => new CodePerformanceExtraMeta(Thread, LockName)
            {
                MonitorState = MonitorState,
                TimeStampMS = TimeStampMS,
                IsRedundant = IsRedundant
            };
        }

        /// <summary>
        /// Weak keys mean the table does not keep a lock object alive, and its LockState goes away
        /// when that object is collected.
        /// </summary>
        private static ConditionalWeakTable<object, LockState> _mapObjectToLockState = new ConditionalWeakTable<object, LockState>();
        
        public class LockState
        {


            public string Name { get; set; }

            /// <summary>
            /// This is changed only through Interlocked. It rises before Monitor.Enter and falls
            /// after entry, so it counts threads currently blocked on entry.
            /// </summary>
            internal int readyCount;
            /// <summary>
            /// Thread that has called tryingTolock
            /// </summary>
            public int ReadyPoolCount => Interlocked.CompareExchange(ref this.readyCount, 0, 0);

            /// <summary>
            /// This is changed without Interlocked, just before Monitor.Wait and just after it
            /// returns, at times when the caller is expected to hold the monitor.
            /// </summary>
            public int WaitingPoolCount { get; internal set; }

            /// <summary>
            /// All threads that involved in this lock.
            /// </summary>
            public System.Collections.Generic.IEnumerable<CodePerformanceExtraMeta> AffectedThreads => MapTidToPerformanceMeta.Values.Select(e => e.Snapshot());

            /// <summary>
            /// Keyed by managed thread id, so each thread has at most one entry per lock object;
            /// nested acquires do not add another.
            /// </summary>
            internal ConcurrentDictionary<int, CodePerformanceExtraMeta> MapTidToPerformanceMeta { get; private set; } = new ConcurrentDictionary<int, CodePerformanceExtraMeta>();
        }



        private InstrumentedLock(object lockObj, string lockName)
        {
            _lockName = lockName;
            _lockObj = lockObj ?? throw new ArgumentNullException();
            _me = new CodePerformanceExtraMeta(System.Threading.Thread.CurrentThread, lockName);

            // GetValue is atomic, so threads racing here for a new object share one LockState.
            if (!_mapObjectToLockState.TryGetValue(_lockObj, out var lockState))
            {
                // Only the first creator's lockName becomes the shared Name; later instances keep
                // their own name only in their metadata.
                lockState = _mapObjectToLockState.GetValue(_lockObj, _ => new LockState() { Name = lockName });
            }

            _lockState = lockState;
        }
        #region Static: LockOperationPerformanceInfoLogging

        /// <summary>
        /// Builds a handler that logs once the snapshot's elapsed time reaches the threshold. With
        /// the default of 1000, a lock held for 1500 units before exit is logged, and one held for
        /// 200 is not.
        /// </summary>
        public readonly static Func<LogLevel, int, string, Action<CodePerformanceExtraMeta, LockState>> Default_OnLockTransition =
            (autologLevel, autoLogIfCodeExecutionLongerThanMS, prefixText) =>
            {
                return
               (source, lockState) =>
               {
                   if (source.ElapsedMilliseconds < autoLogIfCodeExecutionLongerThanMS) return;

                   // On the Wait and Dispose paths, the three skipped frames are this handler and
                   // two InstrumentedLock methods, so the trace begins at the user's call.
                   var stackTrace = new System.Diagnostics.StackTrace(3, false).ToString();

                   var message = 
                        prefixText 
                        + source.GetStatusText()
                        + Environment.NewLine
                        + $"readyPoolCoutn: {lockState.ReadyPoolCount}"
                        + $"{Environment.NewLine}Num waiting: {lockState.WaitingPoolCount}"
                        + stackTrace
                       ;

                   Log.Write(autologLevel, message);
               };
            };

        #endregion
        static public InstrumentedLock 
            CreateAndEnter(
            object lockObj, 
            string lockName = null,
            LogLevel autologLevel = LogLevel.Debug,
            int autoLogIfCodeExecutionLongerThanMS = 1000
            )
        {
            // A name "Cache" on an object whose hash is 42 becomes " Lock Cache(42)"; a null name
            // becomes " Lock (42)".
            lockName = $" Lock {(lockName ?? "")}({lockObj.GetHashCode()})";
            // This overload wires only the exit and wait handlers, so entering and re-entering
            // after Wait are not logged.
            var obj = new InstrumentedLock(lockObj, lockName)
            {
                OnExited = Default_OnLockTransition.Invoke(autologLevel,autoLogIfCodeExecutionLongerThanMS, "Exited "),
                OnWaitCalled = Default_OnLockTransition.Invoke(autologLevel, autoLogIfCodeExecutionLongerThanMS, "Waiting "),
            };

            obj.LockAndAwait();
            return obj;
        }

        static public InstrumentedLock CreateAndEnter(
            object lockObj,
            string lockName,
             Action<CodePerformanceExtraMeta, LockState> onLockEntered,
             Action<CodePerformanceExtraMeta, LockState> onExited,
             Action<CodePerformanceExtraMeta, LockState> onWaitCalled,
            Action<CodePerformanceExtraMeta, LockState> onReEnterLock
            )
        {
            lockName = $" Lock {(lockName ?? "")}({lockObj.GetHashCode()})";
            var obj = new InstrumentedLock(lockObj, lockName)
            {
                OnLockEntered = onLockEntered,
                OnExited = onExited,
                OnWaitCalled = onWaitCalled,
                OnReEnterdLock = onReEnterLock
        };

            obj.LockAndAwait();
            return obj;
        }
        #region Instancemember
        object _lockObj;
        string _lockName;

        CodePerformanceExtraMeta _me;
        LockState _lockState;
        bool _locked;


        /// <summary>
        /// Returns a copy, so callers cannot change the live metadata's state through it.
        /// </summary>
        public CodePerformanceExtraMeta State => _me.Snapshot();

        public Action<CodePerformanceExtraMeta, LockState> OnLockEntered { get; set; }
        public Action<CodePerformanceExtraMeta, LockState> OnExited { get; set; }
        public Action<CodePerformanceExtraMeta, LockState> OnWaitCalled { get; set; }
        public Action<CodePerformanceExtraMeta, LockState> OnReEnterdLock{ get; set; }

        void LockAndAwait()
        {
            // A failed TryAdd means this thread already holds or awaits this object through
            // another instance, so the counters are left to that outer instance.
            if (!_lockState.MapTidToPerformanceMeta.TryAdd(_me.ManagedThreadId,_me))
            {
                _me.IsRedundant = true;
            }
            if (!_me.IsRedundant)
            {
                Interlocked.Increment(ref _lockState.readyCount);
            }
            // Monitor sets _locked to true only once the lock is taken, and Release relies on that
            // flag.
            Monitor.Enter(_lockObj, ref _locked);
            // The snapshot comes before MarkInsideLock so OnLockEntered receives the
            // WaitingForLock phase and the time spent blocked.
            var snap = _me.Snapshot();
            _me.MarkInsideLock();
            if (!_me.IsRedundant)
            {
                Interlocked.Decrement(ref _lockState.readyCount);
            }
            // Runs while the monitor is held, so a slow handler delays every other thread waiting
            // for this object.
            OnLockEntered?.Invoke(snap, _lockState);
        }

        public void Pulse()
        {
            System.Threading.Monitor.Pulse(_lockObj);
        }

        public void PulseAll()
        {
            System.Threading.Monitor.PulseAll(_lockObj);
        }
        /// <summary>
        /// Returns Monitor.Wait's result: false on timeout. The monitor is reacquired before it
        /// returns in either case.
        /// </summary>
        public bool Wait(TimeSpan timeSpan) => WaitCore(() => Monitor.Wait(_lockObj, timeSpan));
        public bool Wait(int timeMS) => WaitCore(() => Monitor.Wait(_lockObj, timeMS));

        bool WaitCore(Func<bool> func)
        {
            var snap = _me.Snapshot();
            _me.MarkWaitingForPulse();
            var lockState = _lockState;

            lockState.WaitingPoolCount++;
            // The snapshot still describes the InsideLock phase, so the handler sees how long the
            // lock was held before waiting.
            OnWaitCalled?.Invoke(snap, _lockState);
            var @return = func();
            lockState.WaitingPoolCount--;
            snap = _me.Snapshot();
            _me.MarkInsideLock();
            // The snapshot covers the WaitingForPulse phase, so this handler gets the time spent
            // released and reacquiring.
            OnReEnterdLock?.Invoke(snap, _lockState);
            return @return;
        }

        void Release()
        {
            // Because the flag is cleared below, a second Dispose does nothing.
            if (_locked)
            {
                var snap = _me.Snapshot();
                _me.MarkFree();
                _locked = false;
                Monitor.Exit(_lockObj);
                // Invoked after Monitor.Exit, so this handler runs without holding the lock, and
                // the snapshot gives how long the InsideLock phase lasted.
                OnExited?.Invoke(snap, _lockState);

                // This removes the entry by thread id only, so other threads' entries are
                // untouched.
                _ = _lockState.MapTidToPerformanceMeta.TryRemove(_me.ManagedThreadId, out var me);
            }
        }

        public void Dispose()
        {
            Release();
        }
        #endregion
    }

}
