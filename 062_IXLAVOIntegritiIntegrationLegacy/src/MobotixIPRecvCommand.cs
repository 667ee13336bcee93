/*
 * Carries a port and a message as a BaseCommand subclass, with the port starting at 8000.
 */
using System.ComponentModel;

namespace IXLAVO.Integriti.Integration.LegacyData
{
    public class MobotixIPRecvCommand : BaseCommand
    {
        private int _port = 8000;
        private string _message;

        /// <summary>
        /// DefaultValue matches the field initializer, so XmlSerializer omits Port when it is 8000,
        /// and reading back restores 8000 from the initializer.
        /// </summary>
        [DefaultValue(8000)]
        [DisplayName("Port(8000)")]
        public int Port
        {
            get => _port;
            set => _port = value;
        }

        [DisplayName("Message")]
        public string Message
        {
            get => _message;
            set => _message = value;
        }
    }
}
