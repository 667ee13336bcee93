/*
 * A path code followed by the modify flags, packed without padding.
 */
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass()]
    public struct GSM_CT_MODIFY_PATH_T // 2 bytes
    {
        /// <summary>
        /// One byte, since GSM_CT_PATH_T is byte-based.
        /// </summary>
        public GSM_CT_PATH_T m_path;
        public GSM_CT_MODIFY_FLAGS_T m_modifyFlags;
    }
}
