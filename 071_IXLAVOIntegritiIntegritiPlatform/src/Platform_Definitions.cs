using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.Attributes;

namespace IXLAVO.Integriti.IntegritiPlatformDefinitions
{
    public enum CHJ_HUB_ORDER_T: byte
    {
        CHJ_ORDER_ON_OFF                          ,  /* use area BINARY search, normal searching, Log in order and go askew after a miss */
        CHJ_ORDER_OFF_ON                          ,  /* check level low (turn off) first */
        CHJ_ORDER_LOG_CODE                        ,  /* ORDINARY, Use Log index to decide which code to use */
        CHJ_ORDER_CODE_LOG                        ,  /* Use Log index to decide which code to use but NOT the same Log#; start search with code to the right */
        CHJ_ORDER_RIGHT_LOG_CODE                  ,  /* Code to right of Log, then Log then code. Log of a chosen number gets starved */
        CHJ_ORDER_LEFT_RIGHT_CODE                 ,  /* Code to left of Log, then Log then code. Log of a chosen number gets starved */
        CHJ_ORDER_LOG_CODE_STRICT                 ,  /* Log Then code, match on log AND code only */
        CHJ_ORDER_CODE_LOG_STRICT                 ,  /* Same as above except Code then Log */
        CHJ_ORDER_OFF_ON_STRICT                   ,  /* Off then On, match on area AND code only */
        CHJ_ORDER_ON_OFF_STRICT                   ,  /* Same as above except On then Off */
    };

    public enum OUTPUT_FEEDBACK_T : byte
    {
        OUTPUT_FEEDBACK_NONE         ,  /*  0 */
        OUTPUT_FEEDBACK_ON           ,  /*  1 */
        OUTPUT_FEEDBACK_FLASH        ,  /*  2 */
        OUTPUT_FEEDBACK_DUMMY        ,  /*  3 */
        OUTPUT_FEEDBACK_GRANT        ,  /*  4 */
        OUTPUT_FEEDBACK_DENY         ,  /*  5 */
        OUTPUT_FEEDBACK_OVERRUN      ,  /*  6 */
        OUTPUT_FEEDBACK_WARNING      ,  /*  7 */
        OUTPUT_FEEDBACK_CLOSED       ,  /*  8 */
        OUTPUT_FEEDBACK_OPEN         ,  /*  9 */
        OUTPUT_FEEDBACK_UNSEALED     ,  /*  A */
        OUTPUT_FEEDBACK_LOCKED       ,  /*  B */
        OUTPUT_FEEDBACK_DONE         ,  /*  C */
    };

    public enum TS_SESSION_STATE_TYPE_T : byte
    {
        TS_SESSION_STATE_NONE                     ,
        TS_SESSION_STATE_ALL                      ,
        TS_SESSION_STATE_AREAS                    ,
        TS_SESSION_STATE_DOORS                    ,
        TS_SESSION_STATE_OUTPUTS                  ,
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct TS_RESPONSE_SERVICE_MODE_STATUS_T
    {
        public byte m_enabled;
        public uint m_disable_at_time;
    }

    public enum TS_TIME_UNIT_T : byte
    {
        TS_TIME_UNIT_SECONDS                      ,
        TS_TIME_UNIT_MINUTES                      ,
        TS_TIME_UNIT_HOURS                        ,
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct TUNE_NOTE_AND_PERIOD_T
    {
        public TUNE_NOTE_T m_note;
        public byte m_period;
    }

    public enum TUNE_NOTE_T : byte
    {
        TUNE_NOTE_SILENCE            ,
        TUNE_NOTE_OFF                ,
        TUNE_NOTE_BEEP               ,
        TUNE_NOTE_A0                 = 21,
        TUNE_NOTE_A0S                ,
        TUNE_NOTE_B0                 ,
        TUNE_NOTE_C1                 ,
        TUNE_NOTE_C1S                ,
        TUNE_NOTE_D1                 ,
        TUNE_NOTE_D1S                ,
        TUNE_NOTE_E1                 ,
        TUNE_NOTE_F1                 ,
        TUNE_NOTE_F1S                ,
        TUNE_NOTE_G1                 ,
        TUNE_NOTE_G1S                ,
        TUNE_NOTE_A1                 ,
        TUNE_NOTE_A1S                ,
        TUNE_NOTE_B1                 ,
        TUNE_NOTE_C2                 ,
        TUNE_NOTE_C2S                ,
        TUNE_NOTE_D2                 ,
        TUNE_NOTE_D2S                ,
        TUNE_NOTE_E2                 ,
        TUNE_NOTE_F2                 ,
        TUNE_NOTE_F2S                ,
        TUNE_NOTE_G2                 ,
        TUNE_NOTE_G2S                ,
        TUNE_NOTE_A2                 ,
        TUNE_NOTE_A2S                ,
        TUNE_NOTE_B2                 ,
        TUNE_NOTE_C3                 ,
        TUNE_NOTE_C3S                ,
        TUNE_NOTE_D3                 ,
        TUNE_NOTE_D3S                ,
        TUNE_NOTE_E3                 ,
        TUNE_NOTE_F3                 ,
        TUNE_NOTE_F3S                ,
        TUNE_NOTE_G3                 ,
        TUNE_NOTE_G3S                ,
        TUNE_NOTE_A3                 ,
        TUNE_NOTE_A3S                ,
        TUNE_NOTE_B3                 ,
        TUNE_NOTE_C4                 ,
        TUNE_NOTE_C4S                ,
        TUNE_NOTE_D4                 ,
        TUNE_NOTE_D4S                ,
        TUNE_NOTE_E4                 ,
        TUNE_NOTE_F4                 ,
        TUNE_NOTE_F4S                ,
        TUNE_NOTE_G4                 ,
        TUNE_NOTE_G4S                ,
        TUNE_NOTE_A4                 ,
        TUNE_NOTE_A4S                ,
        TUNE_NOTE_B4                 ,
        TUNE_NOTE_C5                 ,
        TUNE_NOTE_C5S                ,
        TUNE_NOTE_D5                 ,
        TUNE_NOTE_D5S                ,
        TUNE_NOTE_E5                 ,
        TUNE_NOTE_F5                 ,
        TUNE_NOTE_F5S                ,
        TUNE_NOTE_G5                 ,
        TUNE_NOTE_G5S                ,
        TUNE_NOTE_A5                 ,
        TUNE_NOTE_A5S                ,
        TUNE_NOTE_B5                 ,
        TUNE_NOTE_C6                 ,
        TUNE_NOTE_C6S                ,
        TUNE_NOTE_D6                 ,
        TUNE_NOTE_D6S                ,
        TUNE_NOTE_E6                 ,
        TUNE_NOTE_F6                 ,
        TUNE_NOTE_F6S                ,
        TUNE_NOTE_G6                 ,
        TUNE_NOTE_G6S                ,
        TUNE_NOTE_A6                 ,
        TUNE_NOTE_A6S                ,
        TUNE_NOTE_B6                 ,
        TUNE_NOTE_C7                 ,
        TUNE_NOTE_C7S                ,
        TUNE_NOTE_D7                 ,
        TUNE_NOTE_D7S                ,
        TUNE_NOTE_E7                 ,
        TUNE_NOTE_F7                 ,
        TUNE_NOTE_F7S                ,
        TUNE_NOTE_G7                 ,
        TUNE_NOTE_G7S                ,
        TUNE_NOTE_A7                 ,
        TUNE_NOTE_A7S                ,
        TUNE_NOTE_B7                 ,
        TUNE_NOTE_C8                 ,
        TUNE_NOTE_C8S                ,
        TUNE_NOTE_D8                 ,
        TUNE_NOTE_D8S                ,
        TUNE_NOTE_MAX                ,
    };

    public enum LIFT_FLOOR_ACCESS_T: byte
    {
        LIFT_FLOOR_PROGRAMED_ONLY                 ,  /* Floor must be in the list of select floors */
        LIFT_FLOOR_PROGRAMED_ONLY_OR_FIRST_TIME   ,  /* Floor must be in the list of select floors or the first non-guest floor */
        LIFT_FLOOR_ANY_FLOOR                      ,  /* Access granted to all floors */
        LIFT_FLOOR_ANY_SCHEDULED                  ,  /* Access granted to all scheduled floors only */
        LIFT_FLOOR_MAX_TYPES                      ,
    };

    public enum LIFT_CONTROL_T: byte
    {
        LIFT_CONTROL_RELEASE         ,  /* floor access control for all declared floors */
        LIFT_CONTROL_USER            ,  /* floor access controlled by user card */
    };

    public enum CODELOCK_MODE_T: byte
    {
        CODELOCK_MODE_NORMAL         ,  /* use PIN followed by # */
        CODELOCK_MODE_REC_CODES      ,  /* disable all controls except 0..9 and receive codes */
        CODELOCK_MODE_PURPOSE_CODES  ,  /* disable all controls except 0..9 and answer purpose keycodes */
        CODELOCK_MODE_MAX_STATES     ,
    };

    public enum CODELOCK_TYPE_T: byte
    {
        CODELOCK_TYPE_NORMAL         ,
        CODELOCK_TYPE_CARD_AND       ,
        CODELOCK_TYPE_CARD_OR        ,
    };

    public enum INPUT_TYPE_T: byte
    {
        INPUT_TYPE_AREA              ,                     /* Do NOT reformat order, This one must be first */
        INPUT_TYPE_SYSTEM            ,
        INPUT_TYPE_SYNC_FRAME        ,
        INPUT_TYPE_FLOURISH          ,
        INPUT_TYPE_MODULE            ,
        INPUT_TYPE_SYS_SURVEILLANCE  ,
        INPUT_TYPE_MAX               ,
    };

    public enum STATUS_BLOCK_T : byte
    {
        STATUS_RAW_STATE             ,  /* contact direct value  from inputs */
        STATUS_MAG_STATE             ,  /* contact modified by tamper+fault state */
        STATUS_TAMPER_STATE          ,  /* door/input tamper state */
        STATUS_FAULT_STATE           ,  /* door/input fault state */
        STATUS_DURESS_STATE          ,  /* door/input duress state */
        STATUS_DEFAULT               ,  /* force a default state eg. or'ing work */
        STATUS_BLOCK_MODE_MAX        ,
        STATUS_IN_EXIT               ,  /* Mod_Prog settings are actually in the Door_Status */
        STATUS_IN_PB                 ,
        STATUS_IN_RTE                ,
        STATUS_IN_EXTND              ,  /* extended output time */
    };

    public enum LM_RECIPIENT_T : byte
    {
        LM_CONTACT_ID                             ,  /* Ademco compatible */
        LM_SIA                                    ,  /* Alarm Receiver */
        LM_PAGER                                  ,  /* Pager message */
        LM_VOCAB                                  ,
        LM_TELNUM                                 ,  /* Reporting number queue */
        LM_PRINTER                                ,  /* Parallel port printer */
        LM_MEMCHECK                               ,  /* Ram resident log */
        LM_WEBSERVER                              ,  /* formerly LM_EMAIL */
        LM_TS5                                    ,  /* Ianywhere Terminal Server running TS5 or newer protocol */
        LM_BLIP                                   ,  /* LBUS specific reporting code */
        LM_TS4                                    ,  /* old TS4 code */
        LM_INTLBUS_PRINTER                        ,  /* LBUS internal printer */
        LM_SLU_FORMAT                             ,  /* Standard LBUS Reporting, using HLStatusUpdateMsg_SLU general purpose slu for any report type */
        LM_SIP                                    ,  /* Voip */
        LM_PC2COMMLOG                             ,  /* PC2COMMLOG stores all comm system message in a circular buffer */
        LM_TS5A                                   ,  /* Ianywhere Terminal Server running TS5 or newer protocol, feature: TSD file storage, use UDP */
        LM_NUM_RECIP                              ,
    };

    public enum LM_EVENT_T: byte
    {
        LM_EVENT_NONE             ,
        LM_EV_TEXT                ,  /* User text report */
        LM_DC_EVENT               ,  /* Door same user basic report log event */
        LM_MC_EVENT               ,  /* Module change same module basic report log event */
        LM_IR_EVENT               ,  /* Input reporting log event */
        LM_BN_EVENT               ,  /* Board communications log event */
        LM_SYS_EVENT              ,  /* System alarm report log event */
        LM_SS_EVENT               ,  /* SIA station status */
        LM_INTLBUS_INFO           ,  /* LBUS internal printer station should be renamed to LINKBUS stuff and move to elsewhere */
        LM_SW_EVENT               ,  /* System warning log event */
        LM_WT_EVENT               ,  /* Walk test event */
        LM_WTO_EVENT              ,  /* Walk test OPTION IN/OUT event */
        LM_DRNR_EVENT             ,  /* Door not in REX event */
        LM_SA_EVENT               ,  /* AREANAME state event */
        LM_NUM_EVENTS             ,
    };

    public enum LM_FORMAT_T: byte
    {
        LM_CONTACT_ID_USER        ,  /* Contact ID compatible user event */
        LM_CONTACT_ID_CTASK       ,  /* Contact ID compatible CTASK event */
        LM_SIA_USER               ,  /* SIA ALARM RECIEVER compatible format for user message */
        LM_SIA_CTASK              ,  /* SIA ALARM RECIEVER compatible format for CTASK message */
        LM_PAGER_USER             ,  /* Paging message format for user events */
        LM_PAGER_CTASK            ,  /* Paging message format for CTASK events */
        LM_TEXT_USER              ,  /* Plain text message for User messages */
        LM_TEXT_CTASK             ,  /* Plain text message for CTASK messages */
        LM_MEMCHECK_TEXT          ,
        LM_MEMCHECK_DBASE         ,  /* ram stored log database data */
        LM_MEMCHECK_DBREF         ,  /* ram stored log database entity reference table */
        LM_LTI_HLCODE             ,  /* LongTime internal hlcode format - for debug applications */
        LM_LTI_MSG_EVENT          ,  /* LongTime internal msg_event format - for debug applications */
        LM_TS5                    ,  /* IN TS5 LogReport grammer */
        LM_BLIP                   ,  /* LBUS generic LBUS stream */
        LM_BLIP_USER              ,  /* User event burst */
        LM_TS4                    ,  /* Original TS4 message to remote for email */
        LM_SLU_USER               ,  /* Standard LBUS SLU User event */
        LM_SLU_TIME_LOST          ,  /* Time lost: */
        LM_SLU_TIME_RESTORED      ,  /* Time restored: */
        LM_SLU_TROUBLE            ,  /* AC Trouble: Phantom code */
        LM_SLU_ALARM              ,  /* External General Alarm: Phantom code */
        LM_SIP_REVOLUTION         ,  /* sip Revolution format */
        LM_SLU_ALIVE_PREFIX       ,  /* just prefix needed to make compete phantom device string */
        LM_SLU_TEXT               ,  /* some module alog readings are sent as RAWTEXT, prefix this to the code */
        LM_SLU_SFS_LOST           ,  /* Surveillance lost */
        LM_SLU_SFS_RESTORED       ,  /* Surveillance restored */
        LM_SLU_SECURITY_SEAL      ,  /* Security Seal format */
        LM_SLU_DEGRADED           ,  /* Input Degraded */
        LM_SLU_XMIT_TEST          ,  /* Global Test Report */
        LM_SLU_CLOSED             ,  /* Area Armed */
        LM_SLU_OPENED             ,  /* Area Arm Error */
        LM_SLU_QUICK              ,  /* Quick Report LM_MSG_EVENT_QUICK targets specific slu ecp device phantom */
        LM_SLU_POWER_ON           ,
        LM_SIA_ML                 ,  /* SIA format to ML+AL */
        LM_SIP_TEST               ,  /* Event stub to tell sip server to issue the test code */
        LM_AMP_BUG2               ,  /* proprietry early AMP checksum format */
        LM_SLU_TOUCH_PHANTOM      ,
        LM_FORMAT_T_MAX           ,
    };

    public enum LM_TRANS_T : byte
    {
        LM_DIRECT                  ,  /* Transmit the the ecp device with argument only, then wait for ack */
        LM_WITH_SLU                ,  /* Prefix LM_SLU_CODE with LM_SLU_ALIVE_PREFIX and 3 digit ecp device number never wait for ack */
        LM_WITH_SLU_PHANTOM        ,  /* DONT Prefix LM_SLU_CODE with LM_SLU_ALIVE_PREFIX, use phantom reader */
        LM_W_SLU_P_BURST           ,  /* DONT Prefix LM_SLU_CODE with LM_SLU_ALIVE_PREFIX, use phantom reader BURST the whole burst in order lowest system number first */
        LM_W_SLU_P_XMIT_MG         ,  /* Prefix LM_SLU_CODE with MG prefix an XMIT Module Group */
    };

    public enum WIEG_TYPE_T : byte
    {
        WIEG_NBIT                               ,
        WIEG_26BIT                              ,
        WIEG_27BIT                              ,
        WIEG_30BIT                              ,
        WIEG_32BIT                              ,
        WIEG_34BIT                              ,
        WIEG_35BIT                              ,
        WIEG_36BIT                              ,
        WIEG_37BIT                              ,
        WIEG_40BIT                              ,
        NUM_WIEG_TYPE                           ,
    };

    public enum UACCESS_RESULT_T : byte
    {
        ARESULT_OK                                ,
        ARESULT_DOOR_DENIED                       ,
        ARESULT_NOT_PROVIDER                      ,
        ARESULT_2ND_SWIPE                         ,
        ARESULT_SAME_USER                         ,
        ARESULT_NO_DUAL                           ,
        ARESULT_NEED_CARD                         ,
        ARESULT_EXIT_AREA                         ,
        ARESULT_ENTRY_AREA                        ,
        ARESULT_NO_AREAS                          ,
        ARESULT_PURPOSE                           ,
        ARESULT_NEED_PIN                          ,
        ARESULT_WRONG_PIN                         ,
        ARESULT_BAD_MODULE                        ,
        ARESULT_NO_FLOORS                         ,
        ARESULT_NO_USER_FLOORS                    ,
        ARESULT_DOOR_ABSENT                       ,
        ARESULT_OVERRUN                           ,
        ARESULT_NONE_ADDED                        ,
        ARESULT_INTERNAL_ERROR                    ,
        ARESULT_SWAP_TERMINAL                     ,
        ARESULT_NO_USER_AREA                      ,
        ARESULT_AREA_ON                           ,
        ARESULT_USER_CANCELLED                    ,
        ARESULT_INSTALLER_LOCKOUT                 ,
        ARESULT_INTERLOCKED                       ,
        ARESULT_TIMED_PASSBACK                    ,
        ARESULT_LIFT_ABSENT                       ,
        ARESULT_2ND_CARD                          ,
        ARESULT_2ND_PIN                           ,
        ARESULT_LIFT_DENIED                       ,
        ARESULT_1ST_PIN                           ,
        ARESULT_TERM_INUSE                        ,
        ARESULT_WRONG_SITE                        ,
        ARESULT_WRONG_CARD                        ,
        ARESULT_WRONG_ISSUE                       ,
        ARESULT_PIN_MISMATCH                      ,
        ARESULT_BAD_FORMAT                        ,
        ARESULT_WRONG_BITS                        ,
        ARESULT_DIFF_USER                         ,
        ARESULT_BAD_KEY                           ,
        ARESULT_1ST_CARD                          ,
        ARESULT_NO_BUTTON                         ,
        ARESULT_NO_AREA                           ,
        ARESULT_ARM_AREA_ON                       ,
        ARESULT_ZONE_UNSEALED                     ,
        ARESULT_MODULE_MISSING                    ,
        ARESULT_ARM_AREA_OK                       ,
        ARESULT_CARD_NOT_ALLOWED                  ,
        ARESULT_PIN_NOT_ALLOWED                   ,
        ARESULT_AREA_NOT_ALLOWED                  ,
        ARESULT_AREAOFF_NOT_ALLOWED               ,
        ARESULT_BAD_IRMAG                         ,
        ARESULT_CARD_ZERO                         ,
        ARESULT_ERR                               ,
        ARESULT_NO_TYPE                           ,
        ARESULT_NO_LOCATION                       ,
        ARESULT_OK_DURESS                         ,
        ARESULT_OK_PBACK                          ,
        ARESULT_DOOR_EXCLUDED                     ,
        ARESULT_LOGON                             ,
        ARESULT_OK_CANCELLED                      ,
        ARESULT_ARM_AREA_OFF                      ,
        ARESULT_DISARM_AREA_OK                    ,
        ARESULT_BAD_PROGRAMMING                   ,
        ARESULT_BAD_PIN                           ,
        ARESULT_AREA_EXCLUDED                     ,
        ARESULT_USER_LICENSE                      ,
        ARESULT_AREA_DEADLOCK                     ,
        ARESULT_DOOR_UNLICENSED                   ,
        ARESULT_FREE_ACCESS                       ,
        ARESULT_AURM_REQUEST                      ,
        ARESULT_AURM_DENIED                       ,
        ARESULT_AURM_OVERFLOW                     ,
        ARESULT_AURM_TIMEOUT                      ,
        ARESULT_AURM_RESPONSE                     ,
        ARESULT_RF_DOOR_UNLICENSED                ,
        ARESULT_DOOR_IN_OVERRIDE                  ,
        ARESULT_UNLICENSED                        ,
        ARESULT_NO_PERMISSION                     ,
        ARESULT_2_BADGE_FREE_ACCESS               ,
        ARESULT_EXIT_FREE_ACCESS                  ,
        ARESULT_READER_PIN_LOCKOUT                ,
        ARESULT_CREDENTIAL_NOT_ALLOWED            ,
        ARESULT_WAIT_ADD_CREDENTIAL               ,
        ARESULT_DUAL_PROVIDER                     ,
        ARESULT_3RD_SWIPE                         ,
        ARESULT_ANY_CARD                          ,
        ARESULT_WRONG_CRED_TYPE                   ,
        ARESULT_BREAK_GLASS                       ,
        ARESULT_END                               ,
        // The emulator's (006) names.
        ACCESS_RESULT_SUCCESS = ARESULT_OK,
        ACCESS_RESULT_DENY = ARESULT_DOOR_DENIED,
        IRA_REASON_ACCESS_GRANTED_WITH_ID = ARESULT_END + 1,
    };

    public enum UACCESS_TYPE_T : byte
    {
        ACCESS_NO_SAVE                            ,  /* (0)  presented to access control but a clear mode ie. access button or key release only */
        ACCESS_GENERAL                            ,  /* (1)  IE. no flags, used for normal swipe */
        ACCESS_VIA_PIN                            ,  /* (2)  IE. code was entered */
        ACCESS_OK_KEY                             ,  /* (3)  IE. Access terminal key release code */
        ACCESS_VIA_BUTTON                         ,  /* (4)  REX type access */
        ACCESS_VIA_CARD                           ,  /* (5)  Card swipe to Reader OR Terminal ONLY - no PIN etc. */
        LOGON_VIA_PIN                             ,  /* (6)  Logged in via reader WITHOUT card swipe  */
        LOGON_VIA_CARD                            ,  /* (7)  Logged in via reader card swipe */
        LOGOFF_VIA_KEY                            ,  /* (8)  Logged off via reader terminal key presss access command */
        LOGOFF_VIA_TIMEOUT                        ,  /* (9)  Logged off via reader terminal inactivity timeout */
        ACCESS_ARM_DISARM                         ,  /* (10) Arm and disarm only  */
        ACCESS_VIA_CRED_PLATE                     ,  /* (11) Credential was presented via a plate number reader */
                                              /* Extended Credential Types */
        ACCESS_VIA_CRED_FACE_ID                   ,  /* (12) Credential presented as Faceid */
        ACCESS_VIA_CRED_HAND_ID                   ,  /* (13) Credential presented as Hand geometry */
        ACCESS_VIA_CRED_EYE_ID                    ,  /* (14) Credential presented as Brarozo/retinal id */
        ACCESS_VIA_BREAK_GLASS                    , /* (15) Release using break glass */
        // The emulator's (006) names: a card presented to a reader, and its review kinds (new values).
        ACCESS_PRESENTED_CR_TO_RDR = ACCESS_VIA_CARD,
        IRA_GRANTED = 16, IRA_EXIT_GRANT, IRA_DENIED, IRA_TIMED_OUT, IRA_DURESS, IRA_USER_ARMING_VERIFIED, IRA_USER_DISARMING_VERIFIED,
        IRA_FIRST_CREDENTIAL, IRA_SECOND_CREDENTIAL, IRA_ESCORT_REQUIRED, IRA_OPERATE_STEP_STATIC, IRA_OPERATE_STEP_DYNAMIC,
        IRA_OPERATE_FLOOR_STATIC, IRA_OPERATE_FLOOR_DYNAMIC, IRA_PASSBACK,
    };


    [StructLayout(LayoutKind.Explicit)]
    [HardwareClass]
    public struct VISONIC_FLAGS_T
    {
        [FieldOffset(0)]
        public VISONIC_SIGNAL_FLAGS_T m_signal;         /* Transmition byte 0x91 & 0x93 (SignalPowerStatus) */
        [FieldOffset(0)]
        public VISONIC_FOB_FLAGS_T m_fob;
        [FieldOffset(0)]
        public VISONIC_ZONE_FLAGS_T m_zone;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct VM_MODP_T
    {
        public MODCOMP_T m_np;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WAIT_STATE_T
    {
        public EXPRESSION_T m_expres;
    }

    public enum WALKTEST_STATUS_T : byte
    {
        WALKTEST_STATUS_NONE                      ,
        WALKTEST_STATUS_ACTIVE                    ,
        WALKTEST_STATUS_START_ERROR               ,
        WALKTEST_STATUS_PASS                      ,
        WALKTEST_STATUS_TIMEOUT                   ,
        WALKTEST_STATUS_USER_STOPPED              ,
        WALKTEST_STATUS_FAILED                    ,
        WALKTEST_STATUS_MAX                       ,
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WARN_END_CONTEXT_T
    {
        [SpareBit]
        private byte m_spare_0;
        [SpareBit]
        private byte m_spare_1;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct WEB_PAGE_CONTEXT_T
    {
        [SpareBit]
        private byte m_spare_0;
        [SpareBit]
        private byte m_spare_1;
    }

    public enum WEB_WAY_ONE_FORMAT_T : byte
    {
        CLS_DUAL_COM_FORMAT_CONTACTID             ,
        CLS_DUAL_COM_FORMAT_SIA                   ,
    };

    public enum NET_BUILD_STAT_T
    {
        NET_BUILD_STAT_IDLE                       ,
        NET_BUILD_STAT_ACTIVE                     ,
        NET_BUILD_STAT_FAULT                      ,
        NET_BUILD_STAT_MAX                        ,
    }

    public enum OUTPUT_STATE_T : byte
    {
        OUTPUT_OFF                    = 0,    /* Do not reorder, required to be zero for check sum */
        OUTPUT_ON                     = 1,
        OUTPUT_OFF2                   = 2,    /* For two talking to one logic off on  */
        OUTPUT_ON2                    = 3,
        OUTPUT_CYCLE                  = 4,    /* IE. unsecure 300 ms pulse on then off */
        OUTPUT_FLASH                  = 5,    /* IE. Strobe mode independent of INPUT_SIREN */
        OUTPUT_UPDOWN                 = 6,    /* IE. display user count */
        OUTPUT_TOGGLE                 = 7,    /* internal only */
        OUTPUT_EXTERNAL               = 8,    /*  External messages also do not provide an inactive state if onward reporting is inactive */
                                              /* Immediate one shot commands */
        OUTPUT_FEEDBACK               = 9,    /* IMMEDIATE trigger prog_feedback */
        OUTPUT_FLOURISH_DONE          = 10,   /* Goto neutral or flourish state */
        OUTPUT_SCHEDULE_START         = 11,   /* Goto neutral or flourish state */
        OUTPUT_SCHEDULE_END           = 12,   /* Goto neutral or flourish state */
        OUTPUT_DRIVER_SYSPOWER        = 13,   /* local syspower state */
        OUTPUT_DRIVER_SIREN_REQUEST   = 14,   /* Cross Board driver request siren mag sw */
        OUTPUT_DRIVER_OVRD_REQUEST    = 15,   /* Cross Board driver request AREAOVRD state */
        OUTPUT_DRIVER_SYS_EVENT       = 16,   /* Cross Board driver request AREAOVRD state */
        OUTPUT_STATE_T_MAX            = 18,
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct OP_STATE_CHANGE_T
    {
        public OUTPUT_T m_output;
        public OUTPUT_STATE_T m_new_state;
    }
#if SUPPORT_X64
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct TRAN_REMOTE_KEY_T
    {
        public DOER_T m_doer;           /* Program record ID */
        public byte m_key_binary;       /* Zero N key test on textual indicator */
        public UACCESS_RESULT_T m_result;
    }
#endif //SUPPORT_X64

    [StructLayout(LayoutKind.Explicit)]
    [HardwareClass]
    public struct XA_FLAGS_T
    {
        [FieldOffset(0)]
        public XA_FLAGS_DATA_T m_bits;
        [FieldOffset(0)]
        private byte m_byte;        /* Combine with spare flag above to make one byte */
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct RESTORE_ZONE_NORMAL_T
    {
        public uint m_handle;
        [HardwareClass]
        public enum RESTORE_ZONE_TYPE_T : byte
        {
            RESTORE_ZONE_NORMAL  ,
            RESTORE_ZONE_ANALOG  ,
        }
    }


#if SUPPORT_X64
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct MOD_ISSUE_T     /* overlay for msg_laddr, layout not on bus */
    {
        public byte[] m_byte_0;
        public byte[] m_byte_1;
        public ushort[] m_word_1;
        public byte m_sc;
        public ushort m_site1;
        public ushort m_site2;
        public ushort m_site3;
        public ushort m_site4;
        public byte m_iseqb;
        public byte m_dsc; /* This is the 10 bit value populated by the module, WEG hit for suffix */
    }
#endif

    [SpareStructAccessor("m_spare")]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct BOARD_PROBE_T
    {
        [SpareBit]
        private ulong spare;
        public ulong m_entity_id;            /* hups only */
        public uint m_hub_padder;
        public uint m_ser_nums;
        public ushort m_asset_tag;
        public ushort m_expec_ent;
        public byte m_board_id;      /* hup_labels.h */
        public VMANAGE_FLAGS_T m_vmanage;      /* see below and vmans.h */
        public byte m_bud;
        public ushort m_crc_expected;
        [SpareBit]
        private ushort m_spare;
    }

    [StructLayout(LayoutKind.Explicit)]
    [HardwareClass]
    public struct PROG_ALLARM_T
    {
        [FieldOffset(0)]
        public PROG_ALLARM_DATA_T m_bits;
        [FieldOffset(0)]
        [SpareBit]
        private byte m_byte;        /* Combine with spare flag above to make one byte */
    }

    [StructLayout(LayoutKind.Explicit)]
    [HardwareClass]
    public struct ALOG_STATE_T
    {
        [FieldOffset(0)]
        public ALOG_STATE_DATA_T m_bits;
        [FieldOffset(0)]
        [SpareBit]
        private byte m_byte;        /* Combine with spare flag above to make one byte */
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct XLIST_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public LIST_RECORD_T m_num;
    }


    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct BOARD_LEARN_ACK_T
    {
        public byte m_ack_mark;             /* Must be 0xa5 */
        /* PRIMARY BOARDS */
        public byte m_primary_board_id;    /* This must be an MR50_ID, HUB3_ID, HUB16_ID, VHUB32_ID, or CMAIN_ID */
        public byte m_primary_board_type;  /* Returned in Response */
        public byte m_primary_system_num;  /* 0 unlearnt, 1-4 learnt */
        public uint m_primary_assigned_number;  /* Equivilent of the SYSNUM slots may be different mid List2 */
        /* SECONDARY BOARDS */
        public byte m_secondary_port;      /* CDIO may have SER13 and SER24 as upstream */
        public byte m_secondary_port_number;/* which one? 1 or 2 of this port type */
        public byte m_secondary_board_id;  /* This must be an MR51_ID HUB16_ID, VHUB32_ID, CDIO_ID*/
        public byte m_secondary_board_type;/* Returned in Response */
        public byte m_secondary_system_num;      /* 0 unlearnt, 1-4 learnt */
        public uint m_secondary_assigned_number; /* May differ from the expected syssys number */
        public ushort m_secondary_num_boards; /* Number of modules to follow */
        public byte m_secondary_slot1;
        public byte m_secondary_slot2;
        public byte m_secondary_slot3;
        public byte m_secondary_slot4;
        public byte m_secondary_slot5;
        public byte m_secondary_slot6;
        public byte m_spare;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct XMIT_INPUT_REV_T
    {
        public DOER_T m_doer;
        public INPUT_T m_input;
        public GROUP16_T m_group;
        public RV_INPUT_XMIT_FLAGS_T m_type;
        public GLOBAL_STATES_T m_global_state_id;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct XMIT_ONOFF_REV_T
    {
        public DOER_T m_doer;
        public ushort m_area_ccode;
        public ushort m_area_ccode_high;
        public byte m_area_on;
        public byte m_area_24hour_on;
        public AREA_CONTROL_TYPE_T m_type;
        public AREA_RECORD_T m_area_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct AKT_MODE_BLOCK_T
    {
        public NODE_T m_node;
        public byte m_kind;
        public byte m_lang;
        public byte m_mode;
        public KEX_VER_T m_long_time_version;
        public VOLTS10_T m_volts;
        public CHK_T m_chk;
        public AKT_REVS_T m_revs;
        public byte m_kit_rev_class;
        public byte m_pari;
        public byte m_kit_version;
        public uint m_ldr_crc32;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct AKT_LDR_MODE_BLOCK_T
    {
        public AKT_MODE_BLOCK_T m_mode_block;
        public uint m_bin_crc32;
        public uint m_residential_bin_crc32;
    }



    [StructLayout(LayoutKind.Explicit)]     /* Explicit alignment IE. I dont know where it is compiler free add when you see this*/
    [HardwareClass]
    public struct XALOG_FLAGS_T
    {
        [FieldOffset(0)]
        public XALOG_FLAGS_DATA_T m_bits;
        [FieldOffset(0)]
        private byte m_byte;        /* Combine with spare flag above to make one byte */
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct BOARD_LABEL_T                 /* EXPLICIT Alignment - Do not change */
    {
        public byte m_type;                 /* _ID */
        public byte m_model;                /* MODEL_ */
        public byte m_hw_rev;               /* REV_ */
        public byte m_build;                /* MANUFACTURING BUILD */
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ALIST_T
    {
        public ENTITY_TYPE_T m_etf;
        // The permission flags of a qualifier pair (031), as AREA_T.
        public DOOR_FLAGS_T m_flags;
        public LIST_RECORD_T m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct DLIST_T
    {
        public ENTITY_TYPE_T m_etf;
        // The permission flags of a qualifier pair (031), as AREA_T.
        public DOOR_FLAGS_T m_flags;
        public LIST_RECORD_T m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct TLIST_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public LIST_RECORD_T m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct HOLIDAY_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public HOLIDAY_RECORD_T m_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct EOL_T
    {
        public ENTITY_T m_module;
        [SpareBit]
        private byte m_spare;
        public EOLB_T m_bank;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct CARD_TEMPLATE_T
    {
        public uint m_wid;
        public ushort m_wiegand;
        public WIEG_TYPE_T m_wiegand_id;
    }

    [StructLayout(LayoutKind.Explicit)]
    [HardwareClass]
    public struct QLTYPE_FLAGS_T
    {
        [FieldOffset(0)]
        public QLTYPE_FLAGS_DATA_T m_bits;
        [FieldOffset(0)]
        public byte m_flags;        /* Combine with spare flag above to make one byte */
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct TPERIOD_T
    {
        public ENTITY_TYPE_T m_etf;
        [SpareBit]
        private byte m_spare;
        public TPERIOD_RECORD_T m_num;
    }

    [StructLayout(LayoutKind.Explicit)]    /* Explicit alignment IE. I dont know where it is compiler free add when you see this*/
    [HardwareClass]
    public struct TS_STATE_DATA_T
    {
        [FieldOffset(0)]
        public TS_STATE_AREA_T m_area;
        [FieldOffset(0)]
        public TS_STATE_DOOR_T m_door;
        [FieldOffset(0)]
        public TS_STATE_INPUT_T m_input;
        [FieldOffset(0)]
        public TS_STATE_OUTPUT_T m_output;
        [FieldOffset(0)]
        public TS_STATE_MODULE_T m_module;
    }

    /// <summary>
    /// Option byte of the set-user-area action: bits 0-3 the flags, bits 4-7 the mode (no caller pins the layout).
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct UAREA_FLAGS_T
    {
        private byte m_byte;
        public byte Flags { get { return (byte)(m_byte & 0x0F); } set { m_byte = (byte)((m_byte & ~0x0F) | (value & 0x0F)); } }
        public byte Mode { get { return (byte)(m_byte >> 4); } set { m_byte = (byte)((m_byte & 0x0F) | ((value & 0x0F) << 4)); } }
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct UAREA_ACTION_T
    {
        public UAREA_FLAGS_T m_flags;
        [SpareBit]
        private byte m_spare;
        public USERID_T m_user;
        public ENTITY_T m_location;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct USERID_T
    {
        public ENTITY_TYPE_T m_etf;
        public byte m_msb;
        public byte m_isb;
        public byte m_lsb;
    }

    [SpareStructAccessor("m_spare")]
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    [SuppressMessage("Extensibility", "LE0200:Acronyms should be PascalCase", Justification = "C Struct Name")]
    public struct LTIMER_REPEAT_T
    {
        [SpareBit]
        private byte m_spare;
        public DAY_OF_WEEK_T m_day_of_week;
        public SCH_MONTH_T m_month;
        public byte m_every_day_of_month;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct BOOT_FLAG_T
    {
        public ushort m_flag;
        public byte m_run_board_id;
        public byte m_run_kit_num;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ZST_REV_T
    {
        public DOER_T m_doer;
        public INPUT_T m_input;
        [SpareBit]
        private ushort __spare_bits_long_0_0;
        [SpareBit]
        private byte __spare_bits_long_2_2;
        public GLOBAL_STATES_T m_global_new_state;
    }

    public enum XMIT_ADD_T : byte
    {
        XMIT_ADD_NONE                             ,
        XMIT_ADD_EN_INT_CONF                      ,
        XMIT_ADD_EN_HUP_CONF                      ,
        XMIT_ADD_MAX                              ,
    };

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct XMIT_NEW_INPUT_REV_T
    {
        public XMIT_ADD_T m_xmit_additional;
        [SpareBit]
        private byte __spare_bits_long_0_4;
        public ushort m_area_ccode_high;
        public ushort m_area_ccode;           /* 7 segment display of area number */
        public REPORT_TYPE_T m_report_type;
        public AREA_RECORD_T m_area_num;           /* Area number */
        public INPUT_T m_input;               /* Input current normalised state must be sum of A&T */
        public PGRP_RECORD_T m_pgrp_rec;
        public RV_INPUT_XMIT_FLAGS_T m_type;
        public GLOBAL_STATES_T m_global_state_id;
    }

    [HardwareClass]
    public enum DOORLOCK_OPERATION_T: byte
    {
        DOORLOCK_UNSEAL                           ,
        DOORLOCK_SEAL                             ,
        DOORLOCK_LOCK                             ,
        DOORLOCK_UNLOCK                           ,
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct SCH_EXTENDED_T
    {
        public SCH_EXTENDED_PASS_T m_pass;
        [SpareBit]
        private byte m_spare_0_0;
    }



    [StructLayout(LayoutKind.Explicit)]    /* Explicit alignment IE. Bit then nibble align for checker */
    [HardwareClass]
    public struct ALOG_MATH_T
    {
        [FieldOffset(0)]
        public byte m_mode;
        [FieldOffset(8)]
        [MaxElements("ALOG_BIN_CONV_TSIZE")]      /* def: CMAIN_ALOG_BIN_CONV */
        public byte[] m_flag_tbl;
        [FieldOffset(16)]
        [MaxElements("ALOG_BIN_CONV_TSIZE")]      /* def: CMAIN_ALOG_BIN_CONV */
        public uint[] m_map;
        [FieldOffset(0)]
        public uint m_floor;
        [FieldOffset(0)]
        public byte m_high_shift;
        [FieldOffset(0)]
        public byte m_blank_area;
        [FieldOffset(0)]
        public byte m_bounds;
        [FieldOffset(0)]
        public byte m_num_levels;
        [FieldOffset(0)]
        public byte m_bits_per_level;
        [FieldOffset(0)]
        public byte m_hi_index_bit;
        [FieldOffset(0)]
        public uint m_level_mask;
        [FieldOffset(0)]
        public VOLTAGE_T m_high_value;
        [FieldOffset(0)]
        public uint m_delta;
        [FieldOffset(0)]
        public VOLTAGE_T m_intercept;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [HardwareClass]
    public struct ZE_MODP_T
    {
        public MODCOMP_T m_np;
        public EOL_RECORD_T_modprog__COMPLEXARRAY_4 m_bank_eol;
        [SpareBit]
        private unsafe fixed uint m_spare_words[8];
        [SpareBit]
        private unsafe fixed byte m_spare_bytes[32];
        [ObsoleteBit]
        public ushort m_obsolete_ac_holdoff_sec;
        [SpareBit]
        private ushort m_spare_0_8;
        public ZE_MOD_FLAGS_T m_flags;
        [SpareBit]
        private byte m_spare_1_5;
        public AM_ALOG_MODE_T m_temp_sense_mode;
        public byte m_module_alog_hysteresis;        /* 0..255 % hysteresis A4DFA55C TSH-818 */
        [SpareBit]
        private unsafe fixed byte m_spare_tail[20];
    }

    [StructLayout(LayoutKind.Explicit)]     /* Explicit alignment IE. I dont know where it is compiler free add when you see this*/
    [HardwareClass]
    public struct ZONE_STATES_T
    {
        [FieldOffset(0)]
        public ZONE_STATE_FLAGS m_bits;
        [FieldOffset(0)]
        private ushort m_short;     /* Combine with spare flag above to make one word */
    }

    public enum ZONE_TYPE_T : byte
    {
        ZT_NORMAL                                 ,
        ZT_ALOG                                   ,
        ZT_COUNT_UP                               ,
        ZT_COUNT_DOWN                             ,
        ZT_COUNT_UP_PREV                          ,
        ZT_COUNT_DOWN_PREV                        ,
    };

    [StructLayout(LayoutKind.Explicit, Pack = 1)]   /* Explicit alignment IE. I dont know where it is compiler free add when you see this*/
    [HardwareClass]
    public struct ALARM_IMAGE_T
    {
        [FieldOffset(0)]
        public ALARM_DATA_T m_bits;
        [FieldOffset(0)]
        public byte m_byte;
    }

    [StructLayout(LayoutKind.Sequential)]
    [HardwareClass]
    public struct RV_MATH_T
    {
        public uint m_last_result;
        public GENERIC_ADDR_T m_operand;
    }

}
