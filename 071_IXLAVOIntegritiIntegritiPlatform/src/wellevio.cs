/*
 * Holds sizes, limits, entry counts, timeouts and serial framing bytes for WELLEVIO packets and
 * streams as uint enum constants. Several values are tied by arithmetic across enums. Some names
 * recur with other values in separate enums, such as IRR_LOW and IRR_HIGH in wellevio__MAXs and
 * wellevio__MAX2s, or WELLEVIO_MAX in DATAs and PADDINGs, so a member must be read with its type.
 */
#pragma warning disable warnings


namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum wellevio__BYTESs : uint
    {
        /// <summary>
        /// 988 = WELLEVIO_MAX (1016) − STREAM_MIN_PKT (28), and it matches
        /// WELLEVIO_BIG_STATUS_MAX_ARRAY.
        /// </summary>
        MAX_STREAM_STATUS = 988,
        MAX_STREAM_ALOG = 988,
        MAX_STREAM_MODULE = 988,
    }
    public enum wellevio__DATAs : uint
    {
        WELLEVIO_MAX = 1016,
        /// <summary>
        /// 976 + OVERHEAD.WELLEVIO_FAT16 (40) = 1016, which is WELLEVIO_MAX.
        /// </summary>
        MAX_FAT16 = 976,
    }
    public enum wellevio__ENTRIESs : uint
    {
        MAX_DIRECTORY = 84,
        MAX_CRC = 56,
        MAX_REVIEW = 25,
        MAX_REVIEW2 = 4,
        MAX_REVIEW_RLE = 4,
        MIN_REVIEW = 1,
        MIN_REVIEW2 = 1,
    }
    public enum wellevio__ITEMSs : uint
    {
        WELLEVIO_BIG_STATUS_MODULE_NUM = 4,
        WELLEVIO_BIG_STATUS_SIM_NUM = 30,
        WELLEVIO_BIG_STATUS_LIFT_NUM = 14,
        WELLEVIO_BIG_STATUS_OSDP_NUM = 5,
        WELLEVIO_BIG_STATUS_UEK_NUM = 1,
        /// <summary>
        /// 123 items × STREAM_MIN_ITEM (8) = 984 bytes, which fits in the 988 bytes of
        /// wellevio__BYTESs.MAX_STREAM_STATUS; 124 items would need 992.
        /// </summary>
        MAX_STREAM_STATUS = 123,
        MAX_STREAM_ALOG = 20,
        MAX_STREAM_MODULE = 11,
    }
    public enum wellevio__MAX2s : uint
    {
        IRR_LOW = 1,
        IRR_HIGH = 3,
    }
    public enum wellevio__MAXs : uint
    {
        WELLEVIO_CHANNEL = 6,
        /// <summary>
        /// FT and the limits in wellevio__MODULEs repeat globals__MAXs._FT and globals__MODULEs.
        /// Each enum is its own type, so changing one does not change the other.
        /// </summary>
        FT = 124,
        IRR_LOW = 8,
        IRR_HIGH = 17,
        DRIVES = 9,
    }
    public enum wellevio__MODULEs : uint
    {
        MAX_UNIBUS_PER = 6,
        MAX_OSDP_DEVICE_PER = 16,
    }
    public enum wellevio__OVERHEADs : uint
    {
        RLE_DATA = 8,
        NORLE_DATA = 8,
        STREAM_STATUS = 20,
        WELLEVIO_BIG_STATUS = 20,
        WELLEVIO_FAT16 = 40,
    }
    public enum wellevio__PADDINGs : uint
    {
        WELLEVIO_MIN = 4,
        WELLEVIO_MAX = 16,
    }
    public enum wellevio__PKTs : uint
    {
        MIN_REVIEW_SUB = 48,
        MIN_REVIEW2_SUB = 224,
        MIN_REVIEW_RLE_SUB = 232,
    }
    public enum wellevio__SESSIONSs : uint
    {
        WELLEVIO_MAX_PRO = 1,
        WELLEVIO_MAX_CS = 1,
        WELLEVIO_MAX_UTIL = 1,
    }
    public enum wellevio__SIZEs : uint
    {
        MAX_WELLEVIO_PKT = 1048,
        WELLEVIO_MIN_SUB = 8,
        MIN_WELLEVIO_PKT = 24,
        /// <summary>
        /// 16768 = 16 × MAX_WELLEVIO_PKT (1048), so each buffer holds sixteen maximum-size packets.
        /// </summary>
        WELLEVIO_MAIN_TX_BUFFER = 16768,
        WELLEVIO_MAIN_RX_BUFFER = 16768,
        WELLEVIO_CHA_BUFFER = 16768,
        WELLEVIO_KEY = 16,
        WELLEVIO_UNENCRYPTED_HEADER = 8,
        PADDING = 12,
        /// <summary>
        /// MAX_CRC (56) entries of 9 bytes take 504 bytes.
        /// </summary>
        CRC_ENTRY = 9,
        WELLEVIO_SIM_DETAIL = 5,
        WELLEVIO_BIG_STATUS_MAX_ARRAY = 988,
        STREAM_MIN_ITEM = 8,
        /// <summary>
        /// 28 = wellevio__OVERHEADs.STREAM_STATUS (20) + STREAM_MIN_ITEM (8).
        /// </summary>
        STREAM_MIN_PKT = 28,
        BIG_STREAM_MIN_PKT = 252,
        BIG_STREAM_MAX_PKT = 1000,
        MAX_REVIEW_TEXT = 176,
    }
    public enum wellevio_serial__BYTEs : uint
    {
        /// <summary>
        /// 126 is 0x7E, 125 is 0x7D, and WELLEVIO_SERIAL_TRANSLATE (32) is 0x20.
        /// </summary>
        WELLEVIO_SERIAL_SENTINEL = 126,
        WELLEVIO_SERIAL_ESCAPE = 125,
        WELLEVIO_SERIAL_TRANSLATE = 32,
    }
    public enum wellevio_serial__OFFSETs : uint
    {
        /// <summary>
        /// These are adjacent byte positions, with the low CRC byte at 6 ahead of the high one at
        /// 7.
        /// </summary>
        WELLEVIO_SERIAL_CRCLOW = 6,
        WELLEVIO_SERIAL_CRCHIGH = 7,
    }
    public enum wellevio_serial__TIMEOUTs : uint
    {
        WELLEVIO_SERIAL_ACK = 5000,
        WELLEVIO_SERIAL_CONNECT = 2000,
    }
}
