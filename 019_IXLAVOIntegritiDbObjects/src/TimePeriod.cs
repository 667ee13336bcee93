/*
 * Models a time period as weekly elements, linked holidays and dated overrides, with attributes
 * that drive how it is stored and shown. The summary properties join their lists into text, so
 * they depend on Preconstructor having created those lists. At run time a caller can look up which
 * override covers a moment with GetTimePeriodOverrideForDateTime. GetActiveTimePeriodElements then
 * returns either that override's elements or the period's own, depending on whether ActiveOverride
 * is set.
 */
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Mapping;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity;
using IXLAVO.ORM.Entity.Changes;
using Translation = IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    [ORM.Mapping.TypeId(EntityType.TimePeriod)]
    [Translation.EntityDisplayName("Time Period", "Time Periods")]
    [ORM.Mapping.Table()]
    [Serializable]
    public class TimePeriod : GlobalEntity
    {
        [Translation.IRDisplayName("Is UTC")]
        [Translation.IRDescription("Time Period is defined in Greenwich Mean Time (GMT).   i.e.  Coordinated Universal Time (UTC).")]
        [Translation.IRCategory("Details")]
        [Column]
        public bool IsUTC { get; set; }

        [Translation.IRCategory("Details")]
        [Column]
        [Translation.IRDisplayName("Suppress Review")]
        [Translation.IRDescription("Suppress the Time Period review from being generated (e.g. when this Time Period becomes Valid/Invalid). " + "\r\nNote: Enabling the 'Suppress Review for All Time Periods' Controller option will override this setting.")]
        [RequiredFirmwareVersion("21.0")]
        public bool SuppressReview { get; set; }


        [Translation.IRCategory("Details")]
        [OneToMany(CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
        [Composition]
        [Translation.IRDisplayName("Periods")]
        [Visibility(Level = VisLevel.InWebInterface)]
        [Translation.IRDescription("Select the days of the week the selected start and end time will be valid on")]
        public List<TimePeriodElement> Periods { get; set; }

        [Translation.IRDisplayName("Periods (Summary)")]
        [Translation.IRDescription("Select the days of the week the selected start and end time will be valid on")]
        [Translation.IRCategory("Details")]
        [SortableInUI(false)]
        [FilterableInUI(false)]
        public string PeriodsUIOverview { get { return string.Join("; ", Periods); } }

        [Translation.IRDisplayName("Holidays")]
        [ManyToMany("RefScheduleHoliday", LocalColumnName = "TimePeriod_ID")]
        [Visibility(Level = VisLevel.InWebInterface | VisLevel.InMultiSelect)]
        [Translation.IRCategory("Details")]
        [Translation.IRDescription("Select the 'Holidays' to be associated with this time period")]
        public List<Holiday> Holidays { get; set; }

        [Translation.IRDisplayName("Holidays (Summary)")]
        [Translation.IRDescription("Select or add 'Holidays' to be associated with this time period")]
        [Translation.IRCategory("Details")]
        [SortableInUI(false)]
        [FilterableInUI(false)]
        public string HolidaysUIOverview { get { return string.Join("; ", Holidays); } }


        [Visibility(Level = VisLevel.InWebInterface)]
        [Translation.IRDescription("Determines periods of time during which this time period will operate with modified settings")]
        [Translation.IRDisplayName("Overrides")]
        [Composition()]
        [Translation.IRCategory("Details")]
        [OneToMany()]
        public List<TimePeriodOverride> Overrides { get; set; }

        [Translation.IRCategory("Details")]
        [FilterableInUI(false)]
        [Translation.IRDescription("Determines periods of time during which this time period will operate with modified settings")]
        [Translation.IRDisplayName("Overrides (Summary)")]
        [SortableInUI(false)]
        public string OverridesUIOverview { get { return string.Join("; ", Overrides); } }
        

        /// <summary>
        /// The override currently in effect, if there is one. GetActiveTimePeriodElements checks
        /// this field first, and it is not set anywhere in this class.
        /// </summary>
        [ManyToOne(ColumnName = "TimePeriodOverride_ID", NotEnforced = true)]
        public TimePeriodOverride ActiveOverride { get; set; }


        protected override EntityType EntityType => EntityType.TimePeriod;
        public TimePeriod()
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor before assigning the inherited Number.
        /// </summary>
        public TimePeriod(int number)
            : this()
        {
            Number = number;
        }


        /// <summary>
        /// Returns the live list, not a copy, so changes made by the caller alter the override or
        /// the entity itself.
        /// </summary>
        public List<TimePeriodElement> GetActiveTimePeriodElements()
        {
            if (ActiveOverride != null)
                return ActiveOverride.Periods;
            return Periods;
        }

        public TimePeriodOverride GetTimePeriodOverrideForDateTime(DateTime dateTime)
        {
            if (Overrides == null || Overrides.Count == 0)
                return null;

            // ToUniversalTime and ToLocalTime treat an Unspecified Kind as local or UTC
            // respectively. DateTime comparison below uses ticks only and ignores Kind, so this
            // step decides which clock the override bounds are read against.
            if (IsUTC)
                dateTime = dateTime.ToUniversalTime();
            else
                dateTime = dateTime.ToLocalTime();

            // Overrides are checked in list order and the first match wins, so when two overrides
            // overlap, the earlier one takes priority.
            foreach (var _override in Overrides)
            {
                // The range includes the start and excludes the end. For an override from 09:00 to
                // 17:00, a time of 09:00 matches and 17:00 does not, so back-to-back overrides
                // never both match.
                if (_override.StartDateTime <= dateTime && _override.EndDateTime > dateTime)
                    return _override;
            }

            return null;
        }

        /// <summary>
        /// Gives all three collections empty lists so that the summary properties and the override
        /// lookup never see null after construction.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();

            Periods = new List<TimePeriodElement>();
            Holidays = new List<Holiday>();
            Overrides = new List<TimePeriodOverride>();
        }
    }
}
