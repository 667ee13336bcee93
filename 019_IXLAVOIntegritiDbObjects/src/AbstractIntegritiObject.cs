/*
 * Abstract base class holding the fields that derived Integriti objects share: name, row version,
 * notes, creation and modification timestamps, the last modifying Actor, and an abstract site. The
 * attributes on each property set its column mapping, audit exclusion, display name and category,
 * and the views where it is visible; the constructor fills in starting values.
 */
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// This is the parent of all common fields in all Integriti objects.
    /// </summary>
    public abstract class AbstractIntegritiObject : DBObject, IRowVersionedObject
    {
        /// <summary>
        /// Both dates come from separate DateTime.Now reads, so they may differ slightly. Name and
        /// Notes start as empty strings rather than null, while ModifiedBy starts unset.
        /// </summary>
        public AbstractIntegritiObject()
        {
            CreationDate = DateTime.Now;
            ModifiedDate = DateTime.Now;
            ModifiedBy = null;
            Name = "";
            Notes = "";
        }

        [LoadWithStub]
        [IRDisplayName("Name")]
        [IRCategory("Details")]
        [Column]
        [Visibility(Level = VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface |
                    VisLevel.InMultiSelect | VisLevel.ImportExport | VisLevel.Filter | VisLevel.ImportKey)]
        public virtual string Name { get; set; }

        /// <summary>
        /// The constructor never sets RowVersion, so a new object starts at 0. It is excluded from
        /// audit like the timestamps.
        /// </summary>
        [LoadWithStub]
        [RowVersion]
        [Audit(Enabled = false)]
        [Column]
        public long RowVersion { get; set; }

        [Column(FieldLength = Int32.MaxValue)]
        [DataType(System.ComponentModel.DataAnnotations.DataType.MultilineText)]
        [IRCategory("Details")]
        [IRDisplayName("Notes")]
        public string Notes { get; set; }

        [Audit(Enabled = false)]
        [Column]
        [ReadOnly(true)]
        [Visibility(VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.ImportExport | VisLevel.Filter)]
        [IRDisplayName("Created")]
        [IRCategory("Details")]
        public DateTime CreationDate { get; set; }

        [Audit(Enabled = false)]
        [Column]
        [ReadOnly(true)]
        [IRCategory("Details")]
        [IRDisplayName("Last Modified")]
        [Visibility(VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.ImportExport | VisLevel.Filter)]
        public DateTime ModifiedDate { get; set; }

        /// <summary>
        /// Stored as a reference to an Actor through the Actor_ID column rather than as a plain
        /// value.
        /// </summary>
        [ManyToOne(ColumnName = "Actor_ID")]
        [Audit(Enabled = false)]
        [Visibility(VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.ImportExport | VisLevel.Filter)]
        [IRDisplayName("Last Modified By")]
        [IRCategory("Details")]
        [ReadOnly(true)]
        public Actor ModifiedBy { get; set; }

        /// <summary>
        /// Abstract with no Column attribute here, so each derived class must supply its own
        /// storage and mapping.
        /// </summary>
        [IRCategory("Details")]
        [IRDisplayName("Site")]
        public abstract SiteKeyword Site { get; set; }
    }
}
