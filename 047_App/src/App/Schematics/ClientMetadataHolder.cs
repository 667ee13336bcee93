/*
 * Keeps one process-wide ClientControlHandlerBase, set by Initialize and returned by Instance,
 * which throws NotInitializedException until a non-null handler has been set. ServerHeartbeat
 * wraps a NonReEntrantTimer built with Timeout.Infinite; StartHeartbeat sets its period to five
 * minutes and StopHeartbeat sets it back to Timeout.Infinite. Each tick calls the server
 * connectivity check and traces the result.
 */
using System;


namespace App.Schematics
{
    public class ClientMetadataHolder
    {
        private static ClientControlHandlerBase _manager;

        /// <summary>
        /// Replaces any earlier handler without a check, and passing null makes IsInitialized false
        /// again.
        /// </summary>
        public static void Initialize(ClientControlHandlerBase man)
        {
            _manager = man;
        }

        public static bool IsInitialized
        {
            get { return _manager != null; }
        }

        public static ClientControlHandlerBase Instance
        {
            get
            {
                if (IsInitialized == false) throw new NotInitializedException("The Client Metadata Manager Manager has not been not been initialized. You must call ClientViewManager.InitializeManager() before using this property.");
                return _manager;
            }
        }
    }

    public class ServerHeartbeat : IDisposable
    {
        public ServerHeartbeat()
        {
            heartbeatTimer = new IXLAVO.Util.NonReEntrantTimer(ExecuteHeartbeat, "Client server Heartbeat", null, System.Threading.Timeout.Infinite);
        }

        private IXLAVO.Util.NonReEntrantTimer heartbeatTimer;
        private void ExecuteHeartbeat(object ignored)
        {
            // The catch keeps an exception from the connectivity check inside the timer callback,
            // where it is logged at Error level.
            try
            {
                var result = ClientContext.ClientSession.Services.UtilityServices.CheckServerConnectivity();

                System.Diagnostics.Trace.Write("client->server heartbeat: " + result);
            }
            catch (Exception ex)
            {
                IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Error, ex, "Exception during client server Heartbeat");
            }
        }
        public void StartHeartbeat()
        {
            // Five minutes is 300000 ms, which fits in the int that ChangePeriod takes.
            heartbeatTimer.ChangePeriod((int)TimeSpan.FromMinutes(5).TotalMilliseconds);
        }
        public void StopHeartbeat()
        {
            heartbeatTimer.ChangePeriod(System.Threading.Timeout.Infinite);
        }
        public void Dispose()
        {
            heartbeatTimer.Dispose();
        }
    }
}
