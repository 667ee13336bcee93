using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// Stored as a byte, with values 0 to 2.
	/// </summary>
	public enum ConditionType : byte
	{
		Always = 0,
		Never = 1,
		Variable = 2,
		Unknown = 3,
		// The lock plug-in's (056) names: all time is Always, a time period that is true is Variable;
		// the others are the next free values (nothing gives their numbers).
		AllTime = Always,
		SpecifiedTimePeriodTrue = Variable,
		SpecifiedTimePeriodFalse = 4,
		DefinedTimeOff = 5,
		SpecifiedTimePeriodController = 6,
	};
}
