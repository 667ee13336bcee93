using IXLAVO.Integriti.DbObjects;
using System.Collections.Generic;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
	/// <summary>
	/// A convenience class to be able to pass around a line of map data
	/// </summary>
	public class SchematicsEntityStateChange
	{
		/// <summary>
		/// Construct a SchematicsEntityStateChange object, only the ID is needed to work with it.
		/// </summary>
		/// <param name="id">Either the Persistance ID of the object, or the ID of the scope entity for a custom item.</param>
		public SchematicsEntityStateChange(object id)
		{
			// ID is typed object so it can hold either a persistence ID or a scope entity ID;
			// callers must know which kind they passed.
			ID = id;
			// Alert starts as an empty summary rather than null, so readers can use it without a
			// null check; State, IntegratedState, ControllerStatus and CustomItem stay null until
			// set.
			Alert = new AlarmSummary();
		}

		/// <summary>
		/// Either the Persistance ID of the object, or the ID of the scope entity for a custom item.
		/// </summary>
		public object ID { get; set; }

		/// <summary>
		/// The State of the entity, for display purposes, if applicable
		/// </summary>
		public EntityState State { get; set; }

		/// <summary>
		/// The alertstate of the entity, for display purposes, if applicable
		/// </summary>
		public AlarmSummary Alert { get; set; }

		/// <summary>
		/// The Integrated device state of the entity, for display purposes, if applicable
		/// </summary>
		public IntegratedDeviceState IntegratedState { get; set; }

		/// <summary>
		/// The ControllerStatus state of the entity.
		/// </summary>
		public ControllerStateBase ControllerStatus { get; set; }

		/// <summary>
		/// The CustomItem entity. This is a bit of an anomaly as the ID is the scope entity ID
		/// </summary>
		public CustomItemInstance CustomItem { get; set; }

	}

	/// <summary>
	/// A collection of shared details for the map colour states
	/// </summary>
	public class MapStateChanges
	{
		/// <summary>
		/// Both lists stay null until assigned, so consumers must check for null before enumerating
		/// either one.
		/// </summary>
		public MapStateChanges()
		{
		}

		/// <summary>
		/// The collection of SchematicsEntityStateChange that have pushed through
		/// </summary>
		public List<SchematicsEntityStateChange> StateChanges { get; set; }

		/// <summary>
		/// The collection of entity Locations in effect.
		/// </summary>
		public List<GeoLocationSummary> LocationStateChanges { get; set; }
	}
}
