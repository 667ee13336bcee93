using System.Collections.Generic;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.ServerCommon.Communication.SchindlerLiftV2.DTOs
{
	/// <summary>
	/// One lift as the Schindler API lists it, with the members LiftFloorSync reads when it builds
	/// lift cars and floor lists from it.
	/// </summary>
	public class ElevatorInfo
	{
		[JsonProperty("id")]
		public string Id { get; set; }
		[JsonProperty("name")]
		public string Name { get; set; }
		[JsonProperty("displayName")]
		public string DisplayName { get; set; }
		[JsonProperty("accessLevelID")]
		public string accessLevelID { get; set; }
		[JsonProperty("car")]
		public string Car { get; set; }
		[JsonProperty("building")]
		public string Building { get; set; }
		[JsonProperty("floors")]
		public int Floors { get; set; }
		[JsonProperty("rows")]
		public int Rows { get; set; }
		[JsonProperty("columns")]
		public int Columns { get; set; }
		[JsonProperty("floorTable")]
		public string FloorTable { get; set; }
		[JsonProperty("doorTable")]
		public string DoorTable { get; set; }
		[JsonProperty("dispatchTable")]
		public string DispatchTable { get; set; }
		[JsonProperty("layouts")]
		public List<ElevatorLayout> Layouts { get; set; } = new List<ElevatorLayout>();
	}

	/// <summary>One floor stop of a lift's layout.</summary>
	public class ElevatorLayout
	{
		[JsonProperty("reference")]
		public int Reference { get; set; }
		[JsonProperty("label")]
		public string Label { get; set; }
		[JsonProperty("degree")]
		public int Degree { get; set; }
		[JsonProperty("layoutType")]
		public string LayoutType { get; set; }
	}
}
