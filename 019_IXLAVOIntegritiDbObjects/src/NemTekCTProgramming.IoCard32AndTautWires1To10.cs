/*
 * Gives the programming record eleven optional links to VirtualModule records: one IO card and ten
 * taut-wire channels. Each property is stored as a many-to-one reference in a column named after
 * the property. The TypeFilter attribute limits each one to VirtualModule, and the display-name
 * and category attributes set how it is labelled and grouped.
 */
using System.ComponentModel.DataAnnotations;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class NemTekCTProgramming : CommsTaskProgramming
    {
        /// <summary>
        /// The IO card sits in its own "IO Cards" category, apart from the taut-wire group below.
        /// </summary>
        [IRDisplayName("IO Card 32")]        [IRCategory("IO Cards")]        [TypeFilter(typeof(VirtualModule))]        [ManyToOne(ColumnName = "IoCard32")] public VirtualModule IoCard32 { get; set; }
        /// <summary>
        /// The channels pair up by node: TautWire n belongs to node (n+1)/2 in integer division,
        /// odd n is channel A and even n is channel B. For example, TautWire7 gives (7+1)/2 = node
        /// 4, and 7 is odd, so channel A.
        /// </summary>
        [IRDisplayName("Taut Wire Node 1 Channel A")]        [IRCategory("Taut Wires")]        [TypeFilter(typeof(VirtualModule))]        [ManyToOne(ColumnName = "TautWire1")] public VirtualModule TautWire1 { get; set; }
        [IRDisplayName("Taut Wire Node 1 Channel B")]        [IRCategory("Taut Wires")]        [TypeFilter(typeof(VirtualModule))]        [ManyToOne(ColumnName = "TautWire2")] public VirtualModule TautWire2 { get; set; }
        [IRDisplayName("Taut Wire Node 2 Channel A")]        [IRCategory("Taut Wires")]        [TypeFilter(typeof(VirtualModule))]        [ManyToOne(ColumnName = "TautWire3")] public VirtualModule TautWire3 { get; set; }
        [IRDisplayName("Taut Wire Node 2 Channel B")]        [IRCategory("Taut Wires")]        [TypeFilter(typeof(VirtualModule))]        [ManyToOne(ColumnName = "TautWire4")] public VirtualModule TautWire4 { get; set; }
        [IRDisplayName("Taut Wire Node 3 Channel A")]        [IRCategory("Taut Wires")]        [TypeFilter(typeof(VirtualModule))]        [ManyToOne(ColumnName = "TautWire5")] public VirtualModule TautWire5 { get; set; }
        [IRDisplayName("Taut Wire Node 3 Channel B")]        [IRCategory("Taut Wires")]        [TypeFilter(typeof(VirtualModule))]        [ManyToOne(ColumnName = "TautWire6")] public VirtualModule TautWire6 { get; set; }
        [IRDisplayName("Taut Wire Node 4 Channel A")]        [IRCategory("Taut Wires")]        [TypeFilter(typeof(VirtualModule))]        [ManyToOne(ColumnName = "TautWire7")] public VirtualModule TautWire7 { get; set; }
        [IRDisplayName("Taut Wire Node 4 Channel B")]        [IRCategory("Taut Wires")]        [TypeFilter(typeof(VirtualModule))]        [ManyToOne(ColumnName = "TautWire8")] public VirtualModule TautWire8 { get; set; }
        [IRDisplayName("Taut Wire Node 5 Channel A")]        [IRCategory("Taut Wires")]        [TypeFilter(typeof(VirtualModule))]        [ManyToOne(ColumnName = "TautWire9")] public VirtualModule TautWire9 { get; set; }
        /// <summary>
        /// Node 5 channel B is the last of the ten, and here too ColumnName repeats the property
        /// name exactly.
        /// </summary>
        [IRDisplayName("Taut Wire Node 5 Channel B")]        [IRCategory("Taut Wires")]        [TypeFilter(typeof(VirtualModule))]        [ManyToOne(ColumnName = "TautWire10")] public VirtualModule TautWire10 { get; set; }
    }
}
