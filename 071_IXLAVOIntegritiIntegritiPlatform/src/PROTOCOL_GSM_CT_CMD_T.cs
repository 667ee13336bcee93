using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;
using IXLAVO.Integriti.SourceGen;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Do our best given these restrictions:
    ///
    /// - Can't assume alignment is 1
    /// - Can't use structs inside or define structs outside
    /// - Can't use "new"
    /// - Can't use attribute initializers, only constructors
    /// - Can't create array initializers for strings into bytes - always assign all values.
    /// - Forward referencing is the worst, need to shuffle things only to declared before use to get stupid c compilers to understand.
    /// - Constant pool is too small. Need to write in a fire and forget naming scheme to get unique names for enumerations.
    /// - Can only have a single unsigned initializer.
    /// 
    /// MUST omit DID/SOURCE parameters
    /// MUST has checksum
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    [HardwareClass]
    public struct PROTOCOL_GSM_CT_CMD_T
    {
        // Must match the union defined in PROTOCOL_GSM_CT_RESPONSE_T.
        // NB! Types here match that of the response.

        [FieldOffset(0)]
        public GSM_CT_CMD_READ_STATUS1_T m_readStatus1;
        /// <summary>
        /// Every command starts at offset 0, so the union is as large as its largest member and
        /// writing one command overwrites the bytes of all the others.
        /// </summary>
        [FieldOffset(0)]
        public GSM_CT_CMD_SMS_READ_T m_smsRead;
        [FieldOffset(0)]
        public GSM_CT_CMD_SMS_ERASE_T m_smsErase;
        [FieldOffset(0)]
        public GSM_CT_CMD_SMS_SEND_T m_smsSend;
        [FieldOffset(0)]
        public GSM_CT_CMD_ALARM_CONTACT_ID_T m_alarmContactId;
        [FieldOffset(0)]
        public GSM_CT_CMD_ALARM_CONTACT1_ID_T m_alarmContactId1;
        [FieldOffset(0)]
        public GSM_CT_CMD_ALARM_CONTACT_ID_TEXT_T m_alarmContactIdText;
        /// <summary>
        /// The command list skips a second contact ID variant's text form; only the response side
        /// needs to keep the same member order and types listed here.
        /// </summary>
        [FieldOffset(0)]
        public GSM_CT_CMD_READ_STATUS_V2_T m_readStatus_v2;
        [FieldOffset(0)]
        public GSM_CT_CMD_MODIFY_CONNECTION_T m_modifyConnection;
        [FieldOffset(0)]
        public GSM_CT_CMD_GO_TO_CCP_T m_goToCcp;
        [FieldOffset(0)]
        public GSM_CT_CMD_READ_IP_PACKET_T m_readIpPacket;
        [FieldOffset(0)]
        public GSM_CT_CMD_SEND_IP_PACKET_T m_sendIpPacket;
        [FieldOffset(0)]
        public GSM_CT_CMD_ALARM_IRFAST_T m_alarmIrfast;
        [FieldOffset(0)]
        public GSM_CT_CMD_ALARM_IRFAST_TEXT_T m_alarmIrfastText;
        [FieldOffset(0)]
        public GSM_CT_CMD_ALARM_IRFAST_TEXT_V2_T m_alarmIrfastText_v2;
        [FieldOffset(0)]
        public GSM_CT_CMD_ALARM_IRFAST_ENHANCED_T m_alarmIrfastEnhanced;
        /// <summary>
        /// Adding a command here means adding the matching response member to
        /// PROTOCOL_GSM_CT_RESPONSE_T, since both unions share offset 0 inside
        /// PROTOCOL_GSM_CT_MESSAGE_T.
        /// </summary>
        [FieldOffset(0)]
        public GSM_CT_CMD_ALARM_SIA_T m_alarmSia;
    }
}
