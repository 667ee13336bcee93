/*
 * Defines the enum types the COM interfaces use for expiry, notifications, modules, panel items,
 * qualifications, fob actions, review categories, salutations and timezone settings. Some are
 * sequential codes; others give each value its own bit so values can be combined with OR. None has
 * the Flags attribute, so ToString on a combination prints a number: TZDayMon | TZDayWed gives 10.
 */
namespace InsightInterfaceW
{
    public enum InsightAvailabilityTypeW
    {
        eExpiryNormal = 0,
        eExpiryStart = 1,
        eExpiryEnd = 2
    }

    /// <summary>
    /// Declaration order differs from numeric order: eVDataRefCmd is 10 but is listed after
    /// eVDataCmd at 11. These values are not single bits, since 5, 9, 10 and 11 each set more than
    /// one bit.
    /// </summary>
    public enum InsightNotifyCategoryW
    {
        eUnknownCmd = 0,
        ePanelCmd = 2,
        eVPanelCmd = 5,
        eDataCmd = 9,
        eVDataCmd = 11,
        eVDataRefCmd = 10
    }

    public enum InsightNotifyTypesW
    {
        eInsightNotifyUnknown = 0,
        eInsightNotifyUpdate = 1,
        eInsightNotifyAdd = 2,
        eInsightNotifyDelete = 3
    }

    public enum ModulTypeW
    {
        eControl = 0,
        eLCD = 1,
        eTouchTerm = 2,
        eExpander = 3,
        eReader = 4,
        eSpreadNet = 5,
        eMiniEx = 6,
        eZoneEx = 7,
        eIReader = 8,
        eAModule = 9,
        eScecExp = 10,
        ePSupply = 11,
        eRFMod = 12
    }

    /// <summary>
    /// Values ascend in declaration order and mix decimal with hex: ItemDoor = 70 is 0x46, between
    /// 0x45 and 0x47. ItemUnknown is -1, and ItemPanelOther, 0x101 (257), is the only value above
    /// 255.
    /// </summary>
    public enum PanelItemTypeW
    {
        ItemUnknown = -1,
        ItemDiary = 0x11,
        ItemCBus = 0x15,
        ItemTimezone = 0x19,
        ItemHoliday = 0x1a,
        ItemFunctionZone = 0x1b,
        ItemCalcAuxillary = 0x1c,
        ItemGeneral = 0x1d,
        ItemDTMFControl = 30,
        ItemHomeZone = 0x1f,
        ItemAuxillary = 0x21,
        ItemLCDAuxillary = 0x22,
        ItemTouchAuxillary = 0x23,
        Item32ZoneAuxillary = 0x24,
        ItemReaderAuxillary = 0x25,
        ItemSpreadnetAuxillary = 0x26,
        ItemMiniExpAuxillary = 0x27,
        Item16ZoneAuxillary = 40,
        ItemIRdrAuxillary = 0x29,
        ItemAnalogAuxillary = 0x2a,
        ItemSCECAuxillary = 0x2b,
        ItemLanPwrAuxillary = 0x2c,
        ItemRFAuxillary = 0x2d,
        ItemCounter = 0x38,
        ItemUser = 0x39,
        ItemArea = 0x41,
        ItemMenuGroup = 0x42,
        ItemProcessGroup = 0x43,
        ItemAuxillaryList = 0x45,
        ItemDoor = 70,
        ItemUserType = 0x47,
        ItemAccessGroup = 0x48,
        ItemLiftCar = 0x49,
        ItemHomeAuxillary = 0x4a,
        ItemSiteCode = 0x4b,
        ItemInterlockGroup = 0x4d,
        ItemAirConditioning = 80,
        ItemInput = 0x81,
        ItemLCDTerminal = 0xa1,
        ItemTouchTerminal = 0xa2,
        ItemExpander = 0xa3,
        ItemReader = 0xa4,
        ItemMiniExpander = 0xa6,
        ItemIntelligentReader = 0xa8,
        ItemAnalogModule = 0xa9,
        ItemLANPowerSupply = 0xab,
        ItemRFModule = 0xac,
        ItemCommsTask = 0xc1,
        ItemTelephoneNumber = 0xc2,
        ItemSirenList = 0xd1,
        ItemRFFob = 218,
        ItemAreaList = 0xe1,
        ItemFloorList = 0xe9,
        ItemLiftCarList = 0xed,
        ItemDoorList = 0xf1,
        ItemPanelOther = 0x101
    }

    /// <summary>
    /// One bit per value, as in MyBits: eQualify1 | eQualify8 gives 0x81 (129).
    /// </summary>
    public enum QualificationIndexsW
    {
        eQualify1 = 1,
        eQualify2 = 2,
        eQualify3 = 4,
        eQualify4 = 8,
        eQualify5 = 0x10,
        eQualify6 = 0x20,
        eQualify7 = 0x40,
        eQualify8 = 0x80
    }

    /// <summary>
    /// With no explicit values these take 0, 1 and 2 in order; inserting a member in the middle
    /// would renumber every member after it.
    /// </summary>
    public enum QualifyTypesW
    {
        eQualifyTime,
        eQualifyCount,
        eQualifyExpiry
    }

    public enum RFFobActionW
    {
        eRFFobNoAction = 0,
        eRFFobAreaOn = 1,
        eRFFobAreaOff = 2,
        eRFFobAuxOn = 3,
        eRFFobAuxOff = 4,
        eRFFobAuxToggle = 5,
        eRFFobZoneAlarm = 6,
        eRFFobZoneAlarmQualify = 7,
        eRFFobAreaListOn = 8,
        eRFFobAreaListOff = 9,
        eRFFobAuxQualify = 10
    }

    /// <summary>
    /// Only the top three bits of a byte are named: all three together give 0xE0 (224), and bits
    /// 0x1F have no name here.
    /// </summary>
    public enum RFFobArmOptionsW
    {
        eRFFobArmEnabled = 0x20,
        eRFFobDisarmEnabled = 0x40,
        eRFFobIsAreaList = 0x80
    }

    /// <summary>
    /// Three numbered blocks: 0 to 15 in steps of one, 1000 (0x3e8) to 1019 (0x3fb), and 2000
    /// (0x7d0) to 2006, where CustomReview5 is written as decimal 2004, which is 0x7d4.
    /// </summary>
    public enum ReviewCategoryW
    {
        InputChange = 0,
        Alarm = 1,
        AuxillaryOnOff = 2,
        SirenOnOff = 3,
        UserAccess = 4,
        AreaOnOff = 5,
        ZoneIsolate = 6,
        ModuleInfo = 7,
        SystemMessage = 8,
        /// <summary>
        /// Time takes the value 9, the value just after SystemMessage.
        /// </summary>
        Time = 9,
        TimerPulse = 10,
        CommsMessage = 11,
        LiftFloor = 12,
        CreditCard = 13,
        Miscellaneous = 14,
        ProcessErrors = 15,
        AlarmAcknowledge = 0x3e8,
        PanelItem = 0x3e9,
        InsightItem = 0x3ea,
        InsightPermission = 0x3eb,
        InsightPermission2 = 0x3ec,
        UserLogon = 0x3ed,
        InsightSynchronise = 0x3ee,
        TaskManager = 0x3ef,
        DeviceManager = 0x3f0,
        PanelExtended = 0x3f1,
        PanelControl = 0x3f2,
        CardPool = 0x3f3,
        DeviceManagerPlugin = 0x3f4,
        WriteActions = 0x3f5,
        RunReport = 0x3f6,
        GenericText = 0x3f7,
        PanelReviewFail = 0x3f8,
        UserQualify = 0x3f9,
        ExPanelUserChange = 0x3fa,
        ExEmailReport = 0x3fb,
        CustomReview1 = 0x7d0,
        CustomReview2 = 0x7d1,
        CustomReview3 = 0x7d2,
        CustomReview4 = 0x7d3,
        CustomReview5 = 2004,
        CustomReview6 = 0x7d5,
        CustomReview7 = 0x7d6
    }

    /// <summary>
    /// Salutations run from 0 to 17, and Unknown, written 0x12, is 18, the next value.
    /// </summary>
    public enum SalutationW
    {
        Mr = 0,
        Mrs = 1,
        Ms = 2,
        Miss = 3,
        Dr = 4,
        Professor = 5,
        Sir = 6,
        Lady = 7,
        Lord = 8,
        Sister = 9,
        Father = 10,
        Paster = 11,
        Brother = 12,
        Canon = 13,
        Cardinal = 14,
        Monsignor = 15,
        Rabbi = 16,
        Reverend = 17,
        Unknown = 0x12
    }

    /// <summary>
    /// TZControlW, TZHolidayW, TZRankW and TZWeekdayW each give one bit per value: the six holiday
    /// types together make 0x3F (63), and all eight ranks make 0xFF.
    /// </summary>
    public enum TZControlW
    {
        TZControlOnValid = 1,
        TZControlOffValid = 2,
        TZControlOnInvalid = 4,
        TZControlOffInvalid = 8
    }

    public enum TZHolidayW
    {
        TZHolType1 = 1,
        TZHolType2 = 2,
        TZHolType3 = 4,
        TZHolType4 = 8,
        TZHolType5 = 0x10,
        TZHolType6 = 0x20
    }

    public enum TZRankW
    {
        TZRank1 = 1,
        TZRank2 = 2,
        TZRank3 = 4,
        TZRank4 = 8,
        TZRank5 = 0x10,
        TZRank6 = 0x20,
        TZRank7 = 0x40,
        TZRank8 = 0x80
    }

    /// <summary>
    /// TZTimePeriodW counts 1 to 4 instead of using bits, so TZTimePeriod1 | TZTimePeriod2 gives 3,
    /// the same value as TZTimePeriod3.
    /// </summary>
    public enum TZTimePeriodW
    {
        TZTimePeriod1 = 1,
        TZTimePeriod2 = 2,
        TZTimePeriod3 = 3,
        TZTimePeriod4 = 4
    }

    /// <summary>
    /// Sunday is the lowest bit and Saturday is 0x40. All seven days make 0x7F (127), Monday to
    /// Friday make 0x3E (62), and TZDayHoliday adds the top bit, 0x80.
    /// </summary>
    public enum TZWeekdayW
    {
        TZDaySun = 1,
        TZDayMon = 2,
        TZDayTue = 4,
        TZDayWed = 8,
        TZDayThu = 0x10,
        TZDayFri = 0x20,
        TZDaySat = 0x40,
        TZDayHoliday = 0x80
    }
}
