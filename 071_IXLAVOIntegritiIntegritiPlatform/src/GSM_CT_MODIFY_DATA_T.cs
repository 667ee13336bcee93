/*
 * Union of four change payloads sharing offset 0, so writing one overwrites the others; its size
 * is that of the largest member.
 */
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Explicit)]
    [HardwareClass()]
    public struct GSM_CT_MODIFY_DATA_T // 6 bytes
    {
        [FieldOffset(0)]
        public GSM_CT_MODIFY_PATH_T m_path;

        [FieldOffset(0)]
        public GSM_CT_MODIFY_REPORTING_T m_reporting;

        [FieldOffset(0)]
        public GSM_CT_MODIFY_NAME_T m_systemName;

        [FieldOffset(0)]
        public GSM_CT_MODIFY_SYSTEM_CONTROL_T m_systemControl;
    }
}
