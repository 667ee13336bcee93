/*
 * Defines the action that targets an Action List. It reuses the entity reference stored by
 * EntityAction, limits which type can be chosen through attributes, and reports a fixed action
 * type.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [TypeId(ActionType.ActionList)]
    [UnionAttribute]
    [EntityDisplayName("Action List Action", "Action List Actions")]
    public class ActionListAction : EntityAction
    {
        public ActionListAction()
        {

        }

        /// <summary>
        /// Redeclared with new only to attach Action List metadata. Both accessors forward to
        /// base.Entity, so one stored value is seen through either declaration.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Configuration")]
        [IRDisplayName("Action List")]
        [IRDescription("Select the Action List to be controlled by this Action.")]
        [TypeFilter(typeof(ActionList))]
        public new Entity Entity
        {
            get { return base.Entity; }
            set { base.Entity = value; }
        }

        /// <summary>
        /// Returns the same constant named in the class's TypeId attribute.
        /// </summary>
        public override ActionType ActionType
        {
            get { return IXLAVO.Integriti.DbObjects.ActionType.ActionList; }
        }
    }
}
