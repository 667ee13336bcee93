using System;
using System.Linq;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    /// <summary>
    /// Numeric return and error codes shared with panel firmware. Values travel as raw numbers, so
    /// existing values must never change. Gaps in the numbering are left unassigned, and new codes
    /// need values that no other group uses.
    /// </summary>
    public enum GEN_RET_T : uint
    {
        // General
        RET_OK         = 0,
        /// <summary>
        /// Every nonzero value counts as a failure or another outcome. Callers that test for
        /// success should compare against RET_OK only.
        /// </summary>
        RET_ERR        = 1,
        RET_TIMEOUT    = 2,
        RET_BUSY       = 3,
        RET_FOUND      = 4,
        RET_NOT_FOUND  = 5,
        RET_CONTINUE   = 6,
        RET_DONE       = 7,
        /// <summary>
        /// The three comparison results 8, 9 and 10 are consecutive. Code may compute them from an
        /// offset, so none of them may be renumbered or separated.
        /// </summary>
        RET_GREATER_THAN = 8,
        RET_LESS_THAN    = 9,  // Must be consecutive.
        RET_EQUAL        = 10, // Must be consecutive.
        RET_NO_FUNCTION  = 11,
        RET_INVALID_CHANNEL = 12,
        RET_OVERRIDE     = 13,
        RET_PENDING      = 14,
        RET_AVAILABLE    = 15,
        RET_UNAVAILABLE  = 16,
        RET_NOT_OWNER     = 17,
        RET_ABORT         = 18,
        RET_USER_ABORT    = 19,
        RET_CONFIG_FAILED  = 20,
        RET_INVALID_FORMAT = 21,
        RET_PORT_NOT_SUPPORTED = 22,
        RET_READ_FAILED        = 23,
        RET_KEY_SHORTER  = 24,
        RET_KEY_LONGER   = 25,
        RET_RELOAD       = 26,
        RET_NOCHANGE     = 27,
        RET_DIRTY        = 28,
        RET_INVALID      = 29,
        RET_ERASED       = 30,
        RET_INVALID_UART = 31,
        /// <summary>
        /// The value 32 is skipped here. It stays unused so that 33 keeps the meaning it already
        /// has.
        /// </summary>
        RET_USE_DEFAULT  = 33,
        RET_WRONG_MEMORY = 34,
        RET_DELETED      = 35,
        RET_EMPTY        = 36,
        RET_NO_FREE_RECORDS = 37,
        RET_NVRAM_SIZES     = 38,
        RET_NO_MODIFY       = 39,
        RET_NO_NAME_CHANGE  = 40,
        RET_UNLICENSED      = 41,
        RET_INITIAL         = 42,
        RET_OVERTIME        = 43,
        RET_NO_DATA         = 44,
        RET_0_RECORDS_IN_MEM_CONFIG = 45,
        RET_NO_LIFTS        = 48,
        RET_INVALID_FLOOR   = 49,
        RET_FLOOR_TOO_BIG   = 50,
        RET_BAD_BAUDRATE    = 51,
        RET_BAD_INDEX       = 52,
        /// <summary>
        /// The kiosk codes 53 and 54 are special results for a command flow. Callers act on them
        /// instead of treating them as errors.
        /// </summary>
        RET_RESEND          = 53,	/* Kiosk needs to resend the command. */
        RET_SEND_RESPONSE   = 54,	/* Special return from kiosk XDAT command. */


        // Decompression
        RET_DECOMPRESS_1 = 65,	/*Poison Pill */
        /// <summary>
        /// The decompressor reports its errors as the block 65 to 69. Each step of 1 matches the
        /// next failure reason shown beside it.
        /// </summary>
        RET_DECOMPRESS_2 = 66,	/*Version Error */
        RET_DECOMPRESS_3 = 67,	/*Window too big */
        RET_DECOMPRESS_4 = 68,	/*Window too small */
        RET_DECOMPRESS_5 = 69,	/*Checksum error */

        // Lantronix.C, A_4000.C
        // Laser_Post.C, A_Laser.C, B_Chas.C, B_Mem.C, B_Mem2.C, B_Print.C,
        // B_Uart.C, C_Active.C, C_Comand.C, C_Comman.C, C_Manage.C, C_Timer2.C,
        // C_Trap.C, software_messaging.c, uart.c, ua_internal_messages.c, C_LAN.c
        // Range: 257 - 260 (USER_GONE - INVALID_SIZE)
        RET_USER_GONE      = 0x101,
        /// <summary>
        /// This group starts at 0x101 (257). It stays above the byte range of the general codes
        /// that end at 69.
        /// </summary>
        RET_PRO_ONLY_RECORD = 0x102,
        RET_INVALID_FILE    = 0x103,
        RET_INVALID_SIZE    = 0x104,

        // C_Active.C, L_Manage.C, L_Manage2.C
        // Range: 271 - 301 (INDEX_ERROR - NEXT)
        RET_INDEX_ERROR  = 0x10F,
        RET_INDEX_COLLISION = 0x116,
        RET_PIN_LENGTH_ERROR_SHORT = 0x117,
        RET_ILLEGAL_EXTENDED= 0x118,
        RET_WRITE_TOO_LARGE = 0x119,
        RET_PIN_LENGTH_ERROR_LONG = 0x120,
        RET_ESC             = 0x122,
        RET_RECORD_NUMBER_INVALID = 0x124, // DISPLAY_SOB_VALUE
        /// <summary>
        /// RET_QUEUE_FULL is 0x125, which is 293 in decimal.
        /// </summary>
        RET_QUEUE_FULL            = 0x125, // Log queue is full
        RET_TIME_KEY              = 0x12A, // Last record is matched by time key
        RET_MORE_KEY              = 0x12B, // Another search is possible for narrow down
        RET_INVALID_STATE         = 0x12C, // State Error
        RET_NEXT                  = 0x12D,

        // CHANNEL_UART.C
        // Range: 512 - 512 (OVERFLOW_PENDING)
        RET_OVERFLOW_PENDING = 0x200,

        // UARTS.C
        // Range: 768 - 1105 (FIFO_FULL - MDM_RX_OVERFLOW)
        RET_FIFO_FULL   = 0x300,
        RET_FIFO_EMPTY  = 0x301,
        RET_UA_RANGE    = 0x400,
        RET_UA_OVERFLOW = 0x401,
        RET_UA_PARITY   = 0x402,
        RET_UA_FRAMING  = 0x403,
        RET_MDM_CMD_BUSY   = 0x450,
        RET_MDM_RX_OVERFLOW= 0x451,  // DO not move or renumber.
        
        // E_2000.C
        // Range: 1280 - 1288 (PE_ILLEGAL_ADDRESS - PE_MODULE_GOT_DEFAULT_KEY)
        PE_ILLEGAL_ADDRESS       = 0x500,
        PE_UNKNOWN_TYPE          = 0x501,
        PE_CVERS_ZERO            = 0x502,
        PE_MODULE_INVALID        = 0x503,
        PE_MODULE_MAC_FAIL       = 0x504,
        PE_MODULE_NONCE_FAIL     = 0x505,
        PE_MODULE_DISCARD        = 0x506,
        PE_MODULE_GOT_OLD_KEY    = 0x507,
        PE_MODULE_GOT_DEFAULT_KEY= 0x508,

        // ER_1000.C, ER_1200.C, KEYPAD_PROCESSOR.c
        // T4000 Firmware Errors
        // Range: 1536 - 1634 (ERROR_MODTYPE - ERROR_FW_FILE_INCOMPATIBLE )
        ERROR_MODTYPE	      =	0x600,	// no module for the board type specified
        ERROR_MODNUM	      =	0x601,	// module number out of range
        ERROR_MODINPUT	      =	0x602,	// invalid input command for module
        ERROR_SYSTYPE	      =	0x603,	// invalid system data type specified
        ERROR_NOCHG	      =	0x604,	// new entry same as old entry
        ERROR_ISTATE	      =	0x605,	// incorrect module state
        ERROR_MODGONE	      =	0x606,	// trying to write to unplugged module
        ERROR_MODBUSY	      =	0x607,	// Tyring to write to busy uart module
        ERROR_ADDRZERO	      = 0x608, 	// Writing a module of module address 0
        ERROR_GOTBUF	      = 0x609, 	// we havee a buffer, and don't need one
        ERROR_NOADDR	      = 0x60A, 	// We need a module address
        ERROR_MODAUX	      = 0x60B,	// Bad module aux number
        ERROR_NOMODULE        = 0x60C,	// No module for app at this addr
        ERROR_BADCMD	      = 0x60D,	// Bad ER1000 command byte
        ERROR_NOFUNC	      = 0x60E,	// No function defined for this command
        ERROR_TIMEOUT         = 0x60F,	// ER_1000 State machine timeout
        ERROR_PROSTART	      = 0x610,	// Error running startup funcs (DB level)
        ERROR_PROEND	      = 0x611,	// Error running setup funcs (DB level)
        ERROR_NOBUFF	      = 0x612,	// Couldn't find free message buffer
        ERROR_MODULEGONE      = 0x613,	// Module set to Disabled or purged
        ERROR_NOTLANTASK      = 0x614,	// lan_responce_task with no address
        ERROR_GOTLANTASK      = 0x615,	// we already have an extra task in the task queue
        ERROR_BADBUFNUM       = 0x616,	// Reserved message buffer not correct 
        ERROR_BADSIZE         = 0x617,	// expl_mes_resp_length out of range
        ERROR_INPUTQ_OFLOW    = 0x618,  // inputqueue overflow during suspension
        ERROR_BADINPUT        = 0x619,  // a message came on an input not possible 
        ERROR_BADAUX          = 0x61A,  // BAD AUX, CHA or LA number for location 
        ERROR_WRONG_BUTTON    = 0x61B,  // WIRED KEYP: NOT IMPLEMENTED BUTTON NUM 
        ERROR_TRAPSET         = 0x61C,  // Say no to Take Trap! (in maintenance) 
        ERROR_NO_LED_PATTERN  = 0x61D,  // no pattern for overflowed led at 0x1b
        ERROR_RECURSION       = 0x61E,  // recursion too deep in software config
        ERROR_SIREN_ENTITY    = 0x61F,  // bad siren entity
        ERROR_ILLEGAL_SWITCH  = 0x620,  // arm type choise outsine range(CHMSGT)
        /// <summary>
        /// This value describes a late reply from a module that arrives after a timeout. The
        /// comment marks it as ignored rather than treated as a failure.
        /// </summary>
        ERROR_WRONG_CONTEXT   = 0x621,  // Message come after a timeout, it's out of context. Just ignored it
                                        // When we sent a message to a io module and have requested a message back, but after
                                        // a timeout another state machine is started waiting for a slightly different telegram.
                                        // The second state machine timeout and will come here (when it is to late...).
        ERROR_WRONG_FUNCTION  = 0x622,  // no exception handling function for handling type found
        ERROR_BAD_CODE        = 0x623,  // attempt to arm area without proper code
        ERROR_ARM_AREA        = 0x624,  // other error when arming area
        ERROR_DISARM_AREA     = 0x625,  // other error when disarming area
        ERROR_TRAPCANCEL      = 0x626,  // cancel: da_trap_delay > da_task_data
        ERROR_NO_MSG          = 0x627,  // No messages in list. Just ignored it.
        ERROR_NO_AREA         = 0x628,
        ERROR_LOGIC_ERROR     = 0x629,
        ERROR_NO_QPAIR        = 0x62A,  // for responce 3 times when trap 
        ERROR_WDOG_PENDING    = 0x62B,  // awaiting wdog, so don't start another 
        ERROR_PKT_REJECTED    = 0x62C,  // packet rejected by ER_1000 message handler, return buffer: task need close. 
        ERROR_DY_GATHER       = 0x62D,  // we don't process dynamic stats and gather data, return buffer:  task need close .
        ERROR_ME_TRGREQ       = 0x62E,  // maintenance env. don't allow ER_1000 to send ext.req.out to mod,return buffer: task need close. 
        ERROR_INVALID_ACTION  = 0x62F,
        ERROR_GT_WRITE_TIMEOUT= 0x630,
        ERROR_BAD_PROG        = 0x631,  // background program internal inconsistency 
        ERROR_RDR_HEAD        = 0x632,  // Reader header is missing
        ERROR_WDOG_EXPIRED    = 0x633,  // Watchdog expired with droens excquired in a batch
        ERROR_BAD_EOL         = 0x634,  // Syntax error (user entered more stuff than expected)
        ERROR_STRING_OVERFLOW = 0x635,  // 2-line LCD have too long text in beep bit masks
        ERROR_LAN_NOT_IDLE    = 0x636,  // Lantronix off or not resetted yet and we tries a task
        ERROR_OVERFLOWED      = 0x637,  // Errorcodequeue overflow
        ERROR_SAVED_ERRORCODE = 0x638,  // Some errors from buffer done in popup in maintenance
        ERROR_BUFF_UNRESERVED = 0x639,  // Buffer sent with middleware have no reserved space on messego
        ERROR_BUFF_INUSE      = 0x63A,  // same buff twice in task
        ERROR_BAD_UNIBUS_SLOT = 0x63B,  // Unibus slot activated illegally, UNIBUS_SLOT_AVAILABLE is not defined for slot
        ERROR_ACTIONQ_OFLOW		= 0x63C, 	// action queue overflow in ER1000
        ERROR_REINIT_MODULE         = 0x63D,    // overload reset the module - just a normal reset consequence
        ERROR_INPUTQ_RESUMED        = 0x63E,    // inputqueue resumed during internal data loss
        ERROR_BAD_FILE_TYPE	        = 0x63F,	// FFS file stored under is corrupted both sector copies
        ERROR_UA_SFLASH_NO_FILESYSTEM=0x640,    // If found when mounting (file_format_problem(), ua_sflash.c)
        ERROR_UA_SFLASH_MOUNT_ERR   = 0x641,    // Mount error (file_format_problem(), ua_sflash.c)
        ERROR_UA_SFLASH_DRIVE_ERR   = 0x642,    // Drive error (file_format_problem(), ua_sflash.c)
        ERROR_UA_SFLASH_FORMATTING_ERR=0x643,   // Formatting failed (ua_sflash_format(), ua.fp.c)
        ERROR_FW_NODIR              = 0x650,
        ERROR_FW_FILE_EMPTY         = 0x651,
        ERROR_FW_FILE_OPEN_FAILED   = 0x652,
        ERROR_FW_FILE_READ_FAILED   = 0x653,
        ERROR_FW_FILE_CLOSE_FAILED  = 0x654,
        ERROR_FW_SFLASH_WRITE_ERR   = 0x655,
        ERROR_FW_SFLASH_ERASE_ERR   = 0x656,
        ERROR_FW_FILE_TOO_BIG       = 0x657,
        ERROR_FW_FILE_READ_ERR      = 0x658,
        ERROR_FW_FILE_HDR_INVALID   = 0x659,
        ERROR_FW_FILE_CRC_INVALID   = 0x65A,
        ERROR_FW_FILE_DB_VERSION_INVALID = 0x65B,
        ERROR_FW_DB_REF_TABLE_CHANGED    = 0x65C,
        ERROR_FW_SFLASH_TIMEOUT     = 0x65D,
        ERROR_FW_SFLASH_BATTEST     = 0x65E,
        ERROR_FW_FILE_NO_CRYPT      = 0x65F,
        ERROR_FW_FILE_BAD_LENGTH    = 0x660,
        ERROR_FW_FILE_CMAC_INVALID  = 0x661,
        ERROR_FW_FILE_INCOMPATIBLE  = 0x662,

        // ERROR_DB_*
        // Range: 1664 - 1677
        ERROR_DB_NOEDIT          = 0x680,  // Editing of a DB record failed (attempted edit)
        ERROR_DB_AVL_INSERT      = 0x681,  // Inserting a record into a AVL tree failed (duplicate record(s))
        ERROR_DB_HASH_INSERT     = 0x682,  // Inserting a record into a hashing scheme failed (duplicate record(s))
        ERROR_DB_AVL_DELETE      = 0x683,  // Deletion of a record in a AVL tree failed (none)
        ERROR_DB_HASH_DELETE     = 0x684,  // Deletion of a record in a hashing scheme failed (none)
        ERROR_DB_VERIFY          = 0x685,  // Record passed in for verification failed (failure)
        ERROR_DB_AVL_EXISTS      = 0x686,  // Verifying wether an instance of a record exists in a AVL tree failed (failure)
        ERROR_DB_HASH_EXISTS     = 0x687,  // Verifying wether an instance of a record exists in a hashing scheme failed (failure)
        ERROR_DB_WRITE           = 0x688,  // Writing a record failed (failure)
        ERROR_DB_READ            = 0x689,  // Reading a record failed (failure)
        ERROR_DB_INVALID_SUBTYPE = 0x68A,  // The DB subtype is invalid
        ERROR_DB_DEL_INDEXED     = 0x68B,  // The hash index for the record passed in for deletion, is invalid or no instance of like record is found
        ERROR_DB_KEY_VAL_COMPARE = 0x68C,  // Passing in a key for comparison was no comparable (failure)
        ERROR_DB_VAL_VAL_COMPARE = 0x68D,  // Passing in a record for comparison record was no comparable (failure)

        /* avl errors */
        ERROR_AVL_NO_NODES		=	0x700, // Node pool running out of nodes to fill
        ERROR_AVL_INS_COMPARE	=	0x701, // Not possible to do a factual comparion key/val onsert
        ERROR_AVL_EXISTS			=	0x702, // Entry already exists in the tree
        ERROR_AVL_DEL_COMPARE	=	0x703, // Not possible to do a factual comparion key/key onsert
        ERROR_AVL_DEL_NOT_FOUND =	0x704, 	// Entry not found for delete AVL tree node

        /* hash errors */
        ERROR_HASH_RECNUM = 0x781,	 	    // Reccord has invalid recnum
        ERROR_HASH_NOT_FOUND = 0x782,	    // Record has never been inserted in the hash table
        ERROR_HASH_BAD_RECNUM = 0x783,	    // Hash recnum out of range for insert or del record
        ERROR_HASH_DEL_NOT_FOUND = 0x784,   // Entry not found for delete in linked list
        ERROR_HASH_COMPARE = 0x785,         // The hash comparisson keyval/(keyval or val) is not possible

        /* flash file system */
        ERROR_FFS_ODD_SIZE = 0x800,		    // FFS rebuild local tables for odd record size
        ERROR_FFS_REBUILD_AVL = 0x801,	 	// FFS error rebuilding avl_tbl during file load
        ERROR_FFS_REBUILD_HASH = 0x802,		// FFS error reuilding hash_tbl during file load
        ERROR_FFS_REBUILD_AVL_INSERT = 0x803,	// Insert failed due to previous error or out od avl nodes during file load
        ERROR_FFS_REBUILD_HASH_INSERT = 0x804,	// Insert failed due to previous error during file load
        ERROR_FFS_REBUILD_HDR = 0x805,	 	// FFS error reuilding FFS header data during file load rebuild
	    ERROR_FFS_DATETIME = 0x806,		// FFS error setting date and time within load file init rebuild

        /* errors with forwarding links between records constantly accessed */
        ERROR_BAD_FORWARD_LINK = 0x840,
        ERROR_NULL_PTR = 0x841,
        ERROR_BAD_RECORD_STATE = 0x842,
        ERROR_BAD_BACK_LINK = 0x843,

        /* ip - module related errors */
        ERROR_IP_TCP_CONNECTION = 0x980,
        ERROR_IP_SENT_TCP_PACKET = 0x981,
        ERROR_IP_SENT_UDP_PACKET = 0x982,
        ERROR_IP_UDP_CONNECT_ERROR = 0x983,
        ERROR_IP_UDP_SEND_ERROR = 0x984,
        ERROR_IP_FILE_REQUEST = 0x985,
        ERROR_IP_FILE_ERROR = 0x986,
        ERROR_IP_HTTP_SENT_TCP_PKT = 0x987,

        // Integriti4000.C
        // Range: 2560 - 2949 (ERROR_PANEL_RESTARTING - ERROR_MDM_INIT_FAILED)
        ERROR_PANEL_RESTARTING      = 0xA00,	// panel is currently restarting, warm or cold
        ERROR_LAN_SCRATCH           = 0xA01,	// LAN_scratch_buffer
        ERROR_COM_SCRATCH           = 0xA02,	// COM_scratch_buffer
        ERROR_MSGCMD_BAD_INDEX      = 0xA80,	// received message with index not in list
        ERROR_MSGCMD_BAD_CMDNUM     = 0xA81,	// undefined commandnumber
        ERROR_MSGCMD_TOO_MANY_PARAMS= 0xA82,	// too many parameters in command
        ERROR_MSGCMD_STRING_TOO_LONG= 0xA83,	// reserved message buffer too small
        /// <summary>
        /// ERROR_DYN_OVERFLOW sits between two groups of definitions. Per its comment, any new
        /// codes belong after ERROR_MDM_INIT_FAILED.
        /// </summary>
        ERROR_DYN_OVERFLOW          = 0xB00,  // This is between definitions, so put any new error codes on the end
        ERROR_COM_CONFIG_FAILED     = 0xB84,
        ERROR_MDM_INIT_FAILED       = 0xB85,

        // Review.C, Lantronix_4000.C
        // Range: 3072 - 3079 (ERROR_REV_WRITE_RETRY - ERROR_ENREVIEW_SECTOR_ERASE)
        // Review FLASH
        ERROR_REV_WRITE_RETRY       = 0xC00,
        ERROR_REV_EN_WRITE_RETRY    = 0xC01,
        ERROR_REV_WRITE_FAILED      = 0xC02,
        ERROR_REV_EN_WRITE_FAILED   = 0xC03,
        ERROR_REV_SECTOR_ERASE      = 0xC04,
        ERROR_REV_SECTOR_HEADER     = 0xC05,
        ERROR_REVIEW_SECTOR_ERASE   = 0xC06,
        ERROR_ENREVIEW_SECTOR_ERASE = 0xC07,
        
        // LCD.C
        // Range: 3200 - 3218 (ERROR_LT_OVERFLOW - ERROR_LT_INVALID_FILE)
        ERROR_LT_OVERFLOW			  = 0xC80,
        ERROR_LT_LCD_OVERFLOW		  = 0xC81,
        ERROR_LT_NO_SOB				  = 0xC82,
        ERROR_LT_INVALID_SOB	      = 0xC83,
        ERROR_LT_EDIT_FIELD_TOO_BIG   = 0xC84,
        ERROR_LT_INVALID_PARAM_FUNC   = 0xC85,
        ERROR_LT_INVALID_DETAIL_FUNC  = 0xC86,
        ERROR_LT_INVALID_THREAD_FUNC  = 0xC87,
        ERROR_LT_INVALID_FILL_FUNC    = 0xC88,
        ERROR_LT_INVALID_SAVE_FUNC    = 0xC89,
        ERROR_LT_INVALID_KEY_FUNC     = 0xC8A,
        ERROR_LT_INVALID_NEST_FUNC    = 0xC8B,
        ERROR_LT_INVALID_ERROR_FUNC   = 0xC8C,
        ERROR_LT_INVALID_FN_ARRAYS    = 0xC8D,
        ERROR_LT_INVALID_OFFSET	      = 0xC8E,
        ERROR_LT_INVALID_RECORD_NUM   = 0xC8F,
        ERROR_LT_INVALID_MASK         = 0xC90,
        ERROR_LT_INVALID_MSG          = 0xC91,
        ERROR_LT_INVALID_FILE         = 0xC92,

        ERROR_RR_WRONG_LOCATION       = 0xCC0, // Rotary switch position is incorrect

        ERROR_ADC_INIT_FAILED= 0xCD0,	// Analogue-to-Digital converter init failed

        ERROR_UA_SIM_INSERTED = 0xCE0,
        ERROR_UA_SIM_ERROR    = 0xCE1,
        ERROR_UA_SIM_LE_WRONG = 0xCE2,
        
        ERROR_ACTION_QUEUE      = 0xD00,

        ERROR_USB_INT_STATUS	= 0xE00,
        ERROR_USB_STATUS		= 0xE01,
        ERROR_USB_CONNECTED		= 0xE02,
        ERROR_USB_DISCONNECTED	= 0xE03,
        ERROR_USB_MAX_FILESIZE	= 0xE04,

        // INTEGRITI PLATFORM PROTOCOL ERRORS

        // IXLAVO.Platform.Kernel1000.GenericS.c
        //
        WELLEVIO_ERR_SIZE1 = 0x1000,
        WELLEVIO_ERR_SIZE2 = 0X1001,
        WELLEVIO_ERR_SIZE3 = 0x1002, // this header state byte is out of bounds
        WELLEVIO_ERR_SIZE4 = 0x1003,
        WELLEVIO_ERR_TYPE = 0x1004,
        WELLEVIO_ERR_CRYPT = 0x1005, // Crypto Mac check, partial success and unpacked data is bogus
        WELLEVIO_ERR_INTEGRITY = 0x1006,
        WELLEVIO_ERR_VERSION = 0x1007,
        WELLEVIO_ERR_NONCE = 0x1008, // Crypto Nonce reuse
        WELLEVIO_ERR_CONNECT = 0x1009, // did not connect
        WELLEVIO_ERR_SUBPKT = 0x100a,
        WELLEVIO_ERR_CHANNEL = 0x100b,
        WELLEVIO_ERR_TIMEOUT = 0x100c,
        WELLEVIO_ERR_HANGUP = 0x100d,
        WELLEVIO_ERR_ABORTED = 0x100e, // could not connect, channel abort or whatever
        WELLEVIO_ERR_SERIALNUM = 0x100f, // BAD SERIAL NUMBER RECEIVED
        WELLEVIO_ERR_MAXSESSION = 0x1010,
        WELLEVIO_ERR_NOCT = 0x1011,
        WELLEVIO_ERR_PKTSIZE = 0x1012,
        WELLEVIO_SUBERR_SIZE1 = 0x1013,
        WELLEVIO_SUBERR_SIZE2 = 0x1014,
        WELLEVIO_SUBERR_PAD1 = 0x1015,
        WELLEVIO_SUBERR_PAD2 = 0x1016,
        WELLEVIO_SUBERR_PAD3 = 0x1017,
        WELLEVIO_ERR_IDENTITY = 0x1018,
        WELLEVIO_ERR_SIGNATURE = 0x1019,
        WELLEVIO_ERR_STATE = 0x101A,

        // IXLAVO.CentralComms.Kernel1248.c
        //
        WELLEVIO_ERR_WRITE_ILLEGAL_CMD = 0x101b,
        WELLEVIO_ERR_WRITE_INVALID_PARAM = 0x101c,
        WELLEVIO_ERR_WRITE_INVALID_RECORD = 0x101d,
        WELLEVIO_ERR_WRITE_SIZE_ZERO = 0x101e,
        WELLEVIO_ERR_WRITE_PKT_NOT_ALIGN4 = 0x101f,
        WELLEVIO_ERR_INVALID_STATE = 0x1020,
        WELLEVIO_ERR_UNKNOWN_COMMAND = 0x1021,
        WELLEVIO_ERR_HEARTBEAT = 0x1022,
        WELLEVIO_ERR_WRITE_ENTITY = 0x1023,
        WELLEVIO_ERR_NOT_ALIGN4 = 0x1024,
        WELLEVIO_ERR_INVALID_REQUEST = 0x1025,
        WELLEVIO_ERR_CTASK_WRITE = 0x1026,
        //
        // continue the wellevio error codes
        //
        WELLEVIO_ERR_MAXINSIGHT          = 0x1027,  // maximum number of remotes (e.g. insights) are already attached, no access possible
        WELLEVIO_ERR_WRITE_BAD_EXTENDED  = 0x1028,  // the extended field contains out of bounds values
        WELLEVIO_ERR_WRITE_BAD_SIZE      = 0x1029,  // number of bytes in attribute field are out of bounds
        WELLEVIO_ERR_OVERFLOW            = 0x102a,  // net protocol session stream took to long to complete
        WELLEVIO_ERR_GUID_WRITE          = 0x102b,  // Failed to read/write GUID or eMMC information
        WELLEVIO_ERR_AUTHENTICATE        = 0x102c,  // Authentication failed

        // Platform Kernel 1000
        //
        SKY_ERR_DISCONNECTED   = 0x2000,
        SKY_ERR_HANGUP         = 0x2001,
        SKY_ERR_MAC_FAIL       = 0x2002,
        SKY_ERR_HEARTBEAT      = 0x2003,
        SKY_ERR_BAD_DATA       = 0x2004,

        /// <summary>
        /// This sentinel sets the enum's top value at the uint limit. It is not a real result.
        /// </summary>
        GEN_RET_MAX_VAL			= 0xFFFFFFFF,

        // Names the controller server (015) reads action and write results under
        GEN_RET_SUCCESS = RET_OK,
        GEN_RET_OK_7 = RET_DONE,
        GEN_RET_NO_CHANGE_2 = RET_NOCHANGE,
        GEN_RET_ERR_NO_CHANGE_1551 = ERROR_NOCHG,
        GEN_RET_INVALID = RET_INVALID,
        GEN_RET_NO_SPACE = RET_NO_FREE_RECORDS,
        GEN_RET_NOT_LICENSED = RET_UNLICENSED,
        GEN_RET_DUPLICATE = RET_INDEX_COLLISION
    };
}
