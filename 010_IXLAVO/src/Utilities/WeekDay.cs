/*
 * Days numbered 0 for Sunday to 6 for Saturday, the same order as System.DayOfWeek, so a cast
 * between the two keeps the day, with localized descriptions for display.
 */
using System.ComponentModel;

namespace Utilities {
    [TypeConverter(typeof(DescriptionEnumConverter))]
    public enum WeekDay {
        [LocalizedDescription("Sunday")] Sunday = 0,
        [LocalizedDescription("Monday")] Monday = 1,
        [LocalizedDescription("Tuesday")] Tuesday = 2,
        [LocalizedDescription("Wednesday")] Wednesday = 3,
        [LocalizedDescription("Thursday")] Thursday = 4,
        [LocalizedDescription("Friday")] Friday = 5,
        [LocalizedDescription("Saturday")] Saturday = 6
    }
}
