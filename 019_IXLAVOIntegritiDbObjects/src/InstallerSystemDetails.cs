/*
 * Maps a row of installer system details onto a serializable DBObject: a database-generated long
 * key plus string and long columns that the ORM persists through the Table and Column attributes.
 */
using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using PostSharp.Patterns.Model;
using PostSharp.Patterns.Contracts;
using IXLAVO.Util;
namespace IXLAVO.Integriti.DbObjects
{
    [Table]
    [Serializable]
    public class InstallerSystemDetails : DBObject
    {
        /// <summary>
        /// Id is filled from the database's auto-number on insert, so new objects leave it unset.
        /// </summary>
        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public long Id { get; set; }
        [Column]
        public string SystemName { get; set; }

        [Column]
        public string SystemNotes { get; set; }

        [Column]
        public string ClientCode { get; set; }

        [Column]
        public long KnownRowVersion { get; set; }

        [Column]
        public string LastSavePath { get; set; }        
    }
}
