/*
 * Packed pair of a display preset and a one-byte repeat count, with no padding between them.
 */
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct RDR_PRESET_T
    {
        public DISPLAY_PRESET_T m_preset;
        public byte m_repeats;
    }
}
