using System;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // GSM communicator commands and responses the two PROTOCOL_GSM_CT unions name, after the pattern of
    // the present ones: header, the response's error byte, the payload, the LRC check byte. Payload sizes
    // come from gsm_iface__SIZEs; where nothing pins a payload (no caller reads these), the message is
    // header, error and LRC only. SMS_INFO_T and FE3K_REVIEW_T are their GSM_CT_*_STRUCT/REVIEW sizes.

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct GSM_CT_CMD_ALARM_CONTACT_ID_TEXT_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public GSM_CT_DESTINATION_T m_destinations;
        public GSM_CT_CONTACTID_EVENT_T m_event;
        public fixed byte m_text[(int)gsm_iface__SIZEs.GSM_CT_MAX_IRFAST_TEXT];
        public Byte m_LRC;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GSM_CT_CMD_READ_STATUS_V2_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public Byte m_LRC;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GSM_CT_CMD_READ_IP_PACKET_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public Byte m_LRC;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct GSM_CT_CMD_SEND_IP_PACKET_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public fixed byte m_data[(int)gsm_iface__SIZEs.GSM_CT_MAX_IP_DATA];
        public Byte m_LRC;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GSM_CT_CMD_ALARM_IRFAST_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public GSM_CT_DESTINATION_T m_destinations;
        public Byte m_LRC;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct GSM_CT_CMD_ALARM_IRFAST_TEXT_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public GSM_CT_DESTINATION_T m_destinations;
        public fixed byte m_text[(int)gsm_iface__SIZEs.GSM_CT_MAX_IRFAST_TEXT];
        public Byte m_LRC;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct GSM_CT_CMD_ALARM_IRFAST_TEXT_V2_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public GSM_CT_DESTINATION_T m_destinations;
        public fixed byte m_text[(int)gsm_iface__SIZEs.GSM_CT_MAX_IRFAST_TEXT];
        public Byte m_LRC;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GSM_CT_CMD_ALARM_IRFAST_ENHANCED_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public GSM_CT_DESTINATION_T m_destinations;
        public Byte m_LRC;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct GSM_CT_CMD_ALARM_SIA_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public GSM_CT_DESTINATION_T m_destinations;
        public fixed byte m_data[(int)gsm_iface__SIZEs.GSM_CT_MAX_SIA_DATA];
        public Byte m_LRC;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GSM_CT_RESPONSE_READ_STATUS1_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public GSM_CT_ERROR_T m_error;
        public Byte m_LRC;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GSM_CT_RESPONSE_SMS_READ_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public GSM_CT_ERROR_T m_error;
        public SMS_INFO_T m_sms;
        public Byte m_LRC;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GSM_CT_RESPONSE_SMS_ERASE_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public GSM_CT_ERROR_T m_error;
        public Byte m_LRC;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GSM_CT_RESPONSE_SMS_SEND_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public GSM_CT_ERROR_T m_error;
        public Byte m_LRC;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GSM_CT_RESPONSE_READ_STATUS_V2_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public GSM_CT_ERROR_T m_error;
        public Byte m_LRC;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GSM_CT_RESPONSE_MODIFY_CONNECTION_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public GSM_CT_ERROR_T m_error;
        public Byte m_LRC;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GSM_CT_RESPONSE_GO_TO_CCP_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public GSM_CT_ERROR_T m_error;
        public Byte m_LRC;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct GSM_CT_RESPONSE_READ_IP_PACKET_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public GSM_CT_ERROR_T m_error;
        public fixed byte m_data[(int)gsm_iface__SIZEs.GSM_CT_MAX_IP_DATA];
        public Byte m_LRC;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GSM_CT_RESPONSE_SEND_IP_PACKET_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public GSM_CT_ERROR_T m_error;
        public Byte m_LRC;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GSM_CT_RESPONSE_ALARM_IRFAST_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public GSM_CT_ERROR_T m_error;
        public Byte m_LRC;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GSM_CT_RESPONSE_ALARM_IRFAST_TEXT_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public GSM_CT_ERROR_T m_error;
        public Byte m_LRC;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GSM_CT_RESPONSE_ALARM_IRFAST_TEXT_V2_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public GSM_CT_ERROR_T m_error;
        public Byte m_LRC;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GSM_CT_RESPONSE_ALARM_IRFAST_ENHANCED_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public GSM_CT_ERROR_T m_error;
        public Byte m_LRC;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GSM_CT_RESPONSE_ALARM_SIA_T
    {
        public PROTOCOL_GSM_CT_HEADER_T m_header;
        public GSM_CT_ERROR_T m_error;
        public Byte m_LRC;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct SMS_INFO_T
    {
        public fixed byte m_data[(int)gsm_iface__SIZEs.GSM_CT_SMS_INFO_STRUCT];
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public unsafe struct FE3K_REVIEW_T
    {
        public fixed byte m_data[(int)gsm_iface__SIZEs.GSM_CT_FE3K_REVIEW];
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct GSM_CT_CONTACTID_EVENT_T
    {

    }
}
