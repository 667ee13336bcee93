/*
 * Gives a control module up to eleven reader slots, Reader1 through Reader11. Each slot is an ORM
 * many-to-one reference stored in its own foreign key column, from Reader1_ID to Reader11_ID, and
 * is marked with Composition. The display attributes put every slot under the same "Readers"
 * category with the same description, and number the display names to match the property names.
 * That way a property editor shows the slots as one ordered group. The slots are plain
 * auto-properties. Their setters check nothing, so in this part of the class any slot may stay
 * null and the same reader object could be put in more than one slot.
 */
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class ControlModule : LANModuleBase, IDoorAccessModule, IDynamicPropertyVisibility
    {
        #region Properties

        #region Reader Assignment
        /// <summary>
        /// This property carries the shared documentation: Reader2 to Reader11 take it through
        /// inheritdoc, so a doc comment written here covers all eleven slots. The slots are linked
        /// to each other only by their numbering. To add a slot, copy this block and keep three
        /// things in step: the property name, the ColumnName of the form ReaderN_ID, and the
        /// "Reader N" display name. A slot whose column name does not match its number would read
        /// and write a different reader column from the one its name suggests.
        /// </summary>
        [ManyToOne(ColumnName = "Reader1_ID"), Composition]
        [IRDisplayName("Reader 1"), IRCategory("Readers"), IRDescription("Select a Reader to be assigned to this Module. \r\nThe nominated Reader will be controlled and monitored by this Module.")]
        public Reader Reader1 { get; set; }
        /// <inheritdoc cref="Reader1"/>
        [ManyToOne(ColumnName = "Reader2_ID"), Composition]
        [IRDisplayName("Reader 2"), IRCategory("Readers"), IRDescription("Select a Reader to be assigned to this Module. \r\nThe nominated Reader will be controlled and monitored by this Module.")]
        public Reader Reader2 { get; set; }
        /// <inheritdoc cref="Reader1"/>
        [ManyToOne(ColumnName = "Reader3_ID"), Composition]
        [IRDisplayName("Reader 3"), IRCategory("Readers"), IRDescription("Select a Reader to be assigned to this Module. \r\nThe nominated Reader will be controlled and monitored by this Module.")]
        public Reader Reader3 { get; set; }
        /// <inheritdoc cref="Reader1"/>
        [ManyToOne(ColumnName = "Reader4_ID"), Composition]
        [IRDisplayName("Reader 4"), IRCategory("Readers"), IRDescription("Select a Reader to be assigned to this Module. \r\nThe nominated Reader will be controlled and monitored by this Module.")]
        public Reader Reader4 { get; set; }
        /// <inheritdoc cref="Reader1"/>
        [ManyToOne(ColumnName = "Reader5_ID"), Composition]
        [IRDisplayName("Reader 5"), IRCategory("Readers"), IRDescription("Select a Reader to be assigned to this Module. \r\nThe nominated Reader will be controlled and monitored by this Module.")]
        public Reader Reader5 { get; set; }
        /// <inheritdoc cref="Reader1"/>
        [ManyToOne(ColumnName = "Reader6_ID"), Composition]
        [IRDisplayName("Reader 6"), IRCategory("Readers"), IRDescription("Select a Reader to be assigned to this Module. \r\nThe nominated Reader will be controlled and monitored by this Module.")]
        public Reader Reader6 { get; set; }
        /// <inheritdoc cref="Reader1"/>
        [ManyToOne(ColumnName = "Reader7_ID"), Composition]
        [IRDisplayName("Reader 7"), IRCategory("Readers"), IRDescription("Select a Reader to be assigned to this Module. \r\nThe nominated Reader will be controlled and monitored by this Module.")]
        public Reader Reader7 { get; set; }
        /// <inheritdoc cref="Reader1"/>
        [ManyToOne(ColumnName = "Reader8_ID"), Composition]
        [IRDisplayName("Reader 8"), IRCategory("Readers"), IRDescription("Select a Reader to be assigned to this Module. \r\nThe nominated Reader will be controlled and monitored by this Module.")]
        public Reader Reader8 { get; set; }
        /// <inheritdoc cref="Reader1"/>
        [ManyToOne(ColumnName = "Reader9_ID"), Composition]
        [IRDisplayName("Reader 9"), IRCategory("Readers"), IRDescription("Select a Reader to be assigned to this Module. \r\nThe nominated Reader will be controlled and monitored by this Module.")]
        public Reader Reader9 { get; set; }
        /// <inheritdoc cref="Reader1"/>
        [ManyToOne(ColumnName = "Reader10_ID"), Composition]
        [IRDisplayName("Reader 10"), IRCategory("Readers"), IRDescription("Select a Reader to be assigned to this Module. \r\nThe nominated Reader will be controlled and monitored by this Module.")]
        public Reader Reader10 { get; set; }
        /// <inheritdoc cref="Reader1"/>
        [ManyToOne(ColumnName = "Reader11_ID"), Composition]
        [IRDisplayName("Reader 11"), IRCategory("Readers"), IRDescription("Select a Reader to be assigned to this Module. \r\nThe nominated Reader will be controlled and monitored by this Module.")]
        public Reader Reader11 { get; set; }
        #endregion
        #endregion

    }
}
