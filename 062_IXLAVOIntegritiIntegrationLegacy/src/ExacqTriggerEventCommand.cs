/*
 * Carries one soft trigger name as a BaseCommand subclass; a null name stays null and is omitted
 * from the XML.
 */
using System.ComponentModel;

namespace IXLAVO.Integriti.Integration.LegacyData
{
    public class ExacqTriggerEventCommand : BaseCommand
    {
        private string _triggerName;

        [DisplayName("Soft Trigger Name")]
        public string TriggerName
        {
            get => _triggerName;
            set => _triggerName = value;
        }
    }
}
