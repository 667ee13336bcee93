/*
 * Adds eleven card slots, IoCard10 through IoCard20, to the partial NemTekCTProgramming class as
 * auto-properties of type VirtualModule. Each one starts as null. The attribute lists are the same
 * except for the slot number, which appears in ColumnName, in the property name and in the display
 * name. All slots share the "IO Cards" category and a TypeFilter holding only VirtualModule.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using PostSharp.Patterns.Model;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class NemTekCTProgramming : CommsTaskProgramming
    {
        /// <summary>
        /// Each ManyToOne column name matches its property name, for example "IoCard10" for
        /// IoCard10. A new or renamed slot must keep the column name, property name and display
        /// name in step.
        /// </summary>
        [ManyToOne(ColumnName = "IoCard10"), IRDisplayName("IO Card 10"), IRCategory("IO Cards"), TypeFilter(new Type[] { typeof(VirtualModule) })]
        public VirtualModule IoCard10 { get; set; }

        [ManyToOne(ColumnName = "IoCard11"), IRDisplayName("IO Card 11"), IRCategory("IO Cards"), TypeFilter(new Type[] { typeof(VirtualModule) })]
        public VirtualModule IoCard11 { get; set; }

        [ManyToOne(ColumnName = "IoCard12"), IRDisplayName("IO Card 12"), IRCategory("IO Cards"), TypeFilter(new Type[] { typeof(VirtualModule) })]
        public VirtualModule IoCard12 { get; set; }

        [ManyToOne(ColumnName = "IoCard13"), IRDisplayName("IO Card 13"), IRCategory("IO Cards"), TypeFilter(new Type[] { typeof(VirtualModule) })]
        public VirtualModule IoCard13 { get; set; }

        [ManyToOne(ColumnName = "IoCard14"), IRDisplayName("IO Card 14"), IRCategory("IO Cards"), TypeFilter(new Type[] { typeof(VirtualModule) })]
        public VirtualModule IoCard14 { get; set; }

        /// <summary>
        /// The slots differ only by number. A change to the category or TypeFilter must be repeated
        /// on all eleven to keep them uniform.
        /// </summary>
        [ManyToOne(ColumnName = "IoCard15"), IRDisplayName("IO Card 15"), IRCategory("IO Cards"), TypeFilter(new Type[] { typeof(VirtualModule) })]
        public VirtualModule IoCard15 { get; set; }

        [ManyToOne(ColumnName = "IoCard16"), IRDisplayName("IO Card 16"), IRCategory("IO Cards"), TypeFilter(new Type[] { typeof(VirtualModule) })]
        public VirtualModule IoCard16 { get; set; }

        [ManyToOne(ColumnName = "IoCard17"), IRDisplayName("IO Card 17"), IRCategory("IO Cards"), TypeFilter(new Type[] { typeof(VirtualModule) })]
        public VirtualModule IoCard17 { get; set; }

        [ManyToOne(ColumnName = "IoCard18"), IRDisplayName("IO Card 18"), IRCategory("IO Cards"), TypeFilter(new Type[] { typeof(VirtualModule) })]
        public VirtualModule IoCard18 { get; set; }

        [ManyToOne(ColumnName = "IoCard19"), IRDisplayName("IO Card 19"), IRCategory("IO Cards"), TypeFilter(new Type[] { typeof(VirtualModule) })]
        public VirtualModule IoCard19 { get; set; }

        /// <summary>
        /// This is the last slot, so the numbers run from 10 to 20 with no gaps.
        /// </summary>
        [ManyToOne(ColumnName = "IoCard20"), IRDisplayName("IO Card 20"), IRCategory("IO Cards"), TypeFilter(new Type[] { typeof(VirtualModule) })]
        public VirtualModule IoCard20 { get; set; }
    }
}
