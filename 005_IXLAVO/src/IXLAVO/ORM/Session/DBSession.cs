using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using IXLAVO.Util;
using IXLAVO.ORM.Query;
using IXLAVO.ORM.Driver;
using IXLAVO.Logging;
using static IXLAVO.Util.ProgressEventArgs;
using IXLAVO.ORM.Entity.Changes;

namespace IXLAVO.ORM.Session
{
    /// <summary>
    /// maintain session with DB server
    /// </summary>
    public class DBSession : IDisposable
    {
        #region members, constructor, properties

        /// <summary>
        /// SQL Server setting that rolls back the whole transaction when a statement raises a
        /// run-time error.
        /// </summary>
        const string c_SqlSessionInitDefault = "SET XACT_ABORT ON";
        /// <summary>
        /// Command timeout in seconds, which is ten minutes.
        /// </summary>
        const int c_sqlDefaultCommandTimeout = 600;
        /// <summary>
        /// Shared by all sessions. Null means it has not been read yet; an empty string means no
        /// init statement.
        /// </summary>
        static string m_SqlSessionInit = null;
        IDbConnection m_dbconn;
        IDbCommand m_dbcmd;
        /// <summary>
        /// Optional progress callback invoked by RaiseQueryProgress; it is cleared on Dispose.
        /// </summary>
        internal Action<ProgressEventArgs> QueryProgress;
        readonly ConnectionManager m_connectionManager;
        public DBSession(ConnectionManager connectionManager)
        {
            m_connectionManager = connectionManager;
            m_dbconn = ConnectionManager.CreateDbConnection();
            // The connection must be open before ExecuteSessionInit, which runs a command on it.
            m_dbconn.Open();
            ExecuteSessionInit(m_dbconn);
        }
        public DBSession(ConnectionManager connectionManager, DriverConfiguration driverConfig)
        {
            m_connectionManager = connectionManager;
            // Same as the other constructor, but the connection is built from the given driver
            // configuration.
            m_dbconn = ConnectionManager.CreateDbConnection(driverConfig);
            m_dbconn.Open();
            ExecuteSessionInit(m_dbconn);
        }
        public ConnectionManager ConnectionManager
        {
            get
            {
                return m_connectionManager;
            }
        }
        void ExecuteSessionInit(IDbConnection connection)
        {
            try
            {
                // The registry is read only while the cache is null. The ?? "" turns a null value
                // into an empty string, so the read is not repeated.
                if (m_SqlSessionInit is null)
                {
                    lock (typeof(DBSession))
                    {
                        m_SqlSessionInit = ((string)RegistryHelper.GetValueSetDefault(Microsoft.Win32.Registry.LocalMachine, IRDefaults.REG_SUBKEY_BASE, "SqlSessionInit", c_SqlSessionInitDefault)) ?? "";
                    }
                    Log.Write(LogLevel.DEBUG, "DBSession: Using SQL Session Init: {0}", m_SqlSessionInit);
                }
                // A blank statement skips session setup entirely.
                if (string.IsNullOrWhiteSpace(m_SqlSessionInit))
                {
                    return;
                }
                using (IDbCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandText = m_SqlSessionInit;
                    cmd.ExecuteNonQuery();
                }
            }
            catch (Exception exc)
            {
                // Failures are logged as warnings and swallowed, so construction still succeeds
                // with an open connection.
                Log.WriteException(LogLevel.WARN, exc, "Failed to perform session setup for DBSession");
            }
        }
        #endregion
        #region transaction management
        // This is called Transaction here because it creates a new ADO.NET transaction when BeginTransaction is called..
        public Transaction BeginTransaction(IsolationLevel isolationLevel)
        {
            // Only one transaction per session is allowed. It must be disposed or cleared before
            // another can begin.
            if (Transaction != null)
            {
                throw new InvalidOperationException("Unable to create nested transaction");
            }
            else
            {
                // Stored so that SetTransaction can attach it to commands created on this
                // session's connection.
                Transaction = new Transaction(this, m_dbconn, isolationLevel);
                return Transaction;
            }
        }
        public Transaction Transaction
        {
            get;
            private set;
        }
        public IDbConnection GetDBConnection()
        {
            // Returns a wrapper whose Close and Dispose do nothing, so callers cannot close the
            // session's connection.
            if (m_dbconn != null)
            {
                return new SharedConnection(this, m_dbconn);
            }
            else
            {
                // Only reached after Dispose has nulled the connection; the new connection belongs
                // to the caller, who must dispose it.
                IDbConnection conn = ConnectionManager.CreateDbConnection();
                conn.Open();
                ExecuteSessionInit(conn);
                return conn;
            }
        }
        #endregion
        #region Operations Exposed for Driver

        public IDbCommand CreateSelectCommand(SelectQuery query, IDbConnection connection = null)
        {
            if (connection is null)
            {
                connection = m_dbconn;
            }
            IDbCommand returnValue = ConnectionManager.Driver.CreateSelectCommand(ConnectionManager.Schema, connection, query);
            // Every command created here gets the 600-second timeout.
            returnValue.CommandTimeout = c_sqlDefaultCommandTimeout;
            SetTransaction(connection, returnValue);
            // Only the most recently created command is remembered, and it is what
            // CancelCurrentCommand cancels.
            m_dbcmd = returnValue;
            return returnValue;
        }
        public IDbCommand CreateSelectCommand(IEnumerable<SelectQuery> selectQueries, IDbConnection connection = null)
        {
            if (connection is null)
            {
                connection = m_dbconn;
            }
            IDbCommand returnValue = ConnectionManager.Driver.CreateSelectCommand(ConnectionManager.Schema, connection, selectQueries);
            returnValue.CommandTimeout = c_sqlDefaultCommandTimeout;
            SetTransaction(connection, returnValue);
            m_dbcmd = returnValue;
            return returnValue;
        }
        public void RunUpdateStatements(List<UpdateStatement> statements, List<SurrogateIdentity> retVal = null)
        {
            // Reads Transaction.ADOTransaction directly, so BeginTransaction must have been called
            // first.
            ConnectionManager.Driver.RunUpdateStatements(ConnectionManager.Schema, statements, Transaction.ADOTransaction, m_dbconn, retVal);
        }
        public IDbCommand CreateCommand(IDbConnection connection = null)
        {
            if (connection is null)
            {
                connection = m_dbconn;
            }
            IDbCommand returnValue = ConnectionManager.Driver.CreateCommand(connection);
            returnValue.CommandTimeout = c_sqlDefaultCommandTimeout;
            SetTransaction(connection, returnValue);
            m_dbcmd = returnValue;
            return returnValue;
        }
        internal void ClearTransaction(Transaction obj)
        {
            // Clears the current transaction regardless of which transaction is passed in.
            this.Transaction = null;
        }
        private void SetTransaction(IDbConnection conn, IDbCommand command)
        {
            // A SharedConnection's Equals compares its inner connection, so commands built on the
            // GetDBConnection wrapper also join the transaction.
            if (Transaction != null && conn.Equals(m_dbconn))
            {
                command.Transaction = Transaction.ADOTransaction;
            }
        }
        #endregion

        public void CancelCurrentCommand()
        {
            if (m_dbcmd is null)
            {
                return;
            }
            try
            {
                // Errors from Cancel are logged at INFO and not rethrown.
                m_dbcmd.Cancel();
            }
            catch (Exception exc)
            {
                Log.WriteException(LogLevel.INFO, exc, "Failed to cancel SQL Command {0}", m_dbcmd.CommandText);
            }
        }
        public void RaiseQueryProgress(ProgressStatus status, int nLoaded)
        {
            // Builds the default text from a template with the loaded count formatted using n0.
            RaiseQueryProgress(status, nLoaded, TS.TranslateFS("Loaded {0:n0} Records", nLoaded));
        }
        public void RaiseQueryProgress(ProgressStatus status, int nLoaded, string text)
        {
            // The total is always passed as 0. Nothing happens when no callback is set.
            QueryProgress?.Invoke(new ProgressEventArgs(status, nLoaded, 0, text));
        }
        public DateTime GetDatabaseUTCNow()
        {
            // Falls back to this machine's UTC clock when the database helper returns null.
            DateTime? utcNow = ConnectionManager.DbDriverConfiguration.Helper.GetDatabaseUTCNow();
            if (utcNow == null)
            {
                utcNow = DateTime.UtcNow;
            }
            // The result is rebuilt from its ticks so its Kind is always Utc.
            return new DateTime(utcNow.Value.Ticks, DateTimeKind.Utc);
        }
        public string GetSqlDateString(DateTime dt)
        {
            return this.ConnectionManager.DbDriverConfiguration.Helper.GetSqlDateString(dt);
        }
        public void Dispose()
        {
            QueryProgress = null;
            if (Transaction != null)
            {
                // The transaction is disposed before the connection is closed.
                Transaction.Dispose();
                Transaction = null;
            }
            if (m_dbconn != null)
            {
                if (m_dbconn.State == ConnectionState.Open)
                {
                    m_dbconn.Close();
                }
                m_dbconn.Dispose();
                // Nulling the field makes a second Dispose a no-op, and later GetDBConnection
                // calls open fresh connections.
                m_dbconn = null;
            }
        }
        internal IDbDataParameter CreateParameter(IList parameterList, string columnNameAlias)
        {
            return ConnectionManager.Driver.CreateCommandParameter(parameterList, columnNameAlias);
        }
        /// <summary>
        /// Hide the Dispose method for the outer connection.
        /// Needed to avoid disposing of persistent connections
        /// </summary>
        private sealed class SharedConnection : IDbConnection
        {
            /// <summary>
            /// Forwards every member to the inner connection except Close and Dispose.
            /// </summary>
            IDbConnection innerConnection;
            DBSession DBSession;
            public SharedConnection(DBSession session, IDbConnection con)
            {
                DBSession = session;
                innerConnection = con;
            }

            #region IDbConnection Members

            public IDbTransaction BeginTransaction(IsolationLevel il)
            {
                return innerConnection.BeginTransaction(il);
            }

            public IDbTransaction BeginTransaction()
            {
                return innerConnection.BeginTransaction();
            }

            public void ChangeDatabase(string databaseName)
            {
                innerConnection.ChangeDatabase(databaseName);
            }

            /// <summary>
            /// Intentionally empty; closing belongs to DBSession.Dispose.
            /// </summary>
            public void Close()
            {
            }

            public string ConnectionString
            {
                get
                {
                    return innerConnection.ConnectionString;
                }
                set
                {
                    innerConnection.ConnectionString = value;
                }
            }

            public int ConnectionTimeout
            {
                get { return innerConnection.ConnectionTimeout; }
            }

            public IDbCommand CreateCommand()
            {
                return innerConnection.CreateCommand();
            }

            public string Database
            {
                get { return innerConnection.Database; }
            }

            public void Open()
            {
                innerConnection.Open();
            }

            public ConnectionState State
            {
                get { return innerConnection.State; }
            }

            #endregion

            #region IDisposable Members

            /// <summary>
            /// Empty, so wrapping a GetDBConnection result in using leaves the session's connection
            /// open.
            /// </summary>
            public void Dispose()
            {
            }

            #endregion

            public override bool Equals(object obj)
            {
                // Equality and hash code come from the inner connection; SetTransaction relies on
                // this when comparing against the session's connection.
                return innerConnection.Equals(obj);
            }

            public override int GetHashCode()
            {
                return innerConnection.GetHashCode();
            }
        }
    }
}
