/*
 * Enumerates ATCMode values for Newtonsoft JSON through JsonStringToEnumConverter; Unknown is
 * zero, the default.
 */
using IXLAVO.Integration.Util;

namespace HanwhaTechwinPlugin
{
	[global::Newtonsoft.Json.JsonConverter(typeof(JsonStringToEnumConverter))]
	public enum ATCMode
	{
		Unknown,
		Disabled,
		AdjustFramerate,
		AdjustCompressionLevel
	}
}
