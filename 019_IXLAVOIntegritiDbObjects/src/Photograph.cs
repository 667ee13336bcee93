/*
 * Maps a person's ID photograph to a table of raw image bytes under a GUID key, with auditing
 * switched off.
 */
using System;
using System.Data;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM;
using IXLAVO.Util.Translation;
using Newtonsoft.Json;

#region Using
using Newtonsoft.Json.Linq;
#endregion


namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// ID Photograph for a person
    /// </summary>
    [Table, Audit(Enabled = false)]
    public class Photograph: IXLAVO.ORM.DBObject
    {
        public Photograph()
        {
            // The key is generated in code, so a new photo has its ID before it is saved.
            ID = Guid.NewGuid();
        }
        [PrimaryKey]
        public Guid ID { get; set; }

        /// <summary>
        /// The image data.
        /// </summary>
        [Column(FieldType = System.Data.DbType.Binary, FieldLength = 2147483647), IRDisplayName("Image Data")]
        public byte[] ImageData { get; set; }

    }

}
