/*
 * Levels of review a user may view, numbered 0 to 2 in the order None, FiltersOnly, All.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects.Permissions
{
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum ViewReviewPermission
	{
		[IRDescription("No Review")]
		None = 0,
		[IRDescription("Review Filters Only")]
		FiltersOnly,
		[IRDescription("All Review")]
		All
	}
}
