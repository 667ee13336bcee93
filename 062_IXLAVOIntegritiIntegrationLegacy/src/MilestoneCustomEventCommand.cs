/*
 * Carries a custom event name as a BaseCommand subclass, labelled Event Name in property grids,
 * stored unchanged.
 */
using System.ComponentModel;

namespace IXLAVO.Integriti.Integration.LegacyData
{
    public class MilestoneCustomEventCommand : BaseCommand
    {
        private string _eventName;

        [DisplayName("Event Name")]
        public string EventName
        {
            get => _eventName;
            set => _eventName = value;
        }
    }
}
