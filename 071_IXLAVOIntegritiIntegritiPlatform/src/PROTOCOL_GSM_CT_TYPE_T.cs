/*
 * Command codes carried in the header's m_type byte, one per command and response pair. In the V5
 * header the same byte holds the command type.
 */
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum PROTOCOL_GSM_CT_TYPE_T : byte
    {
        /// <summary>
        /// Each code is explicit and fixed on the wire, so renumbering one breaks frames exchanged
        /// with the module.
        /// </summary>
        PROTOCOL_GSM_CT_TYPE_READ_STATUS1 = 0xB0,

        /*
         
         Warning - when adding commands, ensure that you update the moxa if it has a different protocol for forwarding
             
        */
        PROTOCOL_GSM_CT_TYPE_SMS_READ = 0xB1,

        PROTOCOL_GSM_CT_TYPE_SMS_ERASE = 0xB2,

        PROTOCOL_GSM_CT_TYPE_SMS_SEND = 0xB3,

        PROTOCOL_GSM_CT_TYPE_ALARM_CONTACT_ID = 0xB4,
        PROTOCOL_GSM_CT_TYPE_READ_STATUS_V2 = 0xB5,
        PROTOCOL_GSM_CT_TYPE_MODIFY_CONNECTION = 0xB6,
        PROTOCOL_GSM_CT_TYPE_GO_TO_CCP = 0xB7,
        PROTOCOL_GSM_CT_TYPE_READ_IP_PACKET = 0xB8,
        PROTOCOL_GSM_CT_TYPE_SEND_IP_PACKET = 0xB9,
        PROTOCOL_GSM_CT_TYPE_ALARM_IRFAST = 0xBA,
        PROTOCOL_GSM_CT_TYPE_ALARM_IRFAST_TEXT = 0xBB,
        /// <summary>
        /// This code is declared out of numeric order, which is harmless because every value is
        /// explicit.
        /// </summary>
        PROTOCOL_GSM_CT_TYPE_ALARM_CONTACT_ID_TEXT = 0xBC,
        PROTOCOL_GSM_CT_TYPE_ALARM_IRFAST_TEXT_V2 = 0xBD,
        PROTOCOL_GSM_CT_TYPE_ALARM_SIA = 0xBE,
        PROTOCOL_GSM_CT_TYPE_ALARM_IRFAST_ENHANCED = 0xBF
    }
}
