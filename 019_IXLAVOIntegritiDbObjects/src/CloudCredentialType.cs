/*
 * Cloud credential kinds with explicit values, None 0 and HIDMobileCredential 2; no member has 1.
 */
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects
{
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum CloudCredentialType
	{
		[IRDescriptionAttribute("None")]
		None = 0,

		[IRDescriptionAttribute("HID Mobile Credential")]
		HIDMobileCredential = 2,
	}
}
