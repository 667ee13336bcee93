/*
 * Gives per-module counts in four parallel enums, NAUXs, NMODIs, NSYSs and NZONEs, each keyed by
 * module abbreviations such as CM, LT and FR, plus how CM zone numbers divide. The member sets are
 * not identical: NMODIs has no VM member, and only NAUXs has ISC_MIN and IAC_MIN.
 */
#pragma warning disable warnings


namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum inputs__NAUXs : uint
    {
        CM = 32,
        ISC_MIN = 2,
        IAC_MIN = 32,
        LT = 8,
        AM = 4,
        PM = 4,
        GT = 16,
        ZE = 32,
        BE = 32,
        SE = 16,
        ME = 8,
        TR = 8,
        RR = 8,
        FR = 16,
        IXLAVO = 16,
        RE = 4,
        RF = 4,
        ET = 8,
        TS = 1,
        EB = 8,
        VM = 32,
    }
    public enum inputs__NMODIs : uint
    {
        CM = 0,
        LT = 6,
        AM = 8,
        PM = 16,
        GT = 19,
        ZE = 48,
        BE = 39,
        SE = 39,
        ME = 16,
        TR = 21,
        RR = 14,
        FR = 72,
        IXLAVO = 39,
        RE = 37,
        RF = 37,
        ET = 6,
        TS = 4,
        EB = 19,
    }
    public enum inputs__NSYSs : uint
    {
        CM = 123,
        LT = 8,
        AM = 3,
        PM = 16,
        GT = 23,
        ZE = 21,
        BE = 10,
        SE = 10,
        ME = 10,
        TR = 23,
        RR = 6,
        FR = 93,
        IXLAVO = 23,
        RE = 14,
        RF = 10,
        ET = 8,
        TS = 3,
        EB = 12,
        /// <summary>
        /// VM has 0 here, so a loop bounded by this count never runs.
        /// </summary>
        VM = 0,
    }
    public enum inputs__NZONEs : uint
    {
        CM = 99,
        LT = 2,
        AM = 6,
        PM = 2,
        GT = 2,
        ZE = 32,
        BE = 32,
        SE = 16,
        ME = 8,
        TR = 8,
        RR = 8,
        FR = 32,
        IXLAVO = 16,
        RE = 32,
        RF = 32,
        ET = 2,
        TS = 2,
        EB = 8,
        VM = 32,
    }
    public enum inputs__ZONEs : uint
    {
        CM_NUM_PHYSICAL = 32,
        /// <summary>
        /// CM_FIRST_UNIBUS (17) + CM_NUM_UNIBUS (16) − 1 = 32, so that run of numbers ends at
        /// CM_NUM_PHYSICAL.
        /// </summary>
        CM_FIRST_UNIBUS = 17,
        CM_NUM_UNIBUS = 16,
    }
}
