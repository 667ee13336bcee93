/*
 * Mono or Stereo audio, mapped in JSON by JsonStringToEnumConverter; zero-valued Unknown is
 * default.
 */
using IXLAVO.Integration.Util;

namespace HanwhaTechwinPlugin
{
	[global::Newtonsoft.Json.JsonConverter(typeof(JsonStringToEnumConverter))]
	public enum AudioMode
	{
		Unknown,
		Mono,
		Stereo
	}
}
