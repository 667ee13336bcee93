using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using Newtonsoft.Json;
using IXLAVO.Util;


namespace ActionCommands
{
    public class SessionRegistry
    {
        public const string SessionIdKey = "_SESSION_ID_";

        private readonly WebInterfaceServiceSettings _settings;
        private readonly IWebInterfaceEnvironment _sessionReplicator;

		private NonReEntrantTimer _logoutTimer;

        private ConcurrentDictionary<string, WebSession> _sessionIDToSessionMap = new ConcurrentDictionary<string, WebSession>();
        private ConcurrentDictionary<long, WebSession> _operatorIDToSessionMap = new ConcurrentDictionary<long, WebSession>();

        private readonly int _logoutTimerPeriod = 5 * 60 * 1000;  // 5 minutes.

        public SessionRegistry(WebInterfaceServiceSettings wiSettings, IWebInterfaceEnvironment sessionReplicator)
        {
            _settings = wiSettings;
            _sessionReplicator = sessionReplicator;

            _sessionReplicator.OperatorChanged += _sessionReplicator_OperatorChanged;
            _sessionReplicator.StatusChanged += _sessionReplicator_StatusChanged;
            _sessionReplicator.MessageReceived += _sessionReplicator_MessageReceived;

            // The sweep first runs one period after construction, then every five minutes.
            _logoutTimer = new NonReEntrantTimer(LogoutTimerCallback, null, _logoutTimerPeriod, _logoutTimerPeriod);
        }

		private void LogoutTimerCallback(object state)
		{
			// The query is lazy and enumerates the concurrent map while HandleSessionLogout
			// removes entries; ConcurrentDictionary allows this without throwing.
			var toLogout = _sessionIDToSessionMap.Values.Where(session => session.IsExpired);

			foreach (var session in toLogout)
			{
				HandleSessionLogout(session);
			}

			// Sessions just logged out above are no longer in the map, so they are not warned.
			foreach (var session in _sessionIDToSessionMap.Values.Where(IsNearingExpiry))
			{
				session.BroadcastExpiry();
			}
		}

		private bool IsNearingExpiry(WebSession session)
		{
			if (session.IsExpired)
				return false;

			// A session counts as nearing expiry when less than two timer periods (10 minutes)
			// remain, so it is warned on at least one tick before the sweep removes it.
			return (session.ExpiryTimeUtc - DateTime.UtcNow).TotalMilliseconds < _logoutTimerPeriod * 2;
		}

		private void _sessionReplicator_MessageReceived(object sender, TypesChangedEventArgs e)
        {
            // Updates go out to at most four sessions at a time; the call blocks the raising event
            // until every session has been handled.
            Parallel.ForEach(_sessionIDToSessionMap.Values, new ParallelOptions() { MaxDegreeOfParallelism = 4 },
                sessionObject => sessionObject.PushEntityChanges(e.ChangedTypes));
        }

        private void _sessionReplicator_StatusChanged(object sender, GeneratedTimeEventArgs e)
        {
            Parallel.ForEach(_sessionIDToSessionMap.Values, new ParallelOptions() { MaxDegreeOfParallelism = 4 },
                sessionObject => sessionObject.PushReviewUpdates(e));
        }

        private void _sessionReplicator_OperatorChanged(object sender, ControlMessageEventArgs e)
        {
            if (typeof(ClientControlLogoutCommand).IsAssignableFrom(e.Message.ControlAction.GetType()))
            {
                HandleLogout(e.Message.ControlAction as ClientControlLogoutCommand);
            }
        }

        private void HandleLogout(ClientControlLogoutCommand logout)
        {
            //If the logout is targeted at us schedule that logout for the future when the message is received
            Func<IEnumerable<string>> getClientsToLogout = () => logout.ToClientIds
				.Select(id => id.ToString()).Intersect(_sessionIDToSessionMap.Keys, StringComparer.OrdinalIgnoreCase);

            // The deadline is compared in UTC; a deadline already passed is clamped to zero so
            // Task.Delay logs the clients out at once instead of throwing on a negative delay.
            var timeToLogout = logout.LogoutActionDeadline - DateTimeOffset.UtcNow;
            if (timeToLogout < TimeSpan.Zero)
                timeToLogout = TimeSpan.Zero;

			// Only clients with a session in this registry count; if none match, no delayed task
			// is created.
			if (getClientsToLogout().Any())
            {
                //don't bother setting up a timer if we don't have any clients to logout.
                var task = Task.Delay(timeToLogout).ContinueWith(async delay =>
                {
                    await delay;
                    foreach (var clientToLogout in getClientsToLogout())
                        HandleSessionLogout(clientToLogout);
                });
            }
        }

        /// <summary>
        /// Retrieves the operator attached to the current request.
        /// </summary>
        /// <param name="request">The HTTP request to inspect.</param>
        public Operator GetOperator(HttpRequestMessage request)
        {
            var sessionInfo = GetSession(request);

            if (sessionInfo == null)
            {
                return null;
            }

            return sessionInfo.Operator;
        }

        /// <summary>
        /// Retrieves the session object for the current request.
        /// </summary>
        /// <param name="request">The HTTP request object from the current calling operation.</param>
        public WebSession GetSession(HttpRequestMessage request)
        {
            string cookieKeyValue = WebHelpers.GetCookieValue(request, SessionIdKey);

            return GetSessionById(cookieKeyValue);
        }

        /// <summary>
        /// Retrieve the object associated with the SessionID
        /// </summary>
        /// <param name="sessionID">Key for the given client session</param>
        public WebSession GetSessionById(string sessionID)
        {
            if (string.IsNullOrEmpty(sessionID))
            {
                return null;
            }

            WebSession session;
            if (_sessionIDToSessionMap.TryGetValue(sessionID, out session))
            {
                return session;
            }
            return null;
        }

        /// <summary>
        /// Replace the existing session of the same ID with an updated version
        /// </summary>
        /// <param name="session">New or updated session object to track.</param>
        public void UpdateSession(AuthSessionState session)
        {
            string sessionID = session?.SessionID.ToString() ?? throw new ArgumentNullException();

            var sessionObject = GetSessionById(sessionID);

            if (sessionObject != null)
            {
                //If the session object has a different operator than what we're associating it with, discard it and regenerate.
                //(Created from an Anonymous session to an Authenticated session is one simple way to get in this situation).
                if (sessionObject.Operator == null ? session.Operator != null : sessionObject.Operator.ID != session.OperatorId)
                {
                    HandleSessionLogout(sessionObject);
                    sessionObject = null;
                }
            }

            if (sessionObject == null)
            {
                // Only authenticated sessions receive the operator permission; anonymous ones get
                // null.
                if (session.Authenticated)
                {
                    sessionObject = new WebSession(session.SessionID, session.Operator, session.OperatorPermission, _sessionReplicator);
                }
                else
                {
                    sessionObject = new WebSession(session.SessionID, session.Operator, null, _sessionReplicator);
                }
                _sessionIDToSessionMap[sessionID] = sessionObject;
            }

            //add the operator as a key so we can look up sessions by operator as well.
            if (session.Operator == null)
                return;

			// With session protection disabled an operator may hold several sessions, since no
			// operator-to-session entry is kept.
			if (_settings.DisableSessionProtection)
                return; //don't track session IDs used by operators if session protection is disabled.

            // One session per operator: a different earlier session of the same operator is logged
            // out before the new one takes its place.
            if (_operatorIDToSessionMap.TryGetValue(session.OperatorId, out var opSession))
            {
                //If the existing session has a different ID than this, remove the older one so we dong overrun the available session space we have.
                if (opSession.SessionID != sessionObject.SessionID)
                {
                    HandleSessionLogout(opSession);
                }
            }

            _operatorIDToSessionMap[session.OperatorId] = sessionObject; //associate this session ID with this operator.
        }

        /// <summary>
        /// When a session is signed off we need to terminate it.
        /// </summary>
        /// <param name="sessionID">Session ID, must be converted into a string</param>
        public void LogoutSession(string sessionID)
        {
            HandleSessionLogout(sessionID);
        }

        /// <summary>
        /// When we log out the operator associated with a session force it to be logged out.
        /// </summary>
        /// <param name="sessionID">ID of the session to log out</param>
        private void HandleSessionLogout(string sessionID)
        {
            var session = GetSessionById(sessionID);
            if (session == null)
                return;

            HandleSessionLogout(session);
        }

        private void HandleSessionLogout(WebSession session)
        {
            if (session == null)
            {
                return;
            }

            // The session leaves the lookup map before logout and close, so requests arriving
            // meanwhile no longer find it.
            _sessionIDToSessionMap.TryRemove(session.SessionID.ToString(), out var _);

            _sessionReplicator.Logout(session);

            session.CloseSession();
		}

		/// <summary>
		/// Refreshes the expiry of a session, or logs it out if it has already expired.
		/// </summary>
		/// <param name="session"></param>
		public void TouchSession(WebSession session)
		{
			if (session == null)
				return;

			if (session.IsExpired)
			{
				HandleSessionLogout(session);
				return;
			}

			// The last activity time is read before RefreshExpiry, because the check below needs
			// the value from before this touch.
			var lastActivityTime = session.LastActivityUtc;
            session.RefreshExpiry();

			//only report the session when it had no activity within the last minute.
			if (DateTime.UtcNow - lastActivityTime <= TimeSpan.FromMinutes(1))
			{
				return;
			}

			_sessionReplicator.EndSession(session);
		}
	}
}
