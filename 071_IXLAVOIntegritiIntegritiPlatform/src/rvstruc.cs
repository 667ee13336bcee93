/*
 * Gives byte counts for RV detail and lift floors, plus masks: RV_MOD_ERROR (31) keeps the low
 * five bits and RV_MOD_STATE (7) the low three.
 */
#pragma warning disable warnings


namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum rvstruc__BYTESs : uint
    {
        RV_MAX_DETAIL = 12,
        RV_MAX_LIFT_FLOOR = 4,
    }
    public enum rvstruc__MASKs : uint
    {
        RV_MOD_ERROR = 31,
        RV_MOD_STATE = 7,
    }
}
