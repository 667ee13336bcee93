using System;
using System.Collections.Concurrent;
using System.Security;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.ORM;
using IXLAVO.RPC;
using IXLAVO.RPC.Server;
using IXLAVO.Util;
using Singletons;

namespace App.Reporting
{
    /// <summary>
    /// The signed-in state of one RPC client connection, kept as its host session's UserSession
    /// (RpcHost sets it when the connection is accepted): the operator, the operator's cached
    /// permissions and the client's details. The context of the call being served is OperatorContext.
    /// </summary>
    public sealed class OperatorContext2
    {
        /// <summary>The open client connections by session ID.</summary>
        public static readonly ConcurrentDictionary<Guid, IHostSession> Sessions = new ConcurrentDictionary<Guid, IHostSession>();

        public OperatorContext2(IHostSession hostSession)
        {
            HostSession = hostSession;
            Sessions[hostSession.SessionID] = hostSession;
            hostSession.SessionClosed += (sender, e) => Sessions.TryRemove(hostSession.SessionID, out _);
        }

        /// <summary>The context of the connection whose call the current thread serves; null off an RPC call.</summary>
        public static OperatorContext2 OperatorContext => IXLAVO.RPC.Util.GetCurrentHostSession()?.UserSession as OperatorContext2;

        public static bool IsAvailable => OperatorContext != null;

        public static bool IsLoggedIn => OperatorContext?.CurrentOperator != null;

        public IHostSession HostSession { get; }

        /// <summary>Handed to the client with the server information.</summary>
        public Guid Nonce { get; } = Guid.NewGuid();

        public Operator CurrentOperator { get; private set; }

        public AclFilterBuilder Permissions { get; private set; }

        public long OperatorId => CurrentOperator?.ID ?? 0;

        public Actor Actor => CurrentOperator?.Actor;

        public ClientApplicationType ClientApplicationType { get; private set; }

        public string ClientHostName { get; private set; }

        /// <summary>The client's UI culture, from the culture name it signs in with (011 sends CultureInfo.CurrentUICulture.Name).</summary>
        public System.Globalization.CultureInfo ClientLanguage { get; private set; }

        /// <summary>
        /// Signs the operator in on this connection; on success the operator and its permissions
        /// are kept for the connection's later calls.
        /// </summary>
        public LoginResult Authenticate(LoginParameters parameters)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                LoginResult result = AclFilterBuilder.Login(session, parameters, ServerApplication.Current.DbManager, HostSession.SessionID);
                if (result.Result == LoginResult.AuthenticationResult.Success)
                {
                    var permissions = new AclFilterBuilder((ISessionProvider)ServerApplication.Current.DbManager);
                    permissions.LoadForOperator(session, result.MatchingOperator);
                    Permissions = permissions;
                    CurrentOperator = result.MatchingOperator;
                    ClientApplicationType = parameters.ApplicationType;
                    ClientHostName = parameters.ClientHostName;
                    ClientLanguage = string.IsNullOrEmpty(parameters.ClientLanguageName) ? null : System.Globalization.CultureInfo.GetCultureInfo(parameters.ClientLanguageName);
                }
                return result;
            }
        }

        public void VerifyLoggedIn()
        {
            if (CurrentOperator == null)
                throw new SecurityException(TS.Translate("Not logged in"));
        }

        /// <summary>Calls for this connection must come on its own RPC thread and after sign-in.</summary>
        public void ValidateInvokingThread()
        {
            if (IXLAVO.RPC.Util.GetCurrentHostSession() != HostSession)
                throw new SecurityException(TS.Translate("Call made outside the client's session"));
            VerifyLoggedIn();
        }

        /// <summary>Records the connection and takes a licensed client seat for it.</summary>
        public void ClaimSeat(LoginParameters.ReservedSeatBehaviours reservedSeatBehaviour)
        {
            ClientConnection clientConnection = new ClientConnection(HostSession.SessionID)
            {
                HostName = ClientHostName,
                Site = ServerApplication.Current.DbManager.ServerInstance.Site,
                ApplicationType = ClientApplicationType,
                IPAddress = HostSession.RemoteEndpoint?.ToString(),
                Server = ServerApplication.Current.DbManager.ServerInstance,
                LoggedInOperator = CurrentOperator,
                StartTime = DateTimeOffset.Now,
                LastActivity = DateTime.UtcNow
            };
            ServerApplication.Current.LicenseManager.ScheduleSeatCheck(clientConnection, false, reservedSeatBehaviour);
        }

        /// <summary>Signs the operator out and frees the connection's seat.</summary>
        public void Logout()
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                session.Delete<ClientConnection>(HostSession.SessionID);
            }
            CurrentOperator = null;
            Permissions = null;
        }
    }
}
