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
        GLOBAL_STATE_NUMBER         // This value is using in the source code to group states. Do not add values after this
    }
}
