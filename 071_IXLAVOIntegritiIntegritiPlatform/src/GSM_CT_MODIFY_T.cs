/*
 * Kinds of connection change, 0 to 3; MAX_GSM_CT_MODIFY equals 4.
 */
namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum GSM_CT_MODIFY_T : byte
    {
        GSM_CT_MODIFY_PATH = 0,
        GSM_CT_MODIFY_REPORTING,
        GSM_CT_MODIFY_NAME,
        GSM_CT_MODIFY_SYSTEM_CONTROL,
        MAX_GSM_CT_MODIFY
    }
}
