/*
 * Defines the two concrete door action types, which differ only in the ActionType they report and
 * the kind of entity they accept. DoorAction accepts only a Door and DoorListAction only a
 * DoorList. All settings and the description logic come from DoorActionBase.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [EntityDisplayName("Door Action", "Door Actions")]
    [TypeId(ActionType.Door)]
    [Union]
    public class DoorAction : DoorActionBase
    {
        public DoorAction()
        {
        }

        /// <summary>
        /// Returns the same value as the TypeId attribute above; the two should name the same
        /// action type.
        /// </summary>
        public override ActionType ActionType
        {
            get { return ActionType.Door; }
        }

        /// <summary>
        /// Narrows the base filter, which accepts Door or DoorList, to Door only; the value is
        /// still stored in the base Entity.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDescription("Select the Door to be controlled by this Action")]
        [IRDisplayName("Door")]
        [IRCategory("Configuration")]
        [TypeFilter(typeof(Door))]
        public new Entity Entity
        {
            get => base.Entity;
            set => base.Entity = value;
        }
    }

    [Serializable]
    [EntityDisplayName("Door List Action", "Door List Actions")]
    [Union]
    [TypeId(ActionType.DoorList)]
    public class DoorListAction : DoorActionBase
    {
        public DoorListAction() : base()
        {
        }

        /// <summary>
        /// Matches the TypeId attribute, ActionType.DoorList.
        /// </summary>
        public override ActionType ActionType
        {
            get { return ActionType.DoorList; }
        }

        /// <summary>
        /// Narrows the shared filter to DoorList only, so a single Door cannot be chosen here.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Configuration")]
        [IRDisplayName("Door List")]
        [TypeFilter(typeof(DoorList))]
        [IRDescription("Select the Door List to be controlled by this Action")]
        public new Entity Entity
        {
            get => base.Entity;
            set => base.Entity = value;
        }
    }
}
