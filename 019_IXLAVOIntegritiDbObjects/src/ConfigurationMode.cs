/*
 * Two modes, InheritFromParent 0 and UseSelected 1, so a zero or default value means inherit from
 * the parent.
 */
using System.ComponentModel;

using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum ConfigurationMode
	{
		[IXLAVO.Util.Translation.IRDescriptionAttribute("Inherit From Parent")]
		InheritFromParent = 0,

		[IXLAVO.Util.Translation.IRDescriptionAttribute("Use Selected")]
		UseSelected = 1
	}
}
