/*
 * Days of the week from Sunday (0) to Saturday (6), each with a description for the enum type
 * converter. The order matches System.DayOfWeek, where Sunday is also 0.
 */
using System.ComponentModel;

namespace IXLAVO.Util.Translation
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum IRDayOfWeek
    {
        [IRDescription("Sunday")]
        Sunday,
        [IRDescription("Monday")]
        Monday,
        [IRDescription("Tuesday")]
        Tuesday,
        [IRDescription("Wednesday")]
        Wednesday,
        [IRDescription("Thursday")]
        Thursday,
        [IRDescription("Friday")]
        Friday,
        [IRDescription("Saturday")]
        Saturday
    }
}
