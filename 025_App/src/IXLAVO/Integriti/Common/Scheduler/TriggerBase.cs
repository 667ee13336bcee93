using System;
using System.Xml.Serialization;
using App.Mqtt;
using IXLAVO.Integriti.Common.Qualification;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.Util.Translation;
using IXLAVO.Logging;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.Common.Scheduler
{
    /// <summary>
    /// Each concrete trigger must be listed here so the XmlSerializer can read and write it through
    /// a TriggerBase reference.
    /// </summary>
    [Serializable, XmlInclude(typeof(SimpleTimeTrigger)), XmlInclude(typeof(DailyTrigger)), XmlInclude(typeof(MonthlyTrigger)), XmlInclude(typeof(TimeTrigger)), XmlInclude(typeof(DoorAreaTrigger)), XmlInclude(typeof(IntegrationEventTrigger)), XmlInclude(typeof(CustomItemChangedTrigger)), XmlInclude(typeof(WeeklyTrigger)),XmlInclude(typeof(ReviewTrigger))]
    public abstract class TriggerBase : IDynamicPropertyVisibility
    {
        public abstract string TriggerType();

        [IRCategory("Options"), IRDisplayName("Enabled"), IRDescription("Select whether or not to enable the current Trigger. If not enabled, this trigger will not be used.")]
        public bool Enabled { get; set; } = true;

        [IRDisplayName("When"), IRCategory("Options"), IRDescription("If a Time Period is specified, this trigger will only fire when the Time Period is valid. \n\nUnless the Time Period is specified in UTC, the time zone is relative to the trigger source.")]
        public SerializedEntityRef<TimePeriod> WhenQualifier { get; set; }

        [IRCategory("Options"), IRDisplayName("Invert When Qualifier"), IRDescription("If selected (and a Time Period is specified in the 'When' option) the validity of the TimePeriod is inverted.")]
        public bool Invert { get; set; }

        public virtual void LoadSettingsFrom(TriggerBase loadFrom)
        {
            Enabled = loadFrom.Enabled;
            Invert = loadFrom.Invert;
            WhenQualifier = loadFrom.WhenQualifier;
        }

        public virtual void PrepareForUse(IDBObjectGetter dboGetter)
        {
            if (WhenQualifier != null)
            {
                // Resolves the stored ID to the current TimePeriod; if none is found, Value
                // becomes null and the holiday loop below is skipped.
                WhenQualifier.SetValue(dboGetter.GetObject(typeof(TimePeriod), WhenQualifier.ID) as TimePeriod);

                if (WhenQualifier.Value != null)
                foreach (var ph in WhenQualifier.Value.Holidays)
                {
                    // Assigns the property to itself, which runs any logic in its setter.
                    ph.RepeatAnnually = ph.RepeatAnnually;
                }
            }
        }

        //returns true, unless there is a time period, in which case it determines if that period is valid.
        public virtual bool IsWhenValid(DateTime dtTestTime)
        {
            if (WhenQualifier == null || WhenQualifier.Value == null)
                return true;

            var timePeriod = WhenQualifier.Value;
            // An empty period only logs a warning; evaluation still goes ahead.
            if (timePeriod.Periods == null || timePeriod.Periods.Count == 0)
                Log.Write(LogLevel.WARNING, $"WhenQualifier Time Period Selected, but Time Period {timePeriod.Name} (Key: {timePeriod.ID}) contains no time periods ");

            // The result is whatever IsInactiveAt returns for the time, with Invert passed
            // through.
            var val = EntityQualifier.IsInactiveAt(timePeriod, dtTestTime, Invert);
            return val;
        }

        #region IDynamicPropertyVisibility

        /// <summary>
        /// Specifies whether or not a property should be visible based on the settings of this type.
        /// </summary>
        /// <remarks>Includes support to handle when the TimePeriod stub value is null.</remarks>
        /// <param name="propertyName">The name of the property being tested.</param>
        /// <returns>Whether or not the property should be visible.</returns>
        public virtual bool IsPropertyVisible(string propertyName)
        {
            if (propertyName.Equals(nameof(Enabled)))
                return true;

            if(propertyName.Equals(nameof(WhenQualifier)))
                return WhenQualifier?.StubValue != null;

            // Every other property is hidden while the trigger is disabled.
            return Enabled;
        }

        #endregion
    }
}
