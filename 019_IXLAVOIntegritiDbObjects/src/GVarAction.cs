/*
 * Describes an action that assigns a value to a general variable, which is held in the inherited
 * Entity. The class persists a UseEntity flag beside two alternative sources: a fixed SourceValue
 * column and a SourceEntity reference. Only the storage of these values is shown here; changing
 * the flag clears neither source, so the one not in use keeps whatever it last held.
 */
using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [EntityDisplayName("Variable Assignment", "Variable Assignments")]
    [TypeId(ActionType.SetVariable)]
    [Union]
    public class GVarAction : EntityAction
    {
        /// <summary>
        /// Re-declared with new only to attach editor metadata and restrict choices to
        /// GeneralVariable; both accessors delegate to the base Entity unchanged.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDescription("Select the General Variable that will be adjusted by this Action.")]
        [IXLAVO.Util.Translation.IRDisplayName("General Variable")]
        [IRCategory("Configuration")]
        [TypeFilter(typeof(GeneralVariable))]
        public new Entity Entity
        {
            get
            {
                return base.Entity;
            }

            set
            {
                base.Entity = value;
            }
        }
        /// <summary>
        /// Defaults to false, so a newly created action has SourceValue 0 and no SourceEntity.
        /// </summary>
        [IRDescription("Select whether the Value or Entity will be used for this Action. True = Use Entity, False = Use Value")]
        [IRCategory("Configuration")]
        [IXLAVO.Util.Translation.IRDisplayName("Use Entity")]
        [Column]
        public bool UseEntity { get; set; } = false;

        /// <summary>
        /// Holds a 64-bit number that keeps its value even while UseEntity is true.
        /// </summary>
        [IXLAVO.Util.Translation.IRDisplayName("Value")]
        [IRCategory("Configuration")]
        [Column]
        [IRDescription("If 'Use Entity' is set to false, sets the selected General Variable to this value")]
        public long SourceValue { get; set; } = 0;

        /// <summary>
        /// Stored as a many-to-one link through the SourceEntity_ID column rather than as an
        /// embedded value; null until an entity is chosen, and setting it does not change
        /// UseEntity.
        /// </summary>
        [IXLAVO.Util.Translation.IRDisplayName("Entity")]
        [IRCategory("Configuration")]
        [IRDescription("If 'Use Entity' is set to true, sets whatever numerical value the entity equates to to the selected General Variable")]
        [ManyToOne(ColumnName = "SourceEntity_ID")]
        public Entity SourceEntity { get; set; } = null;

        /// <summary>
        /// Returns SetVariable, the same kind named in the TypeId attribute.
        /// </summary>
        public override ActionType ActionType
        {
            get
            {
                return ActionType.SetVariable;
            }
        }
    }
}
