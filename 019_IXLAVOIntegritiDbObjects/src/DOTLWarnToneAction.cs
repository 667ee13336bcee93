/*
 * Defines an EntityAction that targets a Door or DoorList and stores a mode saying how the DOTL
 * warning tone is disabled. Entity is re-declared only to carry its own attributes, while reads
 * and writes still go to base.Entity. The text description joins the state name for the handled
 * edge with the target's name.
 */
using System;
using System.ComponentModel;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects;

[TypeId(ActionType.DOTLWarnTone)]
[Union]
[Serializable]
[RequiredFirmwareVersion("22.2")]
[EntityDisplayName("DOTL Warn Tone Action", "DOTL Warn Tone Actions")]
public class DOTLWarnToneAction : EntityAction
{
    public DOTLWarnToneAction()
    {
    }

    public override ActionType ActionType => ActionType.DOTLWarnTone;

    /// <summary>
    /// Hiding with new keeps one shared stored target but narrows the selectable types to Door and
    /// DoorList.
    /// </summary>
    [IRDisplayName("Door(s)")]
    [TypeFilter(typeof(Door), typeof(DoorList))]
    [IRDescription("Select the Door or Door List to set the DOTL Warn Tone Action to.")]
    [IRCategory("Configuration")]
    [Visibility(VisLevel.Default_WithAutoExpand)]
    public new Entity Entity
    {
        get => base.Entity;
        set => base.Entity = value;
    }

    [Column]
    [IRDisplayName("DOTL Warn Tone Disable Mode")]
    [IRCategory("Configuration")]
    public DOTLWarnToneActionTask DOTLWarnToneActionMode { get; set; }

    public override string GetActionDescription(ActionEdgeType edgeType)
    {
        return
            // ReSharper disable LocalizableElement
            TS.TranslateFS("{0} DOTL Warn Tone on {1}", ActionInfo.GetStateName(ActionType, GetActionToTake(edgeType)),
                GetEntityName());
        // ReSharper restore LocalizableElement
    }

    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    // ReSharper disable once InconsistentNaming
    public enum DOTLWarnToneActionTask : byte
    {
        [IRDescription("Disable Warning Tone Permanently")]
        DisableWarnTonePermanently = 0,
        [IRDescription("Disable Warning Tone Until DOTL Ends")]
        DisableWarnToneTemporarily = 1
    }
}
