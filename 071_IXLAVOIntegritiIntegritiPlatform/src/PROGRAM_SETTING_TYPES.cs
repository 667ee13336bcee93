namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    // Setting types of the programming records (tones, modes, cache times, ...). The model translator
    // converts them to and from the database's enums by value, so no members are named here.

    public enum AREA_ARMING_T : byte { }
    public enum AREA_LOCK_CONTROL_T : byte { }
    public enum AREA_SIREN_MODE_T : byte { }
    public enum BT_DAY : byte { }
    public enum CACHE_TIME_T : byte { }
    public enum COMPARE_ACTION_T : byte { }
    public enum COUNTRY_T : byte { }
    public enum CTYPE_TABLE_T : byte { }
    public enum DIARY_REPEAT_FREQ_T : byte { }
    public enum DOOR_OFFLINE_T : byte { }
    public enum DOOR_TYPE_T : byte { }
    public enum EMS_TYPE_T : byte { }
    public enum EN_PIN_T : byte { }
    public enum GT_IDLE_DISPLAY_T : byte { }
    public enum GT_LED_MODE_T : byte { }
    public enum IFACE_STYLE_T : byte { }
    public enum LIFT_MODE_T : byte { }
    public enum LOCKER_MODE_T : byte { }
    public enum LT_ARROW_MODE_T : byte { }
    public enum LT_IDLE_DISPLAY_T : byte { }
    public enum LT_LED_PROG_T : byte { }
    public enum SIA_REPORT_TYPES_T : byte { }
    public enum SIREN_TONE_T : byte { }
    public enum CTYPE_T : byte { }
    public enum ACCESS_MODE_T : byte { }
    public enum CTASK_REVIEW_TYPE_T : byte { }
}
