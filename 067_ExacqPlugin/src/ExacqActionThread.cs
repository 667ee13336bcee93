/*
 * Runs device work, handed in as delegates, on one background STA thread, one item after another
 * in the order they were queued. EnqueueAction wraps each delegate in an ExacqAction, starts the
 * thread on first use and puts the item on a blocking queue, and ThreadLoop takes items off and
 * runs them. A caller may block on the returned ExacqAction's WaitForCompletion, which Execute
 * releases; it rethrows any failure of the delegate on the caller's thread. Shutdown only sets a
 * flag that the loop reads between items, so an action already running finishes first.
 */
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using PluginServices;
using Utilities;
using System;
using System.Threading;
using System.Runtime.ExceptionServices;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace ExacqPlugin
{
    /// <summary>
    /// Runs queued recorder actions one at a time, in enqueue order, on a single background STA
    /// thread of its own.
    /// </summary>
    public class ExacqActionThread
    {
        /// <summary>
        /// Non-null once the loop has been started and never reset, so after Shutdown lets the loop
        /// end, later enqueues on this instance are queued but not run.
        /// </summary>
        private Thread m_Thread;
        private bool m_bStop;
        private BlockingQueue<ExacqAction> m_Queue = new();

        public ExacqActionThread()
        {

        }

        /// <summary>
        /// Each instance starts its own loop on its first enqueue (the plug-in makes a new one each
        /// time it is initialised, so a queue after an unload and reload runs too).
        /// </summary>
        private void CreateThreadIfRequired()
        {
            if (m_Thread != null)
                return;   //Already created - return out

            m_Thread = new Thread(new ThreadStart(ThreadLoop));
            m_Thread.SetApartmentState(ApartmentState.STA);
            m_Thread.IsBackground = true;
            m_bStop = false;
            m_Thread.Start();
        }

        public ExacqAction EnqueueAction(DeviceInfo device, Action action, string actionName = "")
        {
            CreateThreadIfRequired();

            var actionToQueue = new ExacqAction(device, action, actionName);

            m_Queue.Enqueue(actionToQueue);
            
            return actionToQueue;
        }

        public void Shutdown()
        {
            m_bStop = true;
        }

        [HandleProcessCorruptedStateExceptions]
        private void ThreadLoop()
        {
            var logger = new LoggingOracle(nameof(ExacqActionThread));
            // The stop flag is read before each dequeue, and the wait on an empty queue is
            // bounded, so Shutdown is noticed within one wait period even when nothing is queued.
            while (!m_bStop)
            {
                DeviceInfo myInfo = default;
                try
                {
                    ExacqAction action;
                    if (!m_Queue.TryDequeue(out action, 1000))
                    {
                        if (m_bStop)
                        {
                            break;
                        }

                        continue;
                    }

                    // A delegate failure is rethrown from Execute and reaches the general catch
                    // below, which logs it and keeps the loop going for the next action.
                    action.Execute();

                    myInfo = action.Device;

                    // Age is measured after the run, so it covers both queue wait and run time;
                    // for example, an action queued at T and finished at T+1.5 s gives 1500 > 1000
                    // and a warning with the current queue length.
                    var msSinceCreation = (DateTime.UtcNow - action.CreatedTimeStamp);
                    if (msSinceCreation.TotalMilliseconds > 1000)
                    {
                        logger.WriteToLog(LogLevel.Warning, $"Detected Timeout between enqueueing Exacq Action: {action.Device?.Name}:{action.Name}, Taking {msSinceCreation.Milliseconds} milliseconds Currently blocking {m_Queue.Count}");
                        continue;
                    }
                }
                catch (System.Runtime.InteropServices.SEHException sehEx)
                {
                    logger.WriteExceptionToLog($"{nameof(ExacqActionThread)}: SEH Execption on Device: {myInfo?.Name}", sehEx);
                    // Native-memory failures are logged and then rethrown, which ends this loop
                    // and its thread.
                    throw;
                }
                catch (AccessViolationException avEx)
                {
                    logger.WriteExceptionToLog($"{nameof(ExacqActionThread)}: Access Violation on Device: {myInfo?.Name}", avEx);
                    throw;
                }
                catch (Exception ex)
                {
                    logger.WriteExceptionToLog($"{nameof(ExacqActionThread)}: General exception on Device: {myInfo?.Name}", ex);
                }
            }
        }
    }

    /// <summary>
    /// One queued unit of work: the delegate, the device and name it is logged with, its creation
    /// time for the lateness check, and a signal for callers waiting on it.
    /// </summary>
    public class ExacqAction
    {
        private Action m_actionToRun;
        public string Name { get; set; }
        public DeviceInfo Device { get; private set; }
        public DateTime CreatedTimeStamp { get; private set; }

        public Exception Error { get; private set; }

        private AutoResetEvent WaitHandle = new AutoResetEvent(false);

        public ExacqAction(DeviceInfo device, Action act, string name)
        {
            Device = device;
            m_actionToRun = act;
            Name = name;

            CreatedTimeStamp = DateTime.UtcNow;
        }

        public void Execute()
        {
            try
            {
                m_actionToRun();
            }
            catch (Exception ex)
            {
                Error = ex;
                throw;
            }
            finally
            {
                // Set in finally so a waiting caller wakes whether the delegate returned or threw;
                // Error is assigned before this signal.
                WaitHandle.Set();
            }
        }

        /// <summary>
        /// A timeout of -1 waits indefinitely, and the result is false if the action did not finish
        /// in time. Because the event resets when it releases a waiter, only one waiter wakes per
        /// run, and a second call waits out its timeout.
        /// </summary>
        public bool WaitForCompletion(int timeoutMs = -1)
        {
            var completed = WaitHandle.WaitOne(timeoutMs);
            if (Error != null)
            {
                throw Error;
            }

            return completed;
        }
    }
}
