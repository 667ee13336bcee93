using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// System-name form of the 6-byte GSM_CT_MODIFY_DATA_T union: six characters.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass()]
    public unsafe struct GSM_CT_MODIFY_NAME_T // 6 bytes
    {
        public fixed byte m_name[6];
    }
}
