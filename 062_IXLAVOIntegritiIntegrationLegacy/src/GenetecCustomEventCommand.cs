/*
 * Carries a custom event id as a BaseCommand subclass; an id never set serializes as 0.
 */
using System.ComponentModel;

namespace IXLAVO.Integriti.Integration.LegacyData
{
    public class GenetecCustomEventCommand : BaseCommand
    {
        private int _eventID;

        [DisplayName("Custom Event Id")]
        public int EventID
        {
            get => _eventID;
            set => _eventID = value;
        }
    }
}
