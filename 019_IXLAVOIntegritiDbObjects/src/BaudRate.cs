/*
 * Serial line speeds from 1200 to 230400 baud.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum BaudRate
	{
		[IRDescriptionAttribute("1200 Baud")]
		Baud1200 = 0,
		/// <summary>
		/// Only Baud1200 is given a value and the rest count up by one, so Baud9600 is 3 and
		/// Baud230400 is 8. Each number is an index, not the rate.
		/// </summary>
		[IRDescriptionAttribute("2400 Baud")]
		Baud2400,
		[IRDescriptionAttribute("4800 Baud")]
		Baud4800,
		[IRDescriptionAttribute("9600 Baud")]
		Baud9600,
		[IRDescriptionAttribute("19200 Baud")]
		Baud19200,
		[IRDescriptionAttribute("38400 Baud")]
		Baud38400,
		[IRDescriptionAttribute("57600 Baud")]
		Baud57600,
		[IRDescriptionAttribute("115200 Baud")]
		Baud115200,
		[IRDescriptionAttribute("230400 Baud")]
		Baud230400,
	}
}
