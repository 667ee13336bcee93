using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // lgtm [cs/missing-equals] Warning: Not implementing equality as this structure is packed.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct QPAIR_T
    {
        /// <summary>
        /// Order matters: the first entity is the one being qualified and the second is the one
        /// qualifying it.
        /// </summary>
        public ENTITY_T m_qualifiee;
        public ENTITY_T m_qualifier;
    }
}
