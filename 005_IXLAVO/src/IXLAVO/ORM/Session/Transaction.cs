using System;
using System.Data;
using IXLAVO.Logging;
using IXLAVO.ORM.Session;

namespace IXLAVO.ORM.Session
{

    /// <summary>
    /// Objects exposed by this class allow the user to commit or rollback the transaction, and add
    /// event handlers for when the transaction is committed, rolledback or completed (the Connection
    /// is closed).
    /// </summary>
    public class Transaction : ITransaction, IDisposable
    {
        /// <summary>
        /// Each event passes a null EventArgs, so handlers must not dereference the second
        /// argument.
        /// </summary>
        public event EventHandler     Committed;
        public event EventHandler     RolledBack;
        public event EventHandler     Disposed;

        /// <summary>
        /// The Session that owns the transaction.
        /// </summary>
        private DBSession m_Session;
        
        /// <summary>
        /// The connection upon which the transaction is being executed.
        /// </summary>
        private       IDbConnection m_DbConnection;
        
        /// <summary>
        /// This value is true if the transaction has been disposed.
        /// </summary>
        private bool  m_Completed;        
        /// <summary>
        /// Set only after the Committed handlers return, so a handler that throws leaves this false
        /// and the later Dispose logs the discard warning.
        /// </summary>
        private       bool          m_IsCommitted;
        /// <summary>
        /// Overwritten rather than accumulated: a later call with false clears an earlier true.
        /// </summary>
        private bool  m_TransactionHasWrites;

        private readonly IDbTransaction m_DbTransaction;

        public Transaction(DBSession session, IDbConnection dbConnection, IsolationLevel isolationLevel)
        {
            m_Session = session;
            m_DbConnection = dbConnection;
            // Unspecified is taken to mean "use the provider default", so the parameterless
            // BeginTransaction is called instead of passing Unspecified through.
            m_DbTransaction = isolationLevel != IsolationLevel.Unspecified ? m_DbConnection.BeginTransaction(isolationLevel) : m_DbConnection.BeginTransaction();
        }

        internal IDbTransaction ADOTransaction => m_DbTransaction;

        public IsolationLevel IsolationLevel => ADOTransaction.IsolationLevel;

        public void Commit()
        {
            ADOTransaction.Commit();

            // Raised after the database commit succeeds but before the transaction is disposed, so
            // handlers still see an open transaction on the session.
            Committed?.Invoke(this, null);

            m_IsCommitted = true;

            Dispose();
        }

        public void Rollback()
        {
            try
            {
                // Only InvalidOperationException is swallowed, which covers an already-completed
                // transaction; any other provider exception propagates and skips RolledBack and
                // Dispose.
                ADOTransaction.Rollback();
            }
            catch (InvalidOperationException iox)
            {
                Log.WriteException(LogLevel.Severe, iox, "Rollback Failed for Transaction");
            }

            RolledBack?.Invoke(this, null);
            Dispose();
        }

        public void Dispose()
        {
            if (m_Completed)
            {
                return;
            }

            // A transaction disposed without Commit is treated as rolled back, so discarded writes
            // are logged here even when Rollback was never called.
            if (m_TransactionHasWrites && !m_IsCommitted)
            {
                Log.Write(LogLevel.Severe, "An SQL Transaction that contained database writes was rolled " +
                    "back!");
            }

                // Set before the ADO dispose and the session callback, so a reentrant Dispose from
                // a handler or the session returns immediately.
                m_Completed = true;

            ADOTransaction.Dispose();
            // The session must drop its reference before Disposed fires, so handlers that start a
            // new transaction do not find this one still attached.
            m_Session.ClearTransaction(this);

            Disposed?.Invoke(this, null);
        }

        internal void SetWriteFlag(bool databaseChanged)
        {
            m_TransactionHasWrites = databaseChanged;
        }
    }
}
