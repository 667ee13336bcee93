/*
 * Countries with explicit values, None at 0 and then Australia 1 through Canada 13. The numbers
 * follow no alphabetical order, so sorting by value does not sort by name or text.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum CountryType
	{
		[IRDescriptionAttribute("(None)")]
		None = 0,

		[IRDescriptionAttribute("Australia")]
		Australia = 1,
		[IRDescriptionAttribute("New Zealand")]
		NewZealand = 2,
		[IRDescriptionAttribute("Great Britain")]
		Britain = 3,
		[IRDescriptionAttribute("Czech Republic")]
		CzechRepublic = 4,
		[IRDescriptionAttribute("Poland")]
		Poland = 5,
		/// <summary>
		/// Named Holland but described as Netherlands, so a lookup by member name and one by
		/// description text need different strings.
		/// </summary>
		[IRDescriptionAttribute("Netherlands")]
		Holland = 6,
		[IRDescriptionAttribute("Sweden")]
		Sweden = 7,
		[IRDescriptionAttribute("Hungary")]
		Hungary = 8,
		[IRDescriptionAttribute("Iceland")]
		Iceland = 9,
		[IRDescriptionAttribute("Ireland")]
		Ireland = 10,
		[IRDescriptionAttribute("Norway")]
		Norway = 11,
		[IRDescriptionAttribute("USA")]
		USA = 12,
		[IRDescriptionAttribute("Canada")]
		Canada = 13,
	}
}
