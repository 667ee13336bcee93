/*
 * Defines the event categories as an enum, pairing each member with a readable label through its
 * IRDescription attribute, and attaching a custom type converter to the type.
 */
using DelegateBinding;
using IXLAVO.Util.Translation;

namespace KeyWatcherPlugin
{
    /// <summary>
    /// TypeDescriptor-based lookups such as property grids and data binding use
    /// EventCategoriesConverter for this enum instead of the default EnumConverter.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(EventCategoriesConverter))]
    public enum EventCategories
    {
        /// <summary>
        /// No member sets a value, so they number 0 to 24 in order; this one is 0, the default of
        /// an unset field.
        /// </summary>
        [IRDescription("Undefined")] EVENT_CAT_undefined,
        [IRDescription("User Logon")] EVENT_CAT_USER_LOGON,
        [IRDescription("Key Removal")] EVENT_CAT_KEY_REMOVALS,
        [IRDescription("Key Return")] EVENT_CAT_KEY_RETURNS,
        [IRDescription("Key Alarm")] EVENT_CAT_KEY_ALARMS,
        [IRDescription("DB System")] EVENT_CAT_DB_SYSTEM,
        [IRDescription("DB Site")] EVENT_CAT_DB_SITE,
        [IRDescription("System Alarm")] EVENT_CAT_SYSTEM_ALARMS,
        [IRDescription("Alarm Cancel")] EVENT_CAT_ALARM_CANCELS,
        [IRDescription("DB User")] EVENT_CAT_DB_USER,
        [IRDescription("DB Key")] EVENT_CAT_DB_KEY,
        [IRDescription("DB Group")] EVENT_CAT_DB_GROUP,
        [IRDescription("DB TR")] EVENT_CAT_DB_TR,
        [IRDescription("DB Sync")] EVENT_CAT_DB_SYNC,
        /// <summary>
        /// By that count this member's integer value is 14.
        /// </summary>
        [IRDescription("Info Warn")] EVENT_CAT_INFO_WARN,
        [IRDescription("Time/Date")] EVENT_CAT_TIMEDATE,
        [IRDescription("Reboot")] EVENT_CAT_REBOOTS,
        [IRDescription("DB Department")] EVENT_CAT_DB_DEPARTMENT,
        [IRDescription("DB Profile")] EVENT_CAT_DB_PROFILE,
        [IRDescription("DB Reservation")] EVENT_CAT_DB_RESERVATION,
        [IRDescription("Key Alarms Removal")] EVENT_CAT_KEY_ALARMS_REMOVALS,
        [IRDescription("Key Alarms Return")] EVENT_CAT_KEY_ALARMS_RETURNS,
        [IRDescription("Key Warning")] EVENT_CAT_KEY_WARNINGS,
        [IRDescription("Information")] EVENT_CAT_INFORMATION,
        /// <summary>
        /// Adding members after this one (24) leaves earlier values unchanged, whereas inserting or
        /// reordering earlier would shift them.
        /// </summary>
        [IRDescription("DB")] EVENT_CAT_DB,
    }
}
