/*
 * Byte codes for serial rates from 600 to 921600 baud.
 */
namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum GSM_CT_BAUD_T : byte
    {
        GSM_CT_BAUD_600 = 0x1,
        GSM_CT_BAUD_1200,
        GSM_CT_BAUD_2400,
        GSM_CT_BAUD_4800,
        GSM_CT_BAUD_9600,
        GSM_CT_BAUD_19200,
        /// <summary>
        /// Follows 19200 directly, so its code is 7.
        /// </summary>
        GSM_CT_BAUD_115200,
        GSM_CT_BAUD_230400,
        GSM_CT_BAUD_460800,
        GSM_CT_BAUD_921600
    }
}
