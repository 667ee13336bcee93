/*
 * Links a comms-task programming record to up to eleven VirtualModule entries, one for each taut
 * wire input numbered 11 through 21. The ORM maps each property as many-to-one to a column with
 * the same name as the property. Every property sits in the "Taut Wires" category, and TypeFilter
 * lists VirtualModule as its only type. The properties share no state and need no call order. Each
 * starts as null, which means no module is linked.
 */
using IXLAVO.ORM;
using System;
using System.ComponentModel.DataAnnotations;
using IXLAVO.Util.Translation;
using IXLAVO.Util;
using Mapping = IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class NemTekCTProgramming : CommsTaskProgramming
    {
        /// <summary>
        /// Display names put two wire numbers on each node. An odd number is channel A and the even
        /// number after it is channel B. The node is (number + 1) / 2 in integer division, so 11
        /// gives (11 + 1) / 2 = 6, which is Node 6 Channel A.
        /// </summary>
        [Mapping.ManyToOne(ColumnName = "TautWire11")]
        [IXLAVO.Util.Translation.IRDisplayName("Taut Wire Node 6 Channel A")]
        [IXLAVO.Util.Translation.IRCategory("Taut Wires")]
        [TypeFilter(new Type[]{typeof(VirtualModule)})]
        public VirtualModule TautWire11 { get; set; } = null;

        /// <summary>
        /// 12 is even, so it is channel B, and (12 + 1) / 2 = 6 in integer division, which is Node
        /// 6.
        /// </summary>
        [Mapping.ManyToOne(ColumnName = "TautWire12")]
        [IXLAVO.Util.Translation.IRDisplayName("Taut Wire Node 6 Channel B")]
        [IXLAVO.Util.Translation.IRCategory("Taut Wires")]
        [TypeFilter(new Type[]{typeof(VirtualModule)})]
        public VirtualModule TautWire12 { get; set; } = null;

        /// <summary>
        /// ColumnName is a literal string, so renaming the property does not change the database
        /// column it maps to.
        /// </summary>
        [Mapping.ManyToOne(ColumnName = "TautWire13")]
        [IXLAVO.Util.Translation.IRDisplayName("Taut Wire Node 7 Channel A")]
        [IXLAVO.Util.Translation.IRCategory("Taut Wires")]
        [TypeFilter(new Type[]{typeof(VirtualModule)})]
        public VirtualModule TautWire13 { get; set; } = null;

        [Mapping.ManyToOne(ColumnName = "TautWire14")]
        [IXLAVO.Util.Translation.IRDisplayName("Taut Wire Node 7 Channel B")]
        [IXLAVO.Util.Translation.IRCategory("Taut Wires")]
        [TypeFilter(new Type[]{typeof(VirtualModule)})]
        public VirtualModule TautWire14 { get; set; } = null;

        [Mapping.ManyToOne(ColumnName = "TautWire15")]
        [IXLAVO.Util.Translation.IRDisplayName("Taut Wire Node 8 Channel A")]
        [IXLAVO.Util.Translation.IRCategory("Taut Wires")]
        [TypeFilter(new Type[]{typeof(VirtualModule)})]
        public VirtualModule TautWire15 { get; set; } = null;

        /// <summary>
        /// (16 + 1) / 2 = 8 in integer division, and 16 is even, so this is Node 8 Channel B.
        /// </summary>
        [Mapping.ManyToOne(ColumnName = "TautWire16")]
        [IXLAVO.Util.Translation.IRDisplayName("Taut Wire Node 8 Channel B")]
        [IXLAVO.Util.Translation.IRCategory("Taut Wires")]
        [TypeFilter(new Type[]{typeof(VirtualModule)})]
        public VirtualModule TautWire16 { get; set; } = null;

        [Mapping.ManyToOne(ColumnName = "TautWire17")]
        [IXLAVO.Util.Translation.IRDisplayName("Taut Wire Node 9 Channel A")]
        [IXLAVO.Util.Translation.IRCategory("Taut Wires")]
        [TypeFilter(new Type[]{typeof(VirtualModule)})]
        public VirtualModule TautWire17 { get; set; } = null;

        [Mapping.ManyToOne(ColumnName = "TautWire18")]
        [IXLAVO.Util.Translation.IRDisplayName("Taut Wire Node 9 Channel B")]
        [IXLAVO.Util.Translation.IRCategory("Taut Wires")]
        [TypeFilter(new Type[]{typeof(VirtualModule)})]
        public VirtualModule TautWire18 { get; set; } = null;

        [Mapping.ManyToOne(ColumnName = "TautWire19")]
        [IXLAVO.Util.Translation.IRDisplayName("Taut Wire Node 10 Channel A")]
        [IXLAVO.Util.Translation.IRCategory("Taut Wires")]
        [TypeFilter(new Type[]{typeof(VirtualModule)})]
        public VirtualModule TautWire19 { get; set; } = null;

        [Mapping.ManyToOne(ColumnName = "TautWire20")]
        [IXLAVO.Util.Translation.IRDisplayName("Taut Wire Node 10 Channel B")]
        [IXLAVO.Util.Translation.IRCategory("Taut Wires")]
        [TypeFilter(new Type[]{typeof(VirtualModule)})]
        public VirtualModule TautWire20 { get; set; } = null;

        /// <summary>
        /// (21 + 1) / 2 = 11, and 21 is odd, so this is Node 11 Channel A. It is the last property
        /// in this file.
        /// </summary>
        [Mapping.ManyToOne(ColumnName = "TautWire21")]
        [IXLAVO.Util.Translation.IRDisplayName("Taut Wire Node 11 Channel A")]
        [IXLAVO.Util.Translation.IRCategory("Taut Wires")]
        [TypeFilter(new Type[]{typeof(VirtualModule)})]
        public VirtualModule TautWire21 { get; set; } = null;

    }

}
