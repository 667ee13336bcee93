/*
 * Defines an EntityAction that overrides a Door or DoorList locked, adding no stored fields and no
 * description override of its own.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects;

[Serializable]
[Union]
[TypeId(ActionType.OverrideDoor)]
[EntityDisplayName("Override Door Locked", "Override Door Locked Actions")]
public class OverrideDoorAction : EntityAction
{
    public OverrideDoorAction()
    {
    }

    public override ActionType ActionType => ActionType.OverrideDoor;

    /// <summary>
    /// Hiding with new only attaches the Door and DoorList filter; the value lives in base.Entity.
    /// </summary>
    [IRDisplayName("Door(s)")]
    [TypeFilter(typeof(Door), typeof(DoorList))]
    [IRDescription("Select the Door or Door List to be Overridden by this Action.")]
    [IRCategory("Configuration")]
    [Visibility(VisLevel.Default_WithAutoExpand)]
    public new Entity Entity
    {
        get => base.Entity;
        set => base.Entity = value;
    }
}
