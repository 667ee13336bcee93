using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex.DTOs;
using IXLAVO.ORM;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace Singletons
{
    /// <summary>
    /// The review logger part of the elevator service: reads the elevator access log through a
    /// VeldadexAccessEventPoller, turns each entry (with the user behind its person) into a review
    /// through the LiftAccessReviewer, keeps the reader's position in the service data and reports
    /// its own running state to the service.
    /// </summary>
    public class VeldadexElevatorIntegrator : IDisposable
    {
        private readonly VeldadexElevatorService service;
        private readonly DatabaseManager databaseManager;
        private readonly VeldadexServiceData serviceData;
        private readonly VeldadexAccessEventPoller poller;
        private readonly VeldadexElevatorClient client;
        private readonly IReviewSource<LiftAccessEvent> reviewer;

        public VeldadexElevatorIntegrator(VeldadexElevatorService service, DatabaseManager databaseManager, VeldadexElevatorClient client, VeldadexServiceData serviceData)
        {
            this.service = service;
            this.databaseManager = databaseManager;
            this.serviceData = serviceData;
            this.client = client;
            reviewer = new LiftAccessReviewer(service, service.ElevatorSettings, databaseManager, this);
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
                    var accessEvent = new LiftAccessEvent
                    {
                        VeldadexLogEntry = entry,
                        User = FindUser(entry),
                        Actor = databaseManager.ServerInstance?.Actor,
                        EventTypeInfoMap = poller.EventTypeInfoMap ?? new Dictionary<string, string>(),
                    };
                    Review review = reviewer.GetReview(accessEvent);
                    if (review != null)
                        databaseManager.CurrentProvider.TrackReview(review);
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.Error, ex, ex.Message);
                    SetRunningState(RunningStates.Error, ex.Message);
                }
            }
        }

        /// <summary>The user behind the entry's person (its user id is kept in the person's free fields); null when there is none.</summary>
        private User FindUser(AccessLogEntry entry)
        {
            if (entry.PersonIdInternal == null) return null;
            long? userId = client.GetPersonById(entry.PersonIdInternal.Value).GetAwaiter().GetResult().GetUserEntityID();
            if (userId == null) return null;
            using (ISession session = databaseManager.GetSession())
                return session.GetObject<User>(userId.Value);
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
