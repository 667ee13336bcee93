/*
 * Overlays a review record with a six-byte array at offset 0, so the struct spans at least six
 * bytes.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Explicit)]
    [HardwareClass()]
    public unsafe struct GSM_CT_FE3K_REVIEW_T
    {
        [FieldOffset(0)]
        public FE3K_REVIEW_T m_review;

        [FieldOffset(0)]
        private fixed byte m_bytes[6];
    }
}
