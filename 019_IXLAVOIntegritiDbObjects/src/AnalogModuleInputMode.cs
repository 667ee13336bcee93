/*
 * Analog module input modes with explicit, non-contiguous values: Standard is 0 and Aircon2 is 5.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum AnalogModuleInputMode
	{
		[IRDescriptionAttribute("Standard")]
		Standard = 0,
		[IRDescriptionAttribute("Freezer (temp -55 - 70 deg C)")]
		Aircon2 = 5,
	}
}
