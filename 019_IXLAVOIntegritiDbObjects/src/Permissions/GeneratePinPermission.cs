/*
 * Levels of the permission to generate a PIN. Each level carries an IRDescription text.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects.Permissions
{
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum GeneratePinPermission
	{
		/// <summary>
		/// None is 0, HideGeneratedPin 1 and ShowGeneratedPin 2, in declaration order.
		/// </summary>
		[IRDescription("None")]
		None = 0,
		[IRDescription("Hide generated PIN")]
		HideGeneratedPin,
		[IRDescription("Show generated PIN")]
		ShowGeneratedPin
	}
}
