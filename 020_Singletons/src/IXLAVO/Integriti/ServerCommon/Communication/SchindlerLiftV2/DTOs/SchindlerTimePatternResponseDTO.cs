/*
 * A time pattern as read back from the remote service: its name and a boolean state.
 */
using Newtonsoft.Json;

namespace IXLAVO.Integriti.ServerCommon.Communication.SchindlerLiftV2.DTOs
{
	public sealed class SchindlerTimePatternResponseDto

	{
		[JsonProperty("name")]
		public string Name { get; set; }
		[JsonProperty("state")]
		public bool State { get; set; }
	}
}
