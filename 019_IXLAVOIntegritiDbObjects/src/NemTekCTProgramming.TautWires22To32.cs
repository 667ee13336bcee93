/*
 * Gives NemTekCTProgramming eleven taut wire slots, TautWire22 through TautWire32, each a
 * VirtualModule reference mapped many-to-one to a column of the same name. Every slot carries the
 * same four attributes: the column mapping, a VirtualModule type filter, a node-and-channel
 * display name and the "Taut Wires" category.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System.Drawing.Design;
using System.Security.Cryptography;
using Newtonsoft.Json;


namespace IXLAVO.Integriti.DbObjects
{
    public partial class NemTekCTProgramming : CommsTaskProgramming
    {
        /// <summary>
        /// Slot numbers follow a fixed rule: an even number N is channel B of node N/2, and an odd
        /// number N is channel A of node (N+1)/2. So 22 gives node 11 channel B, and 23 gives
        /// (23+1)/2, node 12 channel A.
        /// </summary>
        [TypeFilter(typeof(VirtualModule))]
        [IRDisplayName("Taut Wire Node 11 Channel B"), IRCategory("Taut Wires")]
        [ManyToOne(ColumnName = "TautWire22")]
        public VirtualModule TautWire22 { get; set; }

		[IRCategory("Taut Wires")]
        [IRDisplayName("Taut Wire Node 12 Channel A")]
        [TypeFilter(typeof(VirtualModule))]
        [ManyToOne(ColumnName = "TautWire23")]
        public VirtualModule TautWire23 { get; set; }

        /// <summary>
        /// ColumnName is spelled out, so renaming the property would leave the stored column as
        /// TautWire24.
        /// </summary>
        [ManyToOne(ColumnName = "TautWire24")]
        [IRDisplayName("Taut Wire Node 12 Channel B"), IRCategory("Taut Wires")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule TautWire24 { get; set; }

        [IRCategory("Taut Wires")]
        [IRDisplayName("Taut Wire Node 13 Channel A")]
        [TypeFilter(typeof(VirtualModule))]
        [ManyToOne(ColumnName = "TautWire25")]
        public VirtualModule TautWire25 { get; set; }

		[IRDisplayName("Taut Wire Node 13 Channel B"), IRCategory("Taut Wires")]
        [ManyToOne(ColumnName = "TautWire26")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule TautWire26 { get; set; }

        [ManyToOne(ColumnName = "TautWire27")]
        [TypeFilter(typeof(VirtualModule))]
        [IRDisplayName("Taut Wire Node 14 Channel A"), IRCategory("Taut Wires")]
        public VirtualModule TautWire27 { get; set; }

        [IRCategory("Taut Wires")]
        [ManyToOne(ColumnName = "TautWire28")]
        [IRDisplayName("Taut Wire Node 14 Channel B")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule TautWire28 { get; set; }

        [TypeFilter(typeof(VirtualModule))]
        [IRCategory("Taut Wires")]
        [IRDisplayName("Taut Wire Node 15 Channel A")]
        [ManyToOne(ColumnName = "TautWire29")]
        public VirtualModule TautWire29 { get; set; }

		/// <summary>
		/// 30 is even, so 30/2 gives node 15 channel B, paired with TautWire29 as channel A of the
		/// same node.
		/// </summary>
		[ManyToOne(ColumnName = "TautWire30")]
        [IRDisplayName("Taut Wire Node 15 Channel B"), IRCategory("Taut Wires")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule TautWire30 { get; set; }

        [ManyToOne(ColumnName = "TautWire31")]
        [IRCategory("Taut Wires")]
        [IRDisplayName("Taut Wire Node 16 Channel A")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule TautWire31 { get; set; }

        /// <summary>
        /// 32/2 gives node 16 channel B, the highest node these slots reach.
        /// </summary>
        [IRCategory("Taut Wires")]
        [ManyToOne(ColumnName = "TautWire32")]
        [IRDisplayName("Taut Wire Node 16 Channel B")]
        [TypeFilter(typeof(VirtualModule))]
        public VirtualModule TautWire32 { get; set; }
    }
}
