/*
 * Bridges server-side messaging to one client session: the constructor subscribes to the database
 * manager's message stream, and MessagingServices_MessageReceived routes each message by type to
 * the public events or to lockdown and logout handling. Workstation changes rebuild the cached set
 * of lockdown input IDs, while input state changes touching those IDs trigger a lookup that raises
 * a lockdown message for the affected workstations. Both updates run through two-second throttled
 * actions. A 30-second timer drives the heartbeat, and a replaceable cancellation source governs
 * any pending forced disconnect. Dispose unhooks all of this.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using IXLAVO.RPC.Server;
using IXLAVO.Util;

namespace App.Reporting
{
    using ChangeType = IXLAVO.ORM.ChangeType;
    /// <summary>
    /// Per-session notifier; the session closing or Dispose cancels any scheduled forced
    /// disconnect.
    /// </summary>
    public sealed class SessionNotifier : INotificationServices
    {
        /// <summary>
        /// Deadline after which a tick with no Heartbeat subscribers closes the connection; each
        /// tick that does not close pushes it a minute ahead.
        /// </summary>
        private DateTimeOffset _lastHeartbeat;
        #region Events
        /// <inheritdoc />
        public event EventHandler<NotificationEventArgs> NotificationReceived;

        /// <inheritdoc />
        public event EventHandler<TaskProgressEventArgs> TaskProgress;

        /// <inheritdoc />
        public event EventHandler<PuppetMasterEventArgs> ClientControlMessageReceived;

        /// <inheritdoc />
        public event EventHandler<ClientControlCommandEventArgs> ClientControlCommandReceived;

        /// <inheritdoc />
        public event EventHandler<EventArgs<bool>> SystemWarningChanged;

        /// <inheritdoc />
        public event EventHandler Heartbeat;
        #endregion
        private readonly NonReEntrantTimer _timer;
        /// <summary>
        /// Replaced on every logout command so that only the most recent forced logout can still
        /// fire.
        /// </summary>
        private CancellationTokenSource _cancellationTokenSource;
        private readonly ThrottledAction _lockdownUpdate;
        private readonly ThrottledAction _inputStateUpdate;

        //Events we might be looking out for
        private HashSet<long> _inputStateChangeIds = new HashSet<long>();
        /// <summary>
        /// IDs of every input referenced as a LockDownInput by some workstation; rebuilt as a whole
        /// new set rather than edited in place.
        /// </summary>
        private HashSet<long> _lockDownInputIds = new HashSet<long>();

        private IHostSession HostSession { get; }

        #region Construction

        public SessionNotifier(IHostSession session)
        {
            _cancellationTokenSource = new CancellationTokenSource();
            _lockdownUpdate = new ThrottledAction(TimeSpan.FromSeconds(2));
            _inputStateUpdate = new ThrottledAction(TimeSpan.FromSeconds(2));

            HostSession = session;
            HostSession.SessionClosed += HostSession_SessionClosed;

            // Same query as LockdownInputUpdate; the set must be filled before messages arrive, or
            // no input state change would match. ToList runs the query before the IDs are read and
            // de-duplicated in memory.
            using (ISession session2 = ServerApplication.Current.GetDatabaseSession())
                _lockDownInputIds = new HashSet<long>(session2
                    .CreateLinqQuery<Workstation>()
                    .Where(x => x.LockDownInput != null)
                    .Select(x => x.LockDownInput)
                    .ToList()
                    .Select(x => x.ID)
                    .Distinct());

            //Register for messages.
            ((BaseDBManager)ServerApplication.Current.DbManager).MessagingServices.MessageReceived += MessagingServices_MessageReceived;

            // Created with a period of -1, then given a 30000 ms period; the deadline starts a
            // minute ahead, so the first tick at 30 seconds cannot close the session.
            _timer = new NonReEntrantTimer(TimerTick, "TimerNotifications", null, -1);
            _timer.ChangePeriod(30000);
            _lastHeartbeat = DateTimeOffset.Now.AddMinutes(1);
        }
        #endregion

        #region Methods

        private void OnNotificationReceived(NotificationMessage message)
        {
            NotificationReceived?.Invoke(this, new NotificationEventArgs(message.Type, message.ControllerID,
                message.Message, message.Detail));
        }

        private void OnTaskProgress()
        {
            TaskProgress?.Invoke(this, null);
        }

        private void OnClientControlMessageReceived(PuppetMasterMessage message)
        {
            ClientControlMessageReceived?.Invoke(this, new PuppetMasterEventArgs(message));
        }

        private void OnClientControlCommandReceived(ClientControlCommand command)
        {
            ClientControlCommandReceived?.Invoke(this, new ClientControlCommandEventArgs(command));
        }

        private void OnSystemWarningChanged(bool value)
        {
            SystemWarningChanged?.Invoke(this, new EventArgs<bool>(value));
        }

        /// <summary>
        /// Pushes the heartbeat deadline forward and raises the heartbeat. If nobody listens to the heartbeat
        /// and the deadline has passed, the current client connection is closed instead.
        /// </summary>
        private void TimerTick(object _)
        {
            try
            {
                // Closing happens only when no one subscribes and over a minute has passed since
                // the deadline was last set. For example, a tick delayed to 70 seconds after the
                // previous one finds the deadline past.
                if (Heartbeat == null)
                {
                    if (_lastHeartbeat < DateTimeOffset.Now)
                    {
                        var context = OperatorContext2.OperatorContext;
                        Log.Write(LogLevel.Warning,
                            "Timed out client at user request. User={0}, ProductType={1}, RemoteEndpoint={2}",
                            context.CurrentOperator, Misc.Description(context.ClientApplicationType),
                            context.HostSession.RemoteEndpoint);
                        // Return skips resetting the deadline, so the connection closes without
                        // raising a heartbeat.
                        context.HostSession.CloseConnection();
                        return;
                    }
                }

                _lastHeartbeat = DateTimeOffset.Now.AddMinutes(1);
                Heartbeat?.Invoke(this, null);
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.Warning, ex, "Exception in client control heartbeat timer tick");
                // Any failure in the tick also ends the session; the null checks let this path run
                // even with no operator context.
                OperatorContext2.OperatorContext?.HostSession?.CloseConnection();
            }
        }

        private void MessagingServices_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            if (e.Message is DataChangedMessage dbMessage)
            {
                OnDataChangedMessage(dbMessage);
            }

            else if (e.Message is NotificationMessage notificationMessage)
            {
                OnNotificationReceived(notificationMessage);
            }

            else if (e.Message is PuppetMasterMessage puppetMasterMessage)
            {
                OnClientControlMessageReceived(puppetMasterMessage);
            }

            else if (e.Message is ClientControlMessage controlMessage)
            {
                // Control messages go out to all notifiers; only those listing this session's ID
                // are acted on.
                if (!controlMessage.ControlAction.ToClientIds.Contains(HostSession.SessionID))
                    return;

                OnClientControlCommandReceived(controlMessage.ControlAction);
                OnClientControlMessage(controlMessage);
            }
        }

        void OnClientControlMessage(ClientControlMessage message)
        {
            // IsAssignableFrom also lets subclasses of the logout command through.
            if(typeof(ClientControlLogoutCommand).IsAssignableFrom(message.ControlAction.GetType()))
                OnLogoutCommandReceived(message.ControlAction as ClientControlLogoutCommand);
        }

        void OnLogoutCommandReceived(ClientControlLogoutCommand logoutCommand)
        {
            Log.Write(LogLevel.Act, string.Format("Rejected client control logout received. {0}contextID={1}",
                logoutCommand.ForceLogout ? "forcedLogout=1, " : "", HostSession.SessionID));
            
            // Cancelling first stops a forced close scheduled by an earlier command; a non-forced
            // logout therefore also revokes it.
            _cancellationTokenSource.Cancel();
            _cancellationTokenSource = new CancellationTokenSource();
            // Clamped at zero, so a deadline 5 seconds ahead delays 6 seconds, and one already
            // past delays 1 second.
            var timeToLive = logoutCommand.LogoutActionDeadline - DateTimeOffset.UtcNow;
            timeToLive = timeToLive > TimeSpan.Zero ? timeToLive : TimeSpan.Zero;
            if (logoutCommand.ForceLogout)
                Task.Delay(timeToLive + TimeSpan.FromSeconds(1), _cancellationTokenSource.Token)
                    .ContinueWith(async delayTask =>
                    {
                        // When the token is cancelled, awaiting the delay throws, so
                        // CloseConnection is never reached.
                        await delayTask;
                        HostSession.CloseConnection();
                    });
        }

        private void OnDataChangedMessage(DataChangedMessage message)
        {
            // A workstation change may add or remove lockdown inputs, so the ID set is refreshed
            // through the throttle and nothing else is checked.
            if (typeof(Workstation).IsAssignableFrom(message.EntityType))
            {
                _lockdownUpdate.Debounce(LockdownInputUpdate, false);
                return;
            }

            // Input states are tracked only while some workstation has a lockdown input and the
            // message touches at least one of them. All identities in the message are queued, and
            // InputLockdownUpdate later intersects them with the set.
            if (_lockDownInputIds.Any() != false)
                if (typeof(InputState).IsAssignableFrom(message.EntityType))
                    if (message.Identities.Any(x => _lockDownInputIds.Contains((long)x)))
                    {
                        foreach (var identity in message.Identities)
                            _inputStateChangeIds.Add((long)identity);

                        _inputStateUpdate.Debounce(InputLockdownUpdate, false);
                        return;
                    }

            // True only for an inserted warning; updates and deletes report false.
            if (typeof(SystemWarning).IsAssignableFrom(message.EntityType))
                OnSystemWarningChanged(message.ChangeType == ChangeType.Insert);
        }

        private void InputLockdownUpdate()
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                // Takes the queued IDs and installs a fresh set, so IDs arriving during the query
                // wait for the next run.
                HashSet<long> changeIds = _inputStateChangeIds;
                _inputStateChangeIds = new HashSet<long>();

                List<long> inputsInLockdown = new List<long>();
                var candidates = (changeIds.Intersect(_lockDownInputIds)).ToList();
                foreach (var inputState in session.CreateLinqQuery<InputState>()
                             .Where(x => candidates.Contains(x.ID)).ToList())
                {
                    // An input counts as in lockdown when its summary hint shows any intensity
                    // other than Normal.
                    if (inputState.SummaryDisplayHint(inputState.Entity).Intensity != StatusIntensity.Normal)
                        inputsInLockdown.Add(inputState.ID);
                }

                if (inputsInLockdown.Any())
                {
                    // Resolves the workstations whose lockdown input is one of those IDs. Their
                    // host names are raised locally through ClientControlMessageReceived with
                    // EnterLockDownMode set, not broadcast.
                    var affectedWorkstations = session.CreateLinqQuery<Workstation>().Where(x => inputsInLockdown.Contains(x.LockDownInput.ID));
                    var affectedWorkstationNames = affectedWorkstations.Select(x => x.HostName).ToList();

                    OnClientControlMessageReceived(new PuppetMasterMessage(affectedWorkstationNames, new List<long>(), new List<Guid>())
                                                       {EnterLockDownMode = true});
                }
            }
        }

        private void LockdownInputUpdate()
        {
            // Replaces the whole set, matching the constructor's load.
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
                _lockDownInputIds = new HashSet<long>(session
                    .CreateLinqQuery<Workstation>()
                    .Where(x => x.LockDownInput != null)
                    .Select(x => x.LockDownInput)
                    .ToList()
                    .Select(x => x.ID)
                    .Distinct());
        }

        void HostSession_SessionClosed(object sender, System.EventArgs e)
        {
            _cancellationTokenSource.Cancel();
        }

        public void SendClientControlCommand(ClientControlCommand controlAction)
        {
            // The caller's permission is checked before anything is broadcast. Without it a
            // SecurityException with translated text is thrown.
            if (!OperatorContext2.OperatorContext.Permissions.CheckFeaturePermissions(x => x.CanForceCloseClientConnections))
                throw new SecurityException(
                    TS.TranslateFS("User does not have permission to issue force close commands"));

            // Recipients filter on the control action's client IDs in
            // MessagingServices_MessageReceived.
            var clientControlMessage = new ClientControlMessage
            {
                ToClientIds = controlAction.ToClientIds,
                ControlAction = controlAction,  
            };
            
            ((BaseDBManager)ServerApplication.Current.DbManager).MessagingServices.BroadcastMessage(clientControlMessage);
        }

        public void Dispose()
        {
            // Stops the timer first so no tick runs during teardown. The cancellation then stops a
            // pending forced close, and the throttled actions are disposed last.
            _timer.Dispose();
            ((BaseDBManager)ServerApplication.Current.DbManager).MessagingServices.MessageReceived -= MessagingServices_MessageReceived;
            HostSession.SessionClosed -= HostSession_SessionClosed;
            _cancellationTokenSource.Cancel();
            _lockdownUpdate.Dispose();
            _inputStateUpdate.Dispose();
        }
        #endregion
    }
}
