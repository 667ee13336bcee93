/*
 * Request shapes for creating and patching a time pattern, and the frames both of them carry.
 * Frame starts as an empty list on both types, so a new object sends an empty array, and callers
 * can Add frames without first creating the list.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.Integriti.ServerCommon.Communication.SchindlerLiftV2.DTOs
{
	public sealed class TimePatternPost
	{
		[JsonProperty("name")]
		public string Name { get; set; }
		[JsonProperty("frame")]
		public List<TimePatternFrame> Frame { get; set; } = new List<TimePatternFrame>();

	}
	public sealed class TimePatternPatch
	{
		[JsonProperty("forced")]
		public bool? Forced { get; set; }
		[JsonProperty("state")]
		public bool? State { get; set; }
		[JsonProperty("frame")]
		public List<TimePatternFrame> Frame { get; set; } = new List<TimePatternFrame>();
	}
	public sealed class TimePatternFrame
	{
		[JsonProperty("days")]
		public List<string> Days { get; set; }
		[JsonProperty("day")]
		public string Day { get; set; }
		[JsonProperty("from")]
		public string From { get; set; }
		[JsonProperty("to")]
		public string To { get; set; }
		/// <summary>
		/// Nullable like the patch flags, so a frame can leave it unset rather than send false.
		/// </summary>
		[JsonProperty("disabled")]
		public bool? Disabled { get; set; }
		/// <summary>Marks a frame whose days are holiday names (SchindlerLiftClient.BuildTimePatternFrames).</summary>
		[JsonProperty("holidayOnly")]
		public bool? HolidayOnly { get; set; }
	}
}
