/*
 * Card sizes numbered 0 to 8: CR50 to CR100 take 0 to 5, ID-2 and ID-3 take 6 and 7, and Custom is
 * 8. The CR80 text also names it ID-1.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum CardSizeType
	{
		[IRDescriptionAttribute("CR50")]
		CR50 = 0,

		[IRDescriptionAttribute("CR60")]
		CR60 = 1,

		[IRDescriptionAttribute("CR70")]
		CR70 = 2,

		[IRDescriptionAttribute("CR80 (ID-1)")]
		CR80 = 3,

		[IRDescriptionAttribute("CR90")]
		CR90 = 4,

		[IRDescriptionAttribute("CR100")]
		CR100 = 5,

		[IRDescriptionAttribute("ID-2")]
		ID2 = 6,

		[IRDescriptionAttribute("ID-3")]
		ID3 = 7,

		[IRDescriptionAttribute("Custom")]
		Custom = 8,
	}
}
