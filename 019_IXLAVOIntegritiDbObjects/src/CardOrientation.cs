/*
 * Card orientation with explicit values, Landscape 0 and Portrait 1, each with an IRDescription
 * text.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum CardOrientation
	{
		[IRDescriptionAttribute("Landscape")]
		Landscape = 0,
		[IRDescriptionAttribute("Portrait")]
		Portrait = 1,
	}
}
