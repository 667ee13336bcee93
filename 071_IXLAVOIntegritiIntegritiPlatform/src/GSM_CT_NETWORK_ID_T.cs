/*
 * A network id stored as three separate bytes, high first, so host byte order does not apply.
 */
using System;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass()]
    public struct GSM_CT_NETWORK_ID_T // 3 bytes
    {
        public Byte m_high;
        public Byte m_middle;
        public Byte m_low;
    }
}
