/*
 * Model codes 0 to 3; MAX_GSM_CT_MODEL equals 4, the number of models.
 */
namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum GSM_CT_MODEL_T4000_T : byte
    {
        GSM_CT_MODEL_T4000_MINI = 0,
        GSM_CT_MODEL_T4000_MINI_LITE,
        GSM_CT_MODEL_T4000_TINY,
        GSM_CT_MODEL_T4000_CLASS2,
        MAX_GSM_CT_MODEL
    }
}
