/*
 * Adds eleven settable VirtualModule references, TautWire44 through TautWire54, to the partial
 * class. Each is mapped by ManyToOne to a column of the same name. Each carries the same four
 * attributes: the shared "Taut Wires" category, a display name giving node and channel, the column
 * mapping and a TypeFilter of VirtualModule. None holds logic.
 */
using IXLAVO.Util.Translation;
using IXLAVO.ORM.Mapping;
using System.ComponentModel.DataAnnotations;
namespace IXLAVO.Integriti.DbObjects
{
    public partial class NemTekCTProgramming : CommsTaskProgramming
    {
        /// <summary>
        /// Display names pair consecutive wires on one node. An even number w is node w/2 channel
        /// B, and an odd number is node (w+1)/2 channel A, so 44 gives node 22 B and 45 gives node
        /// 23 A.
        /// </summary>
        [IRCategory("Taut Wires")]
        [ManyToOne(ColumnName = "TautWire44"), TypeFilter(typeof(VirtualModule))]
        [IRDisplayName("Taut Wire Node 22 Channel B")]
        public VirtualModule TautWire44 {get;set;}
        [IRCategory("Taut Wires")]
        [ManyToOne(ColumnName = "TautWire45"), TypeFilter(typeof(VirtualModule))]
        [IRDisplayName("Taut Wire Node 23 Channel A")]
        public VirtualModule TautWire45 {get;set;}
        [ManyToOne(ColumnName = "TautWire46"), TypeFilter(typeof(VirtualModule))]
        [IRCategory("Taut Wires")]
        [IRDisplayName("Taut Wire Node 23 Channel B")]
        public VirtualModule TautWire46 {get;set;}
        [IRCategory("Taut Wires")]
        [IRDisplayName("Taut Wire Node 24 Channel A")]
        [ManyToOne(ColumnName = "TautWire47"), TypeFilter(typeof(VirtualModule))]
        public VirtualModule TautWire47 {get;set;}
        [IRCategory("Taut Wires")]
        [ManyToOne(ColumnName = "TautWire48"), TypeFilter(typeof(VirtualModule))]
        [IRDisplayName("Taut Wire Node 24 Channel B")]
        public VirtualModule TautWire48 {get;set;}
        [IRCategory("Taut Wires")]
        [IRDisplayName("Taut Wire Node 25 Channel A")]
        [ManyToOne(ColumnName = "TautWire49"), TypeFilter(typeof(VirtualModule))]
        public VirtualModule TautWire49 {get;set;}
        /// <summary>
        /// 50 is even, so 50/2 gives node 25 channel B, pairing with TautWire49 as node 25 channel
        /// A.
        /// </summary>
        [IRCategory("Taut Wires")]
        [ManyToOne(ColumnName = "TautWire50"), TypeFilter(typeof(VirtualModule))]
        [IRDisplayName("Taut Wire Node 25 Channel B")]
        public VirtualModule TautWire50 {get;set;}
        [IRCategory("Taut Wires")]
        [ManyToOne(ColumnName = "TautWire51"), TypeFilter(typeof(VirtualModule))]
        [IRDisplayName("Taut Wire Node 26 Channel A")]
        public VirtualModule TautWire51 {get;set;}
        [IRCategory("Taut Wires")]
        [IRDisplayName("Taut Wire Node 26 Channel B")]
        [ManyToOne(ColumnName = "TautWire52"), TypeFilter(typeof(VirtualModule))]
        public VirtualModule TautWire52 {get;set;}
        [IRCategory("Taut Wires")]
        [IRDisplayName("Taut Wire Node 27 Channel A")]
        [ManyToOne(ColumnName = "TautWire53"), TypeFilter(typeof(VirtualModule))]
        public VirtualModule TautWire53 {get;set;}
        /// <summary>
        /// Attribute order varies between properties; when adding wires, keep the column name,
        /// display name and property number in step.
        /// </summary>
        [TypeFilter(typeof(VirtualModule))]
        [ManyToOne(ColumnName = "TautWire54")]
        [IRDisplayName("Taut Wire Node 27 Channel B")]
        [IRCategory("Taut Wires")]
        public VirtualModule TautWire54 {get;set;}
    }
}
