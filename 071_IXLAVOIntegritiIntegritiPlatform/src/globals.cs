/*
 * Defines uint-backed enums of named constants, most of them process IDs: every member named PID
 * or PID_... holds a whole multiple of 65536, for example 74579968 = 1138 × 65536, so its low 16
 * bits are zero and it fits the high half split out by globals__MASKs. A few enums mix sizes and
 * limits in with the IDs. The same member name recurs in many enums with different values,
 * PID_WELLEVIO being one, so a member is only pinned down by its enum type. Nothing here holds
 * state or needs calls in any order.
 */
#pragma warning disable warnings


namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum globals__ACKAREALATCHs : uint
    {
        /// <summary>
        /// The PID_GT members of globals__ACKAREALATCHs, globals__ACKINPUTLATCHs,
        /// globals__GETINPUTLATCHs and globals__SOAKs are 1138 to 1141 × 65536, so their numbers
        /// stay apart even though their names match.
        /// </summary>
        PID_GT = 74579968,
        PID_DY = 77922304,
    }
    public enum globals__ACKINPUTLATCHs : uint
    {
        PID_GT = 74645504,
        PID_DY = 78053376,
    }
    public enum globals__ACTIONs : uint
    {
        PID_ACT_SAVE = 269484032,
        PID_ACT_INITIATE_DOOR = 438173696,
        PID_WELLEVIO = 482344960,
    }
    public enum globals__ADMINs : uint
    {
        PID_INSIGHT = 19333120,
        PID_EMS = 22020096,
        PID_INTERCOM = 22085632,
        PID_EN32PIN = 22151168,
        PID_WELLEVIO = 479199232,
        PID_SKY = 654311424,
    }
    public enum globals__AVLs : uint
    {
        PID_SEARCH = 18874368,
        PID_INSERT = 18939904,
        PID_DELETE = 19005440,
        PID_TRAVERSE = 19070976,
        PID_PRINT = 19136512,
        PID_FFS = 118751232,
    }
    public enum globals__BUSYWAITs : uint
    {
        /// <summary>
        /// The PID_DEBUG members are the lowest IDs: 1 × 65536 in globals__DONEs, 2 in
        /// globals__PUTCHARs, 7 here, 8 in globals__REVIEWs and 18 in globals__HASHs, with
        /// globals__SENDs.PID_DEBUG_RS485 at 17.
        /// </summary>
        PID_DEBUG = 458752,
        PID_CT_PUTCHAR = 18415616,
        PID_SFLASH = 18481152,
        PID_SDCARD = 18546688,
        PID_LWIP = 19660800,
        PID_MDM_PUTCHAR = 20381696,
        PID_DB_WRITE = 134283264,
        PID_DB_DELETE = 134348800,
        PID_DB_ERASE = 134414336,
        PID_DB = 134479872,
        PID_DB_READ = 134545408,
        PID_DB_EXISTS = 134610944,
        PID_MDM_PUTS = 329252864,
    }
    public enum globals__CARDPINACCESSs : uint
    {
        PID_LA = 33882112,
        PID_RR = 75694080,
    }
    public enum globals__CHECKTRIGGERs : uint
    {
        PID_GSM = 21233664,
        PID_SECTEL = 21626880,
    }
    public enum globals__CHECKs : uint
    {
        PID_CT = 17104896,
        PID_FW = 20185088,
    }
    public enum globals__CMDs : uint
    {
        PID_FFS = 20054016,
        PID_MDM_PUT = 322961408,
    }
    public enum globals__COMMONs : uint
    {
        PID_LP = 16842752,
        PID_COMM = 18153472,
        PID = 22282240,
    }
    public enum globals__CONFIGs : uint
    {
        PID_UA = 22347776,
        PID_FFS_DEFAULT = 117637120,
        PID_FFS_LOAD = 118358016,
    }
    public enum globals__CRCs : uint
    {
        PID_FR_PROCESS = 76677120,
        PID_FFS = 118882304,
    }
    public enum globals__DATAs : uint
    {
        /// <summary>
        /// This value (884) is globals__SIZEs.DB_MAX_RECORD (896) minus DB_RECORD_HDR (12), so the
        /// two members share a name but differ by one header.
        /// </summary>
        DB_MAX_RECORD = 884,
        PID_LP_FIND = 51183616,
    }
    public enum globals__DBs : uint
    {
        PID_FFS_RECOVER = 117571584,
        PID_FFS_RECOVER_CONFIG_DEFAULT = 117702656,
        PID_FFS_DEFAULT_CONFIG = 118489088,
        /// <summary>
        /// 134217728 = 2048 × 65536. The DB IDs in globals__BUSYWAITs (2049–2054),
        /// globals__SEARCHs.PID_DB (2055) and globals__INPUTs.PID_DB_DEFAULT (2059), each times
        /// 65536, sit just above it.
        /// </summary>
        PID = 134217728,
    }
    public enum globals__DECRYPTs : uint
    {
        PID_WELLEVIO = 478150656,
        PID_SKY = 654442496,
    }
    public enum globals__DELTAs : uint
    {
        PID_MACRO_PARSE = 571473920,
        PID_MACRO_EXE = 572522496,
        PID_MACRO_REP = 580911104,
    }
    public enum globals__DIRECTORYs : uint
    {
        PID_MC_DEFAULT = 118226944,
        PID_MC_LOAD = 118292480,
    }
    public enum globals__DONEs : uint
    {
        PID_DEBUG = 65536,
        PID_MACRO_PARSE = 576716800,
        PID_MACRO_REP = 581959680,
    }
    public enum globals__ENCRYPTs : uint
    {
        PID_LP = 53477376,
        PID_WELLEVIO = 477102080,
        PID_SKY = 654376960,
    }
    public enum globals__ERRORs : uint
    {
        PID_MACRO_PARSE = 577765376,
        PID_HTTP = 588251136,
    }
    public enum globals__ERRs : uint
    {
        PID_MACRO_PROCESSOR = 583008256,
        PID_MACRO_PROCEDURE = 584056832,
    }
    public enum globals__FILEs : uint
    {
        PID_FFS_NEW_DATABASE = 118095872,
        PID_JRNL_CREATE = 118161408,
        PID_FFS_LOAD_DB_FROM = 118423552,
        PID_LOAD_DB = 118620160,
        PID_HTTP_FIND = 592445440,
    }
    public enum globals__FILLs : uint
    {
        PID_LT = 70057984,
        PID_LT_EDIT = 71303168,
    }
    public enum globals__GETINPUTLATCHs : uint
    {
        PID_GT = 74711040,
        PID_DY = 77987840,
    }
    public enum globals__HASHs : uint
    {
        PID_DEBUG = 1179648,
        PID_FFS = 118685696,
    }
    public enum globals__INITs : uint
    {
        PID_UA = 18808832,
        PID_LT = 69664768,
        PID_DY = 78249984,
        DY_LOCKER = 80936960,
        PID_FFS = 117506048,
        PID_MDM = 324009984,
        PID_READER = 385941504,
        PID_MACRO = 579862528,
    }
    public enum globals__INPUTs : uint
    {
        PID_IN_NEXT = 84541440,
        PID_DB_DEFAULT = 134938624,
        PID_BACK_SLOW = 638648320,
    }
    public enum globals__LANBCASTs : uint
    {
        PID_LB = 54525952,
        PID = 336855040,
    }
    public enum globals__LCDs : uint
    {
        PID_LT_DISP = 69206016,
        PID_LT_EDIT = 69599232,
    }
    public enum globals__LOADREXPARAMETERs : uint
    {
        PID_RR = 76021760,
        PID_FR = 76611584,
    }
    public enum globals__LOGONs : uint
    {
        PID_LT = 70189056,
        PID_TT = 73531392,
        PID_GT = 74448896,
    }
    /// <summary>
    /// PID_ID is 0xFFFF0000 and PID_ERROR is 0x0000FFFF, which split a uint into its high and low
    /// 16 bits. For any PID here, pid &amp; PID_ID gives the PID back and pid &amp; PID_ERROR gives
    /// 0. PID_ID is larger than int.MaxValue, so this enum needs the uint base type.
    /// </summary>
    public enum globals__MASKs : uint
    {
        PID_ID = 4294901760,
        PID_ERROR = 65535,
    }
    public enum globals__MAXs : uint
    {
        STRING = 256,
        RV_STRING = 128,
        RV_HEADER_TEXT = 48,
        /// <summary>
        /// This is 124, the same as wellevio__MAXs.FT. The two are separate enum types, so changing
        /// one leaves the other unchanged.
        /// </summary>
        _FT = 124,
    }
    /// <summary>
    /// Holds two per-module limits, equal to those in wellevio__MODULEs, beside module IDs. The IDs
    /// run from PID_LT (897 × 65536) to PID_ET (917 × 65536) in steps of 65536, skipping 901 and
    /// 909–911.
    /// </summary>
    public enum globals__MODULEs : uint
    {
        MAX_UNIBUS_PER = 6,
        MAX_OSDP_DEVICE_PER = 16,
        PID_LT = 58785792,
        PID_TT = 58851328,
        PID_BE = 58916864,
        PID_RR = 58982400,
        PID_ME = 59113472,
        PID_SE = 59179008,
        PID_IR = 59244544,
        PID_AM = 59310080,
        PID_EE = 59375616,
        PID_PM = 59441152,
        PID_RF = 59506688,
        PID_GT = 59768832,
        PID_ZE = 59834368,
        PID_TR = 59899904,
        PID_FR = 59965440,
        PID_RE = 60030976,
        PID_ET = 60096512,
    }
    public enum globals__PAUSEs : uint
    {
        PID_HTTP_TX = 591396864,
        PID_CGI = 605028352,
    }
    public enum globals__PINACCESSs : uint
    {
        PID_LT = 69795840,
        PID_RR = 75759616,
    }
    public enum globals__PINSs : uint
    {
        EN_NUMBER = 32,
        EN_DEFINED = 16,
    }
    public enum globals__PUTCHARs : uint
    {
        PID_DEBUG = 131072,
        PID_UA = 16973824,
    }
    public enum globals__QUEUEs : uint
    {
        PID_RV = 151060480,
        PID_ACTION = 438108160,
        PID_FFS = 622854144,
    }
    public enum globals__READs : uint
    {
        /// <summary>
        /// globals__READs, globals__WRITEs and globals__WAITs give PID_NVRAM the consecutive IDs
        /// 3584, 3585 and 3586 × 65536.
        /// </summary>
        PID_NVRAM = 234881024,
        PID_WELLEVIO = 480247808,
    }
    public enum globals__REPORTINGs : uint
    {
        PID_CT_PEER = 22675456,
        PID_CT_ALARM = 24182784,
    }
    public enum globals__REQUESTs : uint
    {
        PID_HTTP_NO = 589299712,
        PID_HTTP = 593494016,
    }
    public enum globals__RETURNUSERQPAIRs : uint
    {
        PID_LP = 52887552,
        PID_DY = 78184448,
    }
    public enum globals__REVIEWs : uint
    {
        PID_DEBUG = 524288,
        PID_WELLEVIO = 483393536,
        PID_CGI = 605093888,
    }
    public enum globals__REXACCESSs : uint
    {
        PID_LT = 69861376,
        PID_RR = 75497472,
    }
    public enum globals__RVs : uint
    {
        /// <summary>
        /// This is 2304 × 65536, and globals__QUEUEs.PID_RV is the next ID at 2305 × 65536.
        /// </summary>
        PID = 150994944,
        PID_WELLEVIO_CHECK = 486539264,
    }
    public enum globals__SAVEAUXs : uint
    {
        PID_LP = 50724864,
        PID_LT = 69926912,
    }
    public enum globals__SEARCHs : uint
    {
        PID_DG = 19464192,
        PID_BRUTE = 20316160,
        PID_DB = 134676480,
    }
    public enum globals__SENDs : uint
    {
        PID_DEBUG_RS485 = 1114112,
        PID_SPI = 362283008,
    }
    public enum globals__SIZEs : uint
    {
        PANEL_SN = 8,
        PANEL_HWARE = 8,
        AES_BLOCK = 16,
        AES128_KEY = 16,
        /// <summary>
        /// 176 = 11 × AES_BLOCK (16), which is the eleven 16-byte round keys an AES-128 key
        /// schedule produces.
        /// </summary>
        AES128_EXPANDED_KEY = 176,
        DB_RECORD_HDR = 12,
        DB_MAX_RECORD = 896,
    }
    public enum globals__SOAKs : uint
    {
        PID_LT = 71696384,
        PID_GT = 74776576,
    }
    public enum globals__STARTUPs : uint
    {
        PID = 17170432,
        PID_MACRO = 570490880,
        PID_BASK = 640679936,
    }
    public enum globals__TURNONAREASs : uint
    {
        PID_LT = 70254592,
        PID_IA = 94044160,
    }
    public enum globals__TYPESs : uint
    {
        /// <summary>
        /// 255 is the largest value one byte can hold.
        /// </summary>
        STRUCT_NUM = 255,
        NUM_LAN_MOD = 32,
    }
    public enum globals__UNIBUSs : uint
    {
        PID_CM = 20774912,
        PID = 369098752,
    }
    public enum globals__USERSs : uint
    {
        PID_BAK_TRAVERSE = 336723968,
        PID_BAK_CHECK_EXTENDED = 336986112,
    }
    public enum globals__WAITs : uint
    {
        PID_NVRAM = 235012096,
        PID_HTTP_LWIP = 587202560,
    }
    public enum globals__WRITEs : uint
    {
        PID_GSM_DB = 23199744,
        PID_NVRAM = 234946560,
        PID_WELLEVIO = 481296384,
    }
}
