/*
 * Defines an action record that ties a macro entity to an integer parameter and reports its kind
 * as ActionType.Macro. It redeclares Entity to attach macro-specific attributes, while storage
 * stays in the base class.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [TypeId(ActionType.Macro)]
    [Union]
    [EntityDisplayName("Macro Control Action", "Macro Control Actions")]
    [Serializable]
    public class MacroAction : EntityAction
    {
        #region Overrides

        public override ActionType ActionType
        {
            get { return ActionType.Macro; }
        }

        #endregion

        /// <summary>
        ///     Get the Entity Used by the Action
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [TypeFilter(typeof (Macro))]
        [IRDescription("Select the Macro to be controlled by this Action.")]
        [IRDisplayName("Macro")]
        [IRCategory("Configuration")]
        public new Entity Entity
        {
            get { return base.Entity; }
            // Setting through this property or through the base class changes the same stored
            // entity, since both paths reach base.Entity.
            set { base.Entity = value; }
        }

        /// <summary>
        ///     Parameter for Macro 
        /// </summary>
        [Column]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public int Parameter { get; set; }
    }
}
