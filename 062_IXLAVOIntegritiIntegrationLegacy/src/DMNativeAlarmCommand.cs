/*
 * Holds an alarm number and a port number as a BaseCommand subclass, each stored in a backing
 * field.
 */
using System.ComponentModel;

namespace IXLAVO.Integriti.Integration.LegacyData
{
    public class DMNativeAlarmCommand : BaseCommand
    {
        private int _alarmNumber;
        private int _portNumber;

        /// <summary>
        /// DisplayName changes only the label shown in property grids; XmlSerializer still uses the
        /// property name.
        /// </summary>
        [DisplayName("Alarm Number")]
        public int AlarmNumber
        {
            get => _alarmNumber;
            set => _alarmNumber = value;
        }

        [DisplayName("Port Number")]
        public int PortNumber
        {
            get => _portNumber;
            set => _portNumber = value;
        }
    }
}
