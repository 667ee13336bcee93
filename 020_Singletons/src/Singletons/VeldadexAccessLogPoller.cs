/*
 * Finds the lift deck ids in the building configuration, creates one log watcher per deck and
 * event type, and queues each batch a watcher delivers under a lock. A debounced call drains the
 * queue, deserializes each batch into an entry type picked by the event type its header ends with,
 * moves the service's last known log timestamp forward, and raises Refreshed and then
 * AccessLogReceived. Start must run first, since it creates the watchers and a five second timer
 * that evicts each watcher's page from the history cache. Stop unsubscribes the watchers, and
 * Dispose marks the instance disposed, disposes the timer and calls Stop.
 */
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Util;
using IXLAVO.Logging;

namespace Singletons
{
    /// <summary>
    /// Polls the Veldadex 1K access log streams of every lift deck.
    /// </summary>
    public sealed class VeldadexAccessLogPoller : IDisposable
    {
        /// <summary>
        /// Guards m_PendingBatches, which watcher callbacks append to and ProcessPendingBatches
        /// swaps out.
        /// </summary>
        private readonly object m_Lock = new object();
        private readonly List<LogBatch> m_PendingBatches = new List<LogBatch>();
        /// <summary>
        /// Built with a 500 ms interval. OnBatchReceived sends processing through its Debounce, and
        /// since a run drains the whole queue, one run can handle several batches.
        /// </summary>
        private readonly ThrottledAction m_Throttle = new ThrottledAction(TimeSpan.FromMilliseconds(500d));
        /// <summary>
        /// Stays null until StartupAcknowledgement gets past deck discovery, which is why Dispose
        /// checks for null.
        /// </summary>
        private NonReEntrantTimer m_Timer;
        private Veldadex1KClient m_Channel;
        private Veldadex1KElevatorIntegrationServiceSettings m_Veldadex1000ElevatorIntegrationServiceSettings;
        private Veldadex1KServiceData m_ServiceData;
        private DatabaseManager m_DatabaseManager;
        private VeldadexElevatorService2 m_Service;
        /// <summary>
        /// Page cache keyed by watcher when evicted on the timer and by watcher URL when reloaded
        /// in ClearSubscribers.
        /// </summary>
        private PageCache m_History;

        /// <summary>
        /// The watchers of the individual access log streams.
        /// </summary>
        public List<LogFileWatcher> Watchers = new List<LogFileWatcher>();

        /// <summary>
        /// Event invoked when log entries have been received from Veldadex Elevator Api.
        /// </summary>
        public event EventHandler<AccessLogEventArgs2> AccessLogReceived;

        /// <summary>
        /// Event invoked after received log entries have been processed.
        /// </summary>
        public event EventHandler Refreshed;

        /// <summary>
        /// Gets the event types available on the veldadex elevatior.
        /// </summary>
        public List<string> EventTypes { get; } = new List<string>
        {
            $"{typeof(AccessDirection).Name}/{AccessDirection.Both}",
            $"{typeof(AccessDirection).Name}/{AccessDirection.In}",
            $"{typeof(AccessDirection).Name}/{AccessDirection.Out}"
        };

        /// <summary>
        /// Instantiates a new instance of <see cref="VeldadexAccessLogPoller"/>
        /// </summary>
        /// <param name="channel">The Veldadex 1K client to utilise for communication.</param>
        /// <param name="veldadex1000ElevatorIntegrationServiceSettings">The Veldadex 1K service settings.</param>
        /// <param name="clientData">The client data required to use Veldadex 1K communication</param>
        /// <param name="service">The Veldadex elevator service owning this instance.</param>
        public VeldadexAccessLogPoller(Veldadex1KClient channel, Veldadex1KElevatorIntegrationServiceSettings veldadex1000ElevatorIntegrationServiceSettings, Veldadex1KServiceData clientData, VeldadexElevatorService2 service)
        {
            m_Channel = channel;
            m_Veldadex1000ElevatorIntegrationServiceSettings = veldadex1000ElevatorIntegrationServiceSettings;
            m_ServiceData = clientData;
            // The service argument is dereferenced here, so it must not be null.
            m_DatabaseManager = service.OrmSession;
            m_Service = service;

            m_History = new PageCache();
        }

        /// <summary>
        /// Watcher callback: it only queues the batch under the lock and leaves deserialization to
        /// the debounced ProcessPendingBatches.
        /// </summary>
        private void OnBatchReceived(object sender, LogBatch batch)
        {
            lock (this.m_Lock)
            {
                this.m_PendingBatches.Add(batch);
            }

            this.m_Throttle.Debounce(() => this.ProcessPendingBatches(), true);
        }

        private void OnRefreshed()
        {
            // Copying the delegate to a local means a handler removed between the null check and
            // the call cannot cause a null invocation.
            var handler = this.Refreshed;
            if (handler == null)
            {
                return;
            }

            handler.Invoke(this, EventArgs.Empty);
        }

        private void StartupAcknowledgement()
        {
            var connection = new VeldadexApiConnection(new Uri(string.Format("https://{0}:{1}", m_Veldadex1000ElevatorIntegrationServiceSettings.Host, m_Veldadex1000ElevatorIntegrationServiceSettings.Port)));
            connection.Timeout = m_Veldadex1000ElevatorIntegrationServiceSettings.CommTimeout;
            connection.ClientId = m_ServiceData.CertificateClientID;

            X509Certificate2 cert = Veldadex1KCertificateService.ExtractPfxCertificate(m_ServiceData);
            // Without a certificate it logs and returns before any watcher or timer exists, so
            // Start leaves the poller idle.
            if (cert == null)
            {
                Log.Write(LogLevel.Error, string.Format("Failed to start up acknowledgement communication as they certificate was not found in the machines trusted roots {0}. {1}", m_Veldadex1000ElevatorIntegrationServiceSettings.Name, "Please configure the Integriti Service Modifier accordingly to supply the certificate."));
                return;
            }

            connection.ClientCertificates = new X509Certificate2Collection(cert);
            connection.AuthenticationMode = VeldadexAuthenticationMode.ClientCertificate;

            CommunicationService service;
            // The session is disposed after the lookup. The CommunicationService it returned is
            // still used afterwards to raise or clear warnings.
            using (var session = this.m_DatabaseManager.GetSession())
            {
                service = session.GetObject<CommunicationService>(m_Veldadex1000ElevatorIntegrationServiceSettings.ID);
            }

            try
            {
                // Blocks on the async configuration call. Distinct ensures a deck listed twice
                // still gets only one set of watchers.
                var deckIds = TaskExtensions2.GetResult(this.m_Channel.GetBuildingConfigurationAsync()).LiftDecks
                    .Select(d => d.Id)
                    .Distinct()
                    .ToList();

                foreach (var deckId in deckIds)
                {
                    foreach (var eventType in this.EventTypes)
                    {
                        // The watched path is deck/clientId/eventType, for example deck 7 and
                        // client abc give 7/abc/AccessDirection/In, so each deck gets three
                        // watchers.
                        var watcher = new LogFileWatcher(connection, string.Format("{0}/{1}/{2}", deckId, connection.ClientId, eventType));
                        watcher.BatchReceived += this.OnBatchReceived;

                        this.Watchers.Add(watcher);
                    }
                }

                // Success clears any earlier not-communicating warning for this service.
                var warning = new IntegrationWarning();

                warning.AffectedCommunicationHandler = service;
                warning.WarningType = WarningType.IntegrationServiceNotCommunicating;

                WarningCache.Instance.ClearWarnings(warning);
            }
            catch (Exception e)
            {
                // Any failure here raises a critical not-communicating warning and returns without
                // creating the timer. Watchers added before the failure stay in the list.
                Log.WriteException(LogLevel.Error, e, "{cLogPrefix}Failed to start up acknowledgement communication.");

                var warning = new IntegrationWarning();

                warning.AffectedCommunicationHandler = service;
                warning.Priority = WarningPriority.Critical;
                warning.WarningType = WarningType.IntegrationServiceNotCommunicating;

                WarningCache.Instance.AddOrUpdateWarning(warning);

                return;
            }

            // The timer is created without a due time, and Change then makes it fire every 5000
            // ms.
            this.m_Timer = new NonReEntrantTimer(new TimerCallback(this.FetchAccessLogsAcknowledgement), null, null, -1);
            this.m_Timer.Change(5000, 5000);
        }

        private void FetchAccessLogsAcknowledgement(object state)
        {
            // Each tick evicts every watcher's page from the history cache.
            foreach (var watcher in this.Watchers)
            {
                this.m_History.EvictPage(watcher);
            }
        }

        /// <summary>
        /// Watchers are detached and their pages reloaded, but they stay in Watchers, which Stop
        /// and Dispose rely on.
        /// </summary>
        private void ClearSubscribers()
        {
            foreach (var watcher in this.Watchers)
            {
                watcher.BatchReceived -= this.OnBatchReceived;
                this.m_History.ReloadPage(watcher.Url);
            }
        }

        private void ProcessPendingBatches()
        {
            List<LogBatch> batches;
            var responses = new List<AccessLogEntryBase>();

            lock (this.m_Lock)
            {
                // Snapshot and clear happen under the lock. Batches that arrive while the rest of
                // this method runs outside the lock wait for the next run.
                batches = this.m_PendingBatches.ToList();
                this.m_PendingBatches.Clear();
            }

            foreach (var batch in batches)
            {
                // The header type is the watched path "deck/clientId/eventType", so the event type
                // is the one it ends with.
                var logType = this.EventTypes.FirstOrDefault(eventType => batch.Header.Type.EndsWith("/" + eventType));
                // The order of EventTypes decides the entry type: index 0 (Both) gives
                // SessionOpenLogEntry, 1 (In) gives SessionCloseLogEntry and 2 (Out) gives
                // UnknownMediaLogEntry. A header matching none leaves logType null and falls
                // through to AccessLogEntryBase.
                if (logType == this.EventTypes[0])
                {
                    var logEntry = JsonConvert.DeserializeObject<SessionOpenLogEntry>(batch.Json, VeldadexElevatorService2.JsonSettings);

                    responses.Add(logEntry);
                }
                else if (logType == this.EventTypes[1])
                {
                    var logEntry = JsonConvert.DeserializeObject<SessionCloseLogEntry>(batch.Json, VeldadexElevatorService2.JsonSettings);

                    responses.Add(logEntry);
                }
                else if (logType == this.EventTypes[2])
                {
                    responses.Add(JsonConvert.DeserializeObject<UnknownMediaLogEntry>(batch.Json, VeldadexElevatorService2.JsonSettings));
                }
                else
                {
                    responses.Add(JsonConvert.DeserializeObject<AccessLogEntryBase>(batch.Json, VeldadexElevatorService2.JsonSettings));
                }
            }

            // An empty snapshot, such as a debounced run after another run already drained the
            // queue, updates nothing and raises no events.
            if (responses.Count == 0)
            {
                return;
            }

            // This is the last entry in queue order, not always the newest. Max stops the stored
            // timestamp from going backwards: a stored 10:05 stays 10:05 when this entry says
            // 10:02.
            var lastResponse = responses.LastOrDefault();

            this.m_Service.VeldadexServiceStatusData.LastKnownLogEntryTimeStamp = DateTimeOffsetExtensions2.Max(this.m_Service.VeldadexServiceStatusData.LastKnownLogEntryTimeStamp, new DateTimeOffset(lastResponse.Time));

            // Refreshed fires before AccessLogReceived, and it fires even when AccessLogReceived
            // has no subscribers.
            this.OnRefreshed();

            var handler = this.AccessLogReceived;
            if (handler == null)
            {
                return;
            }

            handler.Invoke(this, new AccessLogEventArgs2 { LogMaterials = responses });
        }

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public void Start()
        {
            // Once Dispose has run, Start does nothing, so no watchers or timer come back.
            if (this.m_Disposed)
            {
                return;
            }
            this.StartupAcknowledgement();
        }

        /// <summary>
        /// Stops this instance.
        /// </summary>
        public void Stop()
        {
            this.ClearSubscribers();
        }

        private bool m_Disposed = false;

        /// <summary>
        /// Disposes this instance.
        /// </summary>
        public void Dispose()
        {
            // The flag is set first, so a later Start does nothing. Stop then detaches the
            // watchers.
            m_Disposed = true;

            if (this.m_Timer != null)
            {
                // Still null if startup returned before creating the timer, or if Start was never
                // called.
                this.m_Timer.Dispose();
            }

            this.Stop();
        }
    }
}
