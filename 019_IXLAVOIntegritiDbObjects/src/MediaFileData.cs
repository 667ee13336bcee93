/*
 * Maps a sound resource to the MediaFile table, storing the original file name and the raw file
 * bytes; FileSize is computed from those bytes rather than stored.
 */
using System.ComponentModel;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <inheritdoc />
    [Table(Name = "MediaFile")]
    [EntityDisplayName("Sound", "Sounds")]
    public class MediaFileData : ResourceBase
    {
        /// <inheritdoc />
        public override Types Type => Types.Noise;

        [Column] [IRDisplayName("Original file name")] [Visibility(Level = VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.InMultiSelect | VisLevel.ImportExport | VisLevel.Filter | VisLevel.ImportKey)]
        [IRDescription("Specifies the original .wav name of the file")][ReadOnly(true)]
        [IRCategory("Media file details")]

        public string OriginalFileName { get; set; }

        /// <summary>
        /// A field length of int.MaxValue lets the binary column hold a whole file.
        /// </summary>
        [Column(FieldType = System.Data.DbType.Binary, FieldLength = int.MaxValue)]
        public byte[] FileData { get; set; }

        /// <summary>
        /// Divides integers before converting to float, so 1536 bytes gives 1, not 1.5; a null
        /// FileData gives 0.
        /// </summary>
        [IRDisplayName("File size (kB)")]
        [IRDescription("Specifies the file size in kilobytes")]
        [IRCategory("Media file details")]

        public float FileSize => FileData == null ? 0 : FileData.Length / 1024;
    }
}
