/*
 * Maps a communication handler record to an audited table, linking its run mode and handler type
 * to an optional server instance and a one-to-one status record. The read-only
 * ConnectedServerString turns the run mode and server into a display label. DisplayHint passes
 * requests for status properties on to the linked status object.
 */
using System;
using IXLAVO.ORM;
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.Xml.Serialization;
using System.Linq;

namespace IXLAVO.Integriti.DbObjects
{
    [EntityDisplayName("Communication Handler", "Communication Handlers")]
    [Audit(Enabled = true)]
    [Table]
    public class CommunicationService : IntegritiObject, IProvideDisplayHint
    {
        public CommunicationService()
        {
            // A fresh Guid is assigned in the constructor, so every new instance already has its
            // primary key value.
            ID = Guid.NewGuid();
        }

        [PrimaryKey] public Guid ID { get; set; }

        [Column]
        [IRDisplayName("Run Mode")]
        public CommsServiceRunMode RunMode { get; set; }

        [XmlIgnore]
        [IRDisplayName("Server To Run")]
        [ManyToOne(ColumnName = "ServerInstance_ID", CascadeDelete = CascadeType.Cascade | CascadeType.Cascade,
            CascadeUpdate = CascadeType.Cascade | CascadeType.Cascade)]
        public ServerInstance Server { get; set; }

        [IRDisplayName("Connected Server")]
        public string ConnectedServerString
        {
            get
            {
                switch (RunMode)
                {
                    case CommsServiceRunMode.Disabled:
                        return TS.Translate("Disabled");
                    case CommsServiceRunMode.AllServers:
                        return TS.Translate("All Servers");
                    case CommsServiceRunMode.AnySingleServer:
                    case CommsServiceRunMode.SpecifiedServer:
                        return Server != null ? $"{Server.HostName}:{Server.IPAddresses?.FirstOrDefault()?.IPAddress}" : TS.Translate("All Servers");
                    default:
                        return "";
                }
            }
        }

        [Column]
        [IRDisplayName("Handler Type")]
        public CommunicationHandlerType HandlerType { get; set; }

        [Column(FieldType = System.Data.DbType.Xml)]
        public string XmlSenderSettings { get; set; }

        [OneToOne(Inverse = true)]
        public Communication.CommunicationServiceStatus Status { get; set; }

        public override string ToString()
        {
            return Name;
        }

        public StatusDisplayHint DisplayHint(string property)
        {
            // Any property name beginning with "Status" gets the linked status's computed hint;
            // other properties, or a missing status, yield null.
            if(property.StartsWith("Status") && Status != null)
            {
                return Status.ComputeStatusDisplayHint();
            }

            return null;
        }
    }
}
