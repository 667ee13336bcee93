/*
 * Declares persisted controller settings that appear in a property grid: general behaviour flags,
 * a link to an engineer-on-site input, daylight saving rules and a battery test schedule. Each
 * setting is a mapped column or a many-to-one link, labelled for the editor by category, display
 * name and description. The two daylight saving durations are stored as tick counts and exposed as
 * TimeSpan wrappers that convert on every get and set.
 */
using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using IXLAVO.Util;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
    public partial class ControlModule
        : LANModuleBase,
        IDoorAccessModule,
        IDynamicPropertyVisibility
    {
        [IRCategory("General Behaviour")]
        [IRDisplayName("Level 5 User Expansion Enabled")]
        [IRDescription("Allows the hardware to store up to 1,000,000 users.\n" +
            "Enable this option if a Level 5 User Expansion Kit (part number 996002L5) is connected to the controller.")]
        [Column]
        public bool LauraEnabled { get; set; }

        /// <summary>
        /// Hidden from the property grid but still mapped as a column, so it is saved and loaded
        /// like the visible flags.
        /// </summary>
        [IRCategory("General Behaviour")]
        [IRDisplayName("Partition Enabled")]
        [IRDescription("Indicates if this Controller is part of a 'Partitioned Site'")]
        [Column]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        public bool Partitioned { get; set; }

        /// <summary>
        /// Stored through the EngOnSiteInput_ID column rather than a column named after the
        /// property.
        /// </summary>
        [IRCategory("General Behaviour")]
        [IRDisplayName("Engineer On Site Input")]
        [IRDescription("engineer on site input for EN50131 processing")]
        [ManyToOne(ColumnName = "EngOnSiteInput_ID")]
        public Input EngineerOnSiteInput { get; set; }

        #region DLS
        /// <summary>
        /// Backing column for ChangeBy, in 100 ns ticks, so one hour is stored as 36,000,000,000.
        /// </summary>
        [Column]
        public long ChangeByTicks { get; set; }

        /// <summary>
        /// The editor limits input to 0 to 255 minutes (4 h 15 min); the setter itself accepts any
        /// TimeSpan.
        /// </summary>
        [IRCategory("Daylight Savings")]
        [IRDisplayName("DLS Change By")]
        [IRDescription("The amount of time to move the clock by at the specified start and end times.")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 255 * 60 * 1000, EditMask = @"h 'hours' mm 'mins'")]
        public TimeSpan ChangeBy
        {
            get { return TimeSpan.FromTicks(this.ChangeByTicks); }
            // Keeps full tick precision, with no rounding to minutes.
            set { this.ChangeByTicks = value.Ticks; }
        }

        [Column]
        public long ChangeAtTimeTicks { get; set; }


        /// <summary>
        /// Editor range is 0 to 65,535 seconds, which is 18 h 12 min 15 s.
        /// </summary>
        [IRCategory("Daylight Savings")]
        [IRDisplayName("DLS Midnight Offset")]
        [IRDescription("Specifies how long after midnight the change will take effect.")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 65535 * 1000, EditMask = @"hh 'hours' mm 'mins' ss 'secs'")]
        public TimeSpan ChangeAtTime
        {
            get { return TimeSpan.FromTicks(this.ChangeAtTimeTicks); }
            set { this.ChangeAtTimeTicks = value.Ticks; }
        }


        [IRCategory("Daylight Savings")]
        [IRDisplayName("Start Month")]
        [Column]
        [IRDescription("")]
        public MonthOfYear StartMonth { get; set; }


        [IRCategory("Daylight Savings")]
        [IRDisplayName("Start Day")]
        [Column]
        [IRDescription("")]
        public SundayOfMonth StartSunday { get; set; }


        [IRCategory("Daylight Savings")]
        [IRDisplayName("End Month")]
        [Column]
        [IRDescription("")]
        public MonthOfYear EndMonth { get; set; }


        [IRCategory("Daylight Savings")]
        [IRDisplayName("End Day")]
        [Column]
        [IRDescription("")]
        public SundayOfMonth EndSunday { get; set; }
        #endregion
        #region Battery Test

        [IRCategory("Battery Test")]
        [IRDisplayName("Day of Week")]
        [IRDescription("Choose day of the week for battery test(s) to be initiated")]
        [Column]
        public BatTestDayOfWeek BatteryTestDayOfWeek { get; set; }


        /// <summary>
        /// A byte, so any value from 0 to 255 weeks can be stored; nothing here restricts it.
        /// </summary>
        [IRCategory("Battery Test")]
        [IRDisplayName("Weeks Between Tests")]
        [IRDescription("Select Battery Test frequency")]
        [Column]
        public byte BatteryTestFrequency { get; set; }

        #endregion
    }

}
