/*
 * Manages database access on top of a ConnectionManager built from the supplied configuration. The
 * constructor subscribes to that manager's before/after change events and forwards each one to
 * this class's own events with the original sender. When AuditEvent has subscribers, each applied
 * entity change on a type carrying the audit attribute is first turned into an AuditEventArgs
 * holding the serialized change and the reloaded object. The initialisation signal is set once, at
 * the end of the constructor.
 */
using System;
using System.Threading;

using IXLAVO.ORM.Driver;
using IXLAVO.ORM.Entity.Changes;

namespace IXLAVO.ORM
{
    //================================================================================== 
    // Class to implement ISessionProvider interface
    //==================================================================================  

    public class BaseDBManager : ISessionProvider
    {
        // the underlying configuration
        protected ORMConfiguration m_config;

        // our initialisation signal
        public ManualResetEvent DBInitialisedSignal = new ManualResetEvent(false);

        //----------------------------------------------------------------------
        // Constructor
        //----------------------------------------------------------------------

        public BaseDBManager(ORMConfiguration config)
        {
            m_config = config;
            ConnectionManager = m_config.CreateConnectionManager();
            // Hooking both events here is what lets subscribers of this class see every change
            // token applied through sessions from this connection manager.
            ConnectionManager.BeforeChangeApplied += ConnectionManager_BeforeChangeApplied;
            ConnectionManager.AfterChangeApplied += ConnectionManager_AfterChangeApplied;
            // Set only after the connection manager exists and the handlers are attached, so a
            // thread waiting on the signal sees a usable manager.
            DBInitialisedSignal.Set();
        }

        //----------------------------------------------------------------------
        // ConnectionManager
        //----------------------------------------------------------------------

        private ConnectionManager _connectionManager;
        public ConnectionManager ConnectionManager
        {
            get { return _connectionManager; }
            set { _connectionManager = value; }
        }


        //----------------------------------------------------------------------
        // DriverConfiguration
        //----------------------------------------------------------------------

        public DriverConfiguration DriverConfiguration
        {
            get
            {
                return m_config.DriverConfiguration;
            }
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
        /// Event generator for BeforeChangeApplied
        /// </summary>
        void ConnectionManager_BeforeChangeApplied(object Sender, ChangeTokenEventArgs e)
        {
            // The sender is passed through unchanged, so subscribers receive the session that
            // applied the change rather than this manager.
            if (null != BeforeChangeApplied)
                BeforeChangeApplied(Sender, e);
        }

        /// <summary>
        /// Event generator for AfterChangeApplied
        /// </summary>
        void ConnectionManager_AfterChangeApplied(object Sender, ChangeTokenEventArgs e)
        {

            // Auditing runs before AfterChangeApplied subscribers are called, and only when
            // someone listens to AuditEvent, so the serialization and reload cost is skipped
            // otherwise.
            if (null != AuditEvent)
            {
                // ConnectionManager raises these events with the ISession that applied the change
                // as sender; the session is needed to resolve the entity type and reload the
                // object.
                ISession obSender = Sender as ISession;
                AuditChange(obSender, e);
            }

            if (null != AfterChangeApplied)
                AfterChangeApplied(Sender, e);
        }


        //----------------------------------------------------------------------
        // AuditEvent
        //----------------------------------------------------------------------

        /// <summary>
        /// AuditEvent is raised only for commits of changes on auditable entities
        /// </summary>
        public event EventHandler<AuditEventArgs> AuditEvent;

        protected void AuditChange(ISession session, ChangeTokenEventArgs e)
        {
            // Only entity-level change tokens are audited; any other token kind is ignored
            // silently.
            if (!(e.ChangeToken is EntityChangeBase))
                return;

            var changedEntity = (EntityChangeBase)e.ChangeToken;

            // The type name is resolved through the session's mapping; a name it cannot resolve
            // produces no audit record.
            Type type = session.GetEntityType(changedEntity.EntityTypeName);
            if ((Type)null == type)
                return;

            // Entity types without the audit attribute are skipped, so only opted-in types raise
            // AuditEvent.
            var isAudited = AuditAttribute.IsAudited(type);
            if (!isAudited)
                return;

            AuditChangeType changeType = AuditChangeType.Create;
            DBObject entityToChange = null;
            object ID = null;

            // Let's serialize the ChangeToken to XML
            var changeSerializer = new AuditWriteDBObjectXMLSerializer(session as IDBObjectGetter);
            // Serialization happens before the branch because the non-delete path reads
            // NumPropertiesSerialized from this same serializer.
            var changeTokenXML = changeSerializer.SerializeChangeToken(changedEntity).ToString();

            // Deletes keep the raw identity and load no object, so their object XML stays empty.
            if (changedEntity is EntityDelete)
            {
                changeType = AuditChangeType.Delete;
                ID = changedEntity.Identity;
            }
            else
            {
                // Every non-delete token is treated as an EntityChange.
                var change = (EntityChange)changedEntity;
                // No need for record if the database is just reloading something.
                // Also, if the changetoken serializes to no properties there's no need for a record.
                if (change.CreatedByReference || changeSerializer.NumPropertiesSerialized == 0)
                    return;

                // The audit change type depends on the item to be a Create or Modify
                var si = changedEntity.Identity as SurrogateIdentity;
                // A surrogate identity is recorded as a Create, using its inner ID as the audited
                // key.
                if (null != si)
                {
                    ID = si.ID;
                    changeType = AuditChangeType.Create;
                }
                else
                {
                    ID = changedEntity.Identity;
                    // With an ordinary identity, the token's Create flag decides between Create
                    // and Update.
                    changeType = changeType = change.Create ? AuditChangeType.Create : AuditChangeType.Update;
                }

                // The object is reloaded by ID after the change is applied, so the object XML
                // shows its new state.
                entityToChange = session.GetObject(type, ID) as DBObject;
            }


            // Serialize the object (after change)
            string objectXML = "";
            // For deletes, or when the lookup returns no DBObject, objectXML stays an empty
            // string.
            if (null != entityToChange)
            {
                objectXML = changeSerializer.Serialize(entityToChange);
            }

            // Set up the event arguments
            AuditEventArgs eventArgs = new AuditEventArgs(session
                                                        , type
                                                        , changeType
                                                        , ID
                                                        , changeTokenXML
                                                        , objectXML
                                                        , getEntityAddress(entityToChange)
                                                        );
            // Raise the event
            RaiseAuditEvent(eventArgs);
        }

        /// <summary>
        /// Override hook for the address stored in the audit record; the base version always
        /// returns an empty string, including for deletes where the entity is null.
        /// </summary>
        protected virtual String getEntityAddress(DBObject entityToChange)
        {
            return "";
        }

        /// <summary>
        /// Raised with this manager as sender; the session is carried inside the event args
        /// instead.
        /// </summary>
        protected void RaiseAuditEvent( AuditEventArgs  e )
        {
            if (!(AuditEvent == null))
                AuditEvent(this, e);
        }

        //----------------------------------------------------------------------
        // GetSession
        //----------------------------------------------------------------------

        public virtual ISession GetSession()
        {
            // Each call yields a new session object from the connection manager.
            return ConnectionManager.GetSession();
        }

        //----------------------------------------------------------------------
        // MessagingServices
        //----------------------------------------------------------------------

        public virtual IMessagingServices MessagingServices
        {
            get
            {
                throw new NotImplementedException();
            }
        }
    }

   
}
