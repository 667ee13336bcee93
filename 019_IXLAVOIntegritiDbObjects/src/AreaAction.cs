/*
 * Defines the action aimed at a single Area. It inherits the NoEnable flag, the control type and
 * the extended description from AreaActionBase, while narrowing the entity to Area.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [UnionAttribute]
    [TypeId(ActionType.Area)]
    [EntityDisplayName("Area Action", "Area Actions")]
    public class AreaAction : AreaActionBase
    {
        public AreaAction()
        {

        }

        /// <summary>
        /// Hides the base property to add Area metadata. Both accessors forward to base.Entity, so
        /// one stored value is shared.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Configuration")]
        [IRDisplayName("Area")]
        [IRDescription("Select the Area to be controlled by this Action.")]
        [TypeFilter(typeof(Area))]
        public new Entity Entity
        {
            get { return base.Entity; }
            set { base.Entity = value; }
        }

        /// <summary>
        /// Matches the TypeId attribute on this class.
        /// </summary>
        public override ActionType ActionType
        {
            get { return IXLAVO.Integriti.DbObjects.ActionType.Area; }
        }
    }
}
