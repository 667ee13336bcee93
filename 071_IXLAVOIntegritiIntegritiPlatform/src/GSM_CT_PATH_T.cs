/*
 * Communication path codes 0 to 3, held in a byte.
 */
namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum GSM_CT_PATH_T : byte
    {
        GSM_CT_PATH_PSTN = 0,
        GSM_CT_PATH_DEBUG,
        GSM_CT_PATH_GSM,
        GSM_CT_PATH_ETHERNET
    }
}
