/*
 * Runs all InsightConnection work on one background STA thread, which Initialize starts only when
 * the plugin directory exists and holds at least one file. Execute puts each action on
 * mActionQueue. The worker loop takes actions off the queue and runs each one against the
 * connection it created and loaded plugins into. Callers and the worker share the exit event and
 * the queue. Dispose sets the event, joins the worker so it can unload plugins, then disposes both
 * handles and nulls the queue, so a later Execute throws ObjectDisposedException.
 */
using System;
using System.Collections.Concurrent;   
using System.Threading;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Util;
using System.IO;
using System.Linq;
using IXLAVO.Logging;

namespace IXLAVO.Integriti.Integration.COMWrapper.Connection
{
    public class InsightAccessor : IDisposable
    {
        private Thread mThread;
        bool mInsightPluginsAvailable = false;
        public bool InsightPluginsAvailable
        {
            get { return mInsightPluginsAvailable; }
            private set { this.mInsightPluginsAvailable = value; }
        }

        public InsightAccessor()
        {
        }

        /// <summary>
        /// True while the worker thread that owns the InsightConnection is alive.
        /// </summary>
        public bool Running
        {
            get { return mThread != null && mThread.IsAlive; }
        }

        public void Shutdown()
        {
            Dispose();
        }

        public void Initialize(string insightPluginFilter)
        {
            // Directory.GetFiles lists only top-level files, so a directory that holds only
            // subfolders counts as unavailable. The same string is later passed to LoadPlugins as
            // its filter.
            InsightPluginsAvailable = Directory.Exists(insightPluginFilter) && Directory.GetFiles(insightPluginFilter).Any();

            // just dont run if its not available
            if (!InsightPluginsAvailable)
            {
                LogUtil.Message(LogLevel.FATAL, "Insight Plugins not installed");
                return;
            }

            // The lambda hands the worker the same event field that CancelAllActions sets, which
            // is how the worker learns to stop.
            mThread = new Thread(() => Run(mEventExitFlag, insightPluginFilter));
            mThread.IsBackground = true;
            // The apartment state must be set before Start, because SetApartmentState throws once
            // the thread is running.
            mThread.SetApartmentState(ApartmentState.STA); //run the thread as single threaded
            mThread.Start(); 
        }

        /// <summary>
        /// If creating the connection throws, insightConnection stays null. Each dequeued action
        /// then fails with "Insight Client not running". If only LoadPlugins throws, actions still
        /// run against the connection.
        /// </summary>
        private void Run(ManualResetEvent mEventExitFlag, string insightPluginFilter)   
        {
            try
            {
                //create the plugin manage that controls loading and unloading of plugins that are compatible
                InsightConnection insightConnection = null;

                try
                {
                    //create wrapper around plugin manager
                    insightConnection = new InsightConnection();
                    LogUtil.Message(LogLevel.DEBUG, "Insight client created");

                    insightConnection.LoadPlugins(insightPluginFilter);
                }
                catch (System.Runtime.InteropServices.COMException ex)
                {
                    LogUtil.Error(LogLevel.ERROR, ex);
                }
                catch (Exception e)
                {
                    LogUtil.Error(LogLevel.ERROR, e);
                }
 
                ActionResult<InsightConnection> actionerr = null;
                do
                {
                    //blocking call that wont end until a new event is added
                    actionerr = mActionQueue.WaitAndDequeue(mEventExitFlag);
                    if (actionerr != null)
                    {
                        // available result to call
                        try
                        {                                                                              
                            if( insightConnection == null)
                            {
                                throw new Exception("Insight Client not running");
                            }

                            LogUtil.Message(LogLevel.DEBUG, "Insight Client Invoked on Thread");
                            actionerr.Run(insightConnection);
                        }
                        catch (Exception ex)
                        {
                            LogUtil.Error(LogLevel.WARN, ex);
                            // Signalling here releases a caller blocked in Execute even though its
                            // action threw.
                            actionerr.CompletionEvent.Set();
                        }                   
                    }
                }
                while (actionerr != null && !mEventExitFlag.WaitOne(0));
                LogUtil.Message(LogLevel.DEBUG, "Closed Insight Connection");

                insightConnection.UnloadPlugins();
            }
            catch (Exception ex)
            {
                LogUtil.Error(LogLevel.ERROR, ex);
            }            
        }

        /// <summary>
        /// By default the call waits on the action's CompletionEvent until the worker signals it.
        /// If doNotBlockForCompletion is true, the action is queued and the call returns at once.
        /// </summary>
        public void Execute(Action<InsightConnection> method, bool doNotBlockForCompletion = false)
        {
            if (mActionQueue == null)
            {
                throw new ObjectDisposedException("Server is closed");
            }
 
            var completion = new ActionResult<InsightConnection> { Action = method };
            LogUtil.Message(LogLevel.DEBUG, "Request Execution:" + (!doNotBlockForCompletion ? "Block" : ""));
            // A blocking request with no worker thread logs a warning and returns without running
            // the method.
            if (!doNotBlockForCompletion && mThread == null)
            {
                LogUtil.Message(LogLevel.WARN, "Insight Client not running");
                return;
            }
            mActionQueue.Enqueue(completion);
            // A blocking call waits with no timeout; it returns early above when no worker
            // thread was started because plugins were unavailable.
            if (!doNotBlockForCompletion)
            {
                completion.CompletionEvent.WaitOne();
                LogUtil.Message(LogLevel.DEBUG, "Execution Released");
            }
        }
        
        public void Dispose()
        {
            // A null queue marks the accessor as disposed, so a second Dispose does nothing.
            // CancelAllActions joins the worker before the event and queue are disposed, so the
            // worker is not left waiting on disposed handles.
            if (mActionQueue != null)
            {
                CancelAllActions();
                mEventExitFlag.Dispose();
                mActionQueue.Dispose();
                mActionQueue = null;
            }
        }


        /// <summary>
        /// Both fields are created with the object, so Execute accepts work even before Initialize
        /// runs. Only Dispose clears them.
        /// </summary>
        private ActionQueue<InsightConnection> mActionQueue = new ActionQueue<InsightConnection>();
        private ManualResetEvent mEventExitFlag = new ManualResetEvent(false);

        public void CancelAllActions()
        {
            // A ManualResetEvent stays signalled, so both the dequeue wait and the loop's poll see
            // the stop request. Join then blocks until Run returns, including its plugin unload.
            mEventExitFlag.Set();
            if (mThread != null)
            {
                mThread.Join();
            }
        }
    }
}
