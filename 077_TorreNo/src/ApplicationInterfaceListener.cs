using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using Transitions = IXLAVO.Integriti.Integration.Interface.Transitions;

// The event side of the plug-in, which exists nowhere, written from its callers: the persisted
// connection creates the listener with the device settings, device, API and logger, hands its two
// events to the event manager (reviews) and the door status monitor (door states), starts it, and
// disposes it when the connection goes. The device settings give the port it listens on for the
// lock system's application interface (ListenerPort); the lock system's events are the "event"
// documents DormakabaEvent reads (attributes and variable-body entries). The entry names the
// review fields are read from are not in the source: they are the fields' own names (as the door
// status monitor's "state", "disableState", "eventName", "eventDesc" and "eventType"). The door an
// event concerns is the Integriti door whose actuator it names: the entity manager reports each
// synced door's third party id (the actuator's GUID) to the listener.
namespace TorreNo
{
    /// <summary>
    /// Listens on the device's listener port for the lock system's events, posted as "event"
    /// documents, and raises each one as a review and as a status update.
    /// </summary>
    public class DormakabaApplicationInterfaceListener : HttpListenerManager
    {
        private readonly DormakabaDeviceData deviceData;
        private readonly DeviceInfo deviceInfo;
        private readonly IApi api;
        private readonly LoggingOracle loggingOracle;
        private static readonly XmlSerializer eventSerializer = new XmlSerializer(typeof(DormakabaEvent), new XmlRootAttribute("event"));
        private readonly Dictionary<Guid, long> doorIdsByActuator = new Dictionary<Guid, long>();
        private readonly object doorIdsLock = new object();

        public DormakabaApplicationInterfaceListener(DormakabaDeviceData deviceData, DeviceInfo deviceInfo, IApi api, LoggingOracle loggingOracle)
            : base(deviceData.ListenerPort, SecurityTypes.None, null, null, loggingOracle)
        {
            this.deviceData = deviceData;
            this.deviceInfo = deviceInfo;
            this.api = api;
            this.loggingOracle = loggingOracle;
        }

        /// <summary>Every event received, for the event manager's reviews.</summary>
        public event EventHandler<DormakabaEventArgs> OnReceivedEvents;

        /// <summary>Every event received, for the door status monitor.</summary>
        public event EventHandler<DormakabaEventArgs> OnReceivedStatusUpdate;

        /// <summary>
        /// The entity manager's third party id changes: a synced door's id is its actuator's GUID.
        /// </summary>
        public void UpdateThirdPartyID(object sender, DormakabaThirdPartyIDUpdate update)
        {
            if (update.EntityType != EntityType.Door || !Guid.TryParse(update.ThirdPartyID, out var actuatorGuid))
                return;

            lock (doorIdsLock)
            {
                doorIdsByActuator[actuatorGuid] = update.EntityID;
            }
        }

        protected override void ProcessRequest(ListenerRequestContainer requestContainer)
        {
            DormakabaEvent dormakabaEvent;
            try
            {
                using (var reader = new StringReader(RetrieveRequestContentString(requestContainer)))
                {
                    dormakabaEvent = (DormakabaEvent)eventSerializer.Deserialize(reader);
                }
            }
            catch (Exception e)
            {
                loggingOracle.WriteExceptionToLog($"Failed to read event from {deviceInfo.Name}", e);
                SendResponse(requestContainer, "", HttpStatusCode.BadRequest);
                return;
            }

            SendResponse(requestContainer, "", HttpStatusCode.OK);

            var args = new DormakabaEventArgs(dormakabaEvent);
            lock (doorIdsLock)
            {
                if (args.Review.ActuatorGuid.HasValue && doorIdsByActuator.TryGetValue(args.Review.ActuatorGuid.Value, out var doorId))
                    args.Review.DoorMain = doorId;
            }
            OnReceivedEvents?.Invoke(this, args);
            OnReceivedStatusUpdate?.Invoke(this, args);
        }
    }

    /// <summary>One event of the lock system, as the event manager and the door status monitor read it.</summary>
    public class DormakabaEventArgs : EventArgs
    {
        public DormakabaEventArgs(DormakabaEvent dormakabaEvent)
        {
            Event = dormakabaEvent;
            CustomField = new DormakabaEventFields(dormakabaEvent.Properties);
            Review = new DormakabaEventReview(dormakabaEvent, CustomField);
        }

        public DormakabaEvent Event { get; }

        public DormakabaEventReview Review { get; }

        /// <summary>The event's variable-body entries.</summary>
        public DormakabaEventFields CustomField { get; }

        /// <summary>The Integriti door the event concerns, 0 if none.</summary>
        public long DoorId => Review.DoorMain.GetValueOrDefault();

        public DormakabaEventDescription EventDescription => Review.EventDescription;

        public override string ToString() => $"{Event.MessageID} {EventDescription.DisplayString()}";
    }

    public class DormakabaEventFields
    {
        public DormakabaEventFields(Dictionary<string, string> fields)
        {
            Fields = fields;
        }

        public Dictionary<string, string> Fields { get; }

        internal string Get(string key) => Fields.TryGetValue(key, out var value) ? value : null;

        internal long? GetLong(string key) => long.TryParse(Get(key), out var value) ? value : (long?)null;
    }

    /// <summary>The review fields of an event: its header attributes and its entries of the same names.</summary>
    public class DormakabaEventReview
    {
        public DormakabaEventReview(DormakabaEvent dormakabaEvent, DormakabaEventFields fields)
        {
            OriginId = dormakabaEvent.MessageID;
            EventTime = DateTimeOffset.TryParse(dormakabaEvent.TimeStamp, out var time) ? time : DateTimeOffset.Now;
            ActuatorGuid = Guid.TryParse(fields.Get("actuatorGuid"), out var guid) ? guid : (Guid?)null;
            DeviceKeypad = fields.Get("deviceKeypad");
            Keyplan = fields.Get("keyplan") ?? "";
            ReferenceNumber = fields.Get("referenceNumber");
            AreaMain = fields.GetLong("areaMain");
            EventDescription = new DormakabaEventDescription(fields.Get("eventName"), fields.Get("eventDesc"), fields.Get("eventType"));
        }

        public string OriginId { get; }
        public DateTimeOffset EventTime { get; }
        public Guid? ActuatorGuid { get; }
        public string DeviceKeypad { get; }
        public string Keyplan { get; }
        public string ReferenceNumber { get; }
        /// <summary>The Integriti door of the event's actuator, if the listener knows it.</summary>
        public long? DoorMain { get; set; }
        public long? AreaMain { get; }
        public DormakabaEventDescription EventDescription { get; }
    }

    /// <summary>What happened: the event's name, description and type entries.</summary>
    public class DormakabaEventDescription
    {
        public DormakabaEventDescription(string name, string description, string type)
        {
            Name = name ?? "";
            Description = description ?? "";
            Type = type ?? "";
        }

        public string Name { get; }
        public string Description { get; }
        public string Type { get; }

        /// <summary>A granted access is Allowed, a denied one Denied; other events have none.</summary>
        public ReviewBase.Transitions ReviewedTransition =>
            Name.Equals("accessGranted", StringComparison.OrdinalIgnoreCase) ? ReviewBase.Transitions.Allowed :
            Name.Equals("accessDenied", StringComparison.OrdinalIgnoreCase) ? ReviewBase.Transitions.Denied :
            ReviewBase.Transitions.None;

        public string DisplayString() => string.IsNullOrWhiteSpace(Description) ? Name : Description;
    }

    /// <summary>The Integriti transition of a lock event.</summary>
    public static class DormakabaControllerPlugin
    {
        public static Transitions GetEventTransition(DormakabaEventDescription description) =>
            description.ReviewedTransition == ReviewBase.Transitions.Allowed ? Transitions.Access_granted : Transitions.IntegrationEvent;
    }

    /// <summary>The door state setters the door status monitor calls.</summary>
    internal static class DoorStateSetters
    {
        internal static void SetIsOnline(this DoorState door, bool online) => door.Online = online;
        internal static void SetPresent(this DoorState door, bool present) => door.ModuleMissing = !present;
        internal static void SetIsLocked(this DoorState door, bool locked) => door.Locked = locked;
        internal static void SetIsAlarmSet(this DoorState door, bool alarm) => door.Tamper = alarm;
        internal static void SetReaderLockState(this DoorState door, DoorState.DState state) => door.State = state;
    }
}
