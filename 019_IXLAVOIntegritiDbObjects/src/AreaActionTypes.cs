using System.ComponentModel;

using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// Values are explicit and run from 0 to 6.
	/// </summary>
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum AreaActionTypes
	{
		[IRDescriptionAttribute("Normal")]
		Normal = 0,

		[IRDescriptionAttribute("Defer")]
		Defer = 1,

		[IRDescriptionAttribute("Twenty-four Hour")]
		TwentyFourHour = 2,

		[IRDescriptionAttribute("Cancel Exit Delay")]
		CancelExitDelay = 3,

		[IRDescriptionAttribute("Arm 1st Stage")]
		Arm1stStage = 4,

		[IRDescriptionAttribute("Arm 2nd Stage")]
		Arm2ndStage = 5,

		[IRDescriptionAttribute("Arm if Secure")]
		ArmIfSecure = 6,

		[IRDescriptionAttribute("Fail Arm if Unsealed")]
		FailArmUnsealed = 7,

		[IRDescriptionAttribute("Isolate and Arm")]
		IsolateAndArm = 8,

		// Names the client's area menus use. SetArmedInstant (arming without exit delay) is taken
		// as CancelExitDelay; the callers do not pin these down further.
		None = Normal, SetUnsetFull = Normal, SetArmedInstant = CancelExitDelay
	}
}
