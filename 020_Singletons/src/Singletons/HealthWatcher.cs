/*
 * Polls a database connection's provider on a background thread every 30 seconds and reacts when
 * the check reports a loss. Start runs RunLoop on that thread, and Stop ends it by setting
 * stopRequested and signalling stopEvent. Each pass runs ConnectionLost, then HandleConnectionLost
 * if a loss was found, then RefreshConnectionIfDue. Depending on a registry value,
 * HandleConnectionLost either stops the loop or ends the process.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using Microsoft.Win32;
using System;
using System.Threading;

namespace Singletons
{
    public class HealthWatcher
    {
        private DatabaseManager serverConnection;
        private Thread watcherThread;
        /// <summary>
        /// Set by Stop and by HandleConnectionLost, and cleared only by Start.
        /// </summary>
        private bool stopRequested;
        private AutoResetEvent stopEvent = new AutoResetEvent(false);
        /// <summary>
        /// Starts at construction time, so the first RefreshConnectionIfDue call in RunLoop
        /// refreshes at once.
        /// </summary>
        private DateTime nextRefresh = DateTime.Now;

        #region Instance Members

        /// <summary>
        /// Constructor
        /// </summary>
        public HealthWatcher(DatabaseManager connection)
        {
            this.serverConnection = connection;
        }

        public void Start()
        {
            // Signals any loop already running to end and waits for it before a new thread is
            // started; the flag is cleared afterwards so the new loop runs.
            Stop();
            if (this.watcherThread != null)
                this.watcherThread.Join();
            stopEvent.Reset();
            stopRequested = false;
            this.watcherThread = new Thread(new ThreadStart(this.RunLoop));
            this.watcherThread.IsBackground = true;
            this.watcherThread.Start();
        }

        public void Stop()
        {
            // Once the flag is set, later calls return without signalling the event again.
            if (stopRequested)
                return;
            stopRequested = true;

            stopEvent.Set();
        }

        public void RunLoop()
        {
            RefreshConnectionIfDue();
            while (!stopRequested)
            {
                try
                {
                    // Returns early when Stop sets the event, and otherwise after 30 seconds.
                    stopEvent.WaitOne(30000);
                    if (stopRequested)
                        break;

                    if (ConnectionLost())
                        HandleConnectionLost();

                    RefreshConnectionIfDue();
                }
                catch (Exception ex)
                {
                    // Logging and looping on means a failed pass, such as a non-int registry value
                    // failing the cast, does not end the thread.
                    Log.WriteException(LogLevel.Error, ex, ResourceStrings.FromMilliseconds(5431));
                }
            }
        }

        private bool ConnectionLost()
        {
            try
            {
                // A false result counts as a loss, and so does any exception.
                if (!this.serverConnection.CurrentProvider.HasPendingReviews())
                {
                    this.serverConnection.CurrentProvider.BeginRefresh();
                    Log.Write(LogLevel.Info, ResourceStrings.FromMilliseconds(5536));
                    HealthMonitorService.Instance.HandleHealthEvent(HealthMonitorLogEventTypes.DatabaseConnectionLost);
                    return true;
                }
                return false;
            }
            catch (Exception)
            {
                return true;
            }
        }

        private void RefreshConnectionIfDue()
        {
            try
            {
                if (DateTime.Now < nextRefresh)
                    return;

                this.serverConnection.CurrentProvider.CompleteRefresh();

                // Advanced only on success, so a failed CompleteRefresh is tried again on the next
                // pass.
                nextRefresh = DateTime.Now + TimeSpan.FromMinutes(2);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Error, ex, ResourceStrings.FromMilliseconds(5643));
            }
        }

        private void HandleConnectionLost()
        {
            object restartSetting;
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(RegistryPaths.ServerKey))
            {
                // A missing key or value gives 0.
                restartSetting = key?.GetValue(ResourceStrings.FromMilliseconds(5803), 0) ?? 0;
            }

            // Only exactly 1 restarts. Any other value sets the flag, so the loop ends after this
            // pass.
            if ((int)restartSetting != 1)
            {
                this.stopRequested = true;
                Log.Write(LogLevel.Error, ResourceStrings.FromMilliseconds(5842), RegistryPaths.ServerKey, ResourceStrings.FromMilliseconds(5803));
                return;
            }

            Log.Write(LogLevel.Info, ResourceStrings.FromMilliseconds(6108));
            HealthMonitorService.Instance.HandleHealthEvent(HealthMonitorLogEventTypes.ServerRestarting);
            Thread.Sleep(1000);
            // Ends the whole process, not just this thread.
            Environment.Exit(911);
        }
        #endregion
    }
}
