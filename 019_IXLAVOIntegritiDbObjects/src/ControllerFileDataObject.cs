/*
 * Describes one file stored for controllers as a database row, mapped by the ORM attributes,
 * holding file metadata, target module details and the raw file bytes. Create builds an unsaved
 * record from a file on disk, and Size reports how many bytes are currently held in memory.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Query;
using IXLAVO.Util;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [IXLAVO.ORM.Mapping.Table(Name = "ControllerFileObject")]
    public partial class ControllerFileDataObject : DBObject
    {
        /// <summary>
        /// The database assigns this value on insert, so new records can leave it at zero.
        /// </summary>
        [IXLAVO.ORM.Mapping.PrimaryKeyAttribute(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public long ID { get; set; }

        [IXLAVO.ORM.Mapping.ColumnAttribute()]
        public string FileName { get; set; }

        [IXLAVO.ORM.Mapping.ColumnAttribute()]
        public string Description { get; set; }

        [IXLAVO.ORM.Mapping.ColumnAttribute()]
        public long SizeBytes { get; set; }

        [IXLAVO.ORM.Mapping.ColumnAttribute()]
        public DateTime CreationTime { get; set; }

        [IXLAVO.ORM.Mapping.ColumnAttribute()]
        public bool IsFirmwareFile { get; set; }

        [IXLAVO.ORM.Mapping.ColumnAttribute()]
        public DateTime LastModifiedTime { get; set; }

        [IXLAVO.ORM.Mapping.ColumnAttribute()]
        public ModuleType TargetModuleType { get; set; }

        [IXLAVO.ORM.Mapping.ColumnAttribute()]
        public LANModuleType LanModuleType { get; set; }

        [IXLAVO.ORM.Mapping.ColumnAttribute()]
        public UnibusType TargetUnibusType { get; set; }

        [IXLAVO.ORM.Mapping.ColumnAttribute()]
        public string Version { get; set; }

        [IXLAVO.ORM.Mapping.ColumnAttribute()]
        public string InternalFileName { get; set; }

        [IXLAVO.ORM.Mapping.ColumnAttribute()]
        public FirmwareFileType FileType { get; set; }

        [IXLAVO.ORM.Mapping.ColumnAttribute()]
        public uint CheckSum { get; set; }

        [IXLAVO.ORM.Mapping.ColumnAttribute()]
        public bool AutoCreated { get; set; }

        /// <summary>
        /// The whole file content is stored in this column, and it is hidden from property grids.
        /// </summary>
        [IXLAVO.ORM.Mapping.ColumnAttribute(FieldType = DbType.Binary, FieldLength = 2147483647)]
        [Browsable(false)]
        public byte[] FileData { get; set; }

        /// <summary>
        /// Only data, name, size and the two timestamps are filled in; ID, Description, Version,
        /// module types and CheckSum keep their defaults for the caller to set. A missing path
        /// makes File.ReadAllBytes throw.
        /// </summary>
        public static ControllerFileDataObject Create(string strFilePath) 
        {

            var fileInfo = new FileInfo(strFilePath);

            return new ControllerFileDataObject 
            {
                FileData = File.ReadAllBytes(strFilePath),
                FileName = Path.GetFileName(strFilePath),
                SizeBytes = fileInfo.Length,
                CreationTime = fileInfo.CreationTime,
                LastModifiedTime = fileInfo.LastWriteTime
            };
        }

        /// <summary>
        /// Counts the loaded bytes rather than reading SizeBytes, so it returns 0 when FileData is
        /// null; a 1024-byte array gives 1024.
        /// </summary>
        public int Size
        {
            get 
            {
                if (this.FileData == null)
                    return 0;

                return this.FileData.Length; 
            }
            
        }
    }

}
