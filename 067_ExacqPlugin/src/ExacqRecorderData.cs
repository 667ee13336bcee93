/*
 * Holds the per-recorder settings shown in the property editor and deserialized from a device's
 * attributes when a connection is opened. The constructor fills in defaults. The attributes place
 * each property under Connection, Monitoring or PTZ Control with a display name and description,
 * and the Range attributes bound the PTZ speeds. Address, Password and Name come from
 * ServerConnectionDetailsBase, and Username here reads and writes the base Name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integration.Util;
using PluginServices;
using IXLAVO.Util.Translation;

namespace ExacqPlugin
{
    public class ExacqRecorderData : ServerConnectionDetailsBase
    {
        public ExacqRecorderData()
        {
            // These defaults stand until overwritten: port 22609, event monitoring on, and every
            // speed set to 30.
            Port = 22609;
            MonitorEvents = true;
            // Joins every member name of EVAPI_ParamType with commas, so all event types start
            // selected; an enum with members A and B would give "A,B".
            MonitoredEvents = String.Join(",", Enum.GetNames(typeof(EVAPI_ParamType)));

            PanSpeed = 30;
            TiltSpeed = 30;
            ZoomSpeed = 30;
            FocusSpeed = 30;
            BrarozoSpeed = 30;
        }

        #region Connection Settings

        /// <summary>
        /// A ushort bounds the port to 0–65535, so a larger value cannot be stored here.
        /// </summary>
        [Display(GroupName = "Connection/")]
        [IRCategory("Connection")]
        [IRDisplayName("Port")]
        [IRDescription(@"The Port used to connect to the Server. This is 22609 by default.
This port should be configured in the Integriti Integration Server and any Integriti Client Machine's firewalls to allow it to be used.")]
        public ushort Port { get; set; }

        /// <summary>
        /// Hides the base Username: code holding this type reads and writes base.Name, while code
        /// holding the base type still reaches the base's own member.
        /// </summary>
        public new string Username
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        #endregion

        #region Monitoring Settings


        [Display(GroupName = "Monitoring/")]
        [IRCategory("Monitoring")]
        [IRDisplayName("Monitor Events")]
        [IRDescription(@"Set to true to enable monitoring of Events from the connected Server.
Only Events of types selected in the 'Monitored Events' property will be monitored.
Events will only be received when 'Maintain Persisted Connection' is selected.")]
        public bool MonitorEvents { get; set; }

        /// <summary>
        /// Stored as one comma-separated string of EVAPI_ParamType names, with EnumList offering
        /// those names in the dropdown.
        /// </summary>
        [Display(GroupName = "Monitoring/")]
        [IRCategory("Monitoring")]
        [IRDisplayName("Monitored Events")]
        [IRDescription(@"Allows the types of events received from the ExacqVision System to be filtered based on event type.
Select the event types to be monitored from the dropdown list.")]
        [EnumList(typeof(EVAPI_ParamType))]
        public string MonitoredEvents { get; set; }

        #endregion

        #region PTZ Control Settings
        /// <summary>
        /// Range(1, int.MaxValue) makes validators that honour DataAnnotations reject zero or
        /// negative speeds, and the same rule applies to each speed below.
        /// </summary>
        [Display(GroupName = "PTZ Control/")]
        [IRCategory("PTZ Control")]
        [IRDisplayName("Pan Speed")]
        [IRDescription(@"Select the speed of Pan PTZ Operations")]
        [Range(1, int.MaxValue)]
        public int PanSpeed { get; set; }

        [Display(GroupName = "PTZ Control/")]
        [IRCategory("PTZ Control")]
        [IRDisplayName("Tilt Speed")]
        [IRDescription(@"Select the speed of Tilt PTZ Operations")]
        [Range(1, int.MaxValue)]
        public int TiltSpeed { get; set; }

        [Display(GroupName = "PTZ Control/")]
        [IRCategory("PTZ Control")]
        [IRDisplayName("Zoom Speed")]
        [IRDescription(@"Select the speed of Zoom PTZ Operations")]
        [Range(1, int.MaxValue)]
        public int ZoomSpeed { get; set; }

        [Display(GroupName = "PTZ Control/")]
        [IRCategory("PTZ Control")]
        [IRDisplayName("Focus Speed")]
        [IRDescription(@"Select the speed of Focus PTZ Operations")]
        [Range(1, int.MaxValue)]
        public int FocusSpeed { get; set; }

        [Display(GroupName = "PTZ Control/")]
        [IRCategory("PTZ Control")]
        [IRDisplayName("Brarozo Speed")]
        [IRDescription(@"Select the speed of Brarozo PTZ Operations")]
        [Range(1, int.MaxValue)]
        public int BrarozoSpeed { get; set; }

        // The camera PTZ set-up the viewer hands the recorder before its first PTZ command.
        [Display(GroupName = "PTZ Control/")]
        [IRCategory("PTZ Control")]
        [IRDisplayName("PTZ Encoder")]
        [IRDescription(@"The encoder the PTZ cameras are connected through")]
        public string Encoder { get; set; }

        /// <summary>
        /// Like Encoder, this and the two string settings after it get no value in the constructor,
        /// so they are null until set.
        /// </summary>
        [Display(GroupName = "PTZ Control/")]
        [IRCategory("PTZ Control")]
        [IRDisplayName("PTZ Device")]
        [IRDescription(@"The PTZ device type of the cameras")]
        public string Device { get; set; }

        [Display(GroupName = "PTZ Control/")]
        [IRCategory("PTZ Control")]
        [IRDisplayName("PTZ Buttons")]
        [IRDescription(@"The PTZ buttons offered for the cameras")]
        public string Buttons { get; set; }

        [Display(GroupName = "PTZ Control/")]
        [IRCategory("PTZ Control")]
        [IRDisplayName("PTZ Telemetry")]
        [IRDescription(@"The PTZ telemetry (protocol) of the cameras")]
        public string PtzTelemetry { get; set; }
        #endregion
    }
}
