/*
 * Maps a database table holding system information: a GUID primary key, a 16-byte binary product
 * key and a creation time. The constructor gives each new instance a fresh GUID.
 */
using System;
using System.Data;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    [Table]
    public class IntegritiSystemInfo : DBObject
    {
        [PrimaryKey]
        public Guid ID { get; set; }

        [Column(FieldType = DbType.Binary, FieldLength = 16)]
        public byte[] ProductKey { get; set; }

        [Column]
        public DateTime Created { get; set; }

        public IntegritiSystemInfo()
        {
            ID = Guid.NewGuid();
        }
    }
}
