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
    public enum ACCESS_MODE_T : byte { }
    public enum CTASK_REVIEW_TYPE_T : byte { }
    public enum ACCESS_BUTTON_T : byte { }
    public enum ACCESS_PASSBACK_T : byte { }
    public enum ALGORITHM_TABLE_T : byte { }
    public enum AUTOP_FLAGS_T : byte { }
    public enum BAUD_RATES_T : byte { }
    public enum BRAROZO_FORMAT_T : byte { }
    public enum CBUS_LIGHTING_RAMP_T : byte { }
    public enum CBUS_LIGHTING_T : byte { }
    public enum CENTITY_OPERATOR_T : byte { }
    public enum CHANNELS_T : byte { }
    public enum CID_MAP_T : byte { }
    public enum CTASK_ALARM_PROTOCOL_T : byte { }
    public enum DIGI_FORMAT_T : byte { }
    public enum DOOR_RELOCK_T : byte { }
    public enum EMS_MESSAGE_T : byte { }
    public enum FIREPANEL_TYPE_T : byte { }
    public enum ICOM_INTERFACE_TYPE_T : byte { }
    public enum MDM_TYPE_T : byte { }
    public enum MODBUS_ENTITY_T : byte { }
    public enum MODBUS_MODE_T : byte { }
    public enum MODBUS_VM_MAP_T : byte { }
    public enum OSDP_CRYPT_MODE_T : byte { }
    public enum RS232_DATA_BITS_T : byte { }
    public enum RS232_PARITY_T : byte { }
    public enum RTC_MONTHS_T : byte { }
    public enum RV_OPTIONS_BODY_FORMAT_T : byte { }
    public enum RV_OPTIONS_HEADER_FORMAT_T : byte { }
    public enum SIA_FORMAT_T : byte { }
    public enum SIA_L4_PROTOCOL_T : byte { }
    public enum SUNDAY_T : byte { }
    public enum TCP_MODE_T : byte { }
}
