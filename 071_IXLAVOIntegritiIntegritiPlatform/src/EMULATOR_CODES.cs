namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Values named by the emulator (006) and the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum AREA_ACTION_TYPE_T : byte
    {
        HOME_24H,
        NORMAL,
    }

    /// <summary>
    /// Values named by the emulator (006) and the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum AUX_CONTROL_T : byte
    {
        AUX_CLEAR,
        AUX_CONTROL_ACTIVATE,
        AUX_CONTROL_ALREADY_OFF,
        AUX_CONTROL_ALREADY_ON,
        AUX_CONTROL_DEACTIVATE,
        AUX_CONTROL_LOCK,
        AUX_CONTROL_NORMALISE,
        AUX_CONTROL_OFF,
        AUX_CONTROL_ON,
        AUX_CONTROL_PULSE,
        AUX_CONTROL_TIMED_OFF,
        AUX_CONTROL_TIMED_ON,
        AUX_CONTROL_TIMED_TOGGLE,
        AUX_CONTROL_UNLOCK,
        AUX_CONTROL_VERIFY_AUXILIARY,
        AUX_CONTROL_VERIFY_COMMAND_MODULE_TAMPER,
        AUX_CONTROL_VERIFY_EXPANDER_OUTPUT,
        AUX_CONTROL_VERIFY_EXPANDER_TAMPER,
        AUX_CONTROL_VERIFY_INPUT,
        AUX_CONTROL_VERIFY_SIREN,
        AUX_CONTROL_VERIFY_SOUNDER,
        AUX_NORMAL,
        AUX_TIMED,
        OFF,
        RESTORE,
        TIMED,
    }

    /// <summary>
    /// Values named by the emulator (006) and the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum CTYPE_T : byte
    {
        CTYPE_BACNET,
        CTYPE_BACNET_E,
        CTYPE_CECP_SIO,
        CTYPE_CECP_SIO_2,
        CTYPE_CECP_SIO_3,
        CTYPE_CECP_SIO_4,
        CTYPE_CECP_SIO_5,
        CTYPE_CECP_SIO_6,
        CTYPE_EIP_ACTIVE,
        CTYPE_EIP_CLIENT,
        CTYPE_EIP_PASS,
        CTYPE_EIP_SERVER,
        CTYPE_IDP,
        CTYPE_MODBUS_IP,
        CTYPE_NONE,
        CTYPE_PAC,
        CTYPE_SFONE_ANSWER,
        CTYPE_SFONE_DIAL,
        CTYPE_SIP_CLIENT,
        CT_INSIGHT,
    }

    /// <summary>
    /// Values named by the emulator (006) and the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum DOOR_DEVICES_T : byte
    {
        DEV_TYPE_IR,
        DEV_TYPE_TR,
        DOOREXDUALDROP,
    }

    /// <summary>
    /// Values named by the emulator (006) and the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum DOOR_REVIEW_GENRE_T : byte
    {
        EXPECTED,
        RV_DOOR_LOCAL,
        RV_DOOR_SECURE,
        RV_DOOR_UNLOCK,
    }

    /// <summary>
    /// Values named by the emulator (006) and the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum DOOR_REVIEW_T : byte
    {
        DOOR_REVIEW_ALREADY_LOCKED,
        DOOR_REVIEW_ALREADY_LOCKED_TIMED,
        DOOR_REVIEW_ALREADY_UNLOCKED,
        DOOR_REVIEW_ALREADY_UNLOCKED_TIMED,
        DOOR_REVIEW_LOCK_TIMED,
        DOOR_REVIEW_NORMAL_LOCK,
        DOOR_REVIEW_NORMAL_OPEN,
        DOOR_REVIEW_NORMAL_UNLOCK,
        DOOR_REVIEW_NORM_OPEN_CLOSED,
        DOOR_REVIEW_UNLOCK_TIMED,
        DR_ACCESS_GRANT,
        DR_ANYPASS_ENTRY,
        DR_ANYPASS_EXIT,
        DR_ANYPASS_PORTAL,
        DR_ENTRY_SECURE,
        DR_EXIT_SECURE,
        DR_PORTAL_LOCAL,
        DR_PORTAL_SECURE,
        DR_REJECTION_NO_ACCESS,
        DR_STATE_RESET,
        DR_WIEG_CODEN_WEB_ACTIVATE,
        DR_WIEG_CODEN_WEB_DEACTIVATE,
        DR_WIEG_CODEN_WEB_LOCK_OVERRIDE_OFF,
        DR_WIEG_CODEN_WEB_LOCK_OVERRIDE_ON,
        DR_WIEG_KEYPAD_ACTIVATE,
        DR_WIEG_KEYPAD_DEACTIVATE,
        DR_WIEG_KEYPAD_LOCK_OVERRIDE_OFF,
        DR_WIEG_KEYPAD_LOCK_OVERRIDE_ON,
        RV_DOOR_AUX_OUTPUT_ON,
        RV_DOOR_ENTRY_DOUR_TIMEOUT,
        RV_DOOR_ENTRY_GRANT,
        RV_DOOR_ENTRY_RTT_TIMEOUT,
        RV_DOOR_ENTRY_WKT_TIMEOUT,
        RV_DOOR_EXIT_DOUR_TIMEOUT,
        RV_DOOR_EXIT_GRANT,
        RV_DOOR_EXIT_RTT_TIMEOUT,
        RV_DOOR_EX_INPUT_ACTIVE,
        RV_DOOR_EX_INPUT_INACTIVE,
        RV_DOOR_FORCE_ALARM,
        RV_DOOR_FORCE_ALARM_RST,
        RV_DOOR_FRZ_INPUT_ACTIVE,
        RV_DOOR_FRZ_INPUT_INACTIVE,
        RV_DOOR_IN_INPUT_ACTIVE,
        RV_DOOR_IN_INPUT_INACTIVE,
        RV_DOOR_LATENT_ALARM,
        RV_DOOR_LATENT_ALARM_RST,
        RV_DOOR_LIFT_MODECHANGE,
        RV_DOOR_MODECHANGE,
    }

    /// <summary>
    /// Values named by the emulator (006) and the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum DOOR_STATE_T : byte
    {
        DOOR_ACCESS,
        DOOR_CLOSED,
        DOOR_OPEN,
        DOOR_OVERRIDE,
        DOOR_STATE_LOCKED,
        DOOR_STATE_LOCKED_TIMED,
        DOOR_STATE_UNLOCKED,
        DOOR_STATE_UNLOCKED_TIMED,
        DS_CLOSEDLOCK,
        DS_FORCED,
        DS_OPEN,
        e_DS_CLOSE_ALLOW,
        e_DS_NORMAL_ALLOW,
    }

    /// <summary>
    /// Values named by the emulator (006) and the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum PROINP_MSG_T : byte
    {
        PROINP_MSG_TYPE,
    }

    /// <summary>
    /// Values named by the emulator (006) and the review handlers (031); their numbering is not pinned by any caller.
    /// </summary>
    public enum RV_INPUT_CHG_T : byte
    {
        RV_INPUT_CHANGED,
        RV_INPUT_RESTORED,
    }
}
