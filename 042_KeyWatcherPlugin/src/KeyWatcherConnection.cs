/*
 * Keeps one logged-in session to a remote key-management web service and exposes reads and writes
 * on it through four WCF clients: session, system admin, site admin and reporting. Start calls
 * InitialiseConnections, which builds the clients, logs in on the session client, takes its token
 * and opens the other three clients with that token. A background thread then sends KeepAlive on
 * all four clients every 585 seconds until mClosing is set. The query and update methods check
 * mClosing and serialise on a static lock. An exception while not closing raises OnDisconnect,
 * runs Shutdown, and then retries Start every 5 seconds, on the thread that hit the error, until a
 * new session opens.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using System.ServiceModel;
using IXLAVO.Integration.Util;

namespace KeyWatcherPlugin
{
    /// <summary>
    /// Each instance has its own clients and session token, but lockObject is static, so service
    /// calls made through different instances still run one at a time.
    /// </summary>
    public class KeyWatcherConnection
    {

        #region Constants
        /// <summary>
        /// Milliseconds between failed reconnect attempts in ReconnectToServer (5 s).
        /// </summary>
        private const int READ_SLEEP_TIME = 5000;
        /// <summary>
        /// Milliseconds between KeepAlive rounds in the monitor thread: 585000 ms is 9 min 45 s.
        /// Shutdown's Set on mResetEvent ends the wait early.
        /// </summary>
        private const int WRITE_SLEEP_TIME = 585000;
        /// <summary>
        /// Page size for GetTransactions and the starting batch size for the GetList calls. Those
        /// calls halve it on an over-size reply, e.g. 20, 10, 5, 2, 1 by integer division.
        /// </summary>
        private const int TRANSACTION_RECORD_COUNT = 20;

        #endregion

        #region Variables

        /// <summary>
        /// Created first. It logs in and supplies the token that the three other clients pass to
        /// InitiateConnection and TerminateConnection.
        /// </summary>
        private KWSession.MW_KWSSessionClient mSessionClient;
        private KWAdminSys.MW_KWSAdminSysDatabaseClient mSystemAdminClient;
        private KWAdminSite.MW_KWSAdminSiteDatabaseClient mSiteAdminClient;
        private KWReporting.MW_KWSReportingClient mReportingClient;

        /// <summary>
        /// Written by Shutdown and ReconnectToServer and read by the monitor thread and by caller
        /// threads, hence volatile. Start never clears it; only ReconnectToServer sets it back to
        /// false, when Start succeeds.
        /// </summary>
        private volatile bool mClosing;

        /// <summary>
        /// Shutdown does not reset this to null, so Started also has to test mClosing.
        /// </summary>
        private Thread mThread;

        /// <summary>
        /// Replaced on each successful Start. The monitor thread waits on it between KeepAlive
        /// rounds, and ReconnectToServer waits on it between attempts.
        /// </summary>
        private AutoResetEvent mResetEvent;

        IHostInterface mHost;

        /// <summary>
        /// IDs of plugin devices currently using this connection. It is a set, so repeated
        /// registrations collapse to one entry.
        /// </summary>
        private HashSet<Guid> mConnectedPlugins;

        /// <summary>
        /// Token returned by GetToken after login. It is empty before login and after Shutdown.
        /// </summary>
        private string mConnectionSessionID = string.Empty;

        /// <summary>
        /// Static, so one lock covers all instances. It keeps multi-call sequences such as
        /// StartGetList/ContinueGetList/StopGetList and Find/StopFind from interleaving across
        /// threads.
        /// </summary>
        private static object lockObject = new object();

        #endregion

        #region Properties

        public bool  Closing { get { return mClosing; } }

        /// <summary>
        /// Address, port, credentials, session version and size limit used to build every client
        /// and endpoint.
        /// </summary>
        public KeyWatcherConnectionDetails DeviceData { get; private set; }

        /// <summary>
        /// Changed only through ChangeAndPublishNewState, which also raises StatusUpdated.
        /// </summary>
        public DeviceState State { get; private set; }

        /// <summary>
        /// Empty while Online; holds the exception message when the connection goes Offline.
        /// </summary>
        public string StatusMessage { get; private set; }

        /// <summary>
        /// True once Start has opened the session, until Shutdown (or a lost connection) closes it.
        /// </summary>
        public bool Started { get { return mThread != null && !mClosing; } }

        #endregion

        #region Constructor/Destructor

        /// <summary>
        /// Only stores its arguments; no network traffic happens until Start.
        /// </summary>
        public KeyWatcherConnection(KeyWatcherConnectionDetails deviceData, IHostInterface hostInterface)
        {
            DeviceData = deviceData;
            mHost = hostInterface;
            mConnectedPlugins = new HashSet<Guid>();
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns true only when InitialiseConnections opened all four clients; in that case it
        /// creates a new wake event and a new monitor thread. On failure it returns false after
        /// Shutdown, which leaves mClosing true. ReconnectToServer relies on that to keep looping.
        /// </summary>
        public bool Start()
        {
            mHost.LogMessage(LoggingLevel.Debug, string.Format("KeyWatcher {0} StartConnection", DeviceData.Address));

            if (InitialiseConnections())
            {
                // A new unsignalled event means the first wait of the new thread lasts the full
                // interval, unaffected by any earlier Set.
                mResetEvent = new AutoResetEvent(false);

                mThread = new Thread(ConnectionManagerThreadProc);
                mThread.Start();
                mHost.LogMessage(LoggingLevel.Summary, $"KeyWatcher {DeviceData.Address} started.");
                return true;
            }
            else
            {
                // Tears down whichever clients were created before the failure and marks the
                // connection as closing.
                Shutdown();
                return false;
            }
        }

        /// <summary>
        /// Loop body of the monitor thread. Any exception ends the loop. When not closing, it marks
        /// the device Offline, logs a review entry and calls OnDisconnectHandler. That handler
        /// blocks in ReconnectToServer, whose successful Start launches a replacement thread, and
        /// then this thread exits.
        /// </summary>
        public void ConnectionManagerThreadProc()
        {
            try
            {
                
                while (!mClosing)
                {
                    mHost.LogMessage(LoggingLevel.Debug, string.Format("KeyWatcher {0}:{1} Monitoring", DeviceData.Address, DeviceData.Port));

                    // Each round touches every client, so an idle session is refreshed well inside
                    // the wait interval. A failure on any client ends the round in the catch
                    // below.
                    mSessionClient.KeepAlive();
                    mSystemAdminClient.KeepAlive();
                    mSiteAdminClient.KeepAlive();
                    mReportingClient.KeepAlive();

                    // Skips the long wait when Shutdown ran during the KeepAlive calls.
                    if (mClosing)
                        break;
                    mResetEvent.WaitOne(WRITE_SLEEP_TIME);
                }
            }
            catch (Exception exception)
            {
                // After Shutdown the client fields are null, so an exception here is expected and
                // is dropped without reporting or reconnecting.
                if (!mClosing)
                {
                    mHost.LogMessage(LoggingLevel.Normal, string.Format("Exception {0} {1}\r\n{2}", exception.Message, exception.InnerException != null ? "Inner exception: " + exception.InnerException.Message : "", exception.StackTrace));
                    ChangeAndPublishNewState(DeviceState.Offline, exception.Message);
                    new LoggingOracle("CONNECTION", mHost, DeviceData.LogVerbosity).WriteReview("Connection error: " + exception.Message, null, null, Transitions.PersistedConnectionError, Levels.Warning, DateTimeOffset.Now);
                    // Reconnection runs on this monitor thread and blocks it until Start succeeds.
                    OnDisconnectHandler();
                }
            } 
        }


        /// <summary>
        /// Sets mClosing, wakes the monitor thread, then ends each existing client in the order
        /// reporting, site admin, system admin, session, and finally clears the token. Callers
        /// include a failed Start, OnDisconnectHandler and the owner of the connection. Each client
        /// field is set to null once handled.
        /// </summary>
        public void Shutdown()
        {
            mHost.LogMessage(LoggingLevel.Summary, string.Format("KeyWatcher {0} Shutdown", DeviceData.Address));

            try
            {
                // Set before the clients are released, so loops and catch blocks running on other
                // threads treat the errors that follow as part of closing.
                mClosing = true;

                if (mThread != null)
                {   
                    // mThread is null only when Start never got past InitialiseConnections, in
                    // which case no thread is waiting.
                    mResetEvent.Set();
                }

                if(mReportingClient != null)
                {
                    mHost.LogMessage(LoggingLevel.Summary, "Reporting client " + DeviceData.Address + ": "+ mReportingClient.State.ToString());

                    // A client in the Created state never opened, and a Closed or Closing client
                    // has nothing left to end. Any other state, e.g. Opened, gets
                    // TerminateConnection with the current token.
                    if (mReportingClient.State != System.ServiceModel.CommunicationState.Closed && mReportingClient.State != System.ServiceModel.CommunicationState.Closing && mReportingClient.State != CommunicationState.Created)
                        mReportingClient.TerminateConnection(mConnectionSessionID);
                    mReportingClient = null;
                }

                if(mSiteAdminClient != null)
                {
                    mHost.LogMessage(LoggingLevel.Summary, "Site Client " + DeviceData.Address + ": " + mSiteAdminClient.State.ToString());

                    if (mSiteAdminClient.State != System.ServiceModel.CommunicationState.Closed && mSiteAdminClient.State != System.ServiceModel.CommunicationState.Closing && mSiteAdminClient.State != CommunicationState.Created)
                        mSiteAdminClient.TerminateConnection(mConnectionSessionID);
                    mSiteAdminClient = null;
                }
                
                if(mSystemAdminClient != null)
                {
                    mHost.LogMessage(LoggingLevel.Summary, "System Client " + DeviceData.Address + ": "+ mSystemAdminClient.State.ToString());

                    if (mSystemAdminClient.State != System.ServiceModel.CommunicationState.Closed && mSystemAdminClient.State != System.ServiceModel.CommunicationState.Closing && mSystemAdminClient.State != CommunicationState.Created)
                        mSystemAdminClient.TerminateConnection(mConnectionSessionID);
                    mSystemAdminClient = null;
                }

                if(mSessionClient != null)
                {
                    mHost.LogMessage(LoggingLevel.Summary, "Session Client " + DeviceData.Address + ": " + mSessionClient.State.ToString());

                    if(mSessionClient.State != System.ServiceModel.CommunicationState.Closed && mSessionClient.State != System.ServiceModel.CommunicationState.Closing && mSessionClient.State != CommunicationState.Created)
                    { 
                        // The session client is the only one that is also closed, and it is
                        // handled last, after the clients that were opened with its token.
                        mSessionClient.Close();
                        mSessionClient.TerminateConnection(mConnectionSessionID);
                    }
                    mSessionClient = null;
                }
               
                // The token is cleared so no later call can present the old session.
                mConnectionSessionID = string.Empty;
            }
            catch (Exception exception)
            {
                if (mClosing)
                    return;
                
                mHost.LogMessage(LoggingLevel.Normal, string.Format("Shutdown: Exception {0} {1}\r\n{2}", exception.Message, exception.InnerException != null ? "Inner exception: " + exception.InnerException.Message : "", exception.StackTrace));
                new LoggingOracle("CONNECTION", mHost, DeviceData.LogVerbosity).WriteReview("Shutdown error: " + exception.Message, null, null, Transitions.PersistedConnectionError, Levels.Warning, DateTimeOffset.Now);
            }
        }
        
        /// <summary>
        /// Raised with null EventArgs before teardown begins, so handlers run while the old clients
        /// still exist.
        /// </summary>
        public event EventHandler OnDisconnect;
        /// <summary>
        /// Notifies listeners, shuts everything down, then blocks in ReconnectToServer. It is
        /// called from the monitor thread and from any query or update method that fails while not
        /// closing. That caller's thread is held here until a new session opens.
        /// </summary>
        private void OnDisconnectHandler()
        {
            // The local copy keeps the null check and the call on the same delegate, even if a
            // handler unsubscribes in between.
            EventHandler ev = OnDisconnect;
            if (ev != null)
                ev(this, null);

            Shutdown();

            ReconnectToServer();
        }

        /// <summary>
        /// Loops while mClosing is true, and each pass calls Start. A failed Start calls Shutdown
        /// again, so mClosing stays true and the loop waits 5 s on mResetEvent before the next
        /// attempt. For example, a server that comes back after 12 s is reached on the third or
        /// fourth attempt, depending on how long each failed attempt takes.
        /// </summary>
        private void ReconnectToServer()
        {
            while(mClosing)
            {
                mHost.LogMessage(LoggingLevel.Summary, String.Format("Attempting to re-connect to service. {0}", DeviceData.Address));
                // Start returns true only with all four clients open, so mClosing becomes false
                // exactly when reconnection succeeds.
                mClosing = !Start();
                if (mClosing)
                {
                    // A failed Start does not replace mResetEvent, so this waits on the event from
                    // the last successful Start.
                    mResetEvent.WaitOne(READ_SLEEP_TIME);
                }
            }

            // Reached only after a successful Start. It records the recovery as a review entry.
            new LoggingOracle("CONNECTION", mHost, DeviceData.LogVerbosity).WriteReview("Reconnected to server " + DeviceData.Address, null, null, Transitions.PersistedConnectionError, Levels.Warning, DateTimeOffset.Now);
        }

        // A Thread-safe event implementation that updates anyone listening to it that the status of the connection has been updated
        public event EventHandler StatusUpdated;
        /// <summary>
        /// Assigns State and StatusMessage before raising StatusUpdated, so handlers read the new
        /// values. Handlers run on whichever thread changed the state, including the monitor
        /// thread.
        /// </summary>
        private void ChangeAndPublishNewState(DeviceState newDeviceState, string newStatusMessage)
        {
            State = newDeviceState;
            StatusMessage = newStatusMessage;

            EventHandler ev = StatusUpdated;
            if (ev != null)
                ev(this, null);
        }

        // Tracking connected plugin devices to manage disconnecting the server when no plugin devices are using it
        public void AddPluginID(Guid deviceID)
        {
            // Adding an ID twice leaves one entry, so a single RemovePluginID clears it.
            if(!mConnectedPlugins.Contains(deviceID))
                mConnectedPlugins.Add(deviceID);
        }

        /// <summary>
        /// Removing an ID that is not present does nothing.
        /// </summary>
        public void RemovePluginID(Guid deviceID)
        {
            if(mConnectedPlugins.Contains(deviceID))
                mConnectedPlugins.Remove(deviceID);
        }

        /// <summary>
        /// True while at least one plugin ID is registered.
        /// </summary>
        public bool ArePluginsConnected()
        {
            return mConnectedPlugins.Any();
        }

        /// <summary>
        /// Builds all four clients with the same binding settings and Windows credentials. It then
        /// opens the session with InitiateConnection(null) and Login, takes the token, checks
        /// GetMyInfo, publishes Online, and attaches the three other clients with the token. Every
        /// failure path throws into the catch, which returns false, so a caller sees only true or
        /// false.
        /// </summary>
        public bool InitialiseConnections()
        {
            try
            {
                
                // Validated before any client is built. A zero or negative size aborts with an
                // exception instead of creating bindings with an invalid limit.
                if (DeviceData.MaximumReceivedMessageSizeInKB <= 0)
                    throw new Exception("ADVANCED TIMEOUT MUST BE A NUMBER GREATER THAN 0");

                mHost.LogMessage(LoggingLevel.Debug, string.Format("KeyWatcherPlugin: Starting session for {0}:{1}", DeviceData.Address, DeviceData.Port));

                // Each client gets its own new WSHttpBinding, which then has the web proxy turned
                // off for it.
                mSessionClient = new KWSession.MW_KWSSessionClient(new WSHttpBinding(), CreateEndPoint("MW_KWSSession", DeviceData));
                (mSessionClient.Endpoint.Binding as WSHttpBinding).BypassProxyOnLocal = true;
                (mSessionClient.Endpoint.Binding as WSHttpBinding).UseDefaultWebProxy = false;
                (mSessionClient.Endpoint.Binding as WSHttpBinding).MaxReceivedMessageSize = 1024 * DeviceData.MaximumReceivedMessageSizeInKB;
                // These Windows credentials (ServerUsername/ServerPassword) are for the HTTP
                // endpoint. They are separate from the Username/TrueTouchPassword pair used by
                // Login below.
                mSessionClient.ClientCredentials.Windows.ClientCredential.UserName = DeviceData.ServerUsername;
                mSessionClient.ClientCredentials.Windows.ClientCredential.Password = DeviceData.ServerPassword;

                mSystemAdminClient = new KWAdminSys.MW_KWSAdminSysDatabaseClient(new WSHttpBinding(), CreateEndPoint("MW_KWSAdminSysDatabase", DeviceData));
                (mSystemAdminClient.Endpoint.Binding as WSHttpBinding).BypassProxyOnLocal = true;
                (mSystemAdminClient.Endpoint.Binding as WSHttpBinding).UseDefaultWebProxy = false;
                (mSystemAdminClient.Endpoint.Binding as WSHttpBinding).MaxReceivedMessageSize = 1024 * DeviceData.MaximumReceivedMessageSizeInKB;
                mSystemAdminClient.ClientCredentials.Windows.ClientCredential.UserName = DeviceData.ServerUsername;
                mSystemAdminClient.ClientCredentials.Windows.ClientCredential.Password = DeviceData.ServerPassword;


                mSiteAdminClient = new KWAdminSite.MW_KWSAdminSiteDatabaseClient(new WSHttpBinding(), CreateEndPoint("MW_KWSAdminSiteDatabase", DeviceData));
                (mSiteAdminClient.Endpoint.Binding as WSHttpBinding).BypassProxyOnLocal = true;
                (mSiteAdminClient.Endpoint.Binding as WSHttpBinding).UseDefaultWebProxy = false;
                (mSiteAdminClient.Endpoint.Binding as WSHttpBinding).MaxReceivedMessageSize = 1024 * DeviceData.MaximumReceivedMessageSizeInKB;
                mSiteAdminClient.ClientCredentials.Windows.ClientCredential.UserName = DeviceData.ServerUsername;
                mSiteAdminClient.ClientCredentials.Windows.ClientCredential.Password = DeviceData.ServerPassword;

                mReportingClient = new KWReporting.MW_KWSReportingClient(new WSHttpBinding(), CreateEndPoint("MW_KWSReporting", DeviceData));
                (mReportingClient.Endpoint.Binding as WSHttpBinding).BypassProxyOnLocal = true;
                (mReportingClient.Endpoint.Binding as WSHttpBinding).UseDefaultWebProxy = false;
                (mReportingClient.Endpoint.Binding as WSHttpBinding).MaxReceivedMessageSize = 1024 * DeviceData.MaximumReceivedMessageSizeInKB;
                mReportingClient.ClientCredentials.Windows.ClientCredential.UserName = DeviceData.ServerUsername;
                mReportingClient.ClientCredentials.Windows.ClientCredential.Password = DeviceData.ServerPassword;

                mHost.LogMessage(LoggingLevel.Debug, string.Format("KeyWatcherPlugin: Creating session for {0}:{1}", DeviceData.Address, DeviceData.Port));


                // null because no token exists yet; this call creates the session that the token
                // will name.
                if (!mSessionClient.InitiateConnection(null))
                {
                    KWSession.MW_Error error = mSessionClient.GetLastError();
                    throw new Exception("MW_CreateSession failed [" + error.mNumber + "]. Error: " + error.mDescription);
                }

                mHost.LogMessage(LoggingLevel.Debug, string.Format("KeyWatcherPlugin: Starting System Session for {0}:{1}", DeviceData.Address, DeviceData.Port));

                // Login on the opened session. On failure the service's last error number and
                // description go into the exception text.
                if (!mSessionClient.Login(DeviceData.Username, DeviceData.TrueTouchPassword))
                {
                    KWSession.MW_Error error = mSessionClient.GetLastError();
                    throw new Exception("MW_OpenSession failed [" + error.mNumber + "]. Error: " + error.mDescription);
                }

                // Must be read after Login, because the three other clients attach to the session
                // through this token.
                mConnectionSessionID = mSessionClient.GetToken();
                mHost.LogMessage(LoggingLevel.Debug, "KeyWatcherPlugin: Session started.");

                // A true result from Login is not enough: the session must also report a system
                // login, or setup aborts.
                if (mSessionClient.GetMyInfo().mSystemLogin == null)
                    throw new Exception("KeyWatcherPlugin: No user is logged in to the session.");

                // Online is published here, before the admin and reporting clients open. A later
                // failure in this method publishes Offline through the catch.
                ChangeAndPublishNewState(DeviceState.Online, String.Empty);

                // Each further client attaches to the existing session by passing the token,
                // rather than logging in again.
                if (!mSystemAdminClient.InitiateConnection(mConnectionSessionID))
                {
                    KWAdminSys.MW_Error error = mSystemAdminClient.GetLastError();
                    throw new Exception("MW_OpenSession failed [" + error.mNumber + "]. Error: " + error.mDescription);
                }

                mHost.LogMessage(LoggingLevel.Debug, string.Format("KeyWatcherPlugin: System Client Session started ({0}) for {1}:{2}", mSystemAdminClient.State.ToString(), DeviceData.Address, DeviceData.Port));

                if (!mSiteAdminClient.InitiateConnection(mConnectionSessionID))
                {
                    KWAdminSite.MW_Error error = mSiteAdminClient.GetLastError();
                    throw new Exception("MW_OpenSession failed [" + error.mNumber + "]. Error: " + error.mDescription);
                }

                mHost.LogMessage(LoggingLevel.Debug, string.Format("KeyWatcherPlugin: Site Admin Client Session started ({0}) for {1}:{2}", mSiteAdminClient.State.ToString(), DeviceData.Address, DeviceData.Port));


                if (!mReportingClient.InitiateConnection(mConnectionSessionID))
                {
                    KWReporting.MW_Error error = mReportingClient.GetLastError();
                    throw new Exception("MW_OpenSession failed [" + error.mNumber + "]. Error: " + error.mDescription);
                }

                mHost.LogMessage(LoggingLevel.Debug, "KeyWatcherPlugin: Site Reporting Client Session started. State: " + mReportingClient.State.ToString());

            }
            catch (Exception exception)
            {
                // When Shutdown is already underway the failure is not logged or published, but
                // false is still returned.
                if (!mClosing)
                {
                    mHost.LogMessage(LoggingLevel.Normal, string.Format("Exception {0} {1}\r\n{2}", exception.Message, exception.InnerException != null ? "Inner exception: " + exception.InnerException.Message : "", exception.StackTrace));
                    ChangeAndPublishNewState(DeviceState.Offline, exception.Message);
                    new LoggingOracle("CONNECTION", mHost, DeviceData.LogVerbosity).WriteReview("Connection error: " + exception.Message, null, null, Transitions.PersistedConnectionError, Levels.Warning, DateTimeOffset.Now);
                }
                return false;
            }
            return true;
        }


        /// <summary>
        /// Builds an http address from DeviceData's Address and Port, with the path
        /// serviceName/SessionVersion. For example, service MW_KWSReporting with session version 3
        /// gives the path MW_KWSReporting/3. If the address cannot be formed, it logs, publishes
        /// Offline and returns null.
        /// </summary>
        public EndpointAddress CreateEndPoint(string serviceName, KeyWatcherConnectionDetails deviceData)
        {
            var serviceEndPoint = @"http://{0}:{1}/{2}";
            EndpointAddress endpointAdd = null;

            try
            {
                endpointAdd = new System.ServiceModel.EndpointAddress(string.Format(serviceEndPoint, deviceData.Address, deviceData.Port, serviceName + "/" + deviceData.SessionVersion));
            }
            catch (Exception exception)
            {
                mHost.LogMessage(LoggingLevel.Normal, string.Format("Exception {0} {1}\r\n{2}", exception.Message, exception.InnerException != null ? "Inner exception: " + exception.InnerException.Message : "", exception.StackTrace));
                ChangeAndPublishNewState(DeviceState.Offline, exception.Message);
                new LoggingOracle("CONNECTION", mHost, DeviceData.LogVerbosity).WriteReview("Connection error: " + exception.Message, null, null, Transitions.PersistedConnectionError, Levels.Warning, DateTimeOffset.Now);
            }

            return endpointAdd;
        }

        /// <summary>
        /// sitePair.LastTransactionKey is a cursor updated in place. It ends at the key of the last
        /// transaction returned, so the next call resumes after it. Returns an empty list for
        /// SiteID &lt;= 0, while closing, or after an error.
        /// </summary>
        public List<KWReporting.MW_Transaction> GetLatestSiteTransactions(SiteTransactionPair sitePair, LoggingOracle loggingOracle)
        {
            try
            {
                List<KWReporting.MW_Transaction> items = new List<KWReporting.MW_Transaction>();

                // Site IDs of zero or below return the empty list without calling the service.
                if (sitePair.ID <= 0)
                    return items;

                if (mClosing)
                    return items;

                // The cursor read, every page fetch and every cursor update happen under the one
                // lock, so two callers sharing a pair cannot interleave pages.
                lock (lockObject)
                {
                    // A key of 0 means no cursor yet, so reading starts from the service's start
                    // key for the site instead of from 0.
                    if (sitePair.LastTransactionKey == 0)
                    {
                        sitePair.LastTransactionKey = mReportingClient.GetTransactionStartKey(sitePair.ID);
                    }

                    KWReporting.MW_Transaction[] transactions = null;

                    // Fetches pages of 20 after the cursor while each page comes back full. For
                    // example, 45 new records arrive as 20, 20 and 5, and the loop stops after the
                    // 5. Exactly 40 records take a third call that returns an empty page.
                    do
                    {
                        transactions = mReportingClient.GetTransactions(sitePair.ID, sitePair.LastTransactionKey, TRANSACTION_RECORD_COUNT);

                        // A null array ends the loop here, before the while condition reads its
                        // Length.
                        if (transactions == null)
                            break;

                        foreach (var transaction in transactions)
                        {
                            // The cursor moves with each record, so after the loop it holds the
                            // key of the last record returned.
                            sitePair.LastTransactionKey = transaction.mID;

                            items.Add(transaction);
                        }

                    } while (transactions.Length == TRANSACTION_RECORD_COUNT);
                }

                return items;
            }
            catch (Exception exception)
            {
                // Errors that occur while closing return an empty list without logging or
                // reconnecting.
                if (mClosing)
                    return new List<KWReporting.MW_Transaction>();
                
                loggingOracle.LogMessage(LoggingLevel.Normal, string.Format("Exception {0} {1}\r\n{2}", exception.Message, exception.InnerException != null ? "Inner exception: " + exception.InnerException.Message : "", exception.StackTrace));
                loggingOracle.WriteReview("Connection error: " + exception.Message, null, null, Transitions.PersistedConnectionError, Levels.Warning, DateTimeOffset.Now);
                // Blocks until reconnection succeeds, then falls through to return an empty list.
                OnDisconnectHandler();
            }

            return new List<KWReporting.MW_Transaction>();
        }

        /// <summary>
        /// Starts at a batch size of 20; the Impl method shrinks the batch if a reply is too large.
        /// </summary>
        public List<KWAdminSite.MW_DataContractCommon> GetListFromSite(int siteID, KWAdminSite.MW_SiteCollectionTypesEnum objectType, LoggingOracle loggingOracle)
        {
            return GetListFromSiteImpl(TRANSACTION_RECORD_COUNT, siteID, objectType, loggingOracle);
        }

        /// <summary>
        /// Opens a list enumeration with StartGetList, pulls batches of recordCount with
        /// ContinueGetList while the status is CONTINUE_MORE, and then calls StopGetList. If a
        /// reply exceeds the message size limit, it stops the list and restarts the whole
        /// enumeration with half the batch size, discarding the items gathered so far. Any other
        /// error triggers the disconnect handling.
        /// </summary>
        public List<KWAdminSite.MW_DataContractCommon> GetListFromSiteImpl(int recordCount, int siteID, KWAdminSite.MW_SiteCollectionTypesEnum objectType, LoggingOracle loggingOracle)
        {
            List<KWAdminSite.MW_DataContractCommon> items = new List<KWAdminSite.MW_DataContractCommon>();

            try
            {
                if (siteID <= 0)
                    return items;

                if (mClosing)
                    return items;

                lock (lockObject)
                {
                    // When the list cannot be started, an empty list is returned and StopGetList
                    // is not called.
                    if (!mSiteAdminClient.StartGetList(siteID, (int)objectType, -1))
                        return items;

                    KWSession.MW_ContinueStatusEnum continueRetrieving = KWSession.MW_ContinueStatusEnum.CONTINUE_MORE;

                    while (continueRetrieving == KWSession.MW_ContinueStatusEnum.CONTINUE_MORE)
                    {
                        KWAdminSite.MW_DataContractCommon[] transactions = null;

                        // The site client's integer status is cast to the session client's
                        // continue-status enum, and any value other than CONTINUE_MORE ends the
                        // loop.
                        continueRetrieving = (KWSession.MW_ContinueStatusEnum)mSiteAdminClient.ContinueGetList(recordCount, ref transactions);

                        if (transactions == null)
                            break;

                        foreach (var transaction in transactions)
                        {
                            items.Add(transaction);
                        }
                    }

                    mSiteAdminClient.StopGetList();
                }
            }
            catch (Exception exception)
            {

                // The over-size error is looked for as the inner exception of what the client call
                // threw, not as the outer exception.
                if (exception.InnerException is System.ServiceModel.QuotaExceededException)
                {
                    // Ends the server-side enumeration so the retry's StartGetList begins a fresh
                    // list.
                    var clearSucceeded = mSiteAdminClient.StopGetList();

                    // At a batch size of 1 even a single item is too large, so the item type is
                    // reported and skipped with an empty result.
                    if (recordCount == 1)
                    {
                        loggingOracle.LogMessage(LoggingLevel.Normal, string.Format("An item with type {0} was too large and could not be queried. Exception {0} {1}\r\n{2}", objectType.ToString(), exception.Message, exception.StackTrace));
                        loggingOracle.WriteReview("An item with type " + objectType.ToString() + " was too large and could not be queried. ", null, null, Transitions.PersistedConnectionError, Levels.Warning, DateTimeOffset.Now);
                        return new List<KWAdminSite.MW_DataContractCommon>();
                    }
                    else
                        return GetListFromSiteImpl(recordCount / 2, siteID, objectType, loggingOracle);
                }
                else
                {
                    // Other errors that occur while closing return an empty list without logging
                    // or reconnecting.
                    if (mClosing)
                        return new List<KWAdminSite.MW_DataContractCommon>();

                    loggingOracle.LogMessage(LoggingLevel.Normal, string.Format("An item type {0} caused an unhandled exception when querying {1}\r\n{2}", objectType.ToString(), exception.Message, exception.StackTrace));
                    loggingOracle.WriteReview("Connection error: " + exception.Message, null, null, Transitions.PersistedConnectionError, Levels.Warning, DateTimeOffset.Now);
                    // Blocks until reconnection succeeds; the caller then gets an empty list, not
                    // the data.
                    OnDisconnectHandler();

                    return new List<KWAdminSite.MW_DataContractCommon>();
                }
            }

            return items;
        }

     
        /// <summary>
        /// System-wide counterpart of GetListFromSite. It starts at a batch size of 20 and shrinks
        /// the batch on over-size replies.
        /// </summary>
        public List<KWAdminSys.MW_DataContractCommon> GetListFromSystem(KWAdminSys.MW_SystemCollectionTypesEnum objectType, LoggingOracle loggingOracle)
        {
            return GetListFromSystemImpl(TRANSACTION_RECORD_COUNT, objectType, loggingOracle);
        }

        /// <summary>
        /// Same enumerate, halve-and-retry and reconnect logic as GetListFromSiteImpl, run on the
        /// system admin client without a site ID.
        /// </summary>
        public List<KWAdminSys.MW_DataContractCommon> GetListFromSystemImpl(int recordCount, KWAdminSys.MW_SystemCollectionTypesEnum objectType, LoggingOracle loggingOracle)
        {
            List<KWAdminSys.MW_DataContractCommon> items = new List<KWAdminSys.MW_DataContractCommon>();

            try
            {
                if (mClosing)
                    return items;

                lock (lockObject)
                {
                    // -1 in the site position addresses the system-wide collection.
                    if (!mSystemAdminClient.StartGetList(-1, (int)objectType, -1))
                        return items;

                    KWSession.MW_ContinueStatusEnum continueRetrieving = KWSession.MW_ContinueStatusEnum.CONTINUE_MORE;

                    while (continueRetrieving == KWSession.MW_ContinueStatusEnum.CONTINUE_MORE)
                    {
                        KWAdminSys.MW_DataContractCommon[] transactions = null;

                        continueRetrieving = (KWSession.MW_ContinueStatusEnum)mSystemAdminClient.ContinueGetList(recordCount, ref transactions);

                        if (transactions == null)
                            break;

                        foreach (var transaction in transactions)
                        {
                            items.Add(transaction);
                        }
                    }

                    mSystemAdminClient.StopGetList();
                }
            }
            catch (Exception exception)
            {
                if (exception.InnerException is System.ServiceModel.QuotaExceededException)
                { 
                    // Ends the server-side enumeration before the smaller-batch retry restarts it.
                    var succeeded = mSystemAdminClient.StopGetList();

                    if (recordCount == 1)
                    {
                        loggingOracle.LogMessage(LoggingLevel.Normal, string.Format("An item with type {0} was too large and could not be queried. Exception {0} {1}\r\n{2}", objectType.ToString(), exception.Message, exception.StackTrace));
                        loggingOracle.WriteReview("An item with type " + objectType.ToString() + " was too large and could not be queried. ", null, null, Transitions.PersistedConnectionError, Levels.Warning, DateTimeOffset.Now);
                        return new List<KWAdminSys.MW_DataContractCommon>();
                    }
                    else
                        return GetListFromSystemImpl(recordCount / 2, objectType, loggingOracle);
                }
                else
                {
                    if (mClosing)
                        return new List<KWAdminSys.MW_DataContractCommon>();

                    loggingOracle.LogMessage(LoggingLevel.Normal, string.Format("An item type {0} caused an unhandled exception when querying {1}\r\n{2}", objectType.ToString(), exception.Message, exception.StackTrace));
                    loggingOracle.WriteReview("Connection error: " + exception.Message, null, null, Transitions.PersistedConnectionError, Levels.Warning, DateTimeOffset.Now);
                    OnDisconnectHandler();
                    return new List<KWAdminSys.MW_DataContractCommon>();
                }
            }

            return items;
        }

        /// <summary>
        /// Returns the service's transaction start key for the site. It returns 0 while closing
        /// before the call and -1 after an error, so callers can tell closing apart from failure.
        /// </summary>
        public int GetLatestTransactionKey(int siteID, LoggingOracle loggingOracle)
        {
            try
            {
                if (mClosing)
                    return 0;

                lock (lockObject)
                {
                    // The same call GetLatestSiteTransactions uses to seed a cursor whose key is
                    // 0.
                    return mReportingClient.GetTransactionStartKey(siteID);
                }
            }
            catch (Exception exception)
            {
                if (mClosing)
                    return -1;
                
                loggingOracle.LogMessage(LoggingLevel.Normal, string.Format("Exception {0} {1}\r\n{2}", exception.Message, exception.InnerException != null ? "Inner exception: " + exception.InnerException.Message : "", exception.StackTrace));
                loggingOracle.WriteReview("Connection error: " + exception.Message, null, null, Transitions.PersistedConnectionError, Levels.Warning, DateTimeOffset.Now);
                OnDisconnectHandler();
            }
            return -1;
        }

        /// <summary>
        /// Looks up one site user by ID through Find with an ID filter. It returns null while
        /// closing, when the filter does not come back as an ID filter, when the result is not an
        /// MW_User, and after an error.
        /// </summary>
        public KWAdminSite.MW_User GetSiteUser(int siteID, int userID, LoggingOracle loggingOracle)
        {
            try
            {
                if (mClosing)
                    return null;

                // Typed as object because Find takes the filter by ref and may hand back a
                // different object.
                object filterObject = new KWAdminSite.MW_FindIDInfo();

                (filterObject as KWAdminSite.MW_FindIDInfo).mID = userID;

                lock (lockObject)
                {
                    object dataContractItem = mSiteAdminClient.Find(siteID, (int)KWAdminSite.MW_SiteCollectionTypesEnum.eUSER_COLLECTION, ref filterObject);

                    // If the service replaced the filter with something other than an ID filter,
                    // null is returned here, before StopFind is called.
                    if (!(filterObject is KWAdminSite.MW_FindIDInfo))
                        return null;

                    // Ends the find operation before the result is returned, still inside the
                    // lock.
                    mSiteAdminClient.StopFind();

                    return dataContractItem as KWAdminSite.MW_User;
                }
            }
            catch (Exception exception)
            {
                if (mClosing)
                    return null;

                loggingOracle.LogMessage(LoggingLevel.Normal, string.Format("Exception {0} {1}\r\n{2}", exception.Message, exception.InnerException != null ? "Inner exception: " + exception.InnerException.Message : "", exception.StackTrace));
                loggingOracle.WriteReview("Connection error: " + exception.Message, null, null, Transitions.PersistedConnectionError, Levels.Warning, DateTimeOffset.Now);
                OnDisconnectHandler();
            }

            return null;
        }

        /// <summary>
        /// System-wide counterpart of GetSiteUser, using -1 as the site and the system user
        /// collection.
        /// </summary>
        public KWAdminSys.MW_SystemUser GetSystemUser(int userID, LoggingOracle loggingOracle)
        {
            try
            {
                if (mClosing)
                    return null;

                object filterObject = new KWAdminSys.MW_FindIDInfo();

                (filterObject as KWAdminSys.MW_FindIDInfo).mID = userID;

                lock (lockObject)
                {
                    object dataContractItem = mSystemAdminClient.Find(-1, (int)KWAdminSys.MW_SystemCollectionTypesEnum.eUSER_COLLECTION, ref filterObject);

                    if (!(filterObject is KWAdminSys.MW_FindIDInfo))
                        return null;

                    mSystemAdminClient.StopFind();

                    return dataContractItem as KWAdminSys.MW_SystemUser;
                }
            }
            catch (Exception exception)
            {
                if (mClosing)
                    return null;

                loggingOracle.LogMessage(LoggingLevel.Normal, string.Format("Exception {0} {1}\r\n{2}", exception.Message, exception.InnerException != null ? "Inner exception: " + exception.InnerException.Message : "", exception.StackTrace));
                loggingOracle.WriteReview("Connection error: " + exception.Message, null, null, Transitions.PersistedConnectionError, Levels.Warning, DateTimeOffset.Now);
                OnDisconnectHandler();
            }

            return null;
        }
        

        /// <summary>
        /// An mID of -1 marks a new user, which is added; any other ID is updated in place. It
        /// returns the mID of the contract after the call, and -1 while closing, when the service
        /// reports failure, or after an error.
        /// </summary>
        public int AddOrUpdateSystemUser(KWAdminSys.MW_SystemUser updatedUser, LoggingOracle loggingOracle)
        {
            try
            {
                if (mClosing)
                    return -1;

                // Held as the base contract type because Add and Update take it by ref.
                KWAdminSys.MW_DataContractCommon dataContract = updatedUser;

                lock (lockObject)
                {
                    if (updatedUser.mID == -1)
                    {
                        if (!mSystemAdminClient.Add(-1, (int)KWAdminSys.MW_SystemCollectionTypesEnum.eUSER_COLLECTION, ref dataContract))
                            return -1;                        
                    }
                    else
                    {
                        if (!mSystemAdminClient.Update(-1, (int)KWAdminSys.MW_SystemCollectionTypesEnum.eUSER_COLLECTION, ref dataContract))
                            return -1;
                    }
                }

                // Read from dataContract rather than updatedUser, because the service may hand
                // back a different object through the ref parameter.
                return dataContract.mID;
            }
            catch (Exception exception)
            {
                if (mClosing)
                    return -1;

                loggingOracle.LogMessage(LoggingLevel.Normal, string.Format("Exception {0} {1}\r\n{2}", exception.Message, exception.InnerException != null ? "Inner exception: " + exception.InnerException.Message : "", exception.StackTrace));
                loggingOracle.WriteReview("Connection error: " + exception.Message, null, null, Transitions.PersistedConnectionError, Levels.Warning, DateTimeOffset.Now);
                OnDisconnectHandler();
            }

            return -1;
        }

        /// <summary>
        /// Chooses between Update and Add by first looking the user up with GetSiteUser. Any null
        /// lookup result leads to Add, including one returned after GetSiteUser's own error
        /// handling. It returns the service's boolean result, or false while closing or after an
        /// error.
        /// </summary>
        public bool AddOrUpdateSiteUser(int siteID, KWAdminSite.MW_User updatedUser, LoggingOracle loggingOracle)
        {
            try
            {
                if (mClosing)
                    return false;

                KWAdminSite.MW_DataContractCommon dataContract = updatedUser;

                // GetSiteUser takes and releases the lock itself, so the lookup and the later
                // write run under separate lock holds.
                if ((GetSiteUser(siteID, updatedUser.mID, loggingOracle)) != null)
                {
                    lock (lockObject)
                    {
                        return mSiteAdminClient.Update(siteID, (int)KWAdminSite.MW_SiteCollectionTypesEnum.eUSER_COLLECTION, ref dataContract);
                    }
                }
                else
                {
                    lock (lockObject)
                    {
                        return mSiteAdminClient.Add(siteID, (int)KWAdminSite.MW_SiteCollectionTypesEnum.eUSER_COLLECTION, ref dataContract);
                    }
                }
            }
            catch (Exception exception)
            {
                if (mClosing)
                    return false;

                loggingOracle.LogMessage(LoggingLevel.Normal, string.Format("Exception {0} {1}\r\n{2}", exception.Message, exception.InnerException != null ? "Inner exception: " + exception.InnerException.Message : "", exception.StackTrace));
                loggingOracle.WriteReview("Connection error: " + exception.Message, null, null, Transitions.PersistedConnectionError, Levels.Warning, DateTimeOffset.Now);
                OnDisconnectHandler();
            }

            return false;
        }

        /// <summary>
        /// A siteID of -1 deletes from the system user collection; any other siteID deletes from
        /// that site's user collection. It returns the service's result, or false while closing or
        /// after an error.
        /// </summary>
        public bool DeleteKeyWatcherUser(int siteID, int userID, LoggingOracle loggingOracle)
        {
            try
            {
                if (mClosing)
                    return false;

                lock (lockObject)
                {
                    if (siteID == -1)
                        return mSystemAdminClient.Delete(-1, (int)KWAdminSys.MW_SystemCollectionTypesEnum.eUSER_COLLECTION, userID);
                    else
                        return mSiteAdminClient.Delete(siteID, (int)KWAdminSite.MW_SiteCollectionTypesEnum.eUSER_COLLECTION, userID);
                }
            }
            catch (Exception exception)
            {
                if (mClosing)
                    return false;

                loggingOracle.LogMessage(LoggingLevel.Normal, string.Format("Exception {0} {1}\r\n{2}", exception.Message, exception.InnerException != null ? "Inner exception: " + exception.InnerException.Message : "", exception.StackTrace));
                loggingOracle.WriteReview("Connection error: " + exception.Message, null, null, Transitions.PersistedConnectionError, Levels.Warning, DateTimeOffset.Now);
                OnDisconnectHandler();
            }

            return false;
        }

        /// <summary>
        /// Adds the reservation to the site's reservation collection. It returns the service's
        /// result, or false while closing or after an error.
        /// </summary>
        public bool AddKeyReservation(int siteID, KWAdminSite.MW_Reservation reservation, LoggingOracle loggingOracle)
        {
            try
            {
                if (mClosing)
                    return false;

                // Converted to the base contract type because Add takes it by ref.
                KWAdminSite.MW_DataContractCommon dataContract = reservation;

                lock (lockObject)
                {
                    return mSiteAdminClient.Add(siteID, (int)KWAdminSite.MW_SiteCollectionTypesEnum.eRESERVATION_COLLECTION, ref dataContract);
                }
            }
            catch (Exception exception)
            {
                if (mClosing)
                    return false;

                loggingOracle.LogMessage(LoggingLevel.Normal, string.Format("Exception {0} {1}\r\n{2}", exception.Message, exception.InnerException != null ? "Inner exception: " + exception.InnerException.Message : "", exception.StackTrace));
                loggingOracle.WriteReview("Connection error: " + exception.Message, null, null, Transitions.PersistedConnectionError, Levels.Warning, DateTimeOffset.Now);
                OnDisconnectHandler();
            }

            return false;
        }

        /// <summary>
        /// Deletes the reservation with the given ID from the site's reservation collection, with
        /// the same false-on-closing and reconnect handling as the other writes.
        /// </summary>
        public bool DeleteKeyReservation(int siteID, int reservationID, LoggingOracle loggingOracle)
        {
            try
            {
                if (mClosing)
                    return false;

                lock (lockObject)
                {
                    return mSiteAdminClient.Delete(siteID, (int)KWAdminSite.MW_SiteCollectionTypesEnum.eRESERVATION_COLLECTION, reservationID);
                }
            }
            catch (Exception exception)
            {
                if (mClosing)
                    return false;
                
                loggingOracle.LogMessage(LoggingLevel.Normal, string.Format("Exception {0} {1}\r\n{2}", exception.Message, exception.InnerException != null ? "Inner exception: " + exception.InnerException.Message : "", exception.StackTrace));
                loggingOracle.WriteReview("Connection error: " + exception.Message, null, null, Transitions.PersistedConnectionError, Levels.Warning, DateTimeOffset.Now);
                OnDisconnectHandler();
            }

            return false;
        }

        /// <summary>
        /// Returns the last error recorded by the system admin client, or null while closing. There
        /// is no catch, so a failed call propagates to the caller.
        /// </summary>
        public KWAdminSys.MW_Error GetLastSystemClientError()
        {
            if (mClosing)
                return null;

            lock(lockObject)
                return mSystemAdminClient.GetLastError();
        }

        /// <summary>
        /// Returns the last error recorded by the site admin client, or null while closing. There
        /// is no catch here either, so exceptions reach the caller.
        /// </summary>
        public KWAdminSite.MW_Error GetLastSiteClientError()
        {
            if (mClosing)
                return null;
            lock(lockObject)
                return mSiteAdminClient.GetLastError();
        }


        #endregion

    }
}
