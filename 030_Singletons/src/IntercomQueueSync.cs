/*
 * Fans integration events out to a fixed set of event sinks built over a shared DatabaseManager.
 * RegisterHandlers fills the list, StartHandlers hands each sink to a helper, and DispatchEvent
 * forwards an event to the sinks that are active. RegisterHandlers has to run before the other two
 * methods, or they loop over an empty list.
 */
using IXLAVO.Integriti.Integration.Common.DTO;
using IXLAVO.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Singletons
{
    public sealed class IntercomQueueSync
    {
        readonly DatabaseManager context;

        public IntercomQueueSync(DatabaseManager p)
        {
            context = p;
        }


        /// <summary>
        /// Static, so every instance shares one list. Each RegisterHandlers call appends four more
        /// sinks, so calling it twice delivers each event twice per sink type.
        /// </summary>
        static readonly List<IIntegrationEventSink> handlers = new List<IIntegrationEventSink>();

        public void RegisterHandlers()
        {
            handlers.Add(new IntegrationAlertTrigger(context));
            handlers.Add(new ActionTriggerHandler(context));
            handlers.Add(new ReviewEventHandler(context));
            handlers.Add(new ScheduledIntegrationTriggerHandler(context));
        }

        public void StartHandlers()
        {
            foreach (var handler in handlers)
            {
                SharedHolder030.cb0e0a2ef5edde80d05008e5d2bce0aad(handler);
            }
        }

        public void DispatchEvent(IntegrationEventDetails eventDetails)
        {
            // IsActive is read for each sink as the loop reaches it, so inactive sinks are skipped
            // for this event only.
            foreach (var handler in handlers.Where(h => h.IsActive))
            {
                try
                {
                    handler.ProcessEvent(eventDetails);
                }
                catch (Exception ex)
                {
                    // A failing sink is logged as a warning, with a value derived from it, and the
                    // loop goes on to the next sink.
                    SingletonToken043.c6d42727a81d8ac7743b18d76d716f596(LogLevel.WARNING, ex, StringTable.ReadString(5790), new object[] { SingletonHolder095.cb0e0a2ef5edde80d05008e5d2bce0aad(Sentinel23.cb0e0a2ef5edde80d05008e5d2bce0aad(handler)) });
                }
            }
        }
    }
}
