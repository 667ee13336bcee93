/*
 * Comms task actions explicitly numbered Normal 0, Restart 1 and UpdateAll 2, each with an
 * IRDescription text.
 */
using IXLAVO.Util.Translation;
using IXLAVO.Util;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum CommsTaskActionType
	{
		[IRDescriptionAttribute("Normal")]
		Normal = 0,

		[IRDescriptionAttribute("Restart")]
		Restart = 1,

		[IRDescriptionAttribute("Update All")]
		UpdateAll = 2
	}
}
