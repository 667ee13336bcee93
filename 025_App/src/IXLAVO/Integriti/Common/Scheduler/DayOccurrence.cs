/*
 * Lists which occurrence of a day in a period a schedule picks, with display texts.
 */
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Common.Scheduler
{
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum DayOccurrence
    {
        /// <summary>
        /// Numbering starts at 1, so default(DayOccurrence) is 0, which no member names.
        /// </summary>
        [IRDescription("First")]
        First = 1,
        [IRDescription("Second")]
        Second = 2,
        [IRDescription("Third")]
        Third = 3,
        [IRDescription("Fourth")]
        Fourth = 4,
        [IRDescription("Last")]
        Last = 5,
    }
}
