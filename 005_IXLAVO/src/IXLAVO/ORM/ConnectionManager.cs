using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IXLAVO.ORM.DDL;
using IXLAVO.ORM.Driver;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Engine;
using App.Persistence;

namespace IXLAVO.ORM
{
    public class ConnectionManager : IDisposable
    {
        // The storage mapping for this connection manager
        private readonly MappingManager _mappingManager;

        // The Schema for this connection manager
        private readonly DDLSchema _schema;

        // Driver for communication with the database
        private readonly DriverConfiguration _dbDriverConfiguration;

        //----------------------------------------------------------------------
        // Constructor
        //----------------------------------------------------------------------

        internal ConnectionManager( DriverConfiguration driverConfiguration, MappingManager storageMgr )
        {
            _dbDriverConfiguration = driverConfiguration;
            _mappingManager = storageMgr;
            // The schema is built once from the mapping here and reused by every DDL method below.
            _schema = storageMgr.GetSchema();

            // Message Services
            MessagingServices = DbDriverConfiguration.Driver.CreateMessagingServices(DbDriverConfiguration.ConnectionString);
        }

        //----------------------------------------------------------------------
        // Mapping
        //----------------------------------------------------------------------
        internal MappingManager Mapping
        {
            get { return _mappingManager; }
        }

        //----------------------------------------------------------------------
        // Schema
        //----------------------------------------------------------------------
        internal DDLSchema Schema
        {
            get { return _schema; }
        }

        //----------------------------------------------------------------------
        // Driver
        //----------------------------------------------------------------------
        internal IDBDriver Driver
        {
            get { return DbDriverConfiguration.Driver; }
        }
        public DriverConfiguration DbDriverConfiguration
        {
            get { return _dbDriverConfiguration; }
        }

        //----------------------------------------------------------------------
        // ChangeTokenApplied
        //----------------------------------------------------------------------

        /// <summary>
        /// This event is generated before each Change token is applied to a connection.
        /// </summary>
        public event EventHandler<ChangeTokenEventArgs> BeforeChangeApplied;

        /// <summary>
        /// This event is generated after each Change token is applied to a connection.
        /// </summary>
        public event EventHandler<ChangeTokenEventArgs> AfterChangeApplied;

        /// <summary>
        /// This event is generated when an error occurs while attempting to save an item or update the change list
        /// </summary>
        public event EventHandler<ErrorDuringSaveEventArgs> ErrorDuringSave;

        /// <summary>
        /// Event generator for BeforeChangeApplied
        /// </summary>
        internal void RaiseBeforeChangeApplied(ISession Sender, ChangeToken token)
        {
            if (null != BeforeChangeApplied)
                BeforeChangeApplied(Sender, new ChangeTokenEventArgs(token));
        }

        /// <summary>
        /// Event generator for AfterChangeApplied
        /// </summary>
        internal void RaiseAfterChangeApplied(ISession Sender, ChangeToken token)
        {
            if (null != AfterChangeApplied)
                AfterChangeApplied(Sender, new ChangeTokenEventArgs(token));
        }

        /// <summary>
        /// Event generator for ErrorDuringSave
        /// </summary>
        internal void RaiseErrorDuringSave(ISession Sender, Exception e)
        {
            if (null != ErrorDuringSave)
                ErrorDuringSave(Sender, new ErrorDuringSaveEventArgs(e));
        }

        /// <summary>
        /// Handler for an error during save; does nothing.
        /// </summary>
        internal void HandleSaveError(Exception e)
        {
        }

        //----------------------------------------------------------------------
        // GetSession
        //----------------------------------------------------------------------

        /// <summary>
        /// GetSession() can be called multiple times to create sessions
        /// as needed.  These sessions may share a connection and will always
        /// work with the current state of the database.
        /// </summary>
        public ISession GetSession()
        {
            return new OrmSession(this);
        }

        /// <summary>
        /// This configuration variant is created to access alternate databases
        /// for synchronisation, for example. It goes without saying that the DriverConfiguration
        /// passed in in this instance must have the same mapping as this ConnectionManager.
        /// </summary>
        public ISession GetSession(DriverConfiguration driverConfig)
        {
            return new OrmSession(this, driverConfig);
        }

        /// <summary>
        /// Set once in the constructor and cleared to null by Dispose.
        /// </summary>
        public IMessagingServices MessagingServices { get; private set; }

        public IDbConnection CreateDbConnection()
        {
            // Every call returns a new connection that the caller owns and must dispose.
            return DbDriverConfiguration.Driver.CreateConnection(DbDriverConfiguration.ConnectionString);
        }

        /// <summary>
        /// This configuration variant is created to access alternate databases
        /// for synchronisation, for example. It goes without saying that the DriverConfiguration
        /// passed in in this instance must have the same mapping as this ConnectionManager.
        /// </summary>
        public IDbConnection CreateDbConnection(DriverConfiguration driverConfig)
        {
            // Uses only the given configuration's driver and connection string; the mapping and
            // schema of this manager are still assumed to fit it.
            return driverConfig.Driver.CreateConnection(driverConfig.ConnectionString);
        }

        /// <summary>
        /// Get the sql statements to update the database schema.
        /// </summary>
        public List<string> GetUpdateDDL()
        {
            // Opens a separate connection so the driver can compare the live database with the
            // mapped schema; nothing is executed.
            using (IDbConnection dbconnection = DbDriverConfiguration.Driver.CreateConnection(DbDriverConfiguration.ConnectionString))
            {
                dbconnection.Open();
                // The list is returned while the connection is still open; the using block closes
                // it afterwards.
                return DbDriverConfiguration.Driver.DDLUpdateDatabase(_schema, dbconnection);
            }
        }

        /// <summary>
        /// Update the database schema to conform to the mapping
        /// </summary>
        public bool UpdateSchema()
        {
            using (IDbConnection dbconnection = DbDriverConfiguration.Driver.CreateConnection(DbDriverConfiguration.ConnectionString))
            {
                dbconnection.Open();
                // An empty list means the database already matches the mapping, and the method
                // reports false.
                List<string> listStatements = DbDriverConfiguration.Driver.DDLUpdateDatabase(_schema, dbconnection);

                // no change. Let em know
                if (listStatements.Count == 0 )
                {
                    return false;
                }

                // Make it so
                foreach (string strStatement in listStatements)
                {
                    // Each statement runs on its own without a transaction, so one failure is
                    // logged and the rest still run; already executed statements stay applied.
                    try
                    {
                        using( var cmd = dbconnection.CreateCommand() )
                        {
                            cmd.CommandText = strStatement;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    catch (System.Data.Common.DbException e)
                    {
                        string msg = string.Format("Exception thrown from SQL repair:\n{0}\n\nDatabase: {1}\nStatement:\n{2}", e.Message, dbconnection.Database, strStatement);
                        // Database errors are only logged, so true is returned even when some
                        // statements failed.
                        IXLAVO.Logging.Log.Write(IXLAVO.Logging.LogLevel.ERROR, msg);
                    }
                }
                // True means statements were attempted, not that all succeeded.
                return true;
            }
        }

        /// <summary>
        /// Updates the database with the current mapping. Make sure there is no data that will conflict with the current
        /// mapping before calling. Also, use this only on new databases as it will throw an exception if there is
        /// already an existing database with the same name.
        /// </summary>
        public void CreateSchema()
        {
            using (IDbConnection dbconnection = DbDriverConfiguration.Driver.CreateConnection(DbDriverConfiguration.ConnectionString))
            {
                dbconnection.Open();

                IDbTransaction transactionCreateSchema = null;
                try
                {
                    // All create statements share one transaction, so a failure rolls back the
                    // whole schema creation before rethrowing.
                    transactionCreateSchema = dbconnection.BeginTransaction();
                    // Unlike UpdateSchema, the create statements come from the schema alone
                    // without reading the database.
                    List<string> listStatements = DbDriverConfiguration.Driver.DDLCreateDatabase( _schema );

                    // Make it so
                    foreach (string strStatement in listStatements)
                    {
                        using(var cmd = transactionCreateSchema.Connection.CreateCommand() )
                        {
                            // The command must be tied to the transaction explicitly, or providers
                            // that require it reject the command.
                            cmd.Transaction = transactionCreateSchema;
                            cmd.CommandText = strStatement;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    transactionCreateSchema.Commit();
                }
                catch ( Exception )
                {
                    if (transactionCreateSchema != null)
                        transactionCreateSchema.Rollback();
                    // The original exception is rethrown after rollback so callers see the real
                    // failure.
                    throw;
                }
                finally
                {
                    if (transactionCreateSchema != null)
                        transactionCreateSchema.Dispose();
                }
           }
        }

        #region IDisposable Members

        public void Dispose()
        {
            // A second Dispose call throws, because MessagingServices is null after the first.
            MessagingServices.Dispose();
            MessagingServices = null;
        }

        #endregion
    }
}
