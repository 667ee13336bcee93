/*
 * Holds three enums with IRDescription texts: the C-Bus application kind, a lighting command, and
 * a ramp time for lighting.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum CBusApplicationType
	{
		[IRDescriptionAttribute("(None)")]
		None = 0,

		[IRDescriptionAttribute("Lighting")]
		Lighting = 1,

		[IRDescriptionAttribute("Custom")]
		Custom = 2,
	}

	/// <summary>
	/// Lighting commands are numbered from On at 0 and Off is 1, so a zero or default value means
	/// On, not off.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum CBusLighting
	{
		[IRDescriptionAttribute("On")]
		On = 0,

		[IRDescriptionAttribute("Off")]
		Off = 1,

		[IRDescriptionAttribute("Stop Ramp")]
		StopRamp = 2,

		[IRDescriptionAttribute("Ramp")]
		Ramp = 3
	}

	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	[CustomEnumSort]
	public enum CBusLightingRamp
	{
		/// <summary>
		/// Ramp codes 0 to 15 are indexes, not durations: Ramp4Seconds is 1 and Ramp17Minutes is
		/// 15. The steps are uneven (4, 8, 12, 20 seconds and up to 17 minutes), so a length cannot
		/// be worked out from the code by arithmetic.
		/// </summary>
		[IRDescriptionAttribute("Instant")]
		Instant = 0,
		[IRDescriptionAttribute("4 Second Ramp")]
		Ramp4Seconds = 1,
		[IRDescriptionAttribute("8 Second Ramp")]
		Ramp8Seconds = 2,
		[IRDescriptionAttribute("12 Second Ramp")]
		Ramp12Seconds = 3,
		[IRDescriptionAttribute("20 Second Ramp")]
		Ramp20Seconds = 4,
		[IRDescriptionAttribute("30 Second Ramp")]
		Ramp30Seconds = 5,
		[IRDescriptionAttribute("40 Second Ramp")]
		Ramp40Seconds = 6,
		[IRDescriptionAttribute("60 Second Ramp")]
		Ramp60Seconds = 7,
		[IRDescriptionAttribute("90 Second Ramp")]
		Ramp90Seconds = 8,
		[IRDescriptionAttribute("2 Minute Ramp")]
		Ramp2Minutes = 9,
		[IRDescriptionAttribute("3 Minute Ramp")]
		Ramp3Minutes = 10,
		[IRDescriptionAttribute("5 Minute Ramp")]
		Ramp5Minutes = 11,
		[IRDescriptionAttribute("7 Minute Ramp")]
		Ramp7Minutes = 12,
		[IRDescriptionAttribute("10 Minute Ramp")]
		Ramp10Minutes = 13,
		[IRDescriptionAttribute("15 Minute Ramp")]
		Ramp15Minutes = 14,
		[IRDescriptionAttribute("17 Minute Ramp")]
		Ramp17Minutes = 15
	}
}
