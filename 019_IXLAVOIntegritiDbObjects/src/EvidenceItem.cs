/*
 * An ORM-mapped record for one stored evidence file: its type, file metadata, hashes, retention
 * settings and the entity, alert and device it is linked to. Most persisted properties wrap a
 * private field and carry a Column or ManyToOne attribute. Display attributes group them into
 * "Evidence Details", "File Details" and "Associations" for a property grid. StoredName and
 * FileSize are computed from other properties, and they, FileData and CreatedAlert have no column
 * mapping. Before a save, the file name is rewritten so it holds no characters that are invalid in
 * a file name.
 */
using System;

using System.Xml.Serialization;

using IXLAVO.ORM.Mapping;

using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [Table]
    [EntityDisplayName("Evidence Item", "Evidence Items")]
    public class EvidenceItem : IntegritiObject
    {
        public EvidenceItem() { }

        /// <summary>
        /// Built from ID on each read with the default Guid format, so a new item gets a
        /// 36-character hyphenated GUID followed by ".evidence". Reassigning ID changes this name.
        /// </summary>
        public string StoredName
        {
            get
            {
                return string.Format("{0}.evidence", ID.ToString());
            }
        }


        [IRDescription("The ID of this object in the database.")]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        [System.ComponentModel.ReadOnly(true)]
        [PrimaryKey()]
        [IRDisplayName("Database ID")]
        new public Guid ID { get; set; } = Guid.NewGuid();


        EvidenceType type;
        [IRDescription("")]
        [IRDisplayName("Type")]
        [Column()]
        [IRCategory("Evidence Details")]
        public EvidenceType Type
        {
            get { return type; }
            set { type = value; }
        }

        string uncPath;
        [System.ComponentModel.ReadOnly(true)]
        [IRCategory("File Details")]
        [Column()]
        [IRDisplayName("UNC Path")]
        [IRDescription("")]
        public string UNCPath
        {
            get { return uncPath; }
            set { uncPath = value; }
        }


        string fileName;
        [Column()]
        [System.ComponentModel.ReadOnly(true)]
        [IRDescription("")]
        [IRDisplayName("File Name")]
        [IRCategory("File Details")]
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        string fileExtension;
        [Column()]
        [System.ComponentModel.ReadOnly(true)]
        [IRDescription("")]
        [IRDisplayName("File Extension")]
        [IRCategory("File Details")]
        public string FileExtension
        {
            get { return fileExtension; }
            set { fileExtension = value; }
        }

        /// <summary>
        /// Not mapped to a column; it is reformatted from FileSizeBytes on every read.
        /// </summary>
        [IRDisplayName("File Size")]
        [IRDescription("")]
        [IRCategory("File Details")]
        [System.ComponentModel.ReadOnly(true)]
        public string FileSize
        {
            get
            {
                return IXLAVO.Util.Misc.SmartFormatBytes((ulong)FileSizeBytes);
            }
        }

        /// <summary>
        /// Held as an int, so the largest size it can record is int.MaxValue, 2,147,483,647 bytes.
        /// </summary>
        int fileSizeBytes;
        [IRCategory("File Details")]
        [Column()]
        [System.ComponentModel.ReadOnly(true)]
        [IRDescription("")]
        [IRDisplayName("File Size (Bytes)")]
        public int FileSizeBytes
        {
            get { return fileSizeBytes; }
            set { fileSizeBytes = value; }
        }

        double clipLength;
        [System.ComponentModel.ReadOnly(true)]
        [Column()]
        [IRCategory("File Details")]
        [IRDescription("The length of the stored Video clip.\r\nOnly relevant for Video Evidence.")]
        [IRDisplayName("Clip Length")]
        public double ClipLength
        {
            get { return clipLength; }
            set { clipLength = value; }
        }

        DateTimeOffset associatedTime;
        [System.ComponentModel.ReadOnly(true)]
        [Column()]
        [IRDescription("")]
        [IRCategory("Evidence Details")]
        [IRDisplayName("Associated Time")]
        public DateTimeOffset AssociatedTime
        {
            get { return associatedTime; }
            set { associatedTime = value; }
        }

        /// <summary>
        /// A plain Guid column rather than a ManyToOne relation, so no object is loaded for it and
        /// it has no cascade setting.
        /// </summary>
        Guid associatedReviewId;
        [Column()]
        public Guid AssociatedReview_ID
        {
            get { return associatedReviewId; }
            set { associatedReviewId = value; }
        }

        Entity entity;
        /// <summary>
        /// Entity, alert and device links all use the same cascade setting. They map to the
        /// Entity_ID, Alert_ID and CCTVDevice_ID columns.
        /// </summary>
        [ManyToOne(ColumnName = "Entity_ID", CascadeDelete = CascadeType.Cascade)]
        [IRDisplayName("Associated Entity")]
        [IRDescription("")]
        [IRCategory("Associations")]
        public Entity AssociatedEntity
        {
            get { return entity; }
            set { entity = value; }
        }

        IXLAVO.Integriti.DbObjects.Alert.Alert alert;
        [ManyToOne(ColumnName = "Alert_ID", CascadeDelete = CascadeType.Cascade)]
        [IRDisplayName("Associated Alert")]
        [IRDescription("")]
        [IRCategory("Associations")]
        public IXLAVO.Integriti.DbObjects.Alert.Alert AssociatedAlert
        {
            get { return alert; }
            set { alert = value; }
        }

        IntegratedDevice device;
        [ManyToOne(ColumnName = "CCTVDevice_ID", CascadeDelete = CascadeType.Cascade)]
        [IRDisplayName("Associated Device")]
        [IRDescription("")]
        [IRCategory("Associations")]
        public IntegratedDevice AssociatedDevice
        {
            get { return device; }
            set { device = value; }
        }
        
        
        /// <summary>
        /// What the item was created for: the alert definition, else the device; not stored.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public IXLAVO.ORM.TypedIdentifier CreatedAlert { get; set; }

        string md5Hash;
        [Column()]
        [IRDisplayName("MD5 Hash")]
        [System.ComponentModel.ReadOnly(true)]
        [IRCategory("File Details")]
        public string MD5Hash
        {
            get { return md5Hash; }
            set { md5Hash = value; }
        }

        string sha256Hash;
        [Column()]
        [IRDisplayName("SHA-256 Hash")]
        [IRCategory("File Details")]
        [System.ComponentModel.ReadOnly(true)]
        public string SHA256Hash
        {
            get { return sha256Hash; }
            set { sha256Hash = value; }
        }

        /// <summary>
        /// Plain DateTime with no offset, unlike AssociatedTime, which keeps its offset as a
        /// DateTimeOffset.
        /// </summary>
        DateTime preserveUntil;
        [IRDisplayName("Preserve Until")]
        [IRCategory("File Details")]
        [Column()]
        [IRDescription("After this date the system will automatically delete this record (and the associated evidence) unless it has been 'Protected'\nThis date is set automatically by default according the policy defined in the 'System Settings'")]
        public DateTime PreserveUntil
        {
            get { return preserveUntil; }
            set { preserveUntil = value; }
        }

        bool protectedFile;
        [Column()]
        [IRDisplayName("Protected")]
        [IRDescription("When selected, the Auto-Delete functionality will not delete this file, even after the 'Preserve Until' time.")]
        [IRCategory("File Details")]
        public bool Protected
        {
            get { return protectedFile; }
            set { protectedFile = value; }
        }
        
        /// <summary>
        /// Has no Column attribute and, unlike CreatedAlert, no XmlIgnore. XmlSerializer therefore
        /// writes it, as base64, whenever the object is serialized to XML.
        /// </summary>
        public byte[] FileData { get; set; }

        /// <summary>
        /// The base validation runs first, then the name is cleaned. FileName must not be null
        /// here, because Replace is called on it and the invalid-character set is never empty. For
        /// example, on Windows "cam:1.avi" becomes "cam_1.avi".
        /// </summary>
        protected override void ValidateBeforeSave()
        {
            base.ValidateBeforeSave();

            char[] invalid = System.IO.Path.GetInvalidFileNameChars();

            foreach (char c in invalid)
            {
                // Each replacement goes through the setter. Only FileName is cleaned; UNCPath and
                // FileExtension are left as they are.
                FileName = FileName.Replace(c, '_');
            }
        }

    }
}
