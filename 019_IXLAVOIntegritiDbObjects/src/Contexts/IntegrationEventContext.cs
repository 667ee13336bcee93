/*
 * Describes an integration event by its device endpoint, integrated system, transition type and
 * time, on top of a scheduled task context. The static descriptor list names these properties
 * along with task and time fields that are not declared here. Entity and item extraction both add
 * the device, and CCTV playback is pinned to the event time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Integrations;
using IXLAVO.Integriti.DbObjects.Scheduler;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects.Contexts
{
    public class IntegrationEventContext : ScheduledTaskContext
    {
        /// <summary>
        /// The task goes to the base; the other four arguments are stored as given, with no null
        /// checks.
        /// </summary>
        public IntegrationEventContext(IntegratedDeviceEndpoint device, IntegratedSystem integratedSystem, ReviewBase.Transitions eventType, DateTimeOffset eventTime, ScheduledTask task) : base(task)
        {
            IntegratedDevice = device;
            IntegratedSystem = integratedSystem;
            EventType = eventType;
            EventTime = eventTime;
        }
        
        public IntegratedDeviceEndpoint IntegratedDevice { get; set; }

        public IntegratedSystem IntegratedSystem { get; set; }

        public ReviewBase.Transitions EventType { get; set; }

        public DateTimeOffset EventTime { get; set; }

        public static new List<PropertyDescriptor> GetPropertyDescriptors()
        {
            // Built from scratch rather than from the base list, so "Task", "LocalDateTime" and
            // "UtcDateTime" are listed here by string name for members this class does not
            // declare.
            var descriptors = new List<PropertyDescriptor>();
            descriptors.Add(new DynamicPropertyDescriptor(nameof(IntegratedDevice), typeof(IntegratedDevice), new Attribute[] { new IRDisplayNameAttribute("Integrated Device") }, false));
            descriptors.Add(new DynamicPropertyDescriptor(nameof(IntegratedSystem), typeof(IntegratedSystem), new Attribute[] { new IRDisplayNameAttribute("Integrated System") }, false));
            descriptors.Add(new DynamicPropertyDescriptor(nameof(EventType), typeof(ReviewBase.Transitions), new Attribute[] { new IRDisplayNameAttribute("Event Type") }, false));
            descriptors.Add(new DynamicPropertyDescriptor(nameof(EventTime), typeof(DateTimeOffset), new Attribute[] { new IRDisplayNameAttribute("Event Time") }, false));
            descriptors.Add(new DynamicPropertyDescriptor("Task", typeof(ScheduledTask), new Attribute[] { new IRDisplayNameAttribute("Task") }, false));
            descriptors.Add(new DynamicPropertyDescriptor("LocalDateTime", typeof(DateTimeOffset), new Attribute[] { new IRDisplayNameAttribute("Local Date Time") }, false));
            descriptors.Add(new DynamicPropertyDescriptor("UtcDateTime", typeof(DateTimeOffset), new Attribute[] { new IRDisplayNameAttribute("Utc Date Time") }, false));
            return descriptors;
        }

        public override List<AbstractIntegritiObject> ExtractAssociatedEntities()
        {
            // The device is appended after the base entities, and the filter then removes a null
            // device along with any null the base list held.
            var entities = base.ExtractAssociatedEntities();
            entities.Add(IntegratedDevice);
            return entities.Where(e => e != null).ToList();
        }

        public override List<DBObject> ExtractAssociatedItems()
        {
            // A null device yields an empty list rather than a list holding null.
            return IntegratedDevice == null ? new List<DBObject>() : new List<DBObject> {IntegratedDevice};
        }

        public override DateTimeOffset ExtractCCTVPlaybackTime(bool lastModified)
        {
            // Both values of lastModified give the same result, the time supplied to the
            // constructor.
            return EventTime;
        }
    }
}
