/*
 * Watches integration events and saves a ScheduledIntegrationTrigger row for each loaded schedule
 * whose trigger accepts the event. The constructor subscribes to data-change messages and requests
 * the first schedule load through a one-second throttle. Later ScheduledTask changes request a
 * reload through the same throttle. ReloadSchedules swaps in the list returned by the loader, and
 * ProcessEvent filters whichever list is current with IsTriggerMatch before saving the matches in
 * one session. Dispose releases the throttle and unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using IXLAVO.ORM;
using IXLAVO.Util;

using IXLAVO.Logging;
using App.Mqtt;
using IXLAVO.Integriti.DbObjects.Scheduler;
using IXLAVO.Integriti.Integration.Common.DTO;
using static IXLAVO.Integriti.DbObjects.ReviewBase;
namespace Singletons
{
    public sealed class ScheduledIntegrationTriggerHandler : IIntegrationEventSink, IDisposable
    {

        private readonly DatabaseManager context;
        private readonly ThrottledAction reloadThrottle = new IXLAVO.Util.ThrottledAction(TimeSpan.FromSeconds(1));
        /// <summary>
        /// Each reload assigns a new reference instead of editing this list, and volatile lets
        /// event threads see the newest one.
        /// </summary>
        private volatile List<TriggerBinding<ScheduledTask, IntegrationEventTrigger>> schedules = new List<TriggerBinding<ScheduledTask, IntegrationEventTrigger>>();

        public ScheduledIntegrationTriggerHandler(DatabaseManager eventContext)
        {

            this.context = eventContext;
            this.context.MessagingServices.MessageReceived += this.OnMessageReceived;
            this.reloadThrottle.Debounce(this.ReloadSchedules, false);
        }

        public bool IsActive => this.schedules.Any();

        public void ProcessEvent(IntegrationEventDetails details)
        {
            // The field is read once here, so a reload during matching does not change the list
            // being filtered. A trigger that throws is logged and counted as non-matching.
            var matches = this.schedules.Where(entry =>
            {
                try
                {
                    return IsTriggerMatch(entry.Trigger, details, entry.TriggerTransitions);
                }
                catch (Exception ex)
                {
                    Log.WriteException(IXLAVO.Logging.LogLevel.Error, ex, "Error adding scheduled integration trigger for schedule {0}, system {1}, event '{2}'", entry.Source.ID, details.DateTimeGenerated, details.EventType);
                    return false;
                }
            }).ToList();

            // No database session is opened when nothing matches.
            if (!matches.Any())
                return;

            using (var session = this.context.GetSession())
            {
                foreach (var entry in matches)
                {
                    // Each save has its own try, so one failing schedule does not stop the others
                    // from being recorded.
                    try
                    {
                        // A missing device or system is stored as Guid.Empty.
                        var trigger = new ScheduledIntegrationTrigger
                        {
                            IntegratedDeviceEndpointId = details.Device?.ID ?? Guid.Empty,
                            IntegratedSystemId = details.System?.ID ?? Guid.Empty,
                            EventType = details.EventType,
                            EventTime = details.DateTimeGenerated,
                            Task = entry.Source
                        };

                        session.Save(trigger);
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(IXLAVO.Logging.LogLevel.Error, ex, "Error adding scheduled integration trigger for schedule {0}, system {1}, event '{2}'", entry.Source.ID, details.DateTimeGenerated, details.EventType);
                    }
                }
            }
        }

        /// <summary>
        /// Checks run in order: the trigger must be enabled; the event type must be in transitions,
        /// where null accepts any type; the event time, converted to local time, must pass
        /// IsWhenValid; and a configured device ID must equal the event's device, secondary device
        /// or system ID. For example, with IntegratedDeviceIds {A}, an event from device B with
        /// secondary device A matches. An empty device list never matches.
        /// </summary>
        public static bool IsTriggerMatch(IntegrationEventTrigger schedule, IntegrationEventDetails details, HashSet<Transitions> transitions)
        {
            if (!schedule.Enabled)
                return false;

            if (transitions != null)
            {
                if (!transitions.Contains(details.EventType))
                    return false;
            }

            if (!schedule.IsWhenValid(details.DateTimeGenerated.LocalDateTime))
                return false;

            if (!schedule.IntegratedDeviceIds.Any(deviceId => deviceId == details.Device?.ID
                                                    || deviceId == details.SecondaryDevice?.ID
                                                    || deviceId == details.System?.ID))
                return false;

            return true;
        }

        private void OnMessageReceived(object sender, MessageReceivedEventArgs args)
        {
            var message = args.Message as DataChangedMessage;

            if (message == null)
                return;

            // Only ScheduledTask changes start a reload, and the reload goes through the throttle
            // instead of running directly.
            if (typeof(ScheduledTask) == message.EntityType)
            {
                this.reloadThrottle.Debounce(this.ReloadSchedules, true);
            }
        }

        private void ReloadSchedules()
        {
            using (var session = this.context.GetSession())
            {
                this.schedules = ReviewTriggerLoader.LoadTriggers<IntegrationEventTrigger>(session);
            }
        }

        public void Dispose()
        {
            this.reloadThrottle?.Dispose();
            // After unsubscribing, data-change messages no longer start reloads.
            this.context.MessagingServices.MessageReceived -= this.OnMessageReceived;
        }
    }
}
