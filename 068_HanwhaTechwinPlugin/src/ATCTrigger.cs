/*
 * Names ATCTrigger sources, handled in JSON by JsonStringToEnumConverter; zero-valued Unknown is
 * default.
 */
using IXLAVO.Integration.Util;

namespace HanwhaTechwinPlugin
{
	[global::Newtonsoft.Json.JsonConverter(typeof(JsonStringToEnumConverter))]
	public enum ATCTrigger
	{
		Unknown,
		Network,
		Event
	}
}
