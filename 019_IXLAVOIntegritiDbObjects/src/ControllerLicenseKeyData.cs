/*
 * Maps one license key entry for a controller to a database table through the IXLAVO ORM
 * attributes, with every property also tagged for import. Each row stores the key's index,
 * sequence, type, raw bytes, detail bytes and remaining days.
 */
namespace IXLAVO.Integriti.DbObjects
{
    #region Using Directives

    using IXLAVO.ORM;
    using IXLAVO.ORM.Mapping;

    using System.ComponentModel.DataAnnotations;

    using Util;

    #endregion

    [Table]
    public class ControllerLicenseKeyData : DBObject
    {
        public ControllerLicenseKeyData()
        {
        }

        /// <summary>
        /// The primary key is marked for database auto-numbering rather than being set in code.
        /// </summary>
        [Import]
        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public int ID { get; set; }
        /// <summary>
        /// The many-to-one link to the owning Controller is marked for cascade delete.
        /// </summary>
        [Import]
        [ManyToOne(CascadeDelete = CascadeType.Cascade)]
        public Controller Controller { get; set; }
        [Import]
        [Column]
        public byte ControllerIndex { get; set; }
        [Import]
        [Column]
        public uint SequenceNumber { get; set; }
        [Import]
        [Column]
        public byte KeyType { get; set; }
        /// <summary>
        /// Both byte arrays map to binary columns declared with a field length of 128.
        /// </summary>
        [Import]
        [Column(FieldType = System.Data.DbType.Binary, FieldLength = 128)]
        public byte[] KeyData { get; set; }
        [Import]
        [Column(FieldType = System.Data.DbType.Binary, FieldLength = 128)]
        public byte[] KeyDetail { get; set; }
        [Import]
        [Column]
        public ushort DaysRemaining { get; set; }
    }
}
