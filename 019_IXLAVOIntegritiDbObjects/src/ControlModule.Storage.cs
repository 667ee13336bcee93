/*
 * Implements the stored configuration of the ControlModule entity, a partial class that also
 * implements IDoorAccessModule and IDynamicPropertyVisibility. Preconstructor sets the defaults:
 * networking values, sixteen reader slots, eight door hardware slots, serial ports, review level
 * and timing values. The IDoorAccessModule members expose the numbered Door, Reader and
 * DoorHardwareOptions properties as fixed-order lists, with index-based setters that write back to
 * those same properties. IsPropertyVisible decides which properties are shown, based on the
 * controller's hardware type and the Partitioned flag. The Property Access region pairs each
 * private backing field with a plain getter and setter that do no checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using IXLAVO.ORM.Mapping;
using IXLAVO.Integriti.DbObjects.Doors;
using IXLAVO.Util.Translation;
using System.Security.Cryptography;
using System.Xml.Schema;


namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [Table, TypeId(EntityType.ControlModule)]
    [EntityDisplayName("Control Module", "Control Modules")]
    public partial class ControlModule : LANModuleBase,
                                 IDoorAccessModule,
                                 IDynamicPropertyVisibility
    {
        // Backing fields of the accessor pairs below.
        private bool isConfigured;
        /// <summary>
        /// Each of these fields is read and written in this file only through its own
        /// GetStored/SetStored pair, and nothing here ties one field to another.
        /// </summary>
        private EndOfLine eolSettingOne;
        private EndOfLine eolSettingTwo;
        private EndOfLine eolSettingThree;
        private EndOfLine eolSettingFour;
        private CountryType countrySetting;
        private byte localeByteOne;
        private byte localeByteTwo;
        private long timingTicksOne;
        private long timingTicksTwo;
        private Rs232 rs232PortOne;
        private Rs232 rs232PortTwo;
        private bool flagZc;
        private bool flagZd;
        private bool flagZe;
        private bool flagZf;
        private bool flagZg;
        private bool flagZh;
        private bool flagZi;
        private Input inputSetting;
        private long timingTicksThree;
        private long timingTicksFour;
        private MonthOfYear startMonth;
        private SundayOfMonth startSundayOfMonth;
        private MonthOfYear endMonth;
        private SundayOfMonth endSundayOfMonth;
        private BatTestDayOfWeek batTestDay;
        private byte byteSettingOne;
        private byte byteSettingTwo;
        private byte byteSettingThree;
        private byte byteSettingFour;
        private bool flagZv;
        private ushort ushortSettingOne;
        private byte byteSettingFive;
        private bool flagZy;
        private bool flagZz;
        private bool flagAaa;
        private bool flagAab;
        private bool flagAac;
        private bool flagAad;
        private bool flagAae;
        private bool flagAaf;
        /// <summary>
        /// A reference field, so it can hold null, and its setter below stores whatever reference
        /// it is given.
        /// </summary>
        private LANModuleBase baseModule;
        private RadioExpanderModule radioExpander;
        private bool flagAai;
        private bool flagAaj;
        private bool flagAak;
        private bool flagAal;
        private bool flagAam;
        private bool flagAan;
        private bool flagAao;
        private bool flagAap;
        private bool flagAaq;
        private bool flagAar;
        private uint uintSetting;
        private long timingTicksFive;
        private long timingTicksSix;
        private long timingTicksSeven;
        private long timingTicksEight;
        private long timingTicksNine;
        private long timingTicksTen;
        /// <summary>
        /// A nested enum type from ReviewBase; Preconstructor assigns the public ReviewLevel
        /// property, not this field directly.
        /// </summary>
        private ReviewBase.Levels reviewLevel;
        private EndOfLine eolSettingFive;
        private byte byteSettingSix;
        private byte byteSettingSeven;
        private byte byteSettingEight;

        #region Depricated Properties

        /// <summary>
        /// Binds the stored column named "Door8Tongue" to a plain auto-property; nothing else in
        /// this file reads or writes it.
        /// </summary>
        [Column(ColumnName = "Door8Tongue")]
        public bool depricated_Door8Tongue { get; set; }

        #endregion

        #region IDoorAccessModule Implements

        // =============================================================================
        List<DoorHardwareOptions> IDoorAccessModule.DoorHoles
        {
            // Builds a new list on each call, so adding, removing or replacing list entries does
            // not change the module; write through SetDoorHole instead.
            get
            {
                // The order is fixed: list index 0 is Door1HardwareOptions and index 7 is
                // Door8HardwareOptions. SetDoorHole uses the same indexing.
                return new List<DoorHardwareOptions>(new[]
                {
                    Door1HardwareOptions,
                    Door2HardwareOptions,
                    Door3HardwareOptions,
                    Door4HardwareOptions,
                    Door5HardwareOptions,
                    Door6HardwareOptions,
                    Door7HardwareOptions,
                    Door8HardwareOptions
                });
            }
        }

        // =============================================================================
        void IDoorAccessModule.SetDoorHole(int index, DoorHardwareOptions hole)
        {
            // Zero-based index: 0 sets Door1HardwareOptions and 7 sets Door8HardwareOptions. Any
            // other index, negative or above 7, matches no case, so the call silently changes
            // nothing.
            switch (index)
            {
                case 0: Door1HardwareOptions = hole; break;
                case 1: Door2HardwareOptions = hole; break;
                case 2: Door3HardwareOptions = hole; break;
                case 3: Door4HardwareOptions = hole; break;
                case 4: Door5HardwareOptions = hole; break;
                case 5: Door6HardwareOptions = hole; break;
                case 6: Door7HardwareOptions = hole; break;
                case 7: Door8HardwareOptions = hole; break;
            }
        }

        // =============================================================================
        int IDoorAccessModule.NumReaders
        {
            // This count matches the sixteen entries returned by Readers and the index range 0 to
            // 15 that SetReader accepts.
            get { return 16; }
        }

        // =============================================================================
        int IDoorAccessModule.NumLocks
        {
            // This count matches the eight entries in Doors and DoorHoles and the index range 0 to
            // 7 of their setters.
            get { return 8; }
        }

        // =============================================================================
        int IDoorAccessModule.NumLockOnModule
        {
            get
            {
                // The pattern match fails when Controller is null or is not a Controller, so in
                // those cases the method falls through to return 2.
                if (Controller is Controller controller && global::IXLAVO.Integriti.DbObjects.Controller.IsISC(controller.HardwareType))
                    return 0;

                // Example: with no controller assigned, or with a controller whose HardwareType
                // makes IsISC false, the module reports 2 onboard locks. Preconstructor likewise
                // sets exactly two doors to DoorHardwareType.OnboardWiegand, with LockNumber 1 and
                // 2.
                return 2;
            }
        }

        // =============================================================================
        List<Reader> IDoorAccessModule.Readers
        {
            // Returns a new list on each call, in slot order Reader1 through Reader16. After
            // Preconstructor every slot holds an object, because unused slots get EmptyReader, not
            // null.
            get
            {
                return new List<Reader>(new[]
                {
                    Reader1,
                    Reader2,
                    Reader3,
                    Reader4,
                    Reader5,
                    Reader6,
                    Reader7,
                    Reader8,
                    Reader9,
                    Reader10,
                    Reader11,
                    Reader12,
                    Reader13,
                    Reader14,
                    Reader15,
                    Reader16
                });
            }
        }

        // =============================================================================
        void IDoorAccessModule.SetReader(int index, Reader reader)
        {
            // Zero-based like SetDoorHole: index 0 sets Reader1 and 15 sets Reader16. An index
            // outside 0 to 15 is ignored without an error.
            switch (index)
            {
                case 0: Reader1 = reader; break;
                case 1: Reader2 = reader; break;
                case 2: Reader3 = reader; break;
                case 3: Reader4 = reader; break;
                case 4: Reader5 = reader; break;
                case 5: Reader6 = reader; break;
                case 6: Reader7 = reader; break;
                case 7: Reader8 = reader; break;
                case 8: Reader9 = reader; break;
                case 9: Reader10 = reader; break;
                case 10: Reader11 = reader; break;
                case 11: Reader12 = reader; break;
                case 12: Reader13 = reader; break;
                case 13: Reader14 = reader; break;
                case 14: Reader15 = reader; break;
                case 15: Reader16 = reader; break;
            }
        }

        // =============================================================================
        List<Door> IDoorAccessModule.Doors
        {
            // A fresh eight-entry list in slot order, Door1 to Door8. Preconstructor does not
            // assign Door1 to Door8, so entries can be null unless set elsewhere.
            get
            {
                return new List<Door>(new[]
                {
                    Door1,
                    Door2,
                    Door3,
                    Door4,
                    Door5,
                    Door6,
                    Door7,
                    Door8
                });
            }
        }

        // =============================================================================
        void IDoorAccessModule.SetDoor(int index, Door door)
        {
            // Index 0 maps to Door1 and 7 to Door8. Out-of-range indices are ignored, as in the
            // other setters.
            switch (index)
            {
                case 0: Door1 = door; break;
                case 1: Door2 = door; break;
                case 2: Door3 = door; break;
                case 3: Door4 = door; break;
                case 4: Door5 = door; break;
                case 5: Door6 = door; break;
                case 6: Door7 = door; break;
                case 7: Door8 = door; break;
            }
        }

        #endregion

        // =============================================================================
        protected override void Preconstructor()
        {
            // The base defaults are applied first, so any property that both set ends up with the
            // value assigned below.
            base.Preconstructor();

            // Defaults
            OverrideEOL = true;
            // Only the first Sky address gets a non-empty default. The other three are empty
            // strings, and all four Sky ports share one default port value.
            SkyIPAddress1 = "203.0.113.10";
            SkyPort1 = 40844;
            SkyIPAddress2 = "";
            SkyPort2 = 40844;
            SkyIPAddress3 = "";
            SkyPort3 = 40844;
            SkyIPAddress4 = "";
            SkyPort4 = 40844;
            // IPAddress, Port and PeerToPeerTimeWindowSeconds are default values only; nothing
            // here checks them.
            IPAddress = "239.255.43.99";
            Port = 69;
            PeerToPeerTimeWindowSeconds = 60;

            // Inputs
            Reader1 = new OnboardWiegandReader() { ReaderNumber = 1 };
            // Reader slots 1 to 4 are onboard Wiegand readers whose ReaderNumber equals their slot
            // number, so Reader3 has ReaderNumber 3.
            Reader2 = new OnboardWiegandReader() { ReaderNumber = 2 };
            Reader3 = new OnboardWiegandReader() { ReaderNumber = 3 };
            Reader4 = new OnboardWiegandReader() { ReaderNumber = 4 };

            // Slots 5 to 16 are filled with EmptyReader objects, not null, so the Readers list
            // never holds null right after construction.
            Reader5 = new EmptyReader();
            Reader6 = new EmptyReader();
            Reader7 = new EmptyReader();
            Reader8 = new EmptyReader();
            Reader9 = new EmptyReader();
            Reader10 = new EmptyReader();
            Reader11 = new EmptyReader();
            Reader12 = new EmptyReader();
            Reader13 = new EmptyReader();
            Reader14 = new EmptyReader();
            Reader15 = new EmptyReader();
            Reader16 = new EmptyReader();

            // Outputs
            Door1HardwareOptions = new DoorHardwareOptions()
            {
                EnableReed = true,
                DoorHardwareType = DoorHardwareType.OnboardWiegand,
                DipNumber = 0,
                LockNumber = 1
            };
            // The second onboard door. It shares DipNumber 0 with the first and uses lock 2,
            // matching the two locks that NumLockOnModule reports for non-ISC controllers.
            Door2HardwareOptions = new DoorHardwareOptions()
            {
                EnableReed = true,
                DoorHardwareType = DoorHardwareType.OnboardWiegand,
                DipNumber = 0,
                LockNumber = 2
            };
            // Doors 3 to 8 use Unibus door modules, two doors per module. Each DipNumber (2, 3, 4)
            // is used twice, with LockNumber 1 and then 2. For example, Door5 and Door6 both use
            // DipNumber 3.
            Door3HardwareOptions = new DoorHardwareOptions()
            {
                EnableReed = true,
                DoorHardwareType = DoorHardwareType.UnibusDoorModule,
                DipNumber = 2,
                LockNumber = 1
            };
            Door4HardwareOptions = new DoorHardwareOptions()
            {
                EnableReed = true,
                DoorHardwareType = DoorHardwareType.UnibusDoorModule,
                DipNumber = 2,
                LockNumber = 2
            };
            Door5HardwareOptions = new DoorHardwareOptions()
            {
                EnableReed = true,
                DoorHardwareType = DoorHardwareType.UnibusDoorModule,
                DipNumber = 3,
                LockNumber = 1
            };
            Door6HardwareOptions = new DoorHardwareOptions()
            {
                EnableReed = true,
                DoorHardwareType = DoorHardwareType.UnibusDoorModule,
                DipNumber = 3,
                LockNumber = 2
            };
            Door7HardwareOptions = new DoorHardwareOptions()
            {
                EnableReed = true,
                DoorHardwareType = DoorHardwareType.UnibusDoorModule,
                DipNumber = 4,
                LockNumber = 1
            };
            Door8HardwareOptions = new DoorHardwareOptions()
            {
                EnableReed = true,
                DoorHardwareType = DoorHardwareType.UnibusDoorModule,
                DipNumber = 4,
                LockNumber = 2
            };

            // No Serial
            RfDevice = new Rs232();
            // Both serial settings start as new Rs232 objects, not null, so code that reads
            // RfDevice or SerialReader after construction gets an object.
            SerialReader = new Rs232();

            // Setup Reviewing
            ReviewLevel = ReviewBase.Levels.InstallerDetailed;

            // Set defaults
            MaxWELLEVIOConnections = 1;
            // Start and end month both default to January. Their Sunday-of-month fields are not
            // set here, so they keep the default value of their enum.
            StartMonth = MonthOfYear.January;
            EndMonth = MonthOfYear.January;
            // TimeSpan.FromSeconds(30) gives a 30-second holdoff, equal to 300,000,000 ticks.
            AcHoldoff = TimeSpan.FromSeconds(30);
            LanFailDelaySeconds = 5;
        }

        // =============================================================================
        public bool IsPropertyVisible(string propertyName)
        {
            // This check runs before the switch, so a name in dynamicPropertyNames ignores the
            // cases below. Such a property is visible only when Controller is a Controller and
            // IsIAC returns true for its HardwareType.
            if (dynamicPropertyNames.Contains(propertyName))
                return Controller is Controller controller && global::IXLAVO.Integriti.DbObjects.Controller.IsIAC(controller.HardwareType);

            // Matching is by exact string and is case-sensitive, so a name whose casing differs
            // falls to the default case and is reported as visible.
            switch (propertyName)
            {
                // ReportingOffset is shown only while Partitioned is true.
                case "ReportingOffset":
                    return Partitioned;
                // SerialReader and RingsToAnswer are visible only on an ISC controller. For
                // example, if Controller is null, the pattern match fails, the code breaks out of
                // the switch and the method returns false.
                case "SerialReader":
                case "RingsToAnswer":
                    if (Controller is Controller moduleController)
                        return global::IXLAVO.Integriti.DbObjects.Controller.IsISC(moduleController.HardwareType);
                    break;
                // These two OSDP feedback properties are hidden in every case.
                case "OSDP_LocalFeedback":
                case "OSDP_ProximityFeedback":
                    return false;
                // Any name not listed above, including null or an empty string, is visible.
                default:
                    return true;
            }

            // Reached only from the SerialReader and RingsToAnswer case when Controller is not a
            // Controller.
            return false;
        }

        #region Property Access

        /// <summary>
        /// Each accessor in this region reads or writes one backing field directly. None of them
        /// validates input, raises notifications or touches other fields.
        /// </summary>
        private bool GetStoredBool01()
        {
            return isConfigured;
        }

        private void SetStoredBool01(bool value)
        {
            isConfigured = value;
        }

        /// <summary>
        /// The five EndOfLine accessor pairs (02 to 05 and 63) each use a separate field, so
        /// setting one end-of-line value never changes another.
        /// </summary>
        private EndOfLine GetStoredEndOfLine02()
        {
            return eolSettingOne;
        }

        private void SetStoredEndOfLine02(EndOfLine value)
        {
            eolSettingOne = value;
        }

        private EndOfLine GetStoredEndOfLine03()
        {
            return eolSettingTwo;
        }

        private void SetStoredEndOfLine03(EndOfLine value)
        {
            eolSettingTwo = value;
        }

        private EndOfLine GetStoredEndOfLine04()
        {
            return eolSettingThree;
        }

        private void SetStoredEndOfLine04(EndOfLine value)
        {
            eolSettingThree = value;
        }

        private EndOfLine GetStoredEndOfLine05()
        {
            return eolSettingFour;
        }

        private void SetStoredEndOfLine05(EndOfLine value)
        {
            eolSettingFour = value;
        }

        /// <summary>
        /// Setters for enum types store any value of the enum's underlying type, including values
        /// that match no named member, because C# enums do not restrict assignment.
        /// </summary>
        private CountryType GetStoredCountryType06()
        {
            return countrySetting;
        }

        private void SetStoredCountryType06(CountryType value)
        {
            countrySetting = value;
        }

        /// <summary>
        /// Byte values are limited to 0 to 255 by their type. No narrower range is enforced here.
        /// </summary>
        private byte GetStoredByte07()
        {
            return localeByteOne;
        }

        private void SetStoredByte07(byte value)
        {
            localeByteOne = value;
        }

        private byte GetStoredByte08()
        {
            return localeByteTwo;
        }

        private void SetStoredByte08(byte value)
        {
            localeByteTwo = value;
        }

        /// <summary>
        /// Long values are stored as given, with no range check, so negative values are kept as
        /// well.
        /// </summary>
        private long GetStoredLong09()
        {
            return timingTicksOne;
        }

        private void SetStoredLong09(long value)
        {
            timingTicksOne = value;
        }

        private long GetStoredLong10()
        {
            return timingTicksTwo;
        }

        private void SetStoredLong10(long value)
        {
            timingTicksTwo = value;
        }

        /// <summary>
        /// Both Rs232 fields hold references. Preconstructor assigns new Rs232 objects to RfDevice
        /// and SerialReader; whether those properties use these fields is not set in these
        /// accessors.
        /// </summary>
        private Rs232 GetStoredRs232_11()
        {
            return rs232PortOne;
        }

        private void SetStoredRs232_11(Rs232 value)
        {
            rs232PortOne = value;
        }

        private Rs232 GetStoredRs232_12()
        {
            return rs232PortTwo;
        }

        private void SetStoredRs232_12(Rs232 value)
        {
            rs232PortTwo = value;
        }

        /// <summary>
        /// The boolean pairs from 13 to 19 each back one independent flag field, and their
        /// numbering follows the order of the field declarations above.
        /// </summary>
        private bool GetStoredBool13()
        {
            return flagZc;
        }

        private void SetStoredBool13(bool value)
        {
            flagZc = value;
        }

        private bool GetStoredBool14()
        {
            return flagZd;
        }

        private void SetStoredBool14(bool value)
        {
            flagZd = value;
        }

        private bool GetStoredBool15()
        {
            return flagZe;
        }

        private void SetStoredBool15(bool value)
        {
            flagZe = value;
        }

        private bool GetStoredBool16()
        {
            return flagZf;
        }

        private void SetStoredBool16(bool value)
        {
            flagZf = value;
        }

        private bool GetStoredBool17()
        {
            return flagZg;
        }

        private void SetStoredBool17(bool value)
        {
            flagZg = value;
        }

        private bool GetStoredBool18()
        {
            return flagZh;
        }

        private void SetStoredBool18(bool value)
        {
            flagZh = value;
        }

        private bool GetStoredBool19()
        {
            return flagZi;
        }

        private void SetStoredBool19(bool value)
        {
            flagZi = value;
        }

        /// <summary>
        /// A single Input reference is stored and returned unchanged, and null is accepted.
        /// </summary>
        private Input GetStoredInput20()
        {
            return inputSetting;
        }

        private void SetStoredInput20(Input value)
        {
            inputSetting = value;
        }

        private long GetStoredLong21()
        {
            return timingTicksThree;
        }

        private void SetStoredLong21(long value)
        {
            timingTicksThree = value;
        }

        private long GetStoredLong22()
        {
            return timingTicksFour;
        }

        private void SetStoredLong22(long value)
        {
            timingTicksFour = value;
        }

        /// <summary>
        /// The start and end month each have their own field, so setting StartMonth never changes
        /// EndMonth, even though Preconstructor gives both January.
        /// </summary>
        private MonthOfYear GetStoredMonthOfYear23()
        {
            return startMonth;
        }

        private void SetStoredMonthOfYear23(MonthOfYear value)
        {
            startMonth = value;
        }

        /// <summary>
        /// The start and end Sunday-of-month are stored separately from the months, so a month and
        /// its Sunday must be set as two calls.
        /// </summary>
        private SundayOfMonth GetStoredSundayOfMonth24()
        {
            return startSundayOfMonth;
        }

        private void SetStoredSundayOfMonth24(SundayOfMonth value)
        {
            startSundayOfMonth = value;
        }

        private MonthOfYear GetStoredMonthOfYear25()
        {
            return endMonth;
        }

        private void SetStoredMonthOfYear25(MonthOfYear value)
        {
            endMonth = value;
        }

        private SundayOfMonth GetStoredSundayOfMonth26()
        {
            return endSundayOfMonth;
        }

        private void SetStoredSundayOfMonth26(SundayOfMonth value)
        {
            endSundayOfMonth = value;
        }

        /// <summary>
        /// Stores the battery test day enum value as given, with no check that it is a named
        /// member.
        /// </summary>
        private BatTestDayOfWeek GetStoredBatTestDayOfWeek27()
        {
            return batTestDay;
        }

        private void SetStoredBatTestDayOfWeek27(BatTestDayOfWeek value)
        {
            batTestDay = value;
        }

        /// <summary>
        /// The byte pairs 28 to 31 back four separate byte fields, each limited only by the 0 to
        /// 255 range of byte.
        /// </summary>
        private byte GetStoredByte28()
        {
            return byteSettingOne;
        }

        private void SetStoredByte28(byte value)
        {
            byteSettingOne = value;
        }

        private byte GetStoredByte29()
        {
            return byteSettingTwo;
        }

        private void SetStoredByte29(byte value)
        {
            byteSettingTwo = value;
        }

        private byte GetStoredByte30()
        {
            return byteSettingThree;
        }

        private void SetStoredByte30(byte value)
        {
            byteSettingThree = value;
        }

        private byte GetStoredByte31()
        {
            return byteSettingFour;
        }

        private void SetStoredByte31(byte value)
        {
            byteSettingFour = value;
        }

        private bool GetStoredBool32()
        {
            return flagZv;
        }

        private void SetStoredBool32(bool value)
        {
            flagZv = value;
        }

        /// <summary>
        /// Ushort storage allows 0 to 65,535. A caller converting a larger int must handle the
        /// narrowing before calling this setter.
        /// </summary>
        private ushort GetStoredUshort33()
        {
            return ushortSettingOne;
        }

        private void SetStoredUshort33(ushort value)
        {
            ushortSettingOne = value;
        }

        /// <summary>
        /// A fifth separate byte field with the same 0 to 255 range and no other check.
        /// </summary>
        private byte GetStoredByte34()
        {
            return byteSettingFive;
        }

        private void SetStoredByte34(byte value)
        {
            byteSettingFive = value;
        }

        /// <summary>
        /// The boolean pairs 35 to 42 each back one independent flag, in field declaration order.
        /// </summary>
        private bool GetStoredBool35()
        {
            return flagZy;
        }

        private void SetStoredBool35(bool value)
        {
            flagZy = value;
        }

        private bool GetStoredBool36()
        {
            return flagZz;
        }

        private void SetStoredBool36(bool value)
        {
            flagZz = value;
        }

        private bool GetStoredBool37()
        {
            return flagAaa;
        }

        private void SetStoredBool37(bool value)
        {
            flagAaa = value;
        }

        private bool GetStoredBool38()
        {
            return flagAab;
        }

        private void SetStoredBool38(bool value)
        {
            flagAab = value;
        }

        private bool GetStoredBool39()
        {
            return flagAac;
        }

        private void SetStoredBool39(bool value)
        {
            flagAac = value;
        }

        private bool GetStoredBool40()
        {
            return flagAad;
        }

        private void SetStoredBool40(bool value)
        {
            flagAad = value;
        }

        private bool GetStoredBool41()
        {
            return flagAae;
        }

        private void SetStoredBool41(bool value)
        {
            flagAae = value;
        }

        private bool GetStoredBool42()
        {
            return flagAaf;
        }

        private void SetStoredBool42(bool value)
        {
            flagAaf = value;
        }

        /// <summary>
        /// Stores a LANModuleBase reference, which can be any subclass, including another
        /// ControlModule, or null.
        /// </summary>
        private LANModuleBase GetStoredLanModuleBase43()
        {
            return baseModule;
        }

        private void SetStoredLanModuleBase43(LANModuleBase value)
        {
            baseModule = value;
        }

        /// <summary>
        /// Stores the radio expander reference as given, and null is allowed.
        /// </summary>
        private RadioExpanderModule GetStoredRadioExpanderModule44()
        {
            return radioExpander;
        }

        private void SetStoredRadioExpanderModule44(RadioExpanderModule value)
        {
            radioExpander = value;
        }

        /// <summary>
        /// The boolean pairs 45 to 54 back ten independent flags, in field declaration order from
        /// flagAai to flagAar.
        /// </summary>
        private bool GetStoredBool45()
        {
            return flagAai;
        }

        private void SetStoredBool45(bool value)
        {
            flagAai = value;
        }

        private bool GetStoredBool46()
        {
            return flagAaj;
        }

        private void SetStoredBool46(bool value)
        {
            flagAaj = value;
        }

        private bool GetStoredBool47()
        {
            return flagAak;
        }

        private void SetStoredBool47(bool value)
        {
            flagAak = value;
        }

        private bool GetStoredBool48()
        {
            return flagAal;
        }

        private void SetStoredBool48(bool value)
        {
            flagAal = value;
        }

        private bool GetStoredBool49()
        {
            return flagAam;
        }

        private void SetStoredBool49(bool value)
        {
            flagAam = value;
        }

        private bool GetStoredBool50()
        {
            return flagAan;
        }

        private void SetStoredBool50(bool value)
        {
            flagAan = value;
        }

        private bool GetStoredBool51()
        {
            return flagAao;
        }

        private void SetStoredBool51(bool value)
        {
            flagAao = value;
        }

        private bool GetStoredBool52()
        {
            return flagAap;
        }

        private void SetStoredBool52(bool value)
        {
            flagAap = value;
        }

        private bool GetStoredBool53()
        {
            return flagAaq;
        }

        private void SetStoredBool53(bool value)
        {
            flagAaq = value;
        }

        private bool GetStoredBool54()
        {
            return flagAar;
        }

        private void SetStoredBool54(bool value)
        {
            flagAar = value;
        }

        /// <summary>
        /// Uint storage covers 0 to 4,294,967,295, and no narrower limit is applied here.
        /// </summary>
        private uint GetStoredUint55()
        {
            return uintSetting;
        }

        private void SetStoredUint55(uint value)
        {
            uintSetting = value;
        }

        /// <summary>
        /// The long pairs 56 to 61 each store one of six separate long fields unchanged, with no
        /// range or sign check.
        /// </summary>
        private long GetStoredLong56()
        {
            return timingTicksFive;
        }

        private void SetStoredLong56(long value)
        {
            timingTicksFive = value;
        }

        private long GetStoredLong57()
        {
            return timingTicksSix;
        }

        private void SetStoredLong57(long value)
        {
            timingTicksSix = value;
        }

        private long GetStoredLong58()
        {
            return timingTicksSeven;
        }

        private void SetStoredLong58(long value)
        {
            timingTicksSeven = value;
        }

        private long GetStoredLong59()
        {
            return timingTicksEight;
        }

        private void SetStoredLong59(long value)
        {
            timingTicksEight = value;
        }

        private long GetStoredLong60()
        {
            return timingTicksNine;
        }

        private void SetStoredLong60(long value)
        {
            timingTicksNine = value;
        }

        private long GetStoredLong61()
        {
            return timingTicksTen;
        }

        private void SetStoredLong61(long value)
        {
            timingTicksTen = value;
        }

        /// <summary>
        /// Stores the review level enum as given. Preconstructor sets the public ReviewLevel
        /// property to InstallerDetailed.
        /// </summary>
        private ReviewBase.Levels GetStoredReviewLevels62()
        {
            return reviewLevel;
        }

        private void SetStoredReviewLevels62(ReviewBase.Levels value)
        {
            reviewLevel = value;
        }

        /// <summary>
        /// A fifth EndOfLine field, separate from the four declared together at the top.
        /// </summary>
        private EndOfLine GetStoredEndOfLine63()
        {
            return eolSettingFive;
        }

        private void SetStoredEndOfLine63(EndOfLine value)
        {
            eolSettingFive = value;
        }

        /// <summary>
        /// The last three byte pairs (64 to 66) each back their own field, limited only by the 0 to
        /// 255 byte range.
        /// </summary>
        private byte GetStoredByte64()
        {
            return byteSettingSix;
        }

        private void SetStoredByte64(byte value)
        {
            byteSettingSix = value;
        }

        private byte GetStoredByte65()
        {
            return byteSettingSeven;
        }

        private void SetStoredByte65(byte value)
        {
            byteSettingSeven = value;
        }

        private byte GetStoredByte66()
        {
            return byteSettingEight;
        }

        private void SetStoredByte66(byte value)
        {
            byteSettingEight = value;
        }

        #endregion
    }


}
