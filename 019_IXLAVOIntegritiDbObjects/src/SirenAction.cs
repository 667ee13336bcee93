/*
 * Describes an action that drives a module's sirens: which module, for how long, with what tone,
 * which outputs sound and whether it overrides other control. The duration is shown as a TimeSpan
 * but stored only in the TimeTicks column.
 */
using System;
using IXLAVO.Util.Translation;
using IXLAVO.Util;
using IXLAVO.ORM.Mapping;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [TypeId(ActionType.Siren)]
    [Union]
    [EntityDisplayName("Siren Action", "Siren Actions")]
    public partial class SirenAction : EntityAction
    {
        /// <summary>
        /// Redeclared with new only to narrow the selectable types to three module kinds; the value
        /// is still stored in the base Entity.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRDisplayName("LAN Module")]
        [IRCategory("Configuration")]
        [TypeFilter(typeof(ControlModule), typeof(ExpanderModule), typeof(GraphicTerminal))]
        [IRDescription("Select the Module for which Sirens will be controlled by this Action.")]
        public new Entity Entity
        { get { return base.Entity; } set { base.Entity = value; } }

        public override ActionType ActionType { get { return ActionType.Siren; } }

        /// <summary>
        /// Converts to and from TimeTicks, so 90 seconds is stored as 900,000,000 ticks; the editor
        /// limits input to 0 to 6,553,500 ms (6,553.5 s), but the setter accepts any TimeSpan.
        /// </summary>
        [IRDescription("Enter a Siren Time in Hours, Minutes and Seconds. " +
            "Determines how long the siren will stay active when the Action is triggered.")]
        [IRCategory("Configuration")]
        [IRDisplayName("Time")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 6553500, EditMask = "h 'hours' mm 'mins' ss 'secs'")]
        [PersistedProperty("TimeTicks")]
        public TimeSpan Time { get { return TimeSpan.FromTicks(TimeTicks); } set { TimeTicks = value.Ticks; } }

        /// <summary>
        /// The only stored form of the siren time; writing Time or TimeTicks changes the other.
        /// </summary>
        [Column()]
        public long TimeTicks { get; set; }

        [Visibility(VisLevel.Default_WithAutoExpand)]
        [Column]
        [IRCategory("Configuration")]
        [IRDescription("Select the Siren Tone to be used for this Action.")]
        [IRDisplayName("Siren Tone")]
        public ProcessGroup.SirenTones Tone { get; set; }

        [IRCategory("Configuration")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [Column()]
        [IRDescription("The Module’s Internal Siren output will be triggered.")]
        [IRDisplayName("Sound Internal Siren")]
        public bool SoundInteral { get; set; }

        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Configuration")]
        [IRDescription("The Module’s External Siren output will be triggered.")]
        [Column()]
        [IRDisplayName("Sound External Siren")]
        public bool SoundExternal { get; set; }

        [IRCategory("Configuration")]
        [IRDisplayName("Override Priority")]
        [IRDescription("Siren Control by this Action will override control of the Siren by other mechanisms.")]
        [Column]
        public bool OverridePriority { get; set; }

        public override void SetPrimaryTimeParameter(TimeSpan timeSpan)
        {
            // Goes through Time so the generic primary time lands in TimeTicks.
            Time = timeSpan;
        }
    }
}
