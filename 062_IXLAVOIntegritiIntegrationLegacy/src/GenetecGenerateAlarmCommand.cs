/*
 * Carries an alarm logical id as a BaseCommand subclass; with no value set it stays 0.
 */
using System.ComponentModel;

namespace IXLAVO.Integriti.Integration.LegacyData
{
    public class GenetecGenerateAlarmCommand : BaseCommand
    {
        private int _alarmId;

        [DisplayName("Alarm Logical Id")]
        public int AlarmId
        {
            get => _alarmId;
            set => _alarmId = value;
        }
    }
}
