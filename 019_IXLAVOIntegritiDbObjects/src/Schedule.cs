/*
 * Defines the Schedule entity, a date and time rule mapped through the ORM attributes. It holds a
 * recurrence frequency, a start and stop time, a UTC flag, seven weekday flags and a holiday flag.
 * Each value is a plain auto-property marked with ColumnAttribute, and most also carry IR
 * attributes that attach a display name, a category and a description. The nested
 * ScheduleRecurrence enum supplies the frequency values together with their display text, a custom
 * ordering and firmware requirements for some values.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Represents a date and/or time
    /// </summary>
    [Serializable,
        TableAttribute,
        TypeIdAttribute(EntityType.Schedule),
        EntityDisplayName("Schedule", "Schedules")]
    public class Schedule : GlobalEntity
    {
        /// <summary>
        /// Sets the inherited Number. Every other property keeps its default until assigned, as
        /// with the parameterless constructor.
        /// </summary>
        public Schedule(int number)
        {
            Number = number;
        }
        /// <summary>
        /// Leaves all mapped values at their defaults: Recurrence is Never (0), every day flag,
        /// Holiday and IsUTC are false, and StartTime and StopTime are DateTime.MinValue.
        /// </summary>
        public Schedule()
        {
        }

        /// <summary>
        /// Returns the same EntityType.Schedule value named in TypeIdAttribute on the class, so
        /// changing only one of them leaves the two disagreeing.
        /// </summary>
        protected override EntityType EntityType => EntityType.Schedule;

        [ColumnAttribute,
            IRCategory("Date / Time"),
            IRDescription("Select the recurrence frequency for this Schedule. \r\n" +
            "Selecting a repeat frequency causes the nominated value in the Time/Date setting to be ignored.  \r\n" +
            "e.g.  If “Daily” is selected then the day part of the date setting will be ignored and the Schedule will repeat at the same time each day in the nominated Month and Year.  \r\n" +
            "This allows the Schedule to repeat in the nominated period within the limits of the other values in the Date/Time setting. \r\n" +
            "Fortnightly and Triweekly options require V21.0 Firmware"),
            IRDisplayName("Recurrence")]
        public ScheduleRecurrence Recurrence { get; set; }

        [ColumnAttribute,
            IRDescription("Sets the date & time at which this schedule becomes VALID. Note: parts of this value are ignored depending on the chosen repeat frequency."),
            IRDisplayName("Start Time"),
            IRCategory("Date / Time")]
        public DateTime StartTime { get; set; }

        [ColumnAttribute,
            IRDescription("Sets the date & time at which this schedule becomes INVALID. Note: parts of this value are ignored depending on the chosen repeat frequency."),
            IRDisplayName("Stop Time"),
            IRCategory("Date / Time")]
        public DateTime StopTime { get; set; }

        [ColumnAttribute,
            IRDescription("If checked, indicates this schedule entry should be processed as in Coordinated Universal Time (UTC) instad of the local time of the controller."),
            IRDisplayName("Use UTC Time"),
            IRCategory("Date / Time")]
        public bool IsUTC { get; set; }

        /// <summary>
        /// The seven weekday flags are independent booleans, so any combination can be set,
        /// including none.
        /// </summary>
        [ColumnAttribute, IRCategory("Days"),
           IRDescription("The Time Period will only be Valid on the days specified."),
           IRDisplayName("Sunday")]
        public bool Sunday { get; set; }

        [ColumnAttribute,
            IRDescription("The Time Period will only be Valid on the days specified."),
            IRDisplayName("Monday"), IRCategory("Days")]
        public bool Monday { get; set; }

        [ColumnAttribute,
            IRDescription("The Time Period will only be Valid on the days specified."),
            IRDisplayName("Tuesday"), IRCategory("Days")]
        public bool Tuesday { get; set; }

        [ColumnAttribute,
           IRDescription("The Time Period will only be Valid on the days specified."),
            IRDisplayName("Wednesday"), IRCategory("Days")]
        public bool Wednesday { get; set; }

        [ColumnAttribute,
            IRDescription("The Time Period will only be Valid on the days specified."),
            IRDisplayName("Thursday"),
            IRCategory("Days")]
        public bool Thursday { get; set; }

        [ColumnAttribute, IRDescription("The Time Period will only be Valid on the days specified."),
            IRDisplayName("Friday"), IRCategory("Days")]
        public bool Friday { get; set; }

        [ColumnAttribute, IRDescription("The Time Period will only be Valid on the days specified."),
            IRDisplayName("Saturday"),
            IRCategory("Days")]
        public bool Saturday { get; set; }

        /// <summary>
        /// Carries only ColumnAttribute, without the display name, category and description that
        /// the weekday flags have.
        /// </summary>
        [ColumnAttribute]
        public bool Holiday { get; set; }

        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        [CustomEnumSort(1, 2, 3, 7, 8, 4, 6, 5, 0)]
        public enum ScheduleRecurrence
        {
            [IRDescription("Never")]
            Never = 0,
            [IRDescription("Hourly")]
            Hourly = 1,
            [IRDescription("Daily")]
            Daily = 2,
            [IRDescription("Weekly")]
            Weekly = 3,
            [IRDescription("Monthly")]
            Monthly = 4,
            [IRDescription("Yearly")]
            Yearly = 5,
            [IRDescription("Weekday Of Month")]
            MonthlyDayOfWeek = 6,
            /// <summary>
            /// Fortnightly and Triweekly are the only members that carry RequiredFirmwareVersion.
            /// </summary>
            [IRDescription("Fortnightly")]
            [RequiredFirmwareVersion("21.0")]
            Fortnightly = 7,
            [IRDescription("Triweekly (Every Three Weeks)")]
            [RequiredFirmwareVersion("21.0")]
            Triweekly = 8,
        }
    }
}
