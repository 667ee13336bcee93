/*
 * Adds eleven energizer slots, Energizer20 through Energizer30, to the partial NemTekCTProgramming
 * class. Each slot is an independent auto-property holding a VirtualModule, mapped many-to-one to
 * a column of the same name and tagged with the "Energizers" category. There is no shared state or
 * required call order. Each slot starts as null until assigned, because none has an initializer.
 */
namespace IXLAVO.Integriti.DbObjects {
    using IXLAVO.ORM;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util.Translation;
    using System.ComponentModel.DataAnnotations;
    
    
    public partial class NemTekCTProgramming : CommsTaskProgramming {
        
        /// <summary>
        /// Every slot repeats this four-attribute pattern. The property name, the column name and
        /// the number in the display name stay equal: Energizer20 maps to column Energizer20 and is
        /// labelled "Energizer 20". A slot added or renamed here should keep all three in step.
        /// </summary>
        [IRCategory("Energizers")]
        [IRDisplayName("Energizer 20")]
        [ManyToOne(ColumnName="Energizer20")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule Energizer20 { get; set; }
        
        [IRCategory("Energizers")]
        [IRDisplayName("Energizer 21")]
        [ManyToOne(ColumnName="Energizer21")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule Energizer21 { get; set; }
        
        [IRCategory("Energizers")]
        [IRDisplayName("Energizer 22")]
        [ManyToOne(ColumnName="Energizer22")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule Energizer22 { get; set; }
        
        [IRCategory("Energizers")]
        [IRDisplayName("Energizer 23")]
        [ManyToOne(ColumnName="Energizer23")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule Energizer23 { get; set; }
        
        [IRCategory("Energizers")]
        [IRDisplayName("Energizer 24")]
        [ManyToOne(ColumnName="Energizer24")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule Energizer24 { get; set; }
        
        /// <summary>
        /// The type filter and the property type are both VirtualModule on every slot, so a changed
        /// slot needs both edited together.
        /// </summary>
        [IRCategory("Energizers")]
        [IRDisplayName("Energizer 25")]
        [ManyToOne(ColumnName="Energizer25")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule Energizer25 { get; set; }
        
        [IRCategory("Energizers")]
        [IRDisplayName("Energizer 26")]
        [ManyToOne(ColumnName="Energizer26")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule Energizer26 { get; set; }
        
        [IRCategory("Energizers")]
        [IRDisplayName("Energizer 27")]
        [ManyToOne(ColumnName="Energizer27")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule Energizer27 { get; set; }
        
        [IRCategory("Energizers")]
        [IRDisplayName("Energizer 28")]
        [ManyToOne(ColumnName="Energizer28")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule Energizer28 { get; set; }
        
        [IRCategory("Energizers")]
        [IRDisplayName("Energizer 29")]
        [ManyToOne(ColumnName="Energizer29")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule Energizer29 { get; set; }
        
        /// <summary>
        /// Energizer30 is the last slot in this range. The range runs from 20 to 30 inclusive,
        /// which gives eleven properties.
        /// </summary>
        [IRCategory("Energizers")]
        [IRDisplayName("Energizer 30")]
        [ManyToOne(ColumnName="Energizer30")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule Energizer30 { get; set; }
    }
}
