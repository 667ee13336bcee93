/*
 * Holds the settings for one connection to an Aiphone master station, along with the event
 * filtering and workstation mappings used while monitoring it. Attributes on each property set its
 * description, display name and category for the configuration editor. The constructor supplies
 * defaults, and the remaining properties are plain settable values. Username has no storage of its
 * own; it forwards to the base Name and is left out of serialization. IsPropertyVisible hides the
 * certificate settings until HTTPS is turned on, so the editor only shows options that apply to
 * the current choices.
 */
using App.Holders;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.Util.Translation;

namespace AiphonePlugin
{
    /// <summary>
    /// This is the connection and config entries for your plugins.
    /// </summary>
    public class AiphoneIntercomData : ServerConnectionDetailsBase, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Allows Aiphone Intercom device connection data to be configured.
        /// </summary>
        public AiphoneIntercomData()
        {
            
            // The default port matches the value promised in the Port description. Being a ushort,
            // the setting can only hold 0 to 65535.
            Port = 10000;
            // ValidEvents is a comma-separated list of EventType names, so an enum with members A,
            // B and C gives "A,B,C". Starting with every name means no event type is filtered out
            // until the user narrows the list.
            ValidEvents = String.Join(",", Enum.GetNames(typeof(EventType))); // default full access
            // A newly constructed instance starts with an empty mapping list rather than null, so
            // it can be enumerated and added to at once.
            WorkstationToStationNumberMapping = new List<AiphoneWorkstationToStationNumberMapping>();
        }
        [IRDescription("The IP Address of the central Aiphone Master Station.\r\n" +
            "The selected Master Station's address book will be used to determine all intercoms configured on the system. Only the intercoms in the selected Master Station's address book will be added when 'Refresh Child Devices' is selected.\r\n" +
            "The selected station MUST be a Master Station.")]
        [DisplayName("Central Master Station IP Address")]
        [IRCategory("Connection")]
        [Display(GroupName ="Connection/")]
        public string MasterStationAddress { get; set; }

        [Display(GroupName = "Connection/")]
        [IRDescription("The Port to listen to messages from the Aiphone intercoms on. This is 10000 by default.\r\n" +
            "This port should be configured in the Integriti Integration Server's firewalls to allow it to be used.")]
        [DisplayName("Port")]
        [IRCategory("Connection")]
        public ushort Port { get; set; }
        [DisplayName("Use HTTPS")]

        [Display(GroupName ="Connection/")]
        [IRCategory("Connection")]
        [IRDescription("Set to true to use HTTPS rather than HTTP for connections to this device.")]
        public bool UseHttps { get; set; }

        [IRCategory("Connection")]
        [Display(GroupName ="Connection/")]
        [DisplayName("Certificate Validation Mode")]
        [IRDescription("Select the validation mode to use when connecting to an Aiphone Intercom with an invalid certificate.")]
        public CertificateValidationMode CertificateValidationMode { get; set; }
        [Display(GroupName ="Connection/")]
        [IRCategory("Connection")]
        [IRDescription("Enter the thumbprint of the certificate used by the Aiphone Intercom HTTPS connection.")]
        [DisplayName("Certificate Thumbprint")]
        public string CertificateThumbprint { get; set; }

        /// <summary>
        /// Reading or writing Username goes straight to base.Name, so ToString and anything using
        /// Name always see the same value.
        /// </summary>
        public string Username
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        /// <summary>
        /// Under the .NET ShouldSerialize{Property} convention, returning false keeps Username out
        /// of serialized output, because its value is already stored through Name.
        /// </summary>
        public bool ShouldSerializeUsername()
        {
            return false;
        }

        [IRDescription("Set to true to use the Source Device of door release events instead of the destination. This will change which device is associated with the generated Review Record to be used to trigger actions.")]
        [DisplayName("Door Release Event Source as Primary")]
        [IRCategory("Monitoring")]
        [Display(GroupName = "Monitoring/")]
        public bool DoorReleaseSourceIsPrimary { get; set; }

        [Display(GroupName = "Monitoring/")]
        [IRDescription("Set to true to use the Source Device of call events instead of the destination. This will change which device is associated with the generated Review Record to be used to trigger actions.")]
        [DisplayName("Call Event Source as Primary")]
        [IRCategory("Monitoring")]
        public bool CallEventSourceIsPrimary { get; set; } = true;

        [IRDescription("Allows the types of Events received from the Server to be filtered based on event type.\r\nSelect the event types to be monitored from the dropdown list.")]
        [DisplayName("Valid Events")]
        [Display(GroupName = "Monitoring/")]
        [IRCategory("Monitoring")]
        [EnumList(typeof(EventType))]
        public string ValidEvents { get; set; }

        [Display(GroupName = "Mappings/")]
        [IRDescription("A set of mappings of Workstation Host Names to Aiphone Intercom Station Numbers. This allows specific intercoms to be associated with an Integriti workstation for use in Workstation-specific commands.")]
        [DisplayName("Workstation To Station Number Map")]
        [IRCategory("Mappings")]
        public List<AiphoneWorkstationToStationNumberMapping> WorkstationToStationNumberMapping { get; set; }
        public override string ToString()
        {
            // For Username "Lobby", a master station address of "master" and the default port,
            // this gives "Lobby (master:10000)".
            return $"{Username} ({MasterStationAddress}:{Port})";
        }

        /// <summary>
        /// Property names that are not listed fall through to true, so every other setting stays
        /// visible.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                // Username is always hidden because it duplicates Name.
                case "Username":
                    return false;
                case "CertificateThumbprint":
                    // Hiding these properties does not clear them, so a thumbprint or mode entered
                    // earlier is kept when HTTPS is switched off.
                    return UseHttps && CertificateValidationMode == CertificateValidationMode.SpecifiedThumbprint;
                case "CertificateValidationMode":
                    return UseHttps;
            }

            return true;
        }
    }
}
