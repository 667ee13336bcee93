/*
 * Runs a client login to a server on a background task, checks for client updates along the way,
 * and raises progress to subscribers. Login and the two restart methods each cancel the current
 * LoginSession and start a new one, all under a shared lock. A replaced session keeps running only
 * until its next Cancel() checkpoint throws. Until then its progress reports and its TryConnect
 * call are dropped, because IsRunningOnOwnTask fails. The session task resolves host candidates,
 * connects, and fetches update info from the newest interface the server answers.
 * OnUpdateCheckCompleted then prompts through the injected delegate, and the task authenticates
 * and hands the connection to TryConnect, which initializes the parent ClientSession.
 * GetServerInformationAsync uses its own temporary connection and touches no session state.
 */
using IXLAVO.AutoUpdate;
using IXLAVO.Integriti.SharedTypes;
using IXLAVO.Integriti.SharedTypes.Exceptions;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Logging;
using IXLAVO.RPC;
using IXLAVO.Util;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security;
using System.Security.Authentication;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Singletons
{
    /// <summary>
    /// Layer on <see cref="IR.RPC.ClientRPCConnection" />.
    /// </summary>
    public class AutoUpdateClient
    {
        #region Fields

        /// <summary>
        /// Receives Initialize with the authenticated connection and settings from TryConnect.
        /// </summary>
        private ClientSession _parent;
        /// <summary>
        /// The current login attempt, replaced under _lockObject by each login call. HasNoSession
        /// and both two-factor restarts dereference it without a null check, so they expect Login
        /// to have run first.
        /// </summary>
        private LoginSession _connectTaskRunner;
        /// <summary>
        /// When null, OnUpdateCheckCompleted logs and returns before any prompt or update start.
        /// </summary>
        private Func<string, string, MessageBoxButtons, DialogResult> _messageBoxFunc;
        /// <summary>
        /// Optional. When set, RunAsTask invokes it on an STA thread after a successful connect and
        /// fails the login if it throws.
        /// </summary>
        private StartupNotifier _startupNotifier;
        /// <summary>
        /// Guards swapping _connectTaskRunner against the session checks in ReportProgress and
        /// TryConnect.
        /// </summary>
        private object _lockObject = new object();

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="startupNotifier"></param>
        public AutoUpdateClient(ClientSession parent, StartupNotifier startupNotifier = null)
        {
            _parent = parent;
            this._startupNotifier = startupNotifier;
        }

        #endregion

        #region Properties

        /// <summary>
        /// True when the current session was started with a non-empty two-factor backup code, as
        /// LoginWithBackupCode sets it.
        /// </summary>
        public bool HasNoSession => !string.IsNullOrEmpty(_connectTaskRunner.TwoFactorAuthBackupCode);

        /// <summary>
        /// Gets the underlying <see cref="IR.RPC.ClientRPCConnection" />.
        /// </summary>
        public ClientRPCConnection Connection { get; private set; }

        #endregion

        #region Events

        /// <summary>
        /// Raised when the login progress changes.
        /// </summary>
        public event EventHandler<ProgressEventArgs> ProgressChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Starts an asynchronous login to a server.
        /// Only one login task can be active at a time.
        /// </summary>
        /// <param name="settings"></param>
        public void Login(ClientSettings settings)
        {
            // Holding the lock across cancel and replace means TryConnect and ReportProgress see
            // either the old, cancelled session or the new one, never a half-swapped field.
            lock (_lockObject)
            {
                Cancel();
                _connectTaskRunner = new LoginSession(this, settings);
                // The task is started only after the field is assigned, so its own checks compare
                // against the stored session.
                _connectTaskRunner.Start();
            }
        }

        /// <summary>
        /// Restarts the login with a two factor authentication code.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="code"></param>
        public void LoginWithTwoFactorCode(ClientSettings settings, string code)
        {
            lock (_lockObject)
            {
                // Read before Cancel so the restarted session reuses the OAuth code. Because
                // OAuthAuthorisationCode is then not null, RunAsTask skips the authorize step.
                string oAuthAuthorisationCode = _connectTaskRunner.OAuthAuthorisationCode;
                Cancel();
                _connectTaskRunner = new LoginSession(this, settings)
                {
                    TwoFactorAuthCode = code,
                    OAuthAuthorisationCode = oAuthAuthorisationCode
                };
                _connectTaskRunner.Start();
            }
        }

        /// <summary>
        /// Restarts the login with a two factor authentication backup code.
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="backupCode"></param>
        public void LoginWithBackupCode(ClientSettings settings, string backupCode)
        {
            lock (_lockObject)
            {
                // Same carry-over as the two-factor restart. The backup code also makes
                // HasNoSession true for the new session.
                string oAuthAuthorisationCode = _connectTaskRunner.OAuthAuthorisationCode;
                Cancel();
                _connectTaskRunner = new LoginSession(this, settings)
                {
                    TwoFactorAuthBackupCode = backupCode,
                    OAuthAuthorisationCode = oAuthAuthorisationCode
                };
                _connectTaskRunner.Start();
            }
        }

        /// <summary>
        /// Only flags the current session as cancelled and does not wait for it. Its task stops at
        /// its next Cancel() checkpoint by throwing OperationCanceledException.
        /// </summary>
        internal void Cancel()
        {
            lock (_lockObject)
            {
                if (_connectTaskRunner != null)
                {
                    _connectTaskRunner.Abort();
                }
            }
        }

        /// <summary>
        /// Not locked. The login task reads the delegate in OnUpdateCheckCompleted,
        /// UpdateAvailableDismiss and CheckClientVersion.
        /// </summary>
        internal void SetMessageBoxPrompt(Func<string, string, MessageBoxButtons, DialogResult> newMessageBoxFunc)
        {
            _messageBoxFunc = newMessageBoxFunc;
        }

        /// <summary>
        /// Runs on the login task after update data is fetched and before the login handler is
        /// requested. Cancelling here stops the login at RunAsTask's next checkpoint.
        /// </summary>
        private void OnUpdateCheckCompleted(UpdateRequestResponseV3 newUpdate,
            ClientRPCConnection rpcConnection)
        {
            var newUpdateVersion = newUpdate.ProductVersion;
            // && binds tighter than ||. So this returns when neither kind of update is required,
            // and also whenever no prompt delegate is set, whatever is required.
            if (!newUpdate.RequiresUpdate && !newUpdate.RequiresDotNetUpdate || _messageBoxFunc == null)
            {
                Log.Write(LogLevel.Error, ResourceStrings.ReadString(7201), Application.ProductName, newUpdateVersion);
                return;
            }

            // A refusal reports failure while the session is still live, then cancels it.
            // Execution still continues into the .NET check below.
            if (newUpdate.RequiresUpdate)
            {
                switch (UpdateAvailableDismiss(newUpdate, newUpdateVersion, rpcConnection))
                {
                    case DialogResult.OK:
                    case DialogResult.Yes:
                        break;
                    default:
                        // Reported before Cancel, because ReportProgress drops messages once the
                        // session is cancelled.
                        _connectTaskRunner.ReportProgress(1, 1,
                            TS.Translate(ResourceStrings.ReadString(7244)), ProgressEventArgs.ProgressStatus.CompletedFail);
                        Cancel();
                        break;
                }
            }

            // Only Cancel counts as a refusal. OK, including the OK that CheckClientVersion
            // returns when it shows no prompt, lets the login go on.
            if (newUpdate.RequiresDotNetUpdate && DialogResult.Cancel == CheckClientVersion(newUpdate))
            {
                _connectTaskRunner.ReportProgress(1, 1,
                    TS.Translate(ResourceStrings.ReadString(7299)),
                    ProgressEventArgs.ProgressStatus.CompletedFail);
                Cancel();
                return;
            }
        }

        /// <summary>
        /// Returns the user's answer, starting an update from one of the paths below.
        /// </summary>
        private DialogResult UpdateAvailableDismiss(UpdateRequestResponseV3 newUpdate, string newVersion,
            ClientRPCConnection rpcConnection)
        {
            DialogResult r;
            // With a blank version, the prompt shows the blank version. A Yes starts the update
            // with an empty host and the default listen port.
            if (string.IsNullOrWhiteSpace(newVersion))
            {
                r = _messageBoxFunc(string.Format(ResourceStrings.ReadString(7356), Application.ProductName, newVersion),
                    TS.Translate(ResourceStrings.ReadString(7244)), MessageBoxButtons.YesNo);
                if (r == DialogResult.Yes)
                {
                    UpdateUtil.InitiateClientUpdate(newVersion, "", UpdateUtil.DEFAULT_LISTEN_PORT);
                }
            }
            else
            {
                // When this local configuration flag is true, an update is started from the
                // session's host and port before the user is asked. A Yes below then starts
                // another from the connection's endpoint.
                if (Configuration.Load(Configuration.LocalPath).Get<bool>(ResourceStrings.ReadString(6655), false))
                {
                    UpdateUtil.InitiateClientUpdate(newVersion, _connectTaskRunner.RemoteHost, _connectTaskRunner.Port);
                }

                r = _messageBoxFunc(string.Format(ResourceStrings.ReadString(7676), Application.ProductName, newVersion),
                    TS.Translate(ResourceStrings.ReadString(7244)), MessageBoxButtons.YesNo);
                if (r == DialogResult.Yes)
                {
                    // Casts RemoteEndPoint to IPEndPoint to take the address and port of the
                    // endpoint actually connected. These may differ from the configured host name.
                    UpdateUtil.InitiateClientUpdate(newVersion,
                        ((IPEndPoint)rpcConnection.RemoteEndPoint).Address.ToString(),
                        ((IPEndPoint)rpcConnection.RemoteEndPoint).Port);
                }
            }

            return r;
        }

        private DialogResult CheckClientVersion(UpdateRequestResponseV3 newUpdate)
        {
            // Version.Parse throws on a malformed string. That happens before the try, so the
            // registry is left unchanged in that case.
            Version serverVersion = Version.Parse(newUpdate.ProductVersion);
            Version localVersion = Version.Parse(Application.ProductVersion);
            // Both stored values are read with an empty default. An empty value becomes new
            // Version(), that is 0.0.
            var autoUpdateClientVersion = Utilities.RegistryHelper2.GetOrSetValue(Registry.CurrentUser, RegistryKeys.ClientSettingsPath,
                ResourceStrings.ReadString(8026), string.Empty).ToString();
            var prevClientVersion = Utilities.RegistryHelper2.GetOrSetValue(Registry.CurrentUser, RegistryKeys.ClientSettingsPath,
                ResourceStrings.ReadString(8065), string.Empty).ToString();
            var expectedInstallerVersion = string.IsNullOrEmpty(autoUpdateClientVersion) ? new Version() : Version.Parse(autoUpdateClientVersion);
            var prevExpectedInstallerVersion =
                string.IsNullOrEmpty(prevClientVersion) ? new Version() : Version.Parse(prevClientVersion);

            try
            {
                // Skips the prompt when this server/local pair matches the one stored last time.
                // Example: server 2.1, local 2.0, empty registry. Since 2.1 ≠ 0.0 and 2.1 > 2.0,
                // the first prompt is shown, and the finally stores 2.1 and 2.0. The next login
                // with the same versions then returns OK without asking. Equal server and local
                // versions never prompt.
                if (!serverVersion.Equals(expectedInstallerVersion) ||
                    !localVersion.Equals(prevExpectedInstallerVersion))
                {
                    if (serverVersion > localVersion)
                    {
                        return _messageBoxFunc(
                            string.Format(ResourceStrings.ReadString(8104), localVersion, serverVersion),
                            TS.Translate(ResourceStrings.ReadString(7244)), MessageBoxButtons.OKCancel);
                    }

                    if (serverVersion < localVersion)
                    {
                        return _messageBoxFunc(
                            string.Format(ResourceStrings.ReadString(8622), localVersion, serverVersion),
                            TS.Translate(ResourceStrings.ReadString(7244)), MessageBoxButtons.OKCancel);
                    }
                }
            }
            finally
            {
                // Runs whether or not a prompt was shown, so the stored pair is the one from this
                // check.
                Utilities.RegistryHelper2.TrySetValue(Registry.CurrentUser, RegistryKeys.ClientSettingsPath,
                    ResourceStrings.ReadString(8026), serverVersion);
                Utilities.RegistryHelper2.TrySetValue(Registry.CurrentUser, RegistryKeys.ClientSettingsPath,
                    ResourceStrings.ReadString(8065), localVersion);
            }

            return DialogResult.OK;
        }

        /// <summary>
        /// When ifConnected is true, reports are delivered only from the current, uncancelled
        /// session's own task. Passing false skips that check.
        /// </summary>
        private void ReportProgress(ProgressEventArgs.ProgressStatus status, int step, int stepCount, string message,
            bool ifConnected = true, object state = null, Exception exception = null)
        {
            if (ifConnected)
            {
                lock (_lockObject)
                {
                    if (_connectTaskRunner == null || !_connectTaskRunner.IsRunningOnOwnTask())
                    {
                        return;
                    }
                }
            }

            // Copying the delegate first avoids a race with an unsubscribe between the null check
            // and the call.
            var handler = ProgressChanged;
            handler?.Invoke(this, new ProgressEventArgs(status, step, stepCount, message, state, exception));
        }

        /// <summary>
        /// Returns false if this session has been replaced or cancelled, and RunAsTask then closes
        /// the connection.
        /// </summary>
        internal bool TryConnect(ClientRPCConnection rpcConnection, ClientSettings settings)
        {
            lock (_lockObject)
            {
                if (_connectTaskRunner == null || !_connectTaskRunner.IsRunningOnOwnTask())
                {
                    return false;
                }

                // Runs under the lock, so Login cannot cancel this session between the check and
                // the hand-over to the parent.
                Connection = rpcConnection;
                ConfigurationManager.LoadConfigurationFromServer();
                _parent.Initialize(rpcConnection, settings);
                return true;
            }
        }

        /// <summary>
        /// Splits on '|' and spaces, dropping empty entries. IP literals are taken directly, and
        /// any other entry is resolved through DNS, adding every returned address. For example, an
        /// IP literal followed by a host name yields that address and then all addresses of the
        /// host.
        /// </summary>
        IPAddress[] ParseCandidatesFromServerFile(string serverIP)
        {
            var serverStr = serverIP;
            try
            {
                List<IPAddress> candidates = new List<IPAddress>();
                foreach (var candidateStr in serverIP.Split(new[]
                         {
                             '|', ' '
                         }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // Tracks the entry being processed, so the wrapped error names the entry that
                    // failed.
                    serverStr = candidateStr;
                    IPAddress newCandidate;
                    if (IPAddress.TryParse(candidateStr, out newCandidate))
                    {
                        candidates.Add(newCandidate);
                    }
                    else
                    {
                        var foundCandidate = Dns.GetHostEntry(candidateStr);
                        candidates.AddRange(foundCandidate.AddressList);
                    }
                }

                // Input made only of separators produces no entries and ends here.
                if (!candidates.Any())
                {
                    throw new Utilities.AppException(string.Format(ResourceStrings.ReadString(9250), serverIP));
                }

                return candidates.ToArray();
            }
            catch (Exception ex)
            {
                // Every failure, including the empty-list error above, is rethrown as AppException
                // carrying serverStr and the inner message.
                throw new Utilities.AppException(string.Format(ResourceStrings.ReadString(9478), serverStr, ex.Message));
            }
        }

        /// <summary>
        /// Retrieves the server information without logging in.
        /// </summary>
        /// <param name="host"></param>
        /// <param name="timeout"></param>
        /// <param name="cancellationToken"></param>
        public Task<ServerInformation> GetServerInformationAsync(string host, int timeout,
            CancellationToken cancellationToken)
        {
            // The token is not passed to Task.Run. It is observed only between resolution, connect
            // and the query, and does not interrupt those calls.
            return Task.Run(() =>
            {
                var ipCandidates = ParseCandidatesFromServerFile(host);
                cancellationToken.ThrowIfCancellationRequested();

                // The temporary connection is disposed when the block exits, whether the query
                // succeeds or throws.
                using (var tempConnection = RemoteApplication.ConnectTo())
                {
                    tempConnection.Connect(ipCandidates, timeout);
                    cancellationToken.ThrowIfCancellationRequested();
                    return tempConnection.GetDefaultHandler<ILogin>().GetServerInfo();
                }
            });
        }

        #endregion

        /// <summary>
        /// One login attempt, created by each login call. Its cancelled flag is only ever set,
        /// never cleared.
        /// </summary>
        private class LoginSession : IProgressReporter, IDisposable
        {
            internal string RemoteHost { get; private set; }
            internal int Port { get; private set; }
            public string TwoFactorAuthCode { get; set; }
            public string TwoFactorAuthBackupCode { get; set; }
            internal string OAuthAuthorisationCode { get; set; }
            private ClientSettings _settings;
            private Task _task;
            private KeepAliveHandle _keepAliveHandle;
            /// <summary>
            /// Volatile because Abort sets it from the caller's thread while the task polls it
            /// through Cancel().
            /// </summary>
            private volatile bool _isCanceled;
            private AutoUpdateClient _parent;
            /// <summary>
            /// Rewrites step reports against the scope last set by the three-argument
            /// ReportProgress.
            /// </summary>
            private ProgressTranslator _translator = new ProgressTranslator();

            /// <summary>
            /// Raised with null arguments by Abort.
            /// </summary>
            public event EventHandler ProgressChanged;

            public LoginSession(AutoUpdateClient owner, ClientSettings settings)
            {
                this._parent = owner;
                _settings = settings;
                RemoteHost = settings.Host;
                Port = settings.Port;
                // Created unstarted; Start runs it.
                _task = new Task(RunAsTask);
            }

            /// <summary>
            /// Body of the login task. Everything after the optional server wait runs inside one
            /// try, whose catch reports failure, closes the connection and logs. Any cancellation
            /// checkpoint ends up there too.
            /// </summary>
            private void RunAsTask()
            {
                ClientRPCConnection rpcConnection = null;
                OAuthClient.TokenRequest tokenRequest = null;
                // Primary mode first waits up to two minutes for the server to answer.
                if (_settings.Mode == ClientSettings.ConnectionMode.Primary)
                {
                    ReportProgress(TS.Translate(ResourceStrings.ReadString(20916)), 0, 10);
                    WaitForServer();
                }

                // The steps from resolving the host to finishing the login are reported as 1 to 5
                // of this count.
                int stepCount = 5;
                try
                {
                    IPAddress[] addresses;
                    ILogin loginManager;
                    if (_settings.OAuth != null)
                    {
                        // Null on a first login. A two-factor restart brings over the earlier
                        // code, so the authorize step is not repeated.
                        if (OAuthAuthorisationCode == null)
                        {
                            try
                            {
                                ReportProgress(TS.Translate(ResourceStrings.ReadString(20967)), 0, 5);
                                ReportProgress(1, 1, string.Format(ResourceStrings.ReadString(21016)),
                                    ProgressEventArgs.ProgressStatus.Running, null, false);
                                // Kept in a field so Abort and Dispose can dispose it.
                                _keepAliveHandle = new KeepAliveHandle(_settings.OAuth.IssuerURI,
                                    _settings.OAuth.ClientID, null);
                                tokenRequest = new OAuthClient.TokenRequest(OAuthClient.GrantType.AuthorizationCode,
                                    OAuthClient.OpenIdScope);
                                tokenRequest.Code = _keepAliveHandle.Authorize(tokenRequest);
                                // Saved so LoginWithTwoFactorCode and LoginWithBackupCode can copy
                                // it into the next session.
                                OAuthAuthorisationCode = tokenRequest.Code;
                            }
                            catch (Exception ex)
                            {
                                throw new Utilities.AppException(
                                    string.Format(ResourceStrings.ReadString(21103), _settings.OAuth.Label,
                                        ex.Message), ex);
                            }
                        }
                        else
                        {
                            tokenRequest = new OAuthClient.TokenRequest(OAuthClient.GrantType.AuthorizationCode,
                                OAuthAuthorisationCode, "");
                        }
                    }

                    ReportProgress(TS.Translate(ResourceStrings.ReadString(21226)), 0, 25);
                    rpcConnection = RemoteApplication.ConnectTo();
                    ReportProgress(1, stepCount, string.Format(ResourceStrings.ReadString(21267), RemoteHost));
                    addresses = _parent.ParseCandidatesFromServerFile(RemoteHost);
                    // Each Cancel() is a checkpoint that throws OperationCanceledException once
                    // Abort has run. The outer catch then handles it like any other failure.
                    Cancel();
                    try
                    {
                        ReportProgress(2, stepCount, string.Format(ResourceStrings.ReadString(21322), RemoteHost, Port));
                        rpcConnection.Connect(addresses, Port);
                        Cancel();
                        ReportProgress(3, stepCount, TS.Translate(ResourceStrings.ReadString(21369)));
                        var updateData = GetAvailableUpdate(rpcConnection);
                        // May cancel this session through the parent, which the Cancel() right
                        // after it turns into an exception.
                        _parent.OnUpdateCheckCompleted(updateData, rpcConnection);
                        Cancel();
                        ReportProgress(4, stepCount, string.Format(ResourceStrings.ReadString(21428), RemoteHost));
                        loginManager = rpcConnection.GetDefaultHandler<ILogin>();
                        Cancel();
                    }
                    catch (Exception ex)
                    {
                        // Any failure while connecting, checking updates or getting the handler is
                        // wrapped with the host and port.
                        throw new Utilities.AppException(
                            string.Format(ResourceStrings.ReadString(21467), RemoteHost, Port, ex.Message), ex);
                    }

                    try
                    {
                        var serverInformation = loginManager.GetServerInfo();
                        Cancel();
                        var loginParameters = BuildLoginParameters(serverInformation, tokenRequest);
                        LoginResult loginResult;
                        try
                        {
                            loginResult = loginManager.Authenticate(loginParameters);
                        }
                        catch (InsufficientClientSeatsException ex)
                        {
                            var seatChoice = SeatSelectionForm.PromptForSeat(ex);
                            if (!seatChoice.HasValue)
                            {
                                throw;
                            }

                            loginParameters.ReservedSeatBehaviour = seatChoice.Value.Item1;
                            loginParameters.SessionToCloseHostName = seatChoice.Value.Item2?.HostName;
                            loginResult = loginManager.Authenticate(loginParameters);
                        }

                        Cancel();
                        var authenticationResult = loginResult.Result;
                        // AccessDenied becomes a SecurityException, which is caught below and
                        // rewrapped with the host. Other results carry the server's description in
                        // an AuthenticationException.
                        if (authenticationResult != LoginResult.AuthenticationResult.Success)
                        {
                            if (authenticationResult == LoginResult.AuthenticationResult.AccessDenied)
                            {
                                throw new SecurityException(string.Format(ResourceStrings.ReadString(21605)));
                            }

                            throw new AuthenticationException(loginResult.Description);
                        }

                        if (!_parent.TryConnect(rpcConnection, _settings))
                        {
                            rpcConnection.Close();
                            return;
                        }

                        Cancel();
                        // Runs in the background and does not hold up the login.
                        BeginLicensingCheck(rpcConnection);
                        if (_parent._startupNotifier != null)
                        {
                            ReportProgress(stepCount, stepCount, TS.Translate(ResourceStrings.ReadString(21686)),
                                ProgressEventArgs.ProgressStatus.RunningCantCancel);
                            Cancel();
                            Exception error = null;
                            // Runs the notifier on a dedicated STA thread and waits for it to
                            // finish. Its exception is captured and rethrown here as AppException.
                            var thread = new Thread(() =>
                            {
                                try
                                {
                                    _parent._startupNotifier.Invoke(this);
                                }
                                catch (Exception ex)
                                {
                                    error = ex;
                                }
                            });
                            thread.SetApartmentState(ApartmentState.STA);
                            thread.Start();
                            thread.Join();
                            if (error != null)
                            {
                                throw new Utilities.AppException(
                                    string.Format(ResourceStrings.ReadString(21727), RemoteHost, error.Message));
                            }
                        }

                        // Resets the progress scope with an empty message and zero steps before
                        // the final report.
                        ReportProgress(null, 0, 0);
                        ReportProgress(stepCount, stepCount, string.Format(ResourceStrings.ReadString(21999), RemoteHost),
                            ProgressEventArgs.ProgressStatus.CompletedOK);
                    }
                    catch (SecurityException ex)
                    {
                        throw new Utilities.AppException(string.Format(ResourceStrings.ReadString(22034), RemoteHost, ex.Message));
                    }
                }
                catch (Exception ex)
                {
                    // This report is dropped if the session was cancelled, because ReportProgress
                    // requires a live session on its own task.
                    ReportProgress(null, 0, 0);
                    ReportProgress(stepCount, stepCount, ex.Message, ProgressEventArgs.ProgressStatus.CompletedFail, ex,
                        rpcConnection);
                    // The connection stays open for NotActivatedException.
                    if (!(ex is NotActivatedException) && rpcConnection != null)
                    {
                        rpcConnection.Close();
                    }

                    Log.WriteException(LogLevel.Fatal, ex, ResourceStrings.ReadString(22216));
                }
                finally
                {
                    // Closes a cancelled session's connection even where the catch above left it
                    // open.
                    if (_isCanceled && rpcConnection != null)
                    {
                        rpcConnection.Close();
                    }
                }
            }

            /// <summary>
            /// Asks the V4 interface first and returns its answer at once. On failure it tries V3
            /// and then V2, logging each failure. A failing call leaves rs unchanged, so with no
            /// answer at all the default-constructed response is returned.
            /// </summary>
            private static UpdateRequestResponseV3 GetAvailableUpdate(ClientRPCConnection rpcConnection)
            {
                var rs = new UpdateRequestResponseV3();
                try
                {
                    rs = rpcConnection.GetDefaultHandler<IClientAutoUpdateV4>().GetUpdateInfoV3(UpdateUtil.GetProductInfo());
                    return rs;
                }
                catch (Exception e)
                {
                    Log.WriteException(LogLevel.Warning, e, ResourceStrings.ReadString(22247));
                }

                try
                {
                    rs = rpcConnection.GetDefaultHandler<IClientAutoUpdateV3>().GetUpdateInfoV3(UpdateUtil.GetProductInfo());
                }
                catch (Exception e)
                {
                    Log.WriteException(LogLevel.Debug, e, ResourceStrings.ReadString(22366));
                }

                try
                {
                    // The V2 answer is converted through the UpdateRequestResponseV3 constructor.
                    rs = new UpdateRequestResponseV3(rpcConnection.GetDefaultHandler<IClientAutoUpdateV2>().GetUpdateInfo(new ProductInfo(UpdateUtil.GetProductInfo())));
                }
                catch (Exception e)
                {
                    Log.WriteException(LogLevel.Debug, e, ResourceStrings.ReadString(22449));
                }

                return rs;
            }

            /// <summary>
            /// Fire-and-forget: a Validate failure is logged as a warning, and the remote handler
            /// is released in the finally block.
            /// </summary>
            private static void BeginLicensingCheck(ClientRPCConnection rpcConnection)
            {
                Task.Run(() =>
                {
                    var remoteClient = rpcConnection.GetDefaultHandler<ILicensingServices>();
                    try
                    {
                        new IContactReader(remoteClient).Validate();
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(LogLevel.Warning, ex, ResourceStrings.ReadString(22868));
                    }
                    finally
                    {
                        IXLAVO.RPC.Util.ReleaseRemoteObject(remoteClient);
                    }
                });
            }

            private LoginParameters BuildLoginParameters(ServerInformation serverInformation,
                OAuthClient.TokenRequest tokenRequest)
            {
                // With OAuth, the authorisation code goes in the user-name slot and the token
                // request's State goes in as the PKCE verifier.
                string userName = tokenRequest != null ? tokenRequest.Code : _settings.UserName;
                LoginParameters loginParameters = new LoginParameters(ClientSession.Current.ApplicationType,
                    ClientSession.Current.StructureBytes, userName, _settings.Password, Environment.MachineName,
                    Environment.OSVersion.VersionString, Environment.OSVersion.Version.Build, Environment.Version.ToString(),
                    serverInformation.RPCNonce)
                {
                    OAuthPkcsVerifier = tokenRequest != null ? tokenRequest.State : null
                };
                loginParameters.ClientLanguageName = CultureInfo.CurrentUICulture.Name;
                // Ask by default. The seat-shortage retry in RunAsTask replaces it with the user's
                // choice.
                loginParameters.ReservedSeatBehaviour = LoginParameters.ReservedSeatBehaviours.Ask;
                loginParameters.UseCurrentWindowsUser = _settings.UseWindowsAuthentication;
                // For Windows authentication, the account name is sent, and the user's SID is
                // encrypted by an EasyCrypto built from the server's RPCNonce.
                if (loginParameters.UseCurrentWindowsUser)
                {
                    using (var identity = WindowsIdentity.GetCurrent())
                    {
                        loginParameters.WindowsAccount = identity.Name;
                        var crypto = new EasyCrypto(serverInformation.RPCNonce);
                        loginParameters.EncryptedPassword = crypto.Encrypt(identity.User.ToString(),
                            ResourceStrings.ReadString(2943), null);
                    }
                }

                // Both stay null unless the session was created by a two-factor restart.
                loginParameters.TwoFactorAuthCode = TwoFactorAuthCode;
                loginParameters.TwoFactorBackupCode = TwoFactorAuthBackupCode;
                return loginParameters;
            }

            /// <summary>
            /// Polls for up to two minutes. Each round resolves, connects and asks for server info,
            /// leaving the loop on the first answer. A DatabaseUnavailableException shows its
            /// message as progress, and other exceptions, including a cancellation thrown inside
            /// the try, are swallowed. Each failed round then waits five seconds and checks for
            /// cancellation every second.
            /// </summary>
            private void WaitForServer()
            {
                DateTime timeout = DateTime.Now.AddMinutes(2);
                ClientRPCConnection connection = null;
                while (DateTime.Now < timeout)
                {
                    ReportProgress(1, 2, string.Format(ResourceStrings.ReadString(22532), RemoteHost));
                    try
                    {
                        connection = RemoteApplication.ConnectTo();
                        Cancel();
                        var addresses = _parent.ParseCandidatesFromServerFile(RemoteHost);
                        Cancel();
                        connection.Connect(addresses, Port);
                        Cancel();
                        connection.GetDefaultHandler<ILogin>().GetServerInfo();
                        connection.Close();
                        break;
                    }
                    catch (DatabaseUnavailableException ex)
                    {
                        ReportProgress(1, 2, string.Format(ResourceStrings.ReadString(22587), ex.Message));
                    }
                    catch (Exception)
                    {
                    }

                    connection.Close();
                    for (int i = 0; i < 5; i++)
                    {
                        Thread.Sleep(1000);
                        Cancel();
                    }
                }
            }

            internal void Start()
            {
                _task.Start();
            }

            /// <summary>
            /// Called by the owner under its lock. It sets the flag first so the task's next
            /// checkpoint throws, then disposes the keep-alive handle and raises ProgressChanged
            /// with null arguments.
            /// </summary>
            internal void Abort()
            {
                _isCanceled = true;
                _keepAliveHandle?.Dispose();
                ProgressChanged?.Invoke(this, null);
            }

            /// <summary>
            /// Task.CurrentId is null outside a task, so calls from a plain thread, such as the
            /// startup notifier's STA thread, return false.
            /// </summary>
            internal bool IsRunningOnOwnTask()
            {
                if (!_isCanceled)
                {
                    return _task.Id == Task.CurrentId;
                }

                return false;
            }

            public void Cancel()
            {
                if (_isCanceled)
                {
                    throw new OperationCanceledException();
                }
            }

            /// <summary>
            /// Returns the cancelled flag as stored.
            /// </summary>
            public bool IsRunning
            {
                get { return _isCanceled; }
            }

            /// <summary>
            /// Sets the scope that the following step reports are translated against.
            /// </summary>
            public void ReportProgress(string message, int step, int stepCount)
            {
                _translator.SetProgressScope(message, step, stepCount);
            }

            /// <summary>
            /// message, step and stepCount pass by reference through the translator, so the values
            /// raised can differ from the arguments. They are delivered only while this session is
            /// live on its own task.
            /// </summary>
            internal void ReportProgress(int step, int stepCount, string message,
                ProgressEventArgs.ProgressStatus status = ProgressEventArgs.ProgressStatus.Running,
                Exception exception = null, object state = null)
            {
                _translator.TranslateProgress(ref message, ref step, ref stepCount);
                _parent.ReportProgress(status, step, stepCount, message, true, state, exception);
            }

            /// <summary>
            /// Passes ifConnected false, so reports through the interface reach subscribers from
            /// any thread, even after cancellation.
            /// </summary>
            void IProgressReporter.ReportStatus(ProgressEventArgs.ProgressStatus status, int step, int stepCount,
                string message, Exception exception)
            {
                _translator.TranslateProgress(ref message, ref step, ref stepCount);
                _parent.ReportProgress(status, step, stepCount, message, false, null, exception);
            }

            /// <summary>
            /// Releases only the keep-alive handle. RunAsTask closes the connection.
            /// </summary>
            public void Dispose()
            {
                _keepAliveHandle?.Dispose();
            }
        }
    }
}
