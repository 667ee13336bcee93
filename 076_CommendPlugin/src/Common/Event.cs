using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;

namespace Common
{
    /// <summary>
    /// An event for the host to record, by message, the devices it concerns and its category; the
    /// host takes it as the event data it records (the first device, the unknown transition of the
    /// category).
    /// </summary>
    public class Event : EventData
    {
        public Event(string message, List<DeviceInfo> devices, EventCategory category)
            : base(message, devices.FirstOrDefault(), null, TransitionOf(category), Levels.User, DateTimeOffset.Now)
        {
            Category = category;
        }

        public EventCategory Category { get; }

        static Transitions TransitionOf(EventCategory category)
        {
            switch (category)
            {
                case EventCategory.Alarm:
                    return Transitions.UnknownAlarm;
                case EventCategory.Info:
                    return Transitions.UnknownInfo;
                case EventCategory.Error:
                    return Transitions.PersistedConnectionError;
                default:
                    return Transitions.UnknownEvent;
            }
        }
    }
}
