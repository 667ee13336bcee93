/*
 * Measures thread-pool scheduling latency on a background thread. StartThread launches a loop that
 * queues a probe through AsyncInvoke.FireAndForget about every SecondsBetweenRuns seconds. The
 * probe logs how long it waited to start, together with the pool's thread counts, and keeps the
 * latest counts for GetLatestThreadPoolStats. Only one probe is active at a time, tracked by
 * _inTimer under _activeTimerLock. Dispose stops the loop by clearing the running flag and pulsing
 * _timerLock.
 */
using System;
using System.Threading;
using IXLAVO.Logging;

namespace IXLAVO.Util
{
    public class ThreadPoolDiagnostics : IDisposable
    {
        private object _activeTimerLock = new object();
        private Tick _actionStart = Tick.Now;
        private int _secondsBetweenRuns;
        private int _secondsBeforeTerminatingLatencyTest;
        private bool _inTimer;
        private bool _p_threadRunning;
        private int _latestWorkers;
        private int _latestIOs;
        private int _latestWorker_Min;
        private int _latestIOs_Min;
        /// <summary>
        /// Numbers each probe. The first probe carries 1, and the counter then holds the number of
        /// the next one.
        /// </summary>
        private long _actionCounter = 1;
        private Thread timerThread;
        private object _timerLock = new object();

        public ThreadPoolDiagnostics()
        {
            this.SecondsBetweenRuns = 120;
            this.SecondsBeforeTerminatingLatencyTest = 300000;
        }

        public int SecondsBetweenRuns
        {
            get => this._secondsBetweenRuns;
            set => this._secondsBetweenRuns = value;
        }

        public int SecondsBeforeTerminatingLatencyTest
        {
            get => this._secondsBeforeTerminatingLatencyTest;
            set => this._secondsBeforeTerminatingLatencyTest = value;
        }

        public void StartThread()
        {
            if (this._p_threadRunning)
                return;
            this._p_threadRunning = true;
            // The second argument is the maximum stack size, 256 KB.
            this.timerThread = new Thread(new ThreadStart(this.ThreadProc), 262144);
            this.timerThread.IsBackground = true;
            this.timerThread.Start();
        }

        private void StartTimer()
        {
            lock (this._activeTimerLock)
            {
                // When a probe is still queued or running, no new one is started; a warning is
                // logged instead.
                if (this._inTimer)
                {
                    Log.Write(LogLevel.Warning, StringLookup.Strings.Get(15229));
                }
                else
                {
                    this._inTimer = true;
                    this._actionStart = Tick.Now;
                    long val10 = this._actionCounter++;
                    AsyncInvoke.FireAndForget(new Action<Tick, long>(this.ThreadPool_Latency_Test), new object[2]
                    {
                        (object) this._actionStart,
                        (object) val10
                    });
                }
            }
        }

        private void ThreadPool_Latency_Test(Tick _actionStart, long _actionCounter)
        {
            lock (this._activeTimerLock)
            {
                // The probe expects to be the latest one started. For example, the first probe
                // carries 1 while the counter is 2, so 1 == 2 - 1 and no warning is logged.
                if (_actionCounter != this._actionCounter - 1L)
                {
                    Log.Write(LogLevel.Warning, StringLookup.Strings.Get(15381));
                }

                TimeSpan timeSpan = Tick.Now - _actionStart;
                LogLevel logLevel = LogLevel.Trace;
                // A start delay over one second raises the log level from Trace to Warning.
                if (timeSpan > TimeSpan.FromSeconds(1.0))
                    logLevel = LogLevel.Warning;
                int maxWorkers;
                int maxIOs;
                ThreadPool.GetMaxThreads(out maxWorkers, out maxIOs);
                int minWorkers;
                int minIOs;
                ThreadPool.GetMinThreads(out minWorkers, out minIOs);
                int availableThreads1;
                int availableThreads2;
                ThreadPool.GetAvailableThreads(out availableThreads1, out availableThreads2);
                // Busy threads are counted as the maximum minus those available. For example, a
                // maximum of 32767 with 32760 available gives 7.
                this._latestWorkers = maxWorkers - availableThreads1;
                this._latestIOs = maxIOs - availableThreads2;
                this._latestWorker_Min = minWorkers;
                this._latestIOs_Min = minIOs;
                string message = string.Format(StringLookup.Strings.Get(15498), (object) this._latestWorkers, (object) maxWorkers, (object) minWorkers, (object) availableThreads1, (object) maxIOs, (object) minIOs, (object) availableThreads2);
                Log.Write(logLevel, StringLookup.Strings.Get(15672), (object) _actionCounter, timeSpan.ToString(StringLookup.Strings.Get(15761)), (object) message);
                this._inTimer = false;
            }
        }

        public void DoWork() => this.StartTimer();

        private void ThreadProc()
        {
            try
            {
                while (this._p_threadRunning)
                {
                    this.DoWork();
                    // The flag is checked again under the lock, so a Dispose that has already
                    // pulsed is not followed by a full wait. With the default of 120 seconds, the
                    // wait is 120000 ms unless a pulse ends it early.
                    lock (this._timerLock)
                    {
                        if (this._p_threadRunning)
                            Monitor.Wait(this._timerLock, this.SecondsBetweenRuns * 1000);
                    }
                }
            }
            catch (ThreadInterruptedException)
            {
            }
        }

        public (int _latestWorkers, int _latestIOs, int _latestWorker_Min, int _latestIOs_Min)
            GetLatestThreadPoolStats()
        {
            lock (this._timerLock)
                return (this._latestWorkers, this._latestIOs, this._latestWorker_Min, this._latestIOs_Min);
        }

        public void Dispose()
        {
            this._p_threadRunning = false;
            lock (this._timerLock)
            {
                Monitor.PulseAll(this._timerLock);
            }

            Thread timerThread = this.timerThread;
            // The thread gets 100 ms to see the cleared flag after the pulse. After that it is
            // interrupted.
            if (timerThread != null && !timerThread.Join(100))
                this.timerThread.Interrupt();
            this.timerThread = null;
        }
    }
}
