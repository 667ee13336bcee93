/*
 * Packs a label and an expression back to back, with no padding between them.
 */
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass()]
    public struct GOTO_STATE_T
    {
        public LABEL_T m_label;
        public EXPRESSION_T m_expres;
    }
}
