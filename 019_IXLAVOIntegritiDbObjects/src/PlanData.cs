/*
 * Maps a plan record (its name, file name and binary image) to a database table through ORM
 * attributes, with the database generating its ID.
 */
using System;
using IXLAVO.ORM.Mapping;
using System.ComponentModel;
using System.Data;

namespace IXLAVO.Integriti.DbObjects
{
    [Table]
    [Serializable]
    public class PlanData : IXLAVO.ORM.DBObject
    {
        [PrimaryKey(GeneratorType = IXLAVO.ORM.Mapping.IdentityGeneratorType.DBAutoNumber)]
        public long ID { get; set; }

        [Column]
        public string Name { get; set; }

        [Column]
        public string FileName { get; set; }

        /// <summary>
        /// Hidden from property grids; the maximum field length keeps the column from capping image
        /// size.
        /// </summary>
        [Browsable(false)]
        [Column(FieldType = DbType.Binary, FieldLength = int.MaxValue)]
        public byte[] ImageData { get; set; }
    }
}
