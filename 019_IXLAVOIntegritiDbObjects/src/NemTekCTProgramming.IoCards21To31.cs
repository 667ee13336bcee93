/*
 * Adds eleven IO card slots, numbered 21 to 31, to the NemTek comms task programming record, each
 * holding a reference to a VirtualModule. Every slot carries the same four attributes: a
 * many-to-one link stored in a column named after the property, a VirtualModule type filter, a
 * numbered display name and the shared "IO Cards" category. The slots are independent properties
 * with no shared state or required order of assignment.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class NemTekCTProgramming : CommsTaskProgramming
    {
        /// <summary>
        /// The slot number appears in the property name, the column name and the display name; when
        /// copying this block for another slot, change all three, or two properties would map to
        /// one column or show the same label.
        /// </summary>
        [ManyToOne(ColumnName = "IoCard21"), TypeFilter(typeof(VirtualModule)),
            IRDisplayName("IO Card 21"),
            IRCategory("IO Cards")]
        public VirtualModule IoCard21 { get; set; }

        [ManyToOne(ColumnName = "IoCard22"), TypeFilter(typeof(VirtualModule)),
            IRDisplayName("IO Card 22"),
            IRCategory("IO Cards")]
        public VirtualModule IoCard22 { get; set; }

        [ManyToOne(ColumnName = "IoCard23"), TypeFilter(typeof(VirtualModule)),
            IRDisplayName("IO Card 23"),
            IRCategory("IO Cards")]
        public VirtualModule IoCard23 { get; set; }

        [ManyToOne(ColumnName = "IoCard24"), TypeFilter(typeof(VirtualModule)),
            IRDisplayName("IO Card 24"),
            IRCategory("IO Cards")]
        public VirtualModule IoCard24 { get; set; }

        [ManyToOne(ColumnName = "IoCard25"), TypeFilter(typeof(VirtualModule)),
            IRDisplayName("IO Card 25"),
            IRCategory("IO Cards")]
        public VirtualModule IoCard25 { get; set; }

        [ManyToOne(ColumnName = "IoCard26"), TypeFilter(typeof(VirtualModule)),
            IRDisplayName("IO Card 26"),
            IRCategory("IO Cards")]
        public VirtualModule IoCard26 { get; set; }

        [ManyToOne(ColumnName = "IoCard27"), TypeFilter(typeof(VirtualModule)),
            IRDisplayName("IO Card 27"),
            IRCategory("IO Cards")]
        public VirtualModule IoCard27 { get; set; }

        [ManyToOne(ColumnName = "IoCard28"), TypeFilter(typeof(VirtualModule)),
            IRDisplayName("IO Card 28"),
            IRCategory("IO Cards")]
        public VirtualModule IoCard28 { get; set; }

        [ManyToOne(ColumnName = "IoCard29"), TypeFilter(typeof(VirtualModule)),
            IRDisplayName("IO Card 29"),
            IRCategory("IO Cards")]
        public VirtualModule IoCard29 { get; set; }

        [ManyToOne(ColumnName = "IoCard30"), TypeFilter(typeof(VirtualModule)),
            IRDisplayName("IO Card 30"),
            IRCategory("IO Cards")]
        public VirtualModule IoCard30 { get; set; }

        /// <summary>
        /// With no initializer, this reference and every other slot here starts out null until
        /// assigned.
        /// </summary>
        [ManyToOne(ColumnName = "IoCard31"), TypeFilter(typeof(VirtualModule)),
            IRDisplayName("IO Card 31"),
            IRCategory("IO Cards")]
        public VirtualModule IoCard31 { get; set; }
    }
}
