/*
 * One-byte result codes carried in the error field of the GSM_CT frames.
 */
namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum GSM_CT_ERROR_T : byte
    {
        GSM_CT_ERROR_NONE = 0,
        GSM_CT_ERROR_SMS_READ = 31,
        GSM_CT_ERROR_SMS_ERASE = 47,
        GSM_CT_ERROR_SMS_SEND = 63,
        GSM_CT_ERROR_NO_TXT_BUFFER = 75,
        /// <summary>
        /// Implicitly 76; the next four count on to 80 for the LRC mismatch.
        /// </summary>
        GSM_CT_ERROR_TOO_MANY_EVENTS,
        GSM_CT_ERROR_SYNTAX,
        GSM_CT_ERROR_BUFFER_FULL,
        GSM_CT_ERROR_NO_DESTINATION,
        GSM_CT_ERROR_LRC_MISMATCH,

        GSM_CT_ERROR_ILLEGAL_COMMAND = 254
    }
}
