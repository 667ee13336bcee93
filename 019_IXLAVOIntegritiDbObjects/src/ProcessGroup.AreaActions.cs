/*
 * Declares the zone-state sets that trigger and cancel a process group's area process actions, one
 * property per numbered slot and role. Each property is a ZoneStates reference mapped many-to-one
 * to a column named exactly like the property and marked with the Composition attribute. The
 * display name, description and Actions category attributes describe the property for
 * presentation; the class holds no logic here.
 */
using System;
using IXLAVO.Util;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class ProcessGroup : GlobalEntity
    {
        /// <summary>
        /// Cancel states for slot 1; per its description, de-asserting these cancels the action
        /// that the slot's assert states trigger.
        /// </summary>
        [IRDisplayName("Action 1 (De Assert)")]
        [IRDescription("Input state/s that will cancel the nominated Area Process Action when de-asserted.")]
        [IRCategory("Actions")]
        [ManyToOne(ColumnName = "AreaActionDeAssertStates1")]
        [Composition]
        public ZoneStates AreaActionDeAssertStates1 { get; set; }

        /// <summary>
        /// Trigger states for slot 2; the explicit column name pins the stored column, so renaming
        /// the property alone leaves the mapping unchanged.
        /// </summary>
        [IRDisplayName("Action 2 (Assert)")]
        [IRDescription("Input state/s that will trigger the nominated Area Process Action when asserted.")]
        [IRCategory("Actions")]
        [ManyToOne(ColumnName = "AreaActionAssertStates2")]
        [Composition]
        public ZoneStates AreaActionAssertStates2 { get; set; }

        /// <summary>
        /// Cancel counterpart of slot 2; the slot number in the display name is what pairs it with
        /// the assert property above.
        /// </summary>
        [IRDisplayName("Action 2 (De Assert)")]
        [IRDescription("Input state/s that will cancel the nominated Area Process Action when de-asserted.")]
        [IRCategory("Actions")]
        [ManyToOne(ColumnName = "AreaActionDeAssertStates2")]
        [Composition]
        public ZoneStates AreaActionDeAssertStates2 { get; set; }

        /// <summary>
        /// Trigger states for slot 3, following the same pattern of numbered display name and
        /// matching column name.
        /// </summary>
        [IRDisplayName("Action 3 (Assert)")]
        [IRDescription("Input state/s that will trigger the nominated Area Process Action when asserted.")]
        [IRCategory("Actions")]
        [ManyToOne(ColumnName = "AreaActionAssertStates3")]
        [Composition]
        public ZoneStates AreaActionAssertStates3 { get; set; }

        /// <summary>
        /// Cancel states for slot 3.
        /// </summary>
        [IRDisplayName("Action 3 (De Assert)")]
        [IRDescription("Input state/s that will cancel the nominated Area Process Action when de-asserted.")]
        [IRCategory("Actions")]
        [ManyToOne(ColumnName = "AreaActionDeAssertStates3")]
        [Composition]
        public ZoneStates AreaActionDeAssertStates3 { get; set; }

        /// <summary>
        /// Trigger states for slot 4.
        /// </summary>
        [IRDisplayName("Action 4 (Assert)")]
        [IRDescription("Input state/s that will trigger the nominated Area Process Action when asserted.")]
        [IRCategory("Actions")]
        [ManyToOne(ColumnName = "AreaActionAssertStates4")]
        [Composition]
        public ZoneStates AreaActionAssertStates4 { get; set; }

        /// <summary>
        /// Cancel states for slot 4.
        /// </summary>
        [IRDisplayName("Action 4 (De Assert)")]
        [IRDescription("Input state/s that will cancel the nominated Area Process Action when de-asserted.")]
        [IRCategory("Actions")]
        [ManyToOne(ColumnName = "AreaActionDeAssertStates4")]
        [Composition]
        public ZoneStates AreaActionDeAssertStates4 { get; set; }

        /// <summary>
        /// Trigger states for slot 5.
        /// </summary>
        [IRDisplayName("Action 5 (Assert)")]
        [IRDescription("Input state/s that will trigger the nominated Area Process Action when asserted.")]
        [IRCategory("Actions")]
        [ManyToOne(ColumnName = "AreaActionAssertStates5")]
        [Composition]
        public ZoneStates AreaActionAssertStates5 { get; set; }

        [IRDisplayName("Action 5 (De Assert)")]
        [IRDescription("Input state/s that will cancel the nominated Area Process Action when de-asserted.")]
        [IRCategory("Actions")]
        [ManyToOne(ColumnName = "AreaActionDeAssertStates5")]
        [Composition]
        public ZoneStates AreaActionDeAssertStates5 { get; set; }

        /// <summary>
        /// Trigger states for slot 6, shown under the same Actions category as every other slot.
        /// </summary>
        [IRDisplayName("Action 6 (Assert)")]
        [IRDescription("Input state/s that will trigger the nominated Area Process Action when asserted.")]
        [IRCategory("Actions")]
        [ManyToOne(ColumnName = "AreaActionAssertStates6")]
        [Composition]
        public ZoneStates AreaActionAssertStates6 { get; set; }
    }
}
