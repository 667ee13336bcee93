/*
 * Sunday to Saturday hold 0 to 6, the same order System.DayOfWeek uses, and EveryDay takes 7. A
 * cast from DayOfWeek gives the matching day but never EveryDay.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum BatTestDayOfWeek
	{
		[IRDescriptionAttribute("Sunday")]
		Sunday = 0,

		[IRDescriptionAttribute("Monday")]
		Monday = 1,

		[IRDescriptionAttribute("Tuesday")]
		Tuesday = 2,

		[IRDescriptionAttribute("Wednesday")]
		Wednesday = 3,

		[IRDescriptionAttribute("Thursday")]
		Thursday = 4,

		[IRDescriptionAttribute("Friday")]
		Friday = 5,

		[IRDescriptionAttribute("Saturday")]
		Saturday = 6,

		[IRDescriptionAttribute("EveryDay")]
		EveryDay = 7,
	}
}
