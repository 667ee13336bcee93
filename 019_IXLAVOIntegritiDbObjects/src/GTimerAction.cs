/*
 * Describes an action that gives a general timer a new period. The target timer is held in the
 * inherited Entity. The period is stored as a tick count in the TimeTicks column and edited
 * through the Time property, which converts it to and from a TimeSpan.
 */
using System;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [EntityDisplayName("Timer Variable Assignment", "Timer Variable Assignments")]
    [TypeId(ActionType.SetTimer)]
    [Union]
    public partial class GTimerAction : EntityAction
    {
        /// <summary>
        /// Re-declares the inherited Entity with new only to attach editor metadata and limit
        /// choices to GeneralTimer; both accessors pass straight through to the base property, so
        /// code holding the base type sees the same value.
        /// </summary>
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [IRCategory("Configuration")]
        [IXLAVO.Util.Translation.IRDisplayName("Timer")]
        [IRDescription("Select the General Timer that will be adjusted by this Action.")]
        [TypeFilter(typeof(GeneralTimer))]
        public new Entity Entity
        {
            get
            {
                return base.Entity;
            }

            set
            {
                base.Entity = value;
            }
        }

        /// <summary>
        /// Counts TimeSpan ticks of 100 nanoseconds each; the default of zero reads back as
        /// TimeSpan.Zero.
        /// </summary>
        [Column]
        public long TimeTicks { get; set; } = 0;

        [IRDescription("Enter a Timer period in Days, Hours, Minutes and Seconds.")]
        [IXLAVO.Util.Translation.IRDisplayName("Time")]
        [IRCategory("Configuration")]
        [Visibility(VisLevel.Default_WithAutoExpand)]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 4294967295L * 100, EditMask = "dd 'days,' hh 'hours' mm 'mins' ss.f 'secs'")]
        [PersistedProperty("TimeTicks")]
        public TimeSpan Time
        {
            // The conversion is exact both ways: a Time of 1.5 seconds is stored as 15,000,000
            // ticks and read back as 1.5 seconds.
            get { return TimeSpan.FromTicks(TimeTicks); }
            set { TimeTicks = value.Ticks; }
        }

        /// <summary>
        /// Returns the same SetTimer kind named in the TypeId attribute, so the override and the
        /// type id agree.
        /// </summary>
        public override ActionType ActionType
        {
            get
            {
                return ActionType.SetTimer;
            }
        }
    }
}
