using System;
using System.Linq;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace Singletons
{
    /// <summary>
    /// The review logger part of the elevator service: reads the elevator access log through a
    /// VeldadexAccessEventPoller, writes one review per entry, keeps the reader's position in the
    /// service data and reports its own running state to the service.
    /// </summary>
    public class VeldadexElevatorIntegrator : IDisposable
    {
        private readonly VeldadexElevatorService service;
        private readonly DatabaseManager databaseManager;
        private readonly VeldadexServiceData serviceData;
        private readonly VeldadexAccessEventPoller poller;

        public VeldadexElevatorIntegrator(VeldadexElevatorService service, DatabaseManager databaseManager, VeldadexElevatorClient client, VeldadexServiceData serviceData)
        {
            this.service = service;
            this.databaseManager = databaseManager;
            this.serviceData = serviceData;
            poller = new VeldadexAccessEventPoller(client, service.ElevatorSettings, serviceData, databaseManager);
            poller.AccessLogReceived += OnAccessLogReceived;
            poller.BatchProcessed += OnBatchProcessed;
        }

        public RunningStates RunningState { get; private set; } = RunningStates.Stopped;

        public string RunningStateInfo { get; private set; }

        /// <summary>A review of this service, to be filled by the caller.</summary>
        public ReviewBuilder Subscribe() => service.CreateReview();

        public void Start()
        {
            poller.TargetTimeStamp = DateTimeOffset.Now;
            poller.Start();
            SetRunningState(RunningStates.Normal);
        }

        public void Stop()
        {
            poller.Stop();
            SetRunningState(RunningStates.Stopped);
        }

        public void Dispose() => poller.Dispose();

        private void OnAccessLogReceived(object sender, AccessLogEventArgs args)
        {
            foreach (var entry in args.LogMaterials)
            {
                try
                {
                    string eventText = poller.EventTypeInfoMap != null && entry.EventTypeInfo != null && poller.EventTypeInfoMap.TryGetValue(entry.EventTypeInfo, out var text) ? text : entry.EventTypeInfo;
                    var review = Subscribe().ThenApply(b => b.TimeGenerated = entry.LogDate);
                    review.AppendDescription(string.Join(" ", new[] { eventText, entry.Name, entry.DeviceName, entry.Info }.Where(t => !string.IsNullOrEmpty(t))));
                    databaseManager.CurrentProvider.TrackReview(review.Build());
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.Error, ex, ex.Message);
                    SetRunningState(RunningStates.Error, ex.Message);
                }
            }
        }

        private void OnBatchProcessed(object sender, EventArgs args)
        {
            serviceData.LastKnownLogEntryId = poller.LastKnownEventId;
            serviceData.LastKnownLogEntryTimeStamp = poller.LastKnownEventTimeStamp.UtcDateTime;
            service.PublishServiceData();
            SetRunningState(RunningStates.Normal);
        }

        private void SetRunningState(RunningStates state, string info = null)
        {
            if (RunningState == state && RunningStateInfo == info) return;
            RunningState = state;
            RunningStateInfo = info;
            service.RefreshRunningState();
        }
    }
}
