using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // lgtm [cs/missing-equals] Warning: Not implementing equality as this structure is packed.

    /// <summary>
    /// Duration depends on pulse type.
    /// 
    /// Motor lock default 6 seconds
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct PULSE_END_CONTEXT_T
    {
        /// <summary>
        /// Both bytes are spare, so this context always occupies two bytes regardless of pulse
        /// type.
        /// </summary>
        [SpareBit]
        private byte _1;
        [SpareBit]
        private byte _2;
    }
}
