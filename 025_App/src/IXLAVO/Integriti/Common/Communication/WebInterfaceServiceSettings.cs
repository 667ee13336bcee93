/*
 * Configures the web interface server: port, URL prefix, HTTPS, session protection and the default
 * door unlock duration. The unlock duration is stored as a tick count in
 * DefaultDoorUnlockTimeTicks. The TimeSpan view of it and the URL are XmlIgnore and computed from
 * the other properties. The constructor sets port 80, and SetInitialConfig sets the prefix to
 * "index".
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.Common.Communication
{
    public class WebInterfaceServiceSettings : CommunicationServiceSettings
    {
        /// <summary>
        /// 50,000,000 ticks at 10,000,000 ticks per second gives a 5-second default.
        /// </summary>
        public long DefaultDoorUnlockTimeTicks { get; set; } = 50000000L;
        public WebInterfaceServiceSettings()
        {
            PortNumber = 80;
        }

        [Visibility(VisLevel.Developer)]
        [IRCategory("Basic Configuration")]
        [IRDisplayName("Port Number")]
        [IRDescription("The port to connect to. (This can be left as the default port of 80)\r\n" +
                       "NOTE: For systems with the Integriti Application Server not running as an administrator, " +
                       "the following command should be executed from the command prompt to allow the web " +
                       "interface to listen on the specified port: netsh http add urlacl url=http://*:<PORT>/ user=<USER> " +
                       "- Where <PORT> is the port specified for the Web Interface to run on, and <USER> is the user the application server is running as. " +
                       "e.g. netsh http add urlacl url=http://*:80/ user=DOMAIN\\user")]
        public int PortNumber { get; set; }

        [Visibility(VisLevel.Developer)]
        [IRDescription("A configurable path to Web Interface server. " +
                       "\r\nNote: The prefix should not contain any white space characters.")]
        [IRDisplayName("Custom Prefix")]
        [IRCategory("Basic Configuration")]
        public string CustomPrefix { get; set; }

        [IRDescription("The URL to the Web Interface. Double click to follow the URL link.  " +
                       "\r\nNote: Change the IP address appropriately when accessing the Web Interface from a different machine.")]
        [IRCategory("Basic Configuration")]
        [IRDisplayName("URL")]
        [XmlIgnore]
        [Visibility(VisLevel.Developer)]
        [HyperLink]
        public string URL => string.Format("http{0}://localhost:{1}/{2}/", UseHTTPS ? "s" : "", PortNumber, CustomPrefix);

        [IRDescription("Indicates that the web interface server should utilise HTTPS / SSL for security. " +
                       "\r\nNote: In order to use HTTPS you MUST register a valid SSL Certificate and Private Key with the " +
                       "selected port using the 'Certificates' Snap-In of the Windows MMC.")]
        [IRCategory("Basic Configuration")]
        [IRDisplayName("Use HTTPS")]
        public bool UseHTTPS { get; set; }

        [IRCategory("Security Configuraiton")]
        [IRDisplayName("Disable Session Protection")]
        [IRDescription("To protect your system from security vulnerabilities, one operator can only be logged in from one web frontend at a time. " +
                      "Pre-existing sessions will be invalidated by a subsequent successful sign-in. Check the box to disable this protection " +
                      "so one operator may sign in from multiple browser windows at the same time.\r\n" +
                       "Read more at https://www.owasp.org/index.php/Session_fixation")]
        public bool DisableSessionProtection { get; set; }

        [IRDescription("When using the \u201cTimed Unlock Door\u201d command from the web interface, the door will unlock for the default duration specified.")]
        [XmlIgnore]
        [IRDisplayName("Default Door Unlock Time")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 65535000L, EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
        [IRCategory("Commands")]
        public TimeSpan DefaultDoorUnlockTime
        {
            // Converts to and from the serialized tick field, so setting this TimeSpan changes
            // what is saved.
            get => TimeSpan.FromTicks(DefaultDoorUnlockTimeTicks);
            set => DefaultDoorUnlockTimeTicks = value.Ticks;
        }
        /// <summary>
        /// Runs the base setup first, then sets the prefix, so URL becomes ".../index/" for new
        /// configurations.
        /// </summary>
        public override void SetInitialConfig()
        {
            base.SetInitialConfig();
            CustomPrefix = "index";
        }
    }
}
