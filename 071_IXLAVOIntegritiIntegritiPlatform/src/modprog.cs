#pragma warning disable warnings


namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum modprog__DOORSs : uint
    {
        CM_MOD_MAX = 8,
        LT_MOD_MAX = 1,
        TR_MOD_MAX = 2,
        GT_MOD_MAX = 1,
        FR_MOD_MAX = 8,
        IR_MOD_MAX = 4,
    }
    /// <summary>
    /// Reader limits here are twice the matching door limits (CM 8 → 16, FR 8 → 16, IXLAVO 4 → 8,
    /// TR 2 → 4). LT and GT are the exceptions, with one each.
    /// </summary>
    public enum modprog__HEADSs : uint
    {
        CM_MOD_MAX_RDR = 16,
        LT_MOD_MAX_RDR = 1,
        TR_MOD_OLD_MAX_RDR = 2,
        TR_MOD_MAX_RDR = 4,
        GT_MOD_MAX_RDR = 1,
        FR_MOD_MAX_RDR = 16,
        IR_MOD_MAX_RDR = 8,
    }
    public enum modprog__LIFTSs : uint
    {
        CM_MOD_MAX = 8,
        TR_MOD_MAX = 2,
        FR_MOD_MAX = 8,
        /// <summary>
        /// An IXLAVO module has zero lifts, so loops over its lifts never run.
        /// </summary>
        IR_MOD_MAX = 0,
    }
    public enum modprog__QPAIRs : uint
    {
        MOD_LT_NUM = 6,
        MOD_GT_NUM = 2,
    }
}
