/*
 * Event source codes 0 to 4; MAX_GSM_CT_EVENT_SOURCE equals 5, the count of real sources.
 */
namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum GSM_CT_EVENT_SOURCE_T : byte
    {
        GSM_CT_EVENT_SOURCE_CONCEPT = 0,
        GSM_CT_EVENT_SOURCE_INTEGRITI,
        GSM_CT_EVENT_SOURCE_INCEPTION,
        GSM_CT_EVENT_SOURCE_T4000,
        GSM_CT_EVENT_SOURCE_T4K_EXPANDER,
        MAX_GSM_CT_EVENT_SOURCE
    }
}
