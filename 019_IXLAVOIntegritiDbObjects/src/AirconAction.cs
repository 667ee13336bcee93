/*
 * Holds the stored configuration of an action that drives an air conditioner, with editor labels,
 * categories and visibility supplied by attributes. Durations appear as TimeSpan properties, but
 * only their companion tick-count columns are persisted, and the TimeSpan properties convert to
 * and from them on every access.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [EntityDisplayName(displayName: "Air Conditioner Control Action", pluralName: "Air Conditioner Control Actions")]
    [TypeId(ActionType.AirCon)]
    [Union]
    public partial class AirconAction : EntityAction
    {
        public AirconAction() { }
        /// <summary>
        /// Fixed to AirCon, matching the TypeId attribute on the class.
        /// </summary>
        public override ActionType ActionType => ActionType.AirCon;

        /// <summary>
        /// Hides the base Entity only to attach new attributes, such as the filter limiting choices
        /// to AirConditioner; reads and writes still go to the base value.
        /// </summary>
        [TypeFilter(allowedTypes: new Type[] { typeof(AirConditioner) })]
        [IRDisplayName(displayName: "Air Conditioner")]
        [IRDescription(description: "Select the Air Conditioner to be controlled by this Action.")]
        [IRCategory("Configuration")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public new Entity Entity { get => base.Entity; set => base.Entity = value; }

        [Column]
        [IRDescription(description: "Select the Mode of operation to be applied.")]
        [IRCategory("Configuration")]
        [IRDisplayName(displayName: "Mode")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public AirConditioner.Mode Mode { get; set; }

        /// <summary>
        /// Per its description, each bit of this byte selects a zone, so 5 (binary 101) would pick
        /// the first and third zones; the byte limits this to eight bits.
        /// </summary>
        [Column]
        [IRDescription(description: "Determines which Air Conditioning zones to operate. \r\nEnter number in decimal, zones controlled by binary representation of binary number.")]
        [IRCategory("Configuration")]
        [IRDisplayName(displayName: "Zone Enables")]
        public byte ZoneEnables { get; set; }

        [Column]
        [IRCategory("Configuration")]
        [IRDisplayName(displayName: "Enables Only")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public bool EnablesOnly { get; set; }

        [Column]
        [IRCategory("Configuration")]
        [IRDisplayName(displayName: "Boost")]
        [IRDescription(description: "Extra Function switch (similar to a zone enable)")]
        public bool FunctionSwitch { get; set; }

        /// <summary>
        /// Not itself a column; the PersistedProperty attribute ties it to DelayTimeTicks. The
        /// editor maximum of 3,932,100,000 ms is 45 days, 12 hours and 15 minutes. The 0 minimum
        /// lives only in the editor attribute, and the setter accepts any value.
        /// </summary>
        [IRCategory("Configuration")]
        [IRDisplayName(displayName: "Delay Time")]
        [IRDescription(description: "Program the Delay timer.")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 3932100000, EditMask = "dd 'days,' hh 'hours' mm 'mins'")]
        [PersistedProperty(nameof(DelayTimeTicks))]
        public TimeSpan DelayTime { get => TimeSpan.FromTicks(DelayTimeTicks); set => DelayTimeTicks = value.Ticks; }

        /// <summary>
        /// Stores TimeSpan ticks of 100 ns each, so one minute is 600,000,000.
        /// </summary>
        [Column]
        public long DelayTimeTicks { get; set; }

        /// <summary>
        /// Uses the same tick conversion and editor limits as DelayTime, persisted through
        /// ModeTimeTicks.
        /// </summary>
        [IRCategory("Configuration")]
        [IRDisplayName(displayName: "Running Time")]
        [IRDescription(description: "Program the Running Time.")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 3932100000, EditMask = "dd 'days,' hh 'hours' mm 'mins'")]
        [PersistedProperty(nameof(ModeTimeTicks))]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        public TimeSpan ModeTime { get => TimeSpan.FromTicks(ModeTimeTicks); set => ModeTimeTicks = value.Ticks; }

        [Column]
        public long ModeTimeTicks { get; set; }
    }
}
