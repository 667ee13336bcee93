/*
 * Defines an EntityAction that targets a LAN module's location buzzer and builds its own text
 * description. Entity is re-declared only to restrict the selectable type, with storage left in
 * base.Entity.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects;

[TypeId(ActionType.LocationBuzzAction)]
[Union]
[Serializable]
[RequiredFirmwareVersion("23.0")]
[EntityDisplayName("Location Buzz Action", "Location Buzz Actions")]
public class LocationBuzzAction : EntityAction
{
    public LocationBuzzAction()
    {
    }

    public override ActionType ActionType => ActionType.LocationBuzzAction;

    [IRDisplayName("Module")]
    [IRCategory("Configuration")]
    [TypeFilter(typeof(LANModuleBase))]
    [Visibility(VisLevel.Default_WithAutoExpand)]
    [IRDescription("Select the module to modify the location buzzer for.")]
    public new Entity Entity
    {
        get => base.Entity;
        set => base.Entity = value;
    }

    /// <summary>
    /// {0} is the state name that ActionInfo gives for this ActionType and the action chosen for
    /// the edge, and {1} is the target's name.
    /// </summary>
    public override string GetActionDescription(ActionEdgeType edgeType)
    {
        // ReSharper disable LocalizableElement
        return TS.TranslateFS("{0} Location Buzzer on {1}",
            ActionInfo.GetStateName(ActionType, GetActionToTake(edgeType)), GetEntityName());
        // ReSharper restore LocalizableElement
    }
}
