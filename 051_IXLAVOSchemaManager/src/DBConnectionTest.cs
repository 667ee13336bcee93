namespace IXLAVO.SchemaManager
{
    using System;
    using System.Threading;
    using IXLAVO.ORM.Driver;
    using IXLAVO.Util;

    public enum ServerConnectionTestResult
    {
        Pending,
        Running,
        OK,
        Error,
        Warning,
        Empty,
        UpdateRequired,
        VersionTooNew,
        IncompatibleSchema,
        VersionNotSupported,
        RetryingConnected,
        Cancelled,
        Timeout,
        // Other names the callers give the same results.
        Passed = OK,
        Successful = OK,
        Failed = Error,
        NoDatabase = Empty
    }

    public class ConnectionStatusEventArgs : EventArgs
    {
        public ConnectionStatusEventArgs(ServerConnectionTestResult result, string status)
        {
            Result = result;
            Status = status;
        }

        public ServerConnectionTestResult Result { get; }
        public string Status { get; }
    }

    public class ServerInfoEventArgs : EventArgs
    {
        public ServerInfoEventArgs(ServerInfo serverInfo)
        {
            ServerInfo = serverInfo;
        }

        public ServerInfo ServerInfo { get; }
    }

    /// <summary>
    /// Tests one connection string on a background thread: reaches the server, reads its details,
    /// then judges the database against the schema manager's model and version.
    /// </summary>
    public class DBConnectionTest
    {
        protected DriverConfiguration m_driverConfig;
        protected AbstractSchemaManager m_schema;
        private readonly ManualResetEvent m_done = new ManualResetEvent(false);
        private Thread m_thread;
        private volatile bool m_cancelled;

        public event EventHandler<ConnectionStatusEventArgs> ConnectionStatusChanged;
        public event EventHandler<ServerInfoEventArgs> ServerInfoChanged;

        public DBConnectionTest(DriverConfiguration driverConfig, AbstractSchemaManager schema)
        {
            m_driverConfig = driverConfig;
            m_schema = schema;
            Result = ServerConnectionTestResult.Pending;
            ConnectionStatus = "";
        }

        /// <summary>
        /// Tests the database DbName on the same server instead of the one in the string.
        /// </summary>
        public DBConnectionTest(DriverConfiguration driverConfig, AbstractSchemaManager schema, string DbName)
            : this(driverConfig.GetDriverConfiguration(DbName), schema)
        {
        }

        public ServerConnectionTestResult Result { get; private set; }

        public string ConnectionStatus { get; private set; }

        public string ConnectionString
        {
            get { return m_driverConfig.ConnectionString; }
        }

        public string ServerName
        {
            get { return m_driverConfig.DataSource().Split('\\')[0]; }
        }

        public string InstanceName
        {
            get
            {
                string[] parts = m_driverConfig.DataSource().Split('\\');
                return parts.Length > 1 ? parts[1] : "";
            }
        }

        public void Start()
        {
            m_cancelled = false;
            m_done.Reset();
            m_thread = new Thread(Run) { IsBackground = true, Name = "DBConnectionTest" };
            m_thread.Start();
        }

        public void Cancel()
        {
            m_cancelled = true;
        }

        /// <summary>
        /// True when the test finished within the time; a test never started counts as finished.
        /// </summary>
        public bool WaitForCompletion(int milliseconds)
        {
            if (m_thread == null)
                return true;
            return m_done.WaitOne(milliseconds);
        }

        public void closeDBDriverConnection()
        {
            m_driverConfig.ReleaseDriver();
        }

        /// <summary>
        /// Called on the test thread once the database is found to be OK, before that is reported.
        /// </summary>
        protected virtual void ConnectionOK()
        {
        }

        private void Run()
        {
            try
            {
                SetResult(ServerConnectionTestResult.Running, TS.Translate("Connecting"));

                ServerInfo serverInfo = m_driverConfig.Helper.GetServerInfo();
                if (m_cancelled)
                {
                    SetResult(ServerConnectionTestResult.Cancelled, TS.Translate("Cancelled"));
                    return;
                }
                ServerInfoChanged?.Invoke(this, new ServerInfoEventArgs(serverInfo));

                DriverDBHelper.DBCompatibility compatibility = m_schema.GetDatabaseCompatiblilty(m_driverConfig);
                if (m_cancelled)
                {
                    SetResult(ServerConnectionTestResult.Cancelled, TS.Translate("Cancelled"));
                    return;
                }

                switch (compatibility)
                {
                    case DriverDBHelper.DBCompatibility.OK:
                        ConnectionOK();
                        SetResult(ServerConnectionTestResult.OK, TS.Translate("Database OK"));
                        break;
                    case DriverDBHelper.DBCompatibility.TooOld:
                        SetResult(ServerConnectionTestResult.UpdateRequired, TS.Translate("The database schema is older than this software"));
                        break;
                    case DriverDBHelper.DBCompatibility.TooNew:
                        SetResult(ServerConnectionTestResult.VersionTooNew, TS.Translate("The database schema is newer than this software"));
                        break;
                    case DriverDBHelper.DBCompatibility.Incompatible:
                        SetResult(ServerConnectionTestResult.IncompatibleSchema, m_schema.LastDatabaseRepairScript);
                        break;
                    default:
                        // A missing database, or one without schema information, is created by
                        // Create New.
                        SetResult(ServerConnectionTestResult.Empty, TS.Translate("No database"));
                        break;
                }
            }
            catch (Exception ex)
            {
                bool timedOut = ex is TimeoutException || ex.InnerException is TimeoutException;
                SetResult(timedOut ? ServerConnectionTestResult.Timeout : ServerConnectionTestResult.Error, ex.Message);
            }
            finally
            {
                m_done.Set();
            }
        }

        private void SetResult(ServerConnectionTestResult result, string status)
        {
            Result = result;
            ConnectionStatus = status ?? "";
            ConnectionStatusChanged?.Invoke(this, new ConnectionStatusEventArgs(result, ConnectionStatus));
        }
    }
}
