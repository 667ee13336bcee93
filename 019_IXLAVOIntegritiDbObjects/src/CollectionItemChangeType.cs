/*
 * Collection item changes, Update 0, Add 1 and Remove 2, written with the short IRDescription
 * attribute name.
 */
using System.ComponentModel;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum CollectionItemChangeType
	{
		[IRDescription("Updated")]
		Update = 0,
		[IRDescription("Added To")]
		Add = 1,
		[IRDescription("Removed From")]
		Remove = 2,
	}
}
