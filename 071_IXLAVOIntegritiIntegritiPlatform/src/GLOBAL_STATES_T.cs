namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Sensor states are stored in one byte. The order is fixed because positions are used as
    /// indexes.
    /// </summary>
    public enum GLOBAL_STATES_T : byte // max: 255
    {
        GLOBAL_STATE_NONE = 0,
        GLOBAL_STATE_ALARM,
        GLOBAL_STATE_MASK,
        GLOBAL_STATE_ORIENT,
        GLOBAL_STATE_FAULT,
        GLOBAL_STATE_RANGE,
        GLOBAL_STATE_TAMPERL,
        GLOBAL_STATE_TAMPERH,
        GLOBAL_STATE_TAMPER,
        GLOBAL_STATE_ZST_FAIL,
        GLOBAL_STATE_LOW_BATT,
        GLOBAL_STATE_CRYPT_FAIL,
        GLOBAL_STATE_POLL_FAIL,
        GLOBAL_STATE_12,            // Not used
        /// <summary>
        /// GLOBAL_STATE_SOAKING must stay at position 14 (0x0E). Inserting any member above it
        /// would shift its value.
        /// </summary>
        GLOBAL_STATE_SOAKING,       // Needs to be in position 0x0E (14 dec) !!!!!!!! Do not change order here
        GLOBAL_STATE_SOAK_FAIL,     // Must be after GLOBAL_STATE_SOAKING Integration code in do_global...
        GLOBAL_STATE_ISOLATE,       // Do not add at the end of the list (17) in the temp data list
        /// <summary>
        /// GLOBAL_STATE_NUMBER is the count of states (17). It must stay last.
        /// </summary>
        GLOBAL_STATE_NUMBER,        // This value is using in the source code to group states. Do not add values after this
        // Other names the emulator (006) uses for the states above (no new values).
        OK = GLOBAL_STATE_NONE, GLW_UNINIT = GLOBAL_STATE_NONE,
        GSTATE_NORMAL = GLOBAL_STATE_NONE, GSTATE_INACTIVE = GLOBAL_STATE_NONE, GSTATE_ACTIVE = GLOBAL_STATE_ALARM,
        GSTATE_TAMPERING = GLOBAL_STATE_TAMPER, GSTATE_SHORT = GLOBAL_STATE_ZST_FAIL, GSTATE_ISOLATION = GLOBAL_STATE_ISOLATE,
        GS_SECURE = GLOBAL_STATE_NONE, GS_ALARM = GLOBAL_STATE_ALARM, GS_MASK = GLOBAL_STATE_MASK, GS_UNSEAL = GLOBAL_STATE_ORIENT,
        GS_FAULT = GLOBAL_STATE_FAULT, GS_STATE_5 = GLOBAL_STATE_RANGE, GS_STATE_6 = GLOBAL_STATE_TAMPERL, GS_PULSE = GLOBAL_STATE_TAMPERH,
        GS_TAMPER = GLOBAL_STATE_TAMPER, GS_ZONE_SHORT = GLOBAL_STATE_ZST_FAIL, GS_OMIT = GLOBAL_STATE_LOW_BATT, GS_CUT = GLOBAL_STATE_CRYPT_FAIL,
        GS_SHORT = GLOBAL_STATE_POLL_FAIL, GS_SOAKING = GLOBAL_STATE_SOAKING, GS_SOAK_FAIL = GLOBAL_STATE_SOAK_FAIL, GS_ISOLATED = GLOBAL_STATE_ISOLATE,
        // Overridden input states by local state number; overridden open is the last state.
        INPUT_STATE_OVERRIDDEN_0 = 0, INPUT_STATE_OVERRIDDEN_1, INPUT_STATE_OVERRIDDEN_2, INPUT_STATE_OVERRIDDEN_3, INPUT_STATE_OVERRIDDEN_4,
        INPUT_STATE_OVERRIDDEN_5, INPUT_STATE_OVERRIDDEN_6, INPUT_STATE_OVERRIDDEN_7, INPUT_STATE_OVERRIDDEN_8, INPUT_STATE_OVERRIDDEN_9,
        INPUT_STATE_OVERRIDDEN_10, INPUT_STATE_OVERRIDDEN_11, INPUT_STATE_OVERRIDDEN_12, INPUT_STATE_OVERRIDDEN_13, INPUT_STATE_OVERRIDDEN_14,
        INPUT_STATE_OVERRIDDEN_15, INPUT_STATE_OVERRIDDEN_OPEN
    }
}
