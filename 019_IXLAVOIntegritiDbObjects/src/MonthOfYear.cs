using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Defines the months of year.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    [CustomEnumSort(1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12)]
    public enum MonthOfYear
    {
        /// <summary>
        /// January
        /// </summary>
        [IRDescription("January")]
        January = 1,
        /// <summary>
        /// February
        /// </summary>
        [IRDescription("February")]
        February = 2,
        /// <summary>
        /// March
        /// </summary>
        [IRDescription("March")]
        March = 3,
        /// <summary>
        /// April
        /// </summary>
        [IRDescription("April")]
        April = 4,
        /// <summary>
        /// May
        /// </summary>
        [IRDescription("May")]
        May = 5,
        /// <summary>
        /// June
        /// </summary>
        [IRDescription("June")]
        June = 6,
        /// <summary>
        /// July
        /// </summary>
        [IRDescription("July")]
        July = 7,
        /// <summary>
        /// August
        /// </summary>
        [IRDescription("August")]
        August = 8,
        /// <summary>
        /// September
        /// </summary>
        [IRDescription("September")]
        September = 9,
        /// <summary>
        /// October
        /// </summary>
        [IRDescription("October")]
        October = 10,
        /// <summary>
        /// November
        /// </summary>
        [IRDescription("November")]
        November = 11,
        /// <summary>
        /// December
        /// </summary>
        [IRDescription("December")]
        December = 12,

        // No month set
        None = 0
    }
}
