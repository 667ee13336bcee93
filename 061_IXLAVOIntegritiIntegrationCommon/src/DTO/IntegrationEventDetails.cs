/*
 * Converts raw EventData into an event summary whose properties, except SourcePluginDesc, can only
 * be set during conversion. It picks the first two integrated device endpoints and the first
 * integrated system from the event's detail entries, and brings the timestamp, event code, review
 * level and message into allowed ranges. It copies the associated ids and objects as they are.
 * ExtendedEventData also supplies the snapshot, controller, actor and controller index.
 */
using System;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Integrations;
using Transitions = IXLAVO.Integriti.DbObjects.ReviewBase.Transitions;
using Levels = IXLAVO.Integriti.DbObjects.ReviewBase.Levels;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.Integration.IntegritiInterface;

namespace IXLAVO.Integriti.Integration.Common.DTO
{
	public class IntegrationEventDetails
	{
		public IntegrationEventDetails()
		{
		}

		public Transitions EventType { get; private set; }
		public Levels ReviewLevel { get; private set; }
		public string Message { get; private set; }
		public DateTimeOffset DateTimeGenerated { get; private set; }
		public DeviceInfo Device { get; private set; }
		public DeviceInfo SecondaryDevice { get; private set; }
		public DeviceInfo System { get; private set; }
		public int ControllerID { get; private set; }
		public ControllerBase Controller { get; private set; }
		public Actor Actor { get; private set; }
		public object Object1 { get; private set; }
		public object Object2 { get; private set; }
		public long Entity1Id { get; private set; }
		public long Entity2Id { get; private set; }
		public long Entity3Id { get; private set; }
		public long Entity4Id { get; private set; }
		public long Entity5Id { get; private set; }
		public bool ContainsUserStateChange { get; private set; }
		public EventSnapshot Snapshot { get; private set; }
		public IPluginDescription SourcePluginDesc { get; set; }

		public static IntegrationEventDetails FromEventData(EventData eventData)
		{
			// A detail entry counts as a device when its ID is non-empty and the type that
			// Shortcut resolves for its Type is IntegratedDeviceEndpoint or derives from it. The
			// systems query below applies the same test against IntegratedSystem.
			var devices = eventData.DetailInfo.Where(x => x.ID != Guid.Empty && typeof(IntegratedDeviceEndpoint).IsAssignableFrom(Shortcut.GetObjectType(Shortcut.GetByType(x.Type, IntegratedDeviceType.Subsystem))));
			var systems = eventData.DetailInfo.Where(x => x.ID != Guid.Empty && typeof(IntegratedSystem).IsAssignableFrom(Shortcut.GetObjectType(Shortcut.GetByType(x.Type, IntegratedDeviceType.Subsystem))));

			var details = new IntegrationEventDetails();
			// An unset timestamp (MinValue) is replaced with the local time at conversion.
			details.DateTimeGenerated = eventData.DateTimeGenerated == DateTimeOffset.MinValue ? DateTimeOffset.Now : eventData.DateTimeGenerated;
			// Codes not defined in Transitions map to Integration_UnknownEvent, so EventType is
			// always a named value.
			details.EventType = (Transitions) (Enum.IsDefined(typeof(Transitions), eventData.EventCode) ? eventData.EventCode : (int) Transitions.Integration_UnknownEvent);
			// Levels outside the defined set fall back to User.
			details.ReviewLevel = (Levels) (Enum.IsDefined(typeof(Levels), (byte) eventData.Level) ? (int) eventData.Level : (int) Levels.User);
			// Messages longer than 1024 characters keep their first 1024 and get "..." appended,
			// e.g. a 1500-character message becomes 1027 characters.
			details.Message = eventData.Message.Length > 1024 ? eventData.Message.Substring(0, 1024) + "..." : eventData.Message;
			details.Device = devices.FirstOrDefault();
			// Second matching device, or null when fewer than two entries match.
			details.SecondaryDevice = devices.ElementAtOrDefault(1);
			details.System = systems.FirstOrDefault();
			details.Object1 = eventData.Object1;
			details.Object2 = eventData.Object2;
			details.Entity1Id = eventData.Associate1;
			details.Entity2Id = eventData.Associate2;
			details.Entity3Id = eventData.Associate3;
			details.Entity4Id = eventData.Associate4;
			details.Entity5Id = eventData.Associate5;
			details.ContainsUserStateChange = eventData.ContainsUserStateChange;

			// Extended Field Start
			var specEventData = eventData as ExtendedEventData;
			// For plain EventData, Snapshot, Controller and Actor stay null and ControllerID stays
			// zero.
			if (specEventData != null)
			{
				details.Snapshot = specEventData.Snapshot;
				details.Controller = specEventData.Controller;
				details.Actor = specEventData.Actor;
                details.ControllerID =specEventData.AreaControllerIndex;
            }
            // Extended Field End

            return details;
		}
	}
}
