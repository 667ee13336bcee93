using IXLAVO.Integriti.Attributes;
using IXLAVO.Integriti.SourceGen;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum RDR_RLOC_T : byte
    {
        /// <summary>
        /// After RLOC_NONE values alternate inside and outside per door, so door n inside is 2n -
        /// 1; door 4 outside is 8.
        /// </summary>
        RLOC_NONE,
        INSIDE_D1,
        OUTSIDE_D1,
        INSIDE_D2,
        OUTSIDE_D2,
        INSIDE_D3,
        OUTSIDE_D3,
        INSIDE_D4,
        OUTSIDE_D4,
        INSIDE_D5,
        OUTSIDE_D5,
        INSIDE_D6,
        OUTSIDE_D6,
        INSIDE_D7,
        OUTSIDE_D7,
        INSIDE_D8,
        OUTSIDE_D8,
        /// <summary>
        /// Equals 17 and is a count, not a location.
        /// </summary>
        MAX_RDR_LOCATION,
        // The emulator's (006) slot names: common and auxiliary ports of the terminal (TR) and
        // intelligent (IR) readers, as doors 1 to 4, out (outside) and in (inside).
        RDR_LOC_TR_COM_OUT = OUTSIDE_D1, RDR_LOC_TR_COM_IN = INSIDE_D1,
        RDR_LOC_IR_COM_OUT = OUTSIDE_D2, RDR_LOC_IR_COM_IN = INSIDE_D2,
        RDR_LOC_TR_AUX_OUT = OUTSIDE_D3, RDR_LOC_TR_AUX_IN = INSIDE_D3,
        RDR_LOC_IR_AUX_OUT = OUTSIDE_D4, RDR_LOC_IR_AUX_IN = INSIDE_D4,
    }
}
