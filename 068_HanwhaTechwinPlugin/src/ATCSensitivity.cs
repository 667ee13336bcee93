/*
 * Ranks sensitivity from VeryLow to VeryHigh; Unknown, value zero, is the unset default.
 */
using IXLAVO.Integration.Util;

namespace HanwhaTechwinPlugin
{
	[global::Newtonsoft.Json.JsonConverter(typeof(JsonStringToEnumConverter))]
	public enum ATCSensitivity
	{
		Unknown,
		VeryLow,
		Low,
		Medium,
		High,
		VeryHigh
	}
}
