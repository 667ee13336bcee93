/*
 * Polls an access-log client on a background thread and raises events for new log entries. Each
 * pass waits on an auto-reset event until it is signalled or the sync period runs out, then pages
 * entries after a timestamp and id cursor, raises AccessLogReceived for each filtered batch and
 * BatchProcessed after it. SetTargetTimeStamp, Start and Stop signal the same event so the thread
 * wakes early. DateTimeOffsetExtensions.Min returns the later of two values, so both cursor and
 * target only move forward.
 */
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs;
using IXLAVO.Logging;
using IXLAVO.Util;
using System;

using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Singletons
{
    public sealed class VeldadexAccessEventPoller : IDisposable
    {
        public VeldadexAccessEventPoller(VeldadexElevatorClient client, VeldadexElevatorIntegrationServiceSettings settings, VeldadexServiceData data, DatabaseManager serverConnection)
        {
            this.client = client;
            this.settings = settings;
            // The cursors resume from the stored data, so entries already seen before a restart
            // are not raised again.
            LastKnownEventId = data.LastKnownLogEntryId;
            LastKnownEventTimeStamp = data.LastKnownLogEntryTimeStamp;
            this.serverConnection = serverConnection;
        }

        public event EventHandler<AccessLogEventArgs> AccessLogReceived;
        void FireFreshEventsReceivedEvent(List<AccessLogEntry> events)
        {
            // Copying the handler first keeps an unsubscribe between the null check and the call
            // from leaving a null delegate.
            var evt = AccessLogReceived;
            if (evt == null)
                return;
            evt(this, new AccessLogEventArgs { LogMaterials = events });
        }

        public event EventHandler BatchProcessed;
        void FireTimeStampUpdatedEvent()
        {
            var evt = BatchProcessed;
            if (evt == null)
                return;
            evt(this, EventArgs.Empty);
        }

        public DateTimeOffset LastKnownEventTimeStamp { get; private set; }
        public long LastKnownEventId { get; private set; }

        public DateTimeOffset TargetTimeStamp { get; set; }
        public Dictionary<string, string> EventTypeInfoMap { get; private set; }

        bool IsRunning { get; set; }
        void GoWorkingLoopUntilRunning()
        {
            while (IsRunning)
                try
                {
                    // The type map is built once; if loading throws, including a duplicate
                    // EventTypeInfo key in ToDictionary, it stays null and is retried on the next
                    // pass.
                    if (EventTypeInfoMap == null)
                        EventTypeInfoMap = TaskExtensions2.GetResult<List<AccessEvent>>(client.GetAccessEventTypes())
                            .ToDictionary(p => p.EventTypeInfo, p => p.Text);

                    // WaitOne returns false only on timeout, and only then is the target moved to
                    // now; for example SyncPeriodMinutes 5 waits 4 minutes, while 1 or 0 waits 1
                    // minute.
                    if (!eventWaitToken.WaitOne(TimeSpan.FromMinutes(Math.Max(1, settings.SyncPeriodMinutes - 1))))
                        TargetTimeStamp = DateTimeOffsetExtensions.Min(TargetTimeStamp, DateTime.Now);
                    // After Stop signals the event, one more check still runs before the loop
                    // tests IsRunning.
                    CheckForNewEvents();
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.Warning, ex, "VELDADEX events GetEventLog failed");
                }
                finally
                {
                    // Runs after every pass, including failed ones, so retries come at most once
                    // per second.
                    Thread.Sleep(1000);
                }
        }

        void CheckForNewEvents()
        {
            const int maxLinesRequestedPerSearch = 1000;

            do
            {
                // Clamps the batch size into 1 to 1000; a setting of 5000 requests 1000 lines and
                // 0 requests 1.
                int linesThisRequest = Math.Max(1, Math.Min(maxLinesRequestedPerSearch, settings.ReviewLogger_Pulling_ProcessingBatchSize));
                var newAccessLogEntries = TaskExtensions2.GetResult<List<AccessLogEntry>>(client
                    .GetAccessLogEntries(LastKnownEventTimeStamp, LastKnownEventId, linesThisRequest, true));
                if (newAccessLogEntries.Count == 0)
                {
                    // With nothing left, the cursor moves up to the target, which ends the paging
                    // loop.
                    LastKnownEventTimeStamp = DateTimeOffsetExtensions.Min(LastKnownEventTimeStamp, TargetTimeStamp);
                    FireTimeStampUpdatedEvent();
                    return;
                }
                var phyAccessLogEntries = newAccessLogEntries.Where(ShowMessage).ToList();
                // If every returned entry is filtered out, DateTime.MinValue and the unchanged id
                // leave both cursors as they were.
                LastKnownEventTimeStamp = DateTimeOffsetExtensions.Min(LastKnownEventTimeStamp, phyAccessLogEntries.LastOrDefault()?.LogDate.DateTime ?? DateTime.MinValue);
                LastKnownEventId = phyAccessLogEntries.LastOrDefault()?.LogIdInternal ?? LastKnownEventId;
                FireFreshEventsReceivedEvent(phyAccessLogEntries);
                FireTimeStampUpdatedEvent();
            }
            while (TargetTimeStamp > LastKnownEventTimeStamp);
        }

        /// <summary>
        /// Moves the target later, never earlier, and wakes the thread to page up to it at once.
        /// </summary>
        public void SetTargetTimeStamp(DateTime specificTime)
        {
            TargetTimeStamp = DateTimeOffsetExtensions.Min(TargetTimeStamp, specificTime);
            var set = eventWaitToken.Set();
        }

        public void Start()
        {
            // InUse is set only by Dispose, so Start does nothing once the poller is disposed.
            if (InUse)
                return;
            IsRunning = true;
            var veldadexEventNotificationsThread = new Thread(GoWorkingLoopUntilRunning) { Name = "VELDADEX Event Notifications" };
            veldadexEventNotificationsThread.IsBackground = true;
            this.veldadexEventNotificationsThread = veldadexEventNotificationsThread;
            this.veldadexEventNotificationsThread.Start();
            var set = eventWaitToken.Set();
        }

        public void Stop()
        {
            IsRunning = false;
            var set = eventWaitToken.Set();
        }

        public void Dispose()
        {
            InUse = true;
            Stop();
        }

        Thread veldadexEventNotificationsThread;
        VeldadexElevatorClient client;
        VeldadexElevatorIntegrationServiceSettings settings;
        DatabaseManager serverConnection;

        /// <summary>
        /// Created signalled, so the first wait returns immediately and the first check runs
        /// without delay.
        /// </summary>
        AutoResetEvent eventWaitToken = new AutoResetEvent(true);
        /// <summary>
        /// Runs inside ToList before the id cursor is updated, so it compares against the previous
        /// batch's last id.
        /// </summary>
        private bool ShowMessage(AccessLogEntry a) => a.LogIdInternal > LastKnownEventId;

        private bool InUse;
    }

    public static class DateTimeOffsetExtensions
    {
        /// <summary>
        /// Returns the later value; 10:00 and 09:00 give 10:00.
        /// </summary>
        public static DateTimeOffset Min(this DateTimeOffset a, DateTimeOffset b) => a > b ? a : b;
    }

    public class SessionEventArgs : EventArgs
    {
        public Guid SessionKey { get; set; }
    }
}
