/*
 * Re-raises each AlarmData passed to the overridden OnAlarm as the AlarmReceived event, for
 * subscribers to handle.
 */
using Ixdalin.Vms.SDK;

namespace IxdalinPluginEventBroker
{
    public class IxdalinAlarmReceiver : AlarmReceiver
    {
        public delegate void IxdalinAlarmReceivedHandler(AlarmData alarmData);
        
        public event IxdalinAlarmReceivedHandler AlarmReceived;
        
        public override void OnAlarm(AlarmData alarmData)
        {
            // An alarm that arrives with no subscribers is silently dropped.
            AlarmReceived?.Invoke(alarmData);
        }
    }
}
