/*
 * Declares a stored action that triggers an input, exposing a target entity and a GlobalState
 * column for the state to apply. Entity is redeclared only to attach input-specific metadata, and
 * it forwards every read and write to the EntityAction base, so the two share one stored value.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    //-------------------------------------------------
    [Serializable]
    [TypeId(ActionType.TriggerInput)]
    [Union]
    //-------------------------------------------------
    [EntityDisplayName("Input Triggering Action", "Input Triggering Actions")]
    //-------------------------------------------------
    public class TriggerInputAction : EntityAction
    {
        //------------------------------------------------------------
        public override ActionType ActionType => ActionType.TriggerInput;

        //-------------------------------------------------
        [IRCategory("Configuration")]
        [IRDisplayName("Input")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [TypeFilter(typeof(Input))]
        [IRDescription("Select the Input to be controlled by this Action.")]
        //-------------------------------------------------
        public new Entity Entity
        {
            // The property hides the base one with new rather than overriding it. Reads through
            // this type or through the base return the same entity.
            get { return base.Entity; }
            // The value goes straight to the base property with no type check in code. The Input
            // restriction exists only in the TypeFilter attribute.
            set { base.Entity = value; }
        }

        //-------------------------------------------------
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [Column]
        [IRDisplayName("Input state")]
        [IRDescription("Select the Input state to be triggered.")]
        [IRCategory("Configuration")]
        //------------------------------------------------
        public GlobalState InputState { get; set; }
    }
}
