/*
 * Keeps this machine's server record in the database current and announces server start-up. The
 * constructor reads the stored record once to choose a timer interval, and the timer then calls
 * SyncServerInstance in run mode. SyncServerInstance loads or creates the record for the machine
 * id, settles the culture, overwrites the environment details and saves it. Outside run mode it
 * also writes system change entries before the save and afterwards raises a server-started review
 * that can include downtime text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Threading;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;

namespace Singletons
{
    /// <summary>
    /// Dispose stops only the timer; the injected connection and database managers are not disposed
    /// here.
    /// </summary>
    public class ReviewScheduler : IDisposable
    {
        private ConnectionManager connectionManager;
        private IXLAVO.Integriti.DbObjects.ServerType serverType;
        private IXLAVO.Util.NonReEntrantTimer timer;
        private DatabaseManager serverConnection;

        public ReviewScheduler(ConnectionManager connectionManager, ServerType serverType, DatabaseManager databaseManager)
        {
            this.connectionManager = connectionManager;
            this.serverType = serverType;
            serverConnection = databaseManager;

            using (var session = connectionManager.OpenSession())
            {
                var server = session.GetObject<ServerInstance>(MachineSettings.MachineId);
                // With no stored record yet, the interval falls back to 60000; otherwise the value
                // from GetTimerInterval is cast to int.
                int interval = server == null ? 60000 : (int)server.GetTimerInterval();
                timer = new IXLAVO.Util.NonReEntrantTimer(OnTimer, ResourceStrings.FromMilliseconds(45312), null, interval);
            }
        }

        public ServerInstance SyncServerInstance(bool runMode)
        {
            try
            {
                using (var session = connectionManager.OpenSession())
                {

                    var server = session.GetObject<ServerInstance>(MachineSettings.MachineId);
                    if (server == null)
                    {
                        if (runMode)
                        {
                            Log.Write(LogLevel.CRITICAL, ResourceStrings.FromMilliseconds(44522), MachineSettings.MachineId, serverType, MachineSettings.ApplicationPath);
                        }
                        else
                        {
                            Log.Write(LogLevel.WARNING, ResourceStrings.FromMilliseconds(44736), MachineSettings.MachineId, serverType, MachineSettings.ApplicationPath);
                        }

                        // new server instance
                        server = new ServerInstance(MachineSettings.MachineId);
                        // A newly created record gets a poll interval of 5000 for a Runtime server
                        // and 100 for every other server type.
                        server.PollInterval = serverType == ServerType.Runtime ? 5000 : 100;
                    }

                    // Stays true once a supported culture is found, even if SetCulture throws, so
                    // the stored culture is kept rather than replaced.
                    bool cultureApplied = false;
                    if (!string.IsNullOrEmpty(server.Culture))
                    {
                        var culture = CultureHelper.GetCulture(server.Culture);
                        if (culture != null && CultureHelper.SupportedCultures.Contains(culture))
                        {
                            cultureApplied = true;
                            try
                            {
                                CultureHelper.SetCulture(culture, false);
                            }
                            catch (Exception error)
                            {
                                Log.WriteException(LogLevel.CRITICAL, error, ResourceStrings.FromMilliseconds(44886), server.Culture);
                            }
                        }
                    }
                    // An empty, unknown or unsupported stored culture is overwritten with the
                    // process's current UI culture name, which is then saved.
                    if (!cultureApplied)
                    {
                        server.Culture = CultureInfo.CurrentUICulture.Name;
                    }

                    DateTime now = DateTime.Now;
                    DateTime lastUpdate = server.LastUpdated;
                    // Measured before LastUpdated is overwritten below; it is the time past the
                    // expected next update. For example, with LastUpdated at 10:00:00, an
                    // UpdateInterval of 60000 and now at 10:05:00, it is 4 minutes; it goes
                    // negative inside the interval.
                    TimeSpan sinceLastUpdate = now - lastUpdate.AddMilliseconds(server.UpdateInterval);
                    var provider = serverConnection.Provider;
                    if (runMode && provider != null)
                    {
                        // The provider start time is copied only during run-mode syncs when the
                        // database manager has a provider.
                        server.ProviderStart = provider.Start.Value;
                    }

                    server.ServerType = serverType;
                    server.ApplicationPath = MachineSettings.ApplicationPath;
                    server.RegistryKey = MachineSettings.RegistryKey;
                    server.MachineName = Environment.MachineName;
                    server.UserName = Environment.UserName;
                    server.OperatingSystem = Environment.OSVersion.ToString();
                    server.RuntimeVersion = Environment.Version.ToString();
                    server.LastUpdated = DateTime.Now;
                    server.Is64Bit = Environment.Is64BitProcess;
                    server.ProcessorCount = Environment.ProcessorCount;
                    // The secure flag comes back through the out parameter of the same call that
                    // returns the endpoint.
                    server.MessagingEndpoint = serverConnection.GetMessagingEndpoint(out bool secure);
                    server.UseSecureMessaging = secure;
                    server.ConnectionTag = serverConnection.GetConnectionTag();

                    // The change-log entries are written in the same session before the record is
                    // saved.
                    if (!runMode)
                    {
                        CreateServerRecords(session, server);
                    }

                    WarningMonitor.Instance.CheckServerInstanceVersion(server);

                    // The instance tag is looked up after the save because the lookup uses
                    // server.Id, and only when the record has none yet.
                    session.Save(server);
                    if (server.InstanceTag == null)
                    {
                        server.InstanceTag = session.ToDialect().GetInstanceTag(session, server.Id);
                    }
                    if (!runMode)
                        CreateStartupReview(session, server, sinceLastUpdate);
                    return server;
                }
            }
            catch (Exception err)
            {
                // After logging and raising a health event the exception is rethrown, so start-up
                // callers see the failure; OnTimer discards it.
                Log.WriteException(LogLevel.ERROR, err, ResourceStrings.FromMilliseconds(44959), MachineSettings.MachineId, serverType, MachineSettings.ApplicationPath);
                HealthMonitorService.Instance.HandleHealthEvent(HealthMonitorLogEventTypes.ServerServerStart);
                throw;
            }
        }

        /// <summary>
        /// Writes nine change-log entries under the server's name and id: five record or machine
        /// values and the four thread-pool minimum and maximum counts.
        /// </summary>
        private void CreateServerRecords(ISession session, ServerInstance server)
        {
            string serverName = server.ToString();
            string serverId = server.Id.ToString();

            SystemChangeLog.Record(session, serverName, serverId, SystemChangeType.ApplicationPath, server.ApplicationPath);
            SystemChangeLog.Record(session, serverName, serverId, SystemChangeType.RegistryKey, server.RegistryKey);
            SystemChangeLog.Record(session, serverName, serverId, SystemChangeType.MachineName, server.MachineName);
            SystemChangeLog.Record(session, serverName, serverId, SystemChangeType.SchemaVersion, server.SchemaVersion.ToString());
            SystemChangeLog.Record(session, serverName, serverId, SystemChangeType.ProcessorCount, Environment.ProcessorCount.ToString());

            ThreadPool.GetMinThreads(out int minWorkerThreads, out int minIoThreads);
            ThreadPool.GetMaxThreads(out int maxWorkerThreads, out int maxIoThreads);
            SystemChangeLog.Record(session, serverName, serverId, SystemChangeType.MinWorkerThreads, minWorkerThreads.ToString());
            SystemChangeLog.Record(session, serverName, serverId, SystemChangeType.MinCompletionPortThreads, minIoThreads.ToString());
            SystemChangeLog.Record(session, serverName, serverId, SystemChangeType.MaxWorkerThreads, maxWorkerThreads.ToString());
            SystemChangeLog.Record(session, serverName, serverId, SystemChangeType.MaxCompletionPortThreads, maxIoThreads.ToString());
        }

        /// <summary>
        /// Errors while building the review are logged but not rethrown, so SyncServerInstance
        /// still returns the saved record.
        /// </summary>
        private void CreateStartupReview(ISession session, ServerInstance server, TimeSpan sinceLastUpdate)
        {
            var capture = new ReviewCapture();
            capture.ServerInstance = server;
            // Publishes the instance tag through MachineSettings.CustomValue before the review is
            // created.
            MachineSettings.CustomValue = capture.ServerInstance.InstanceTag;
            try
            {
                AssemblyName assemblyName = Assembly.GetEntryAssembly().GetName();
                string downtime = "";
                // Downtime is reported only past the larger of 60000 ms and UpdateInterval, and
                // under 31 days. For example, with an UpdateInterval of 30000 the threshold is 60
                // s, and a gap of 90.7 s is formatted as 90 s. Otherwise an empty string goes into
                // the message.
                if (sinceLastUpdate > TimeSpan.FromMilliseconds(Math.Max(60000u, capture.ServerInstance.UpdateInterval)))
                {
                    if (sinceLastUpdate < TimeSpan.FromDays(31))
                    {
                        downtime = string.Format(ResourceStrings.FromMilliseconds(45113), DurationText.Format(TimeSpan.FromSeconds((int)sinceLastUpdate.TotalSeconds)));
                    }
                }
                // ApplyReviewDetails is passed as a callback, so the review gets its site from the
                // captured server record.
                serverConnection.CreateReview(ReviewBase.Transitions.ServerStarted, string.Format(ResourceStrings.FromMilliseconds(45162), capture.ServerInstance.ToString(), assemblyName.Version.ToString(), downtime), capture.ApplyReviewDetails);
                // A successful start-up review clears any cached ServerOffline warning for this
                // server.
                WarningCache.Instance.Remove(ServerWarning.Create(capture.ServerInstance, WarningType.ServerOffline));
            }
            catch (Exception error)
            {
                Log.WriteException(LogLevel.CRITICAL, error, ResourceStrings.FromMilliseconds(45221));
            }
        }


        /// <summary>
        /// Periodic re-sync in run mode. Failures were already logged and rethrown by
        /// SyncServerInstance, and they are swallowed here so no exception escapes the timer
        /// callback.
        /// </summary>
        private void OnTimer(object state)
        {
            try
            {
                SyncServerInstance(true);
            }
            catch
            {
            }
        }


        public void Dispose()
        {
            timer.Dispose();
        }

        /// <summary>
        /// Holds the server record so that the review callback can reach it after
        /// CreateStartupReview hands the callback on.
        /// </summary>
        private sealed class ReviewCapture
        {
            public ServerInstance ServerInstance;

            internal void ApplyReviewDetails(Review review)
            {
                // Requires ServerInstance and its Site to be set; the review takes its SiteId from
                // the server's site.
                review.SiteId = ServerInstance.Site.Id;
            }
        }
    }


}
