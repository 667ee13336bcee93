using System.Collections.Generic;

namespace IXLAVO.Integriti.ServerCommon.Communication.SchindlerLiftV2.DTOs
{
	/// <summary>
	/// One zone of the lift system's table layout with the floors it serves, as the zones
	/// endpoint returns it.
	/// </summary>
	public class ZoneResponse
	{
		public string ZoneName { get; set; }
		public List<FloorData> Floors { get; set; }
	}

	/// <summary>
	/// One floor of a zone; its Id is the floor number the lift system uses.
	/// </summary>
	public class FloorData
	{
		public int Id { get; set; }
	}

	/// <summary>
	/// An access template of the lift system; LiftFloorSync turns each one into a permission
	/// group named after its Id and keeps the remaining fields as the group's lift entries.
	/// </summary>
	public class AccessTemplate
	{
		public string Id { get; set; }
		public Access AccessIn { get; set; }
		public Validity Validity { get; set; }
		public AccessInDoorMobility DoorMobilityForAccessTemplates { get; set; }
		public string AccessToBeUsed { get; set; }
	}

	/// <summary>
	/// A lift terminal as the terminals endpoint reports it; the field names follow the JSON the
	/// lift system sends.
	/// </summary>
	public class SchindlerTerminal
	{
		public string ip { get; set; }
		public string serialNumber { get; set; }
		public string acessibleFloors { get; set; }
		public int floor_count { get; set; }
		public int car_area_floor_number { get; set; }
		public int door_count { get; set; }
		public int passenger_count { get; set; }
		public List<string> LiftCars { get; set; }
	}
}
