/*
 * Holds the connection and monitoring settings of an intercom server device. The default
 * configuration editor shows them, and the plugin description stores them as serialized device
 * attributes. The constructor supplies defaults that every new or undeserialized configuration
 * starts with, and IsPropertyVisible hides two inherited properties from the editor. The refresh
 * of child devices later reads ACMSiteConfigDirectory to find the site file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CellGuardSupport;
using IXLAVO.Integration.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Util.Translation;

namespace CellGuardPlugin
{
    public class IntercomConnectionDetails : ServerConnectionDetailsBase, IDynamicPropertyVisibility
    {
        /// <summary>
        /// These defaults apply whenever the editor gets a fresh instance because the stored
        /// attributes could not be deserialized.
        /// </summary>
        public IntercomConnectionDetails()
        {
            Port = 22222;
            ExternalDeviceIdentifier = "_ED-1";
            MonitorEvents = true;
            MonitorState = true;
            // Joining every MessageType name with commas means all message types are selected by
            // default.
            ValidMessageTypes = string.Join(@",", Enum.GetNames(typeof(MessageType)));
        }

        /// <summary>
        /// The initializer keeps the list non-null for new instances, so the editor can add
        /// mappings at once.
        /// </summary>
        [CategoryAttribute("Mappings"), DisplayNameAttribute("Workstation To Station Number Map"), IRDescription("A set of mappings of Workstation Host Names to CellGuard Intercoms. This allows specific intercoms to be associated with an #@PRODUCT_NAME@# workstation for use in Workstation-specific commands.")]
        public List<WorkstationToEndpointMapping> WorkstationToIntercomMapping { get; set; } = new List<WorkstationToEndpointMapping>();

        [CategoryAttribute("Connection"), DisplayNameAttribute("Port"), IRDescription("The Port used to connect to the Server. This is 22222 by default.\r\nThis port should be configured in the #@PRODUCT_NAME@# Integration Server and any #@PRODUCT_NAME@# Client Machine's firewalls to allow it to be used.")]
        public int Port { get; set; }

        [CategoryAttribute("Connection"), DisplayNameAttribute("External Device Identifier"), IRDescription("The Identifier of the External Device configured in the CellGuard ACM file.")]
        public string ExternalDeviceIdentifier { get; set; }

        /// <summary>
        /// The file filter and the later File.Exists check both need a file path here, despite the
        /// property name.
        /// </summary>
        [FilePath(FileTypeFilter = "ACM Site Files (*.acm)|*.acm|All Files (*.*)|*.*")]
        [CategoryAttribute("Configuration"), DisplayNameAttribute("ACM Site Config Directory"), IRDescription("Select the directory of the ACM Site Config file. This will be used to populate the Intercom Points in Integriti from all Node and Call elements in the ACM Site Config file.")]
        public string ACMSiteConfigDirectory { get; set; }

        [EnumList(typeof(MessageType))]
        [CategoryAttribute("Monitoring"), DisplayNameAttribute("Message Types"), IRDescription("Allows the types of Events received from the Server to be filtered based on event type.\r\nSelect the event types to be monitored from the dropdown list.")]
        public string ValidMessageTypes { get; set; }

        [CategoryAttribute("Monitoring"), DisplayNameAttribute("Monitor Events"), IRDescription("Set to true to enable monitoring of Events from the connected Server.\r\nOnly Events of types selected in the 'Events' property will be monitored.\r\nEvents will only be received when 'Maintain Persisted Connection' is selected.")]
        public bool MonitorEvents { get; set; }

        [CategoryAttribute("Monitoring"), DisplayNameAttribute("Monitor Intercom State"), IRDescription("Set to true to enable monitoring of Intercom State changes from the connected Server.\r\nThe state of configured Intercom Points in #@PRODUCT_NAME@# will be updated as the associated Intercom's state changes in the server.\r\nIntercom State changes will only be received when 'Maintain Persisted Connection' is selected.")]
        public bool MonitorState { get; set; }

        /// <summary>
        /// Comparison is exact and case-sensitive. Only the inherited Name and Password are hidden,
        /// and every other property stays visible. A null propertyName throws.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            if (propertyName.Equals(nameof(Name)) || propertyName.Equals(nameof(Password)))
            {
                return false;
            }
            return true;
        }
    }
}
