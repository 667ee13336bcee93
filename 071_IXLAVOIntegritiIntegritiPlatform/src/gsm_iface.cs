/*
 * Holds uint constants for GSM_CT messages: offsets, sizes, terminator bytes and protocol version
 * bounds.
 */
#pragma warning disable warnings


namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum gsm_iface__OFFSETs : uint
    {
        GSM_CT_SOURCE = 0,
        GSM_CT_SIZE = 1,
        GSM_CT_TYPE = 2,
        GSM_CT_TIMESTAMP_YEAR = 1996,
    }
    public enum gsm_iface__SIZEs : uint
    {
        GSM_CT_MAX_IP_DATA = 1496,
        GSM_CT_OVERHEAD = 6,
        GSM_CT_V5_HEADER = 8,
        /// <summary>
        /// 9 = GSM_CT_V5_HEADER (8) + GSM_CT_LRC (1).
        /// </summary>
        GSM_CT_V5_OVERHEAD = 9,
        /// <summary>
        /// 1502 = GSM_CT_MAX_IP_DATA (1496) + GSM_CT_OVERHEAD (6).
        /// </summary>
        GSM_CT_MAX_MESSAGE = 1502,
        GSM_CT_MAX_IRFAST_TEXT = 66,
        GSM_CT_MAX_SMS_TELNUM = 12,
        GSM_CT_SMS_INFO_STRUCT = 216,
        GSM_CT_MAX_REVIEW_TEXT = 200,
        GSM_CT_MAX_SMS_ASCII = 200,
        GSM_CT_MAX_SIA_DATA = 200,
        GSM_CT_MIN_DATA_CMND = 4,
        GSM_CT_FE3K_REVIEW = 6,
        GSM_CT_LRC = 1,
        GSM_CT_INFORMATION = 42,
        GSM_CT_MAX_MODIFY_NAME = 33,
    }
    public enum gsm_iface__TERMINATORs : uint
    {
        GSM_CT_CID_EVENT = 255,
        GSM_CT_SMS = 15,
    }
    public enum gsm_iface__VERSIONs : uint
    {
        /// <summary>
        /// GSM_CT_PROTOCOL (5) is above GSM_CT_MIN_PROTOCOL (1), while GSM_CT_UNKNOWN_PROTOCOL (0)
        /// falls below that minimum.
        /// </summary>
        GSM_CT_PROTOCOL = 5,
        GSM_CT_UNKNOWN_PROTOCOL = 0,
        GSM_CT_MIN_PROTOCOL = 1,
    }
}
