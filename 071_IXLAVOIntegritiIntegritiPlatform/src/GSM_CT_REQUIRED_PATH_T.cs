/*
 * One-byte required path codes, with every value set explicitly.
 */
namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum GSM_CT_REQUIRED_PATH_T : byte
    {
        GSM_CT_REQUIRED_PATH_NONE = 0,
        GSM_CT_REQUIRED_PATH_ETHERNET = 1,
        GSM_CT_REQUIRED_PATH_ETHERNET_COMMS = 2,
        GSM_CT_REQUIRED_PATH_GSM = 3,
        GSM_CT_REQUIRED_PATH_GSM_COMMS = 4,
        GSM_CT_REQUIRED_PATH_MULTIPATH_COMMS = 5,
        GSM_CT_REQUIRED_PATH_SKYTUNNEL_COMMS = 6,
        GSM_CT_REQUIRED_PATH_HOST_COMMS = 7,
        /// <summary>
        /// 255 sits apart from 0 to 7, which leaves 8 to 254 unassigned.
        /// </summary>
        GSM_CT_REQUIRED_PATH_OTHER = 255
    }
}
