/*
 * Carries an event id and a free-text argument as a BaseCommand subclass, each stored unchanged in
 * a backing field.
 */
using System.ComponentModel;

namespace IXLAVO.Integriti.Integration.LegacyData
{
    public class VerintCustomEventCommand : BaseCommand
    {
        private int _eventID;
        private string _argument;

        /// <summary>
        /// An id never set serializes as 0, and a null Argument is left out of the XML.
        /// </summary>
        [DisplayName("Event Id")]
        public int EventID
        {
            get => _eventID;
            set => _eventID = value;
        }

        [DisplayName("Argument")]
        public string Argument
        {
            get => _argument;
            set => _argument = value;
        }
    }
}
