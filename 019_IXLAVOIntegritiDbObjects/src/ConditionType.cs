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
	};
}
