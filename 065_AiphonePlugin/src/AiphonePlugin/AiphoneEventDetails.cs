/*
 * Decodes one Aiphone event message, made of a header and one or two body parts, into typed values
 * such as event type, devices, contact and error state, and call priority. All decoding happens
 * once, in the constructor; the resulting properties can be overwritten afterwards. ProgramType,
 * EventString and the transfer ids instead read the stored message parts directly. Device lookups
 * go through the connection details.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using App.Holders;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

namespace AiphonePlugin
{
    public class AiphoneEventDetails
    {
        /// <summary>
        /// Error category reported by a unit; the constructor maps raw error code 3 to DHCPError
        /// and every other code to ConnectionError.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ErrorTypes
        {
            /// <summary>
            /// The unit has received an Invalid DHCP Option parameter.
            /// </summary>
            [IRDescription("DHCP Error")]
            DHCPError = 0,
            /// <summary>
            /// The unit has failed to connect to another/the master device.
            /// </summary>
            [IRDescription("Connection Error")]
            ConnectionError = 1
        };

        private ErrorTypes m_errorType;
        private bool m_errorCleared;
        private bool m_doorReleaseValid;
        private IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo m_sourceDevice;

        public IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo DestinationDevice;
        public IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo TransferSourceDevice;
        public IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo TransferDestinationDevice;
        public ContactType ContactType;

        private EventType m_eventType = EventType.Unknown;
        private AiphoneCallPriority? m_priority = null;
        private bool m_contactOpen;

        /// <summary>
        /// The raw message parts. The header and first body must be non-null, because the
        /// constructor and the properties dereference them; the second body may be null.
        /// </summary>
        private EventMessage_Header programmingDetails = null;
        private EventMessage_Body1 callingDetails = null;
        private EventMessage_Body2 destinationDetails = null;

        public AiphoneEventDetails(
            PluginDescription.AiphonePersistedConnection.AiphoneConnectionDetails connectionDetails,
            EventMessage_Header header,
            EventMessage_Body1 body_1st,
            EventMessage_Body2 body_2nd)
        {
            // These must be stored before GetSourceTerminalID and GetDestTerminalID run below,
            // because both methods read them.
            programmingDetails = header;
            callingDetails = body_1st;
            destinationDetails = body_2nd;

            var type = programmingDetails.ProgramType;
            // For program type 1011 the value is combined with a detail code, so each sub-event
            // gets its own EventType value. With EventType_int 110 and SupervisionEventDetail 5
            // the type becomes 200000005; otherwise an exEventKindDetail of 7 gives 100000007.
            if (type == 1011)
            {
                if (programmingDetails.EventType_int == 110)
                    type = 200000000 + callingDetails.SupervisionEventDetail;
                else
                    type = 100000000 + callingDetails.exEventKindDetail;
            }

            // Any number not defined in EventType, remapped ones included, falls back to Unknown
            // rather than producing an undefined enum value.
            EventType = Enum.IsDefined(typeof(EventType), type) ? (EventType)type : EventType.Unknown;

            SourceDevice = connectionDetails.GetDeviceFromId(nameof(connectionDetails.Device), GetSourceTerminalID());
            DestinationDevice = connectionDetails.GetDeviceFromId(nameof(connectionDetails.Device), GetDestTerminalID());

            // A raw zero means Input here and ContactOpen true below; any nonzero value gives
            // Output and ContactOpen false.
            ContactType = callingDetails.ContactName == 0 ? ContactType.Input : ContactType.Output;
            ContactOpen = (callingDetails.ContactOpen == 0);

            ErrorType = callingDetails.ErrorType == 3 ? ErrorTypes.DHCPError : ErrorTypes.ConnectionError;
            ErrorCleared = (callingDetails.ErrorState == 0);

            // Any nonzero raw flag counts as valid.
            DoorReleaseValid = !(callingDetails.DoorReleaseValid == 0);

            TransferSourceDevice = connectionDetails.GetDeviceFromId(nameof(connectionDetails.Device), callingDetails.TransferSourceDeviceId);
            TransferDestinationDevice = connectionDetails.GetDeviceFromId(nameof(connectionDetails.Device), callingDetails.TransferDestinationDeviceId);


            // A priority code outside AiphoneCallPriority leaves Priority null rather than casting
            // an unknown value.
            Priority = Enum.IsDefined(typeof(AiphoneCallPriority), header.priority) ? (AiphoneCallPriority?)header.priority : null;
        }

        public EventType EventType
        {
            get { return m_eventType; }
            set { m_eventType = value; }
        }

        public ErrorTypes ErrorType
        {
            get { return m_errorType; }
            set { m_errorType = value; }
        }
        public bool ErrorCleared
        {
            get { return m_errorCleared; }
            set { m_errorCleared = value; }
        }
        public bool DoorReleaseValid
        {
            get { return m_doorReleaseValid; }
            set { m_doorReleaseValid = value; }
        }
        public IXLAVO.Integriti.Integration.Interface.InterfaceTypes.DeviceInfo SourceDevice
        {
            get { return m_sourceDevice; }
            set { m_sourceDevice = value; }
        }
        public AiphoneCallPriority? Priority
        {
            get { return m_priority; }
            set { m_priority = value; }
        }
        public bool ContactOpen
        {
            get { return m_contactOpen; }
            set { m_contactOpen = value; }
        }
        /// <summary>
        /// Returns the raw header value, not the remapped number used to pick EventType.
        /// </summary>
        public int ProgramType => programmingDetails.ProgramType;
        public string EventString => programmingDetails.EventString;
        public string TransferSourceDeviceId => callingDetails.TransferSourceDeviceId;
        public string TransferDestinationDeviceId => callingDetails.TransferDestinationDeviceId;

        #region Source/Destination terminals
        public string GetSourceTerminalID()
        {
            // Without a second body, the first body's id is used alone. With one, the two parts
            // are concatenated as strings, so "01" and "23" give "0123", and both parts are
            // traced.
            if (destinationDetails == null)
                return callingDetails.SourceDeviceId;
            else
            {
                Trace.WriteLine("Body2 used for SourceTerminal - Body1: " + callingDetails.SourceDeviceId + "    Body2:" + destinationDetails.SrcTermID);
                return callingDetails.SourceDeviceId + destinationDetails.SrcTermID;
            }
        }

        /// <summary>
        /// Follows the same rule as the source id, using the second body's DestTermID01 as the
        /// tail.
        /// </summary>
        public string GetDestTerminalID()
        {
            if (destinationDetails == null)
                return callingDetails.DestinationDeviceId;
            else
            {
                Trace.WriteLine("Body2 used for DestinationTerminal - Body1: " + callingDetails.DestinationDeviceId + "    Body2:" + destinationDetails.DestTermID01);
                return callingDetails.DestinationDeviceId + destinationDetails.DestTermID01;
            }
        }
        #endregion

    }
}
