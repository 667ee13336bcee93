/*
 * Panel type codes 0 to 3, stored in one byte.
 */
namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum GSM_CT_PANEL_T : byte
    {
        GSM_CT_PANEL_CONCEPT = 0,
        GSM_CT_PANEL_INTEGRITI,
        GSM_CT_PANEL_INCEPTION,
        GSM_CT_PANEL_T4K_EXP
    }
}
