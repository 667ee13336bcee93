using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Reader information
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    [HardwareClass]
    public struct RDR_INFO_T
    {
        /// <summary>
        /// Both views share offset 0; the module type decides which one the bytes hold.
        /// </summary>
        [FieldOffset(0)] /* apply to FPR modules only */
        public FR_RDR_INFO_T m_fr;

        [FieldOffset(0)] /* apply to non-FPR modules only */
        public GEN_RDR_INFO_T m_gen;
    }
}
