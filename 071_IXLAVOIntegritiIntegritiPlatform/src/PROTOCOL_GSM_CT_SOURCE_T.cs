/*
 * Direction byte that opens each GSM frame header (m_source), with one value for frames to the
 * module and one for frames from it.
 */
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum PROTOCOL_GSM_CT_SOURCE_T : byte
    {
        /// <summary>
        /// Frame->355
        /// </summary>
        PROTOCOL_GSM_CT_SOURCE_TO_FE3K = 0x5C,

        /// <summary>
        /// Frame from 355
        /// </summary>
        PROTOCOL_GSM_CT_SOURCE_FROM_FE3K = 0xC5
    }
}
