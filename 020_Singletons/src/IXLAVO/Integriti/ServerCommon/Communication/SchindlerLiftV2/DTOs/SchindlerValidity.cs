using Newtonsoft.Json;

namespace IXLAVO.Integriti.ServerCommon.Communication.SchindlerLiftV2.DTOs
{
	/// <summary>
	/// A user's validity window as the Schindler API reads and writes it (SchindlerLiftClient fills
	/// From/Until as local wall-clock text).
	/// </summary>
	public class Validity
	{
		[JsonProperty("from")]
		public string From { get; set; }
		[JsonProperty("until")]
		public string Until { get; set; }
		[JsonProperty("enabled")]
		public bool Enabled { get; set; }
	}
}
