/*
 * Declares eleven VirtualModule reference properties on the NemTekCTProgramming partial class:
 * energizer slots 31 and 32, and IO card slots 1 to 9. Each property carries the same four
 * attributes: a category, a display name, a many-to-one mapping to a named column, and a type
 * filter of VirtualModule. The properties are plain auto-properties with no logic or shared state.
 */
namespace IXLAVO.Integriti.DbObjects
{
    using System.ComponentModel.DataAnnotations;
    using System.Dynamic;
    using System.Reflection;
    using System.Runtime.Caching;
    using System.Xml.Serialization;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util.Translation;

    public partial class NemTekCTProgramming : CommsTaskProgramming
    {
        /// <summary>
        /// Each column name is an explicit string that matches its property name, so renaming a
        /// property leaves its column name unchanged; the two must be edited together.
        /// </summary>
        [IRCategory("Energizers")]
        [IRDisplayName("Energizer 31")]
        [ManyToOne(ColumnName = "Energizer31")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule Energizer31 { get; set; }

        [IRCategory("Energizers")]
        [IRDisplayName("Energizer 32")]
        [ManyToOne(ColumnName = "Energizer32")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule Energizer32 { get; set; }

        /// <summary>
        /// The IO card slots use the "IO Cards" category instead of "Energizers"; their display
        /// names read "IO Card" while the column names use "IoCard".
        /// </summary>
        [IRCategory("IO Cards")]
        [IRDisplayName("IO Card 1")]
        [ManyToOne(ColumnName = "IoCard1")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule IoCard1 { get; set; }

        [IRCategory("IO Cards")]
        [IRDisplayName("IO Card 2")]
        [ManyToOne(ColumnName = "IoCard2")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule IoCard2 { get; set; }

        [IRCategory("IO Cards")]
        [IRDisplayName("IO Card 3")]
        [ManyToOne(ColumnName = "IoCard3")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule IoCard3 { get; set; }

        [IRCategory("IO Cards")]
        [IRDisplayName("IO Card 4")]
        [ManyToOne(ColumnName = "IoCard4")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule IoCard4 { get; set; }

        [IRCategory("IO Cards")]
        [IRDisplayName("IO Card 5")]
        [ManyToOne(ColumnName = "IoCard5")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule IoCard5 { get; set; }

        [IRCategory("IO Cards")]
        [IRDisplayName("IO Card 6")]
        [ManyToOne(ColumnName = "IoCard6")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule IoCard6 { get; set; }

        [IRCategory("IO Cards")]
        [IRDisplayName("IO Card 7")]
        [ManyToOne(ColumnName = "IoCard7")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule IoCard7 { get; set; }

        [IRCategory("IO Cards")]
        [IRDisplayName("IO Card 8")]
        [ManyToOne(ColumnName = "IoCard8")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule IoCard8 { get; set; }

        /// <summary>
        /// IO Card 9 is the last slot declared here; another slot would need its own property with
        /// its own column name.
        /// </summary>
        [IRCategory("IO Cards")]
        [IRDisplayName("IO Card 9")]
        [ManyToOne(ColumnName = "IoCard9")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule IoCard9 { get; set; }
    }
}
