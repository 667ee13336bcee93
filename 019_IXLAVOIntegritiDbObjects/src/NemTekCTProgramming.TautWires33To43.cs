/*
 * Adds eleven VirtualModule reference properties, TautWire33 through TautWire43, to the partial
 * NemTekCTProgramming class. Each carries the same four attributes. They place it in the "Taut
 * Wires" category, give it a node-and-channel display name, name its own column for the
 * many-to-one mapping, and set the type filter to VirtualModule. The properties hold no logic and
 * share no state; each is an independent auto-property.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class NemTekCTProgramming : CommsTaskProgramming
    {
        /// <summary>
        /// Display names follow a fixed numbering: wire number w belongs to node (w + 1) / 2 in
        /// integer division, channel A when w is odd and B when even, so TautWire33 gives (33 + 1)
        /// / 2 = 17, channel A.
        /// </summary>
        [IRCategory("Taut Wires")]
        [IRDisplayName("Taut Wire Node 17 Channel A")]
        [ManyToOne(ColumnName = "TautWire33")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule TautWire33 { get; set; }


        /// <summary>
        /// Even wire 34 pairs with 33 on the same node: (34 + 1) / 2 = 17 in integer division,
        /// channel B.
        /// </summary>
        [IRCategory("Taut Wires")]
        [IRDisplayName("Taut Wire Node 17 Channel B")]
        [ManyToOne(ColumnName = "TautWire34")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule TautWire34 { get; set; }


        [IRCategory("Taut Wires")]
        [IRDisplayName("Taut Wire Node 18 Channel A")]
        [ManyToOne(ColumnName = "TautWire35")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule TautWire35 { get; set; }


        [IRCategory("Taut Wires")]
        [IRDisplayName("Taut Wire Node 18 Channel B")]
        [ManyToOne(ColumnName = "TautWire36")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule TautWire36 { get; set; }

        [IRCategory("Taut Wires")]
        [IRDisplayName("Taut Wire Node 19 Channel A")]
        [ManyToOne(ColumnName = "TautWire37")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule TautWire37 { get; set; }


        [IRCategory("Taut Wires")]
        [IRDisplayName("Taut Wire Node 19 Channel B")]
        [ManyToOne(ColumnName = "TautWire38")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule TautWire38 { get; set; }


        [IRCategory("Taut Wires")]
        [IRDisplayName("Taut Wire Node 20 Channel A")]
        [ManyToOne(ColumnName = "TautWire39")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule TautWire39 { get; set; }


        [IRCategory("Taut Wires")]
        [IRDisplayName("Taut Wire Node 20 Channel B")]
        [ManyToOne(ColumnName = "TautWire40")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule TautWire40 { get; set; }


        [IRCategory("Taut Wires")]
        [IRDisplayName("Taut Wire Node 21 Channel A")]
        [ManyToOne(ColumnName = "TautWire41")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule TautWire41 { get; set; }


        [IRCategory("Taut Wires")]
        [IRDisplayName("Taut Wire Node 21 Channel B")]
        [ManyToOne(ColumnName = "TautWire42")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule TautWire42 { get; set; }

        /// <summary>
        /// TautWire43 opens node 22 with channel A; its column name matches the property name, as
        /// with each property here.
        /// </summary>
        [IRCategory("Taut Wires")]
        [IRDisplayName("Taut Wire Node 22 Channel A")]
        [ManyToOne(ColumnName = "TautWire43")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule TautWire43 { get; set; }
    }
}
