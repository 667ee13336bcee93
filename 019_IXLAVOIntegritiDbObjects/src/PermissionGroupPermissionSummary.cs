/*
 * Maps one table row that stores a permission summary as serialised bytes, keyed by a long ID and
 * stamped with its last update time.
 */
using System;
using System.Data;
using System.ComponentModel.DataAnnotations;
using IXLAVO.Util;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.DbObjects
{
    [Table]
    public class PermissionGroupPermissionSummary : DBObject
    {
        public PermissionGroupPermissionSummary()
            : base()
        {
        }

        [PrimaryKey]
        public long ID { get; set; }

        /// <summary>
        /// The field length equals int.MaxValue, the largest length a 32-bit value can declare.
        /// </summary>
        [Column(FieldType = DbType.Binary, FieldLength = 2147483647)]
        public byte[] PermissionSummarySerialised { get; set; }

        [Column]
        public DateTimeOffset LastUpdated { get; set; }
    }
}
