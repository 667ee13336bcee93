namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Module types; a module's record type is STRUCT_TYPE_T 64 + this value. UNKNOWN_MOD_TYPE and MOD_TYPE_INVALID are other names of MOD_NONE.
    /// </summary>
    public enum MOD_TYPES_T : byte
    {
        MOD_CM = 0,
        MOD_LT = 1,
        MOD_HE = 2,
        MOD_DA = 3,
        MOD_DB = 4,
        MOD_DC = 5,
        MOD_DD = 6,
        MOD_CD = 7,
        MOD_ET = 8,
        MOD_ZB = 9,
        MOD_RM = 10,
        MOD_PM = 11,
        MOD_OP = 12,
        MOD_BM = 13,
        MOD_LG = 14,
        MOD_SM = 15,
        MOD_GT = 16,
        MOD_ZE = 17,
        MOD_TR = 18,
        MOD_FR = 19,
        MOD_RE = 20,
        MOD_NX = 21,
        MOD_Q1 = 22,
        MOD_AR = 23,
        MOD_OC = 24,
        MOD_ZN = 25,
        MOD_M29 = 29,
        MOD_M30 = 30,
        MOD_M31 = 31,
        MOD_VM = 32,
        MOD_NONE = 0xFF,
        UNKNOWN_MOD_TYPE = MOD_NONE,
        MOD_TYPE_INVALID = MOD_NONE,
        // An all-zero module reference.
        MOD_TYPE_UNDEFINED = MOD_CM,
        // The emulator's (006) names, by the module record each one fills.
        CONTROLLER = MOD_CM,
        MT_CONTROLLER = MOD_CM,
        CONTROLLERTERM = MOD_LT,
        READER = MOD_TR,
        TR_READER_MOD = MOD_TR,
        READERINT = MOD_FR,
        IR_READER_MOD = MOD_FR,
        EXPANDER = MOD_ZE,
        TR_EXPANSION_MOD = MOD_ZE,
    }
}
