/*
 * Maps a record that links a communication service status to a server instance, holding that
 * server's running state and status text, with ORM attributes defining its table and cascading
 * foreign keys.
 */
using System;
using PostSharp.Aspects;
using PostSharp.Extensibility;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;


namespace IXLAVO.Integriti.DbObjects.Communication
{
    [ Table]
    public class CommunicationServiceServerStatus : DBObject
    {
        /// <summary>
        /// Chains to the parameterless constructor first, so the record still gets a fresh ID
        /// before both references are set.
        /// </summary>
        public CommunicationServiceServerStatus(CommunicationServiceStatus serviceStatus, ServerInstance server): this()
        {
            ServiceStatus = serviceStatus;
            Server = server;
        }

        public CommunicationServiceServerStatus()
        {
            ID = Guid.NewGuid();
        }

        [ PrimaryKey]
        public Guid ID { get; set; }

        /// <summary>
        /// Unlike the server link, this one is also marked NotEnforced.
        /// </summary>
        [ ManyToOne( ColumnName = "CommunicationServiceStatus_ID", CascadeDelete = CascadeType.Cascade, NotEnforced = true, CascadeUpdate = CascadeType.Cascade)]
        public CommunicationServiceStatus ServiceStatus { get; set; }

        [ ManyToOne( ColumnName = "ServerInstance_ID", CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
        public ServerInstance Server { get; set; }

        [ Column] public RunningStates RunningState { get; set; }

        [ Column] public string Status { get; set; }

        /// <summary>
        /// Returns the raw status text, which is null until Status is assigned.
        /// </summary>
        public override string ToString()
        {
            return Status;
        }
    }
}
