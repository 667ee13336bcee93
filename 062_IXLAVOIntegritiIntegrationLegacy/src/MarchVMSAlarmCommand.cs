/*
 * Carries an alarm name as a BaseCommand subclass; the property passes values straight through
 * without validation.
 */
using System.ComponentModel;

namespace IXLAVO.Integriti.Integration.LegacyData
{
    public class MarchVMSAlarmCommand : BaseCommand
    {
        private string _alarmName;

        [DisplayName("Alarm Name")]
        public string AlarmName
        {
            get => _alarmName;
            set => _alarmName = value;
        }
    }
}
