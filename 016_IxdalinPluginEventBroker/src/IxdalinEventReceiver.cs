/*
 * Re-raises each EventData passed to the overridden OnEvent as the EventReceived event, for
 * subscribers to handle.
 */
using Ixdalin.Vms.SDK;

namespace IxdalinPluginEventBroker
{
    public class IxdalinEventReceiver : EventReceiver
    {
        public delegate void IxdalinEventReceivedHandler(EventData eventData);
        
        public event IxdalinEventReceivedHandler EventReceived;
        
        public override void OnEvent(EventData eventData)
        {
            // The null-conditional call drops the event when nothing is subscribed.
            EventReceived?.Invoke(eventData);
        }
    }
}
