/*
 * Two 32-bit values, action then parameter, making an eight-byte payload with no padding.
 */
using System;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass()]
    public struct GSM_CT_MODIFY_SYSTEM_CONTROL_T // 8 bytes
    {
        public UInt32 m_action;
        public UInt32 m_parameter;
    }
}
