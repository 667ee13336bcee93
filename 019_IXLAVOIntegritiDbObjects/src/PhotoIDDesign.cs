/*
 * Maps a photo ID design to a database table with a database-generated numeric key and a link to
 * its template data stored in a separate row.
 */
using System;
using System.IO.Compression;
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
    [Table, EntityDisplayName("Photo ID Design", "Photo ID Designs")]
    public class PhotoIDDesign : IntegritiObject
    {
        /// <summary>
        /// Both timestamps start at construction time, and no modifier is recorded until an edit
        /// sets one.
        /// </summary>
        public PhotoIDDesign()
        {
            ModifiedBy = null;
            ModifiedDate = DateTime.Now;
            CreationDate = DateTime.Now;
        }

        #region Database
        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public long ID { get; set; }

        /// <summary>
        /// The template row is joined through PhotoIDDesignData_ID and loaded only on first access.
        /// </summary>
        [Composition, ManyToOne(ColumnName = "PhotoIDDesignData_ID")]
        [DelayLoad(true)]
        public PhotoIDDesignData CardTemplateData { get; set; }
        #endregion

        #region Helpers
        /// <summary>
        /// Displays the design by its inherited Name.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }
        #endregion
    }
}
