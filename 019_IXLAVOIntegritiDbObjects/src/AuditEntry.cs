/*
 * Maps one row of the Audit table, recording which actor changed which entity, how, when, and XML
 * copies of the entity and of the change. The parameterless constructor stamps the time, and the
 * full constructor chains to it before filling the remaining columns. For types derived from
 * Entity, it also resolves a display address when the caller passes none.
 */
using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using System.Xml.Serialization;
using System.Data;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Index("IX_EntityId", false, "EntityID")]
    [Index("IX_LocalDateTime", false, "LocalDateTime", "EntityType", "ChangeType")]
    [Index("IX_Audit_RowVersion", false, "RowVersion", "EntityType", "ChangeType", "EntityID")]
    [Table(Name = "Audit")]
    [EntityDisplayName("Audit Row", "Audit Rows")]
    public class AuditEntry : DBObject, IRowVersionedObject
    {
        public AuditEntry()
        {
            // UTC is derived from this single local reading, so both columns always describe the
            // same instant.
            LocalDateTime = DateTime.Now;
            UTCDateTime = LocalDateTime.ToUniversalTime();
        }
        /// <summary>
        /// Chaining to this() sets the timestamps first. The type argument must not be null,
        /// because its Name is read.
        /// </summary>
        public AuditEntry(Actor actor, AuditChangeType changeType, string xmlEntity, string xmlChangeToken, Type type, object identity, string entityAddress)
            : this()
        {
            CausingActor = actor;
            ChangeType = changeType;
            XmlEntity = xmlEntity;
            XmlChangeToken = xmlChangeToken;
            // Only the simple type name is stored, without its namespace.
            EntityType = type.Name;
            EntityID = identity;

            if (typeof(Entity).IsAssignableFrom(type))
            {
                // A caller-supplied address takes precedence. Otherwise identity must convert to
                // long. Non-Entity types leave EntityAddress null.
                EntityAddress = entityAddress ?? EntityManager.GetAddress(Convert.ToInt64(identity), "");
            }


        }
        [PrimaryKey(GeneratorType = IXLAVO.ORM.Mapping.IdentityGeneratorType.DBAutoNumber)]
        public long ID { get; set; }

        [Column, RowVersion]
        [Audit(Enabled = false)]
        [LoadWithStub]
        public long RowVersion { get; set; }

        [ManyToOne(ColumnName = "Actor_ID")]
        [IRDisplayName("Actor")]
        public Actor CausingActor { get; set; }

        [IRDisplayName("Type")]
        [Column]
        public string EntityType { get; set; }

        [Column]
        [IRDisplayName("ID")]
        public string EntityAddress { get; set; }

        
        /// <summary>
        /// Declared as object with DbType.Object, so identities of differing CLR types fit one
        /// column.
        /// </summary>
        [Column(FieldType = DbType.Object)]
        [IRDisplayName("Entity ID")]
        public object EntityID { get; set; }

        [Column]
        [IRDisplayName("Date / Time (UTC)")]
        public DateTime UTCDateTime { get; set; }

        [Column]
        [IRDisplayName("Date / Time (Local)")]
        public DateTime LocalDateTime { get; set; }

        [Column]
        [IRDisplayName("Change Type")]
        public AuditChangeType ChangeType { get; set; }

        [Column(FieldType = DbType.Xml)]
        [IRDisplayName("Entity")]
        public string XmlEntity { get; set; }

        [Column(FieldType = DbType.Xml)]
        [IRDisplayName("Change")]
        public string XmlChangeToken { get; set; }
    }
}
