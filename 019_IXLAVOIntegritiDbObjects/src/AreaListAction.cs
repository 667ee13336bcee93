/*
 * Defines the action aimed at an Area List. It shares the NoEnable flag, control type and
 * description suffix of AreaActionBase with AreaAction, and narrows the entity reference to
 * AreaList.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;
using System.Collections.Generic;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [TypeId(ActionType.AreaList)]
    [UnionAttribute]
    [EntityDisplayName("Area List Action", "Area List Actions")]
    public class AreaListAction : AreaActionBase
    {
        public AreaListAction()
        {

        }

        /// <summary>
        /// Redeclared only for AreaList metadata. Get and set forward to base.Entity, so no second
        /// value is stored.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Configuration")]
        [IRDisplayName("Area List")]
        [IRDescription("Select the Area List to be controlled by this Action.")]
        [TypeFilter(typeof(AreaList))]
        public new Entity Entity
        {
            get { return base.Entity; }
            set { base.Entity = value; }
        }

        /// <summary>
        /// Same constant as the TypeId attribute on this class.
        /// </summary>
        public override ActionType ActionType
        {
            get { return IXLAVO.Integriti.DbObjects.ActionType.AreaList; }
        }
    }
}
