/*
 * Holds the settings used to reach an intercom server and to choose what it monitors, grouped by
 * Category into connection and monitoring sections for property editors.
 */
namespace CommendPlugin
{
    using System.ComponentModel;

    public class IntercomConnectionDetails
    {
        /// <summary>
        /// This is the only constructor, so every new instance starts with Port at 17000 until a
        /// caller assigns another value. The other properties keep their defaults: null strings and
        /// false flags.
        /// </summary>
        public IntercomConnectionDetails()
        {
            Port = 17000;
        }
        
        [Category("Connection")]
        [DisplayName("IP Address")]
        [Description("The IP address of the Commend Server")]
        public string IPAddress { get; set; }
        
        [Category("Connection")]
        [DisplayName("Port")]
        [Description("The port used to connect to Commend server (17000 by default)")]
        public int Port { get; set; }
        
        [Category("Connection")]
        [DisplayName("Server Password")]
        [Description("The password for the Commend Server")]
        public string ServerPassword { get; set; }

        [Category("Connection")]
        [DisplayName("Associated Station Number")]
        [Description("The Station Number of the intercom station to be associated with the Integriti Server")]
        public string AssociatedStationNumber { get; set; }

        [Category("Monitoring")]
        [DisplayName("Monitor Data")]
        [Description("Select to monitor data.")]
        public bool MonitorData { get; set; }

        [Category("Monitoring")]
        [DisplayName("Monitor Challenges")]
        [Description("Select to monitor challenges.")]
        public bool MonitorChallenges { get; set; }
    }
}
