using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;
using System.Linq;

namespace IXLAVO.Integriti.DbObjects
{
	//a replacement for the boolean storage that allows bools to be inherited from a logical hierarchy
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum BoolWithInheritFromParent
	{
		/// <summary>
		/// InheritFromParent is 0, so a default or unset value inherits. True is 1 and False is 2,
		/// so the values cannot be cast to bool directly.
		/// </summary>
		[IXLAVO.Util.Translation.IRDescriptionAttribute("Inherit From Parent")]
		InheritFromParent = 0,

		[IXLAVO.Util.Translation.IRDescriptionAttribute("Yes")]
		True,

		[IXLAVO.Util.Translation.IRDescriptionAttribute("No")]
		False
	}
}
