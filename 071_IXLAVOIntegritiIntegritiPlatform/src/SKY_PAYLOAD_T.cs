using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Control packet kinds. Names that stand twice are one value.
    /// </summary>
    public enum SKY_CONTROL_TYPE_T : byte
    {
        SKY_CONTROL_HEARTBEAT,
        SKY_CONTROL_CONNECT,
        SKY_CONTROL_CONNECT_CONTROLLER,
        SKY_CONTROL_CONNECT_RESPONSE,
        SKY_CONTROL_DEBUG_CONNECT,
        SKY_CONTROL_IDENT_CONTROLLER,
        SKY_CONTROL_IDENT_ETHERNET_INTERFACE,
        SKY_CONTROL_RESPONSE_CODE,
        SKY_CONTROL_RESPONSE_OK,

        NORMAL = SKY_CONTROL_RESPONSE_CODE,
    }

    /// <summary>
    /// Response codes of a control response. Names that stand twice are one value.
    /// </summary>
    public enum SKY_CONTROL_RESPONSE_CODE_TYPE_T : byte
    {
        SKY_CONTROL_RESPONSE_CODE_RESPONSE_OK,
        SKY_CONTROL_RESPONSE_ACTIVATED,
        SKY_CONTROL_RESPONSE_SESSION_ACTIVE,
        SKY_CONTROL_RESPONSE_CODE_CHANGE_SERVER,

        RSC_SUCCESS_CODE = SKY_CONTROL_RESPONSE_CODE_RESPONSE_OK,
        SKY_CONTROL_GRANT_CHANGE_SERVER = SKY_CONTROL_RESPONSE_CODE_CHANGE_SERVER,
    }

    /// <summary>
    /// The first byte of every control payload.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SKY_CONTROL_GENERIC_T
    {
        public SKY_CONTROL_TYPE_T m_type;
    }

    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    [HardwareClass]
    public struct SKY_CONTROL_T
    {
        [FieldOffset(0)]
        public SKY_CONTROL_GENERIC_T m_generic;
        [FieldOffset(0)]
        public SKY_CONTROL_HEARTBEAT_T m_heartbeat;
        [FieldOffset(1)]
        private SKY_CONTROL_RESPONSE_CODE_TYPE_T m_response_type;

        /// <summary>
        /// The status-response view (type and response code; the text is not held in this view).
        /// </summary>
        public SKY_CONTROL_STATUS_RESPONSE_T m_status_response
        {
            get { return new SKY_CONTROL_STATUS_RESPONSE_T { m_type = m_generic.m_type, m_response_type = m_response_type }; }
        }
    }

    /// <summary>
    /// The message header (SKY_MESSAGE_HEADER, 4 bytes): message type and length of the JSON text after it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SKY_MESSAGE_T
    {
        public ushort m_type;
        public ushort m_length;
    }

    /// <summary>
    /// Payload view: the control and message forms share offset 0.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Pack = 1)]
    [HardwareClass]
    public struct SKY_PAYLOAD_T
    {
        [FieldOffset(0)]
        public SKY_CONTROL_T m_control;
        [FieldOffset(0)]
        public SKY_MESSAGE_T m_message;
    }
}
