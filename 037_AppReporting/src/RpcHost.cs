/*
 * Hosts an RPC server on port 44000 of every local IPv4 address and registers providers for the
 * login, client services and licensing interfaces. Each accepted connection gets an
 * OperatorContext2 as its user session, which the client services and licensing providers later
 * cast back to check the login before they hand out a service. Start creates a timer that, every
 * 30 seconds, writes bandwidth summaries and last activity for live sessions into ClientConnection
 * rows. Stop disposes that timer, if there is one, and then stops the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.RPC;
using IXLAVO.RPC.Server;
using IXLAVO.Util;

namespace App.Reporting
{
    public sealed class RpcHost
    {
        /// <summary>
        /// Set once by the constructor through InitialiseEndPoint, and used by Start as the listen
        /// address.
        /// </summary>
        private EndPoint endPoint;

        private RPCServer server = new RPCServer();

        /// <summary>
        /// Stays null until Start gets as far as creating it.
        /// </summary>
        private NonReEntrantTimer connectionMonitorTimer;

        /// <summary>
        ///     The end point to listen on
        /// </summary>
        public EndPoint ListenEndPoint
        {
            get
            {
                return endPoint;
            }
        }

        /// <summary>
        ///     The internal RPCServer instance
        /// </summary>
        public RPCServer RpcServer
        {
            get
            {
                return server;
            }
        }

        /// <summary>
        /// The login provider is the only one here with no login check. Client services returns the
        /// shared ClientServicesManager instead of a new object, while licensing builds a new
        /// service for each request.
        /// </summary>
        public RpcHost()
        {
            InitialiseEndPoint();
            server.ConnectionAccepted += new EventHandler<ConnectionAcceptedEventArgs>(OnConnectionAccepted);
            server.AddInterfaceInstanceProvider<ILogin>(new ServiceInstantiator(delegate (IHostSession hostSession, object[] args)
            {
                return new LoginService();
            }));
            server.AddInterfaceInstanceProvider<IClientServicesProvider>(new ServiceInstantiator(delegate (IHostSession hostSession, object[] args)
            {
                // If any check in PrepareClientServices throws, the manager is not returned.
                PrepareClientServices(hostSession);
                return ServerApplication.Current.ClientServicesManager;
            }));
            server.AddInterfaceInstanceProvider<ILicensingServices>(new ServiceInstantiator(CreateLicensingService));
        }

        /// <summary>
        ///     Starts the server
        /// </summary>
        public void Start()
        {
            try
            {
                Log.Write(LogLevel.Info, StringPool.ReadString(8190), endPoint);
                server.ConnectionLogDumpFrequency = TimeSpan.FromMinutes(2.0);
                server.Start(endPoint);
                Log.Write(LogLevel.Debug, StringPool.ReadString(8251), endPoint);
                Console.WriteLine(StringPool.ReadString(8310));
                connectionMonitorTimer = new NonReEntrantTimer(UpdateConnectionStatistics, StringPool.ReadString(8343), null, -1);
                connectionMonitorTimer.ChangePeriod(30000);
            }
            catch (Exception ex)
            {
                // After logging, a Server_Crash health event is raised and the exception is
                // rethrown so the caller still sees the failure.
                Log.WriteException(LogLevel.Error, ex, StringPool.ReadString(8386), endPoint);
                Singletons.HealthMonitorService.Instance.HandleHealthEvent(HealthMonitorLogEventTypes.Server_Crash);
                throw;
            }
        }

        /// <summary>
        /// Returns without doing anything unless the database is connected. It loads only those
        /// ClientConnection rows whose ID matches a live session ID. Per-row failures are swallowed
        /// so that one bad row does not stop the others, and the outer catch keeps any exception
        /// out of the timer callback.
        /// </summary>
        private void UpdateConnectionStatistics(object state)
        {
            try
            {
                if (ServerApplication.Current.DatabaseState != ServerApplication.DatabaseStatus.CONNECTED)
                {
                    return;
                }
                using (ISession session = ServerApplication.Current.GetDatabaseSession())
                {
                    // ToDictionary throws on a duplicate SessionID, and the outer catch then drops
                    // the whole update for that tick.
                    var diagnostics = OperatorContext2.Sessions.Values.ToList().ToDictionary((IHostSession hostSession) => hostSession.SessionID, (IHostSession hostSession) => hostSession.ConnectionDiagnosticInfo);
                    List<Guid> connectionIds = diagnostics.Keys.ToList();
                    foreach (ClientConnection connection in session.CreateLinqQuery<ClientConnection>().Where((ClientConnection c) => connectionIds.Contains(c.ID)).ToList())
                    {
                        try
                        {
                            IConnectionDiagnostics connectionDiagnosticInfo = diagnostics[connection.ID];
                            // Elapsed time is cut to whole seconds. For example, 3000 received
                            // plus 6000 sent bytes over 30 seconds gives 300 bytes per second. A
                            // connection younger than one second reports 0 instead of dividing by
                            // zero.
                            ulong elapsedSeconds = (ulong)(DateTimeOffset.Now - connectionDiagnosticInfo.TimeStarted).TotalSeconds;
                            ulong bytesPerSecond = (elapsedSeconds > 0) ? (ulong)(connectionDiagnosticInfo.RxCount + connectionDiagnosticInfo.TxCount) / elapsedSeconds : 0UL;
                            connection.BandwidthSummary = TS.TranslateFS(StringPool.ReadString(8483), Misc.SmartFormatBytes(bytesPerSecond), Misc.SmartFormatBytes((ulong)connectionDiagnosticInfo.RxCount), Misc.SmartFormatBytes((ulong)connectionDiagnosticInfo.TxCount), Misc.GetPrettyDate(connectionDiagnosticInfo.TimeLastReceived.LocalDateTime), Misc.GetPrettyDate(connectionDiagnosticInfo.TimeStarted.LocalDateTime));
                            connection.LastActivity = connectionDiagnosticInfo.TimeLastReceived;
                            session.Save(connection);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        internal void Stop()
        {
            // The null-conditional covers a Stop that comes without a successful Start.
            connectionMonitorTimer?.Dispose();
            server.Stop();
        }

        private void InitialiseEndPoint()
        {
            endPoint = new IPEndPoint(IPAddress.Any, 44000);
        }

        private void OnConnectionAccepted(object sender, ConnectionAcceptedEventArgs e)
        {
            Log.Write(LogLevel.Debug, StringPool.ReadString(8594), e.LocalEndpoint, e.RemoteEndpoint);
            // VerifyLoggedIn and PrepareClientServices rely on this cast type.
            e.Session.UserSession = new OperatorContext2(e.Session);
        }

        private void VerifyLoggedIn(IHostSession hostSession)
        {
            ((OperatorContext2)hostSession.UserSession).VerifyLoggedIn();
        }

        /// <summary>
        /// The checks run in this order: logged in, activation valid, product type allowed for the
        /// client application type. A seat is claimed only after all of them pass, and reserved
        /// seats are ignored.
        /// </summary>
        private static void PrepareClientServices(IHostSession hostSession)
        {
            OperatorContext2 context = (OperatorContext2)hostSession.UserSession;
            context.VerifyLoggedIn();
            ServerApplication.Current.LicenseManager.ValidateActivation();
            ServerApplication.Current.LicenseManager.RequireProductType(context.ClientApplicationType);
            context.ClaimSeat(IXLAVO.Integriti.SharedTypes.LoginParameters.ReservedSeatBehaviours.Ignore);
        }

        private object CreateLicensingService(IHostSession hostSession, object[] args)
        {
            VerifyLoggedIn(hostSession);
            return new LicensingService();
        }
    }
}
