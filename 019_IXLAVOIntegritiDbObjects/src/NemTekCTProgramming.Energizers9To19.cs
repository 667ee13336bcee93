/*
 * Adds eleven energizer slots, numbered 9 to 19, to the partial programming class, each an
 * auto-property holding a VirtualModule. Every slot is declared with a ManyToOne mapping to a
 * column with the same name as the property, a display name, the "Energizers" category and a
 * VirtualModule type filter. No slot reads or depends on another, and no call order is needed.
 */
using System.Linq.Expressions;
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class NemTekCTProgramming : CommsTaskProgramming
    {
        /// <summary>
        /// Each slot carries the same four attributes; only their order varies, and the number in
        /// the display name, column name and property name always agrees.
        /// </summary>
        [IRDisplayName("Energizer 9")]
        [IRCategory("Energizers")]
        [TypeFilter(typeof(VirtualModule))]
        [ManyToOne(ColumnName = "Energizer9")]
        public VirtualModule Energizer9 { get; set; }

        [TypeFilter(typeof(VirtualModule))]
        [IRDisplayName("Energizer 10")]
        [IRCategory("Energizers")]
        [ManyToOne(ColumnName = "Energizer10")]
        public VirtualModule Energizer10 { get; set; }

        [IRDisplayName("Energizer 11")]
        [IRCategory("Energizers")]
        [TypeFilter(typeof(VirtualModule))]
        [ManyToOne(ColumnName = "Energizer11")]
        public VirtualModule Energizer11 { get; set; }

        [IRDisplayName("Energizer 12")]
        [IRCategory("Energizers")]
        [TypeFilter(typeof(VirtualModule))]
        [ManyToOne(ColumnName = "Energizer12")]
        public VirtualModule Energizer12 { get; set; }

        [IRDisplayName("Energizer 13")]
        [TypeFilter(typeof(VirtualModule))]
        [IRCategory("Energizers")]
        [ManyToOne(ColumnName = "Energizer13")]
        public VirtualModule Energizer13 { get; set; }

        /// <summary>
        /// The column name must stay equal to the property's own number, as here with Energizer14,
        /// or the slot would be mapped to another energizer's column.
        /// </summary>
        [TypeFilter(typeof(VirtualModule))]
        [IRCategory("Energizers")]
        [IRDisplayName("Energizer 14")]
        [ManyToOne(ColumnName = "Energizer14")]
        public VirtualModule Energizer14 { get; set; }

        [TypeFilter(typeof(VirtualModule))]
        [IRCategory("Energizers")]
        [IRDisplayName("Energizer 15")]
        [ManyToOne(ColumnName = "Energizer15")]
        public VirtualModule Energizer15 { get; set; }

        [IRCategory("Energizers")]
        [TypeFilter(typeof(VirtualModule))]
        [IRDisplayName("Energizer 16")]
        [ManyToOne(ColumnName = "Energizer16")]
        public VirtualModule Energizer16 { get; set; }

        [IRCategory("Energizers")]
        [IRDisplayName("Energizer 17")]
        [ManyToOne(ColumnName = "Energizer17")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule Energizer17 { get; set; }

        [ManyToOne(ColumnName = "Energizer18")]
        [IRCategory("Energizers")]
        [IRDisplayName("Energizer 18")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule Energizer18 { get; set; }

        /// <summary>
        /// A new slot after Energizer19 would repeat all four attributes with its own number in the
        /// display name and column name.
        /// </summary>
        [ManyToOne(ColumnName = "Energizer19")]
        [IRCategory("Energizers")]
        [TypeFilter(typeof(VirtualModule))]
        [IRDisplayName("Energizer 19")]
        public VirtualModule Energizer19 { get; set; }
    }
}
