namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// User status/function bits of USERP_T.m_usf (031's user writer ORs them in, its reader tests them).
    /// Numbered one bit each in the order the writer sets them.
    /// </summary>
    public enum US_T : uint
    {
        US_CANT_CHANGE_PIN_BIT = 1u << 0,
        US_PIN_REVERSED_BIT = 1u << 1,
        US_PIN_STAFF_OVERRIDE_BIT = 1u << 2,
        US_ENFORCE_APB_RESET_BIT = 1u << 3,
        US_ENFORCE_STAT_BIT = 1u << 4,
        US_ALARM_SUPPRESSION_BIT = 1u << 5,
        US_CANNOT_LOGIN_BIT = 1u << 6,
        US_USER_IS_LOCATION_DEFINER_BIT = 1u << 7,
        US_DISABLED_BIT = 1u << 8,
        US_IS_EMPLOYEE = 1u << 9,
        US_DISABLE_MAX_CRED_CHECK_BIT = 1u << 10,
        US_UNLIMITED_ACCESS_FLAG = 1u << 11
    }

    /// <summary>
    /// Extra credential types of a door's alternate credential mode (m_extra_cred_types); the door-type reader
    /// counts the leading factors as this value plus one.
    /// </summary>
    public enum AccessExtraCredTypes : byte
    {
        NoExtraCredentialsApply = 0,
        ExtraCredentialsApply = 1,
        AllCredentialsRequired = 2
    }
}
