/*
 * Refresh kinds for an aux action, explicitly numbered 0 to 2, each with an IRDescription text.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum AuxActionRefreshTypes
	{
		[IRDescriptionAttribute("Normal")]
		Normal = 0,

		[IRDescriptionAttribute("Timed Only")]
		TimedOnly = 1,

		[IRDescriptionAttribute("Leave Timer")]
		LeaveTimer = 2,
	}
}
