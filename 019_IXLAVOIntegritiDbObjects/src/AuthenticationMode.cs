/*
 * Authentication modes numbered implicitly from 0, so BuiltIn is 0 and OAuth is 3. The type is
 * Serializable and uses EnumDescriptionTypeConverter.
 */
using System;
using System.ComponentModel;

using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
	[Serializable]
	[TypeConverter(typeof(EnumDescriptionTypeConverter))]
	public enum AuthenticationMode
	{
		[IRDescriptionAttribute("Built-In")]
		BuiltIn,

		[IRDescriptionAttribute("Active Directory")]
		ActiveDirectory,

		[IRDescriptionAttribute("Legacy OAuth/OpenID Connect (not recommended)")]
		LegacyOAuth,

		[IRDescriptionAttribute("OAuth/OpenID Connect")]
		OAuth,
	}
}
