/*
 * Forwards events to a replaceable external receiver, so one instance can serve different callers
 * in turn. The target is read under a lock and called after the lock is released; once
 * RemoveReceiver clears it, events are dropped.
 */
using System.Collections.Generic;

namespace Ixdalin.Vms.SDK.Internal
{
    internal class EventReceiverInternal : EventReceiver, IEventReceiverInternal
    {
        private readonly object syncEventReceiver = new object();
        private EventReceiver eventReceiverExternal;

        /// <summary>
        /// Delivers a batch one event at a time in enumeration order. When no target is set, the
        /// list is not enumerated at all.
        /// </summary>
        public void OnEvent(IEnumerable<EventData> eventDataList)
        {
            IEventReceiver receiver;
            lock (syncEventReceiver)
            {
                receiver = eventReceiverExternal;
            }

            // A target read just before RemoveReceiver can still receive this delivery.
            if (receiver != null)
            {
                foreach (var item in eventDataList)
                {
                    receiver.OnEvent(item);
                }
            }
        }

        public override void OnEvent(EventData eventData)
        {
            IEventReceiver receiver;
            lock (syncEventReceiver)
            {
                receiver = eventReceiverExternal;
            }

            if (receiver != null)
            {
                receiver.OnEvent(eventData);
            }
        }

        public void SetReceiver(EventReceiver eventReceiver)
        {
            lock (syncEventReceiver)
            {
                this.eventReceiverExternal = eventReceiver;
            }
        }

        public void RemoveReceiver()
        {
            lock (syncEventReceiver)
            {
                this.eventReceiverExternal = null;
            }
        }
    }
}
