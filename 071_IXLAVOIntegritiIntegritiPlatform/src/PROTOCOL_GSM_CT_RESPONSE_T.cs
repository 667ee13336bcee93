/*
 * Overlays every GSM module response layout on the same bytes. Each member sits at offset 0, so
 * the struct is as large as its largest member, and writing one member changes what all the others
 * read. PROTOCOL_GSM_CT_MESSAGE_T places this union at offset 0 alongside the headers and the
 * command union. The member names line up with the PROTOCOL_GSM_CT_TYPE_T codes carried in the
 * header's m_type byte.
 */
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Must mirror command structure PROTOCOL_GSM_CT_CMD_T to facilitate union definition.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    [HardwareClass]
    public struct PROTOCOL_GSM_CT_RESPONSE_T
    {
        /// <summary>
        /// Only one member holds meaningful data at a time. Reading any other member returns the
        /// same bytes reinterpreted under a different layout.
        /// </summary>
        [FieldOffset(0)]
        public GSM_CT_RESPONSE_READ_STATUS1_T m_readStatus1;
        [FieldOffset(0)]
        public GSM_CT_RESPONSE_SMS_READ_T m_smsRead;
        [FieldOffset(0)]
        public GSM_CT_RESPONSE_SMS_ERASE_T m_smsErase;
        [FieldOffset(0)]
        public GSM_CT_RESPONSE_SMS_SEND_T m_smsSend;
        [FieldOffset(0)]
        public GSM_CT_RESPONSE_ALARM_CONTACT_ID_T m_alarmContactId;
        [FieldOffset(0)]
        public GSM_CT_RESPONSE_ALARM_CONTACT_ID_TEXT_T m_alarmContactIdText;
        [FieldOffset(0)]
        public GSM_CT_RESPONSE_READ_STATUS_V2_T m_readStatus_v2;
        [FieldOffset(0)]
        public GSM_CT_RESPONSE_MODIFY_CONNECTION_T m_modifyConnection;
        [FieldOffset(0)]
        public GSM_CT_RESPONSE_GO_TO_CCP_T m_goToCcp;
        [FieldOffset(0)]
        public GSM_CT_RESPONSE_READ_IP_PACKET_T m_readIpPacket;
        [FieldOffset(0)]
        public GSM_CT_RESPONSE_SEND_IP_PACKET_T m_sendIpPacket;
        [FieldOffset(0)]
        public GSM_CT_RESPONSE_ALARM_IRFAST_T m_alarmIrfast;
        [FieldOffset(0)]
        public GSM_CT_RESPONSE_ALARM_IRFAST_TEXT_T m_alarmIrfastText;
        [FieldOffset(0)]
        public GSM_CT_RESPONSE_ALARM_IRFAST_TEXT_V2_T m_alarmIrfastText_v2;
        [FieldOffset(0)]
        public GSM_CT_RESPONSE_ALARM_IRFAST_ENHANCED_T m_alarmIrfastEnhanced;
        [FieldOffset(0)]
        public GSM_CT_RESPONSE_ALARM_SIA_T m_alarmSia;
    }
}
