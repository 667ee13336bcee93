using DelegateBinding;

namespace KeyWatcherPlugin
{
    /// <summary>
    /// Values are implicit and follow declaration order from 0, so inserting or reordering members
    /// shifts every later value; add new categories at the end.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(EventCategoriesConverter))]
    public enum EventCategories
    {
        /// <summary>
        /// Undefined is 0, the default value of an unassigned EventCategories.
        /// </summary>
        [Description("Undefined")] EVENT_CAT_undefined,
        [Description("User Logon")] EVENT_CAT_USER_LOGON,
        [Description("Key Removal")] EVENT_CAT_KEY_REMOVALS,
        [Description("Key Return")] EVENT_CAT_KEY_RETURNS,
        [Description("Key Alarm")] EVENT_CAT_KEY_ALARMS,
        [Description("DB System")] EVENT_CAT_DB_SYSTEM,
        [Description("DB Site")] EVENT_CAT_DB_SITE,
        [Description("System Alarm")] EVENT_CAT_SYSTEM_ALARMS,
        [Description("Alarm Cancel")] EVENT_CAT_ALARM_CANCELS,
        [Description("DB User")] EVENT_CAT_DB_USER,
        [Description("DB Key")] EVENT_CAT_DB_KEY,
        [Description("DB Group")] EVENT_CAT_DB_GROUP,
        [Description("DB TR")] EVENT_CAT_DB_TR,
        [Description("DB Sync")] EVENT_CAT_DB_SYNC,
        [Description("Info Warn")] EVENT_CAT_INFO_WARN,
        [Description("Time/Date")] EVENT_CAT_TIMEDATE,
        [Description("Reboot")] EVENT_CAT_REBOOTS,
        [Description("DB Department")] EVENT_CAT_DB_DEPARTMENT,
        [Description("DB Profile")] EVENT_CAT_DB_PROFILE,
        [Description("DB Reservation")] EVENT_CAT_DB_RESERVATION,
        [Description("Key Alarms Removal")] EVENT_CAT_KEY_ALARMS_REMOVALS,
        [Description("Key Alarms Return")] EVENT_CAT_KEY_ALARMS_RETURNS,
        [Description("Key Warning")] EVENT_CAT_KEY_WARNINGS,
        [Description("Information")] EVENT_CAT_INFORMATION,
        /// <summary>
        /// As the last member, DB has the value 24.
        /// </summary>
        [Description("DB")] EVENT_CAT_DB,
    }
}
