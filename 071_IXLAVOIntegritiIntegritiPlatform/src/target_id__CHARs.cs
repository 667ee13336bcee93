/*
 * Gives each MOD_ name a one-byte code. The thirty values lie between 36 and 122, are all distinct
 * and are listed in ascending order, so a code leads back to exactly one member.
 */
#pragma warning disable warnings


namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum target_id__CHARs : uint
    {
        MOD_S2 = 36,
        MOD_EB = 49,
        MOD_T4 = 52,
        MOD_TS = 56,
        MOD_UA = 65,
        MOD_CL = 67,
        MOD_UD = 68,
        MOD_ZE = 69,
        MOD_RE = 70,
        MOD_GT = 71,
        MOD_FR = 73,
        MOD_UL = 76,
        MOD_CM = 77,
        MOD_UN = 78,
        MOD_TR = 82,
        MOD_SI = 83,
        MOD_UT = 84,
        MOD_UU = 85,
        MOD_OW = 87,
        MOD_PX = 88,
        MOD_UZ = 90,
        MOD_RD = 100,
        MOD_EL = 101,
        MOD_IR = 105,
        MOD_SM = 109,
        MOD_UR = 114,
        MOD_SP = 115,
        MOD_ET = 116,
        MOD_TX = 120,
        MOD_EZ = 122,
    }
}
