/*
 * Units for a common variable, explicitly numbered 0 to 6.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum CommonVarUnits
	{
		[IRDescriptionAttribute("Signed Integer")]
		Int32 = 0,
		[IRDescriptionAttribute("Unsigned Integer")]
		UInt32 = 1,

		/// <summary>
		/// Temperature comes in two scales, MilliKelvin at 2 and DeciKelvin at 6. For example, 0 °C
		/// is 273150 in millikelvin but 2731.5 in decikelvin, so the unit must travel with the
		/// value.
		/// </summary>
		[IRDescriptionAttribute("Millikelvin")]
		MilliKelvin = 2,

		[IRDescriptionAttribute("Millivolts")]
		MilliVolts = 3,

		[IRDescriptionAttribute("Watt-Hours")]
		WattHours = 4,

		[IRDescriptionAttribute("Percent")]
		Percentage = 5,

		[IRDescriptionAttribute("Decikelvin")]
		DeciKelvin = 6,
	}
}
