using IXLAVO.Quavotra.DbObjects;
namespace IXLAVO.Integriti.DbObjects
{
    using IXLAVO.ORM.Entity.Changes;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util.Translation;
    using System;
    using System.ComponentModel;

    /// <summary>Base class for protocol specific automation programming.</summary>
    [Serializable]
    [TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
    [Table]
    public abstract class AutomationProgramming : IXLAVO.ORM.DBObject
    {
        /// <summary>
        /// Each instance gets a fresh GUID at construction, so a new record has a usable primary
        /// key before it is saved; loading an existing record is expected to overwrite it through
        /// the ID setter.
        /// </summary>
        public AutomationProgramming() => ID = Guid.NewGuid();

        /// <summary>Gets or sets the record ID.</summary>
        [PrimaryKey]
        public new Guid ID { get; set; }

        /// <summary>CBUS Only: The BMS Action(s) that will be executed.</summary>
        [Column]
        public byte BMSActions { get; set; }

        /// <summary>CBUS Only: Update the mapped entity instead of performing the action.</summary>
        [IRDisplayName("Update Entity")]
        [IRDescription("CBUS Only: Update the mapped entity instead of performing the action")]
        [IRCategory("Common Options")]
        [Column]
        public bool UpdateEntity { get; set; }

        /// <summary>Gets or sets the mapped entity for this BMS record.  When this entity changes state, an update is sent to the BMS.</summary>
        [IRDescription("Mapped entity for this BMS record. When this entity changes state, an update is sent to the BMS")]
        [IRCategory("Common Options")]
        [IRDisplayName("Mapped Entity")]
        [ManyToOne(ColumnName = "MappedEntity_ID")]
        public Entity MappedEntity { get; set; }

        /// <summary>Optional qualify entity. A state change of the <see cref="MappedEntity"/> is ignored unless this entity has also changed state.</summary>
        [IRDisplayName("Qualifier")]
        [ManyToOne(ColumnName = "Qualifier_ID")]
        [IRDescription("Optional qualify entity. When this is programmed, a state change for the mapped entity is ignored unless the qualify entity has also changed state")]
        [IRCategory("Common Options")]
        public Entity Qualifier { get; set; }

        /// <summary>CBUS Only: The action to perform when the <see cref="MappedEntity"/> is asserted.</summary>
        [IRDescription("CBUS Only: The action to perform when the Mapped Entity is asserted")]
        [IRDisplayName("Associated Action")]
        [Composition]
        [ManyToOne]
        [IRCategory("Common Options")]
        public Action Action { get; set; }

        /// <summary>
        /// Each protocol subclass reports its own automation type here, since the base record alone
        /// does not say which protocol the shared fields apply to.
        /// </summary>
        public abstract AutomationPrimitive.AutomationType Type { get; }
    }
}
