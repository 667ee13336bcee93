/*
 * Holds character codes, per-LAN counts for TS, FR_MOD flash record layouts and buffer sizes as
 * uint enum constants.
 */
#pragma warning disable warnings


namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum lantypes__CHARs : uint
    {
        HT = 9,
        NULL = 0,
        SS = 4,
        BELL = 7,
        LF = 10,
        CLEAR = 12,
        SOB = 14,
        FS = 15,
        /// <summary>
        /// This equals FS (15), the highest code below 128 in this enum, while LITEON and LITEOFF
        /// sit above 127.
        /// </summary>
        MAX_LCD_CONTROL = 15,
        LITEON = 129,
        LITEOFF = 128,
    }
    public enum lantypes__CONFIGs : uint
    {
        TS_NUM_AREAS_PER_LAN = 3,
        TS_NUM_DOORS_PER_LAN = 25,
        TS_NUM_INPUTS_PER_LAN = 5,
        TS_NUM_OUTPUTS_PER_LAN = 5,
        TS_NUM_AREA_INPUTS_PER_LAN = 4,
        TS_NUM_NAME_CHARS_PER_LAN = 18,
        TS_NUM_MODULES_PER_LAN = 8,
    }
    /// <summary>
    /// Each count times its record size in lantypes__SIZEs fits in FR_MOD_FLASH_SECTOR_DATA (4080).
    /// PINS 408 × 10, HOLIDAY 340 × 12, DOOR 255 × 16 and CFORMAT 204 × 20 fill it exactly, while
    /// USER 90 × 45 = 4050 and TPERIOD 35 × 116 = 4060 leave 30 and 20 bytes.
    /// </summary>
    public enum lantypes__RECORDSs : uint
    {
        FR_MOD_USER_SECTOR = 90,
        FR_MOD_PINS_SECTOR = 408,
        FR_MOD_HOLIDAY_SECTOR = 340,
        FR_MOD_TPERIOD_SECTOR = 35,
        FR_MOD_DOOR_SECTOR = 255,
        FR_MOD_CFORMAT_SECTOR = 204,
    }
    public enum lantypes__SIZEs : uint
    {
        TS_ENCRYPTED_BUFFER = 16,
        TS_PIN_DATA = 5,
        TS_CONTROL_RANDOM = 4,
        LAN_CMD_DATA = 26,
        /// <summary>
        /// 4096 = FR_MOD_FLASH_SECTOR_HDR (16) + FR_MOD_FLASH_SECTOR_DATA (4080).
        /// </summary>
        FR_MOD_FLASH_SECTOR = 4096,
        FR_MOD_FLASH_SECTOR_HDR = 16,
        FR_MOD_FLASH_SECTOR_DATA = 4080,
        FR_MOD_USER_RECORD = 45,
        FR_MOD_PINS_RECORD = 10,
        FR_MOD_HOLIDAY_RECORD = 12,
        FR_MOD_TPERIOD_RECORD = 116,
        FR_MOD_DOOR_RECORD = 16,
        FR_MOD_CFORMAT_RECORD = 20,
    }
}
