/*
 * Translates between named system inputs and the numbered points that each kind of module reports
 * them on. A static constructor fills a table keyed by input identifier; each row holds a category
 * and one input number per module type, with 0 when that module type has no such input.
 * GetInputNumber reads that table forward. FindEntry reads a second table, keyed by module type
 * and point number, which Ensure_Are_Maps_Created builds once on first use by adding
 * Controller.NumZones for the module type to each non-zero input number. Both tables are static
 * and shared by all callers, and FindEntry hands back the same row objects the first table holds,
 * so a change to a returned row is seen everywhere.
 */
namespace IXLAVO.Integriti.Reports
{
    using System;
    using System.Collections.Generic;
    using IXLAVO.Integriti.DbObjects;

    #region [ SystemInputMapping ]

    /// <summary>
    /// One row of the input table: an identifier, its category and its input number on each module
    /// type. Rows are built only by InitializeEntry and reached through the two static lookups.
    /// </summary>
    public class SystemInputMapping
    {
        #region [ SystemInputIdentifier ]

        /// <summary>
        /// The numeric values here only identify an input; the input number on a module comes from
        /// the table rows, not from these values, so reordering or renumbering members does not
        /// move any point.
        /// </summary>
        public enum SystemInputIdentifier
        {
            CabinetTamper = 0,
            IntSiren = 1,
            ExtSiren = 2,
            ACFail = 3,
            LowBatt = 4,
            LANFuse = 5,
            DETFuse = 6,
            Aux2Fuse = 7,
            Aux2Tamper = 8,
            BattFail = 9,
            BattFuse = 10,
            BattTest = 11,
            ChgOverCurr = 12,
            DBaseChanged = 13,
            Deadman = 14,
            DetOverCurr = 15,
            Door1DOTL = 16,
            Door2DOTL = 17,
            Door3DOTL = 18,
            Door4DOTL = 19,
            Door5DOTL = 20,
            Door6DOTL = 21,
            Door7DOTL = 22,
            Door8DOTL = 23,
            Door1Fault = 24,
            Door2Fault = 25,
            Door3Fault = 26,
            Door4Fault = 27,
            Door5Fault = 28,
            Door6Fault = 29,
            Door7Fault = 30,
            Door8Fault = 31,
            Door1Forced = 32,
            Door2Forced = 33,
            Door3Forced = 34,
            Door4Forced = 35,
            Door5Forced = 36,
            Door6Forced = 37,
            Door7Forced = 38,
            Door8Forced = 39,
            Door1Reed = 40,
            Door1Tamper = 41,
            Door1Tongue = 42,
            DownloadFail = 43,
            Duress = 44,
            ExtACFail = 45,
            ExtBattTest = 46,
            ExtDetFuse = 47,
            ExtLANFuse = 48,
            ExtLowBatt = 49,
            ExtLowVolts = 50,
            ExtPSFail = 51,
            InvalidCard = 52,
            LANComms = 53,
            LightLevel = 54,
            LowVolts = 55,
            OverVolts = 56,
            Panic = 57,
            PhoneLine = 58,
            PinAttempts = 59,
            PSFail = 60,
            Reader10Duress = 61,
            Reader10Fault = 62,
            Reader10Invalid = 63,
            Reader11Duress = 64,
            Reader11Fault = 65,
            Reader11Invalid = 66,
            Reader12Duress = 67,
            Reader12Fault = 68,
            Reader12Invalid = 69,
            Reader13Duress = 70,
            Reader13Fault = 71,
            Reader13Invalid = 72,
            Reader14Duress = 73,
            Reader14Fault = 74,
            Reader14Invalid = 75,
            Reader15Duress = 76,
            Reader15Fault = 77,
            Reader15Invalid = 78,
            Reader16Duress = 79,
            Reader16Fault = 80,
            Reader16Invalid = 81,
            Reader1Duress = 82,
            Reader1Fault = 83,
            Reader1Invalid = 84,
            Reader1Tamper = 85,
            Reader2Duress = 86,
            Reader2Fault = 87,
            Reader2Invalid = 88,
            Reader3Duress = 89,
            Reader3Fault = 90,
            Reader3Invalid = 91,
            Reader4Duress = 92,
            Reader4Fault = 93,
            Reader4Invalid = 94,
            Reader5Duress = 95,
            Reader5Fault = 96,
            Reader5Invalid = 97,
            Reader6Duress = 98,
            Reader6Fault = 99,
            Reader6Invalid = 100,
            Reader7Duress = 101,
            Reader7Fault = 102,
            Reader7Invalid = 103,
            Reader8Duress = 104,
            Reader8Fault = 105,
            Reader8Invalid = 106,
            Reader9Duress = 107,
            Reader9Fault = 108,
            Reader9Invalid = 109,
            Reset = 110,
            SlaveFail = 111,
            Temperature = 112,
            TimeReport = 113,
            UnderVolts = 114,
            Unibus = 115,
            Unsecured = 116,
            XmitJam = 117,
            XmitLowBatt = 118,
            XmitPollFail = 119,
            // Door inputs of lock slots 1-8, read as the identifier plus the slot less one; the
            // map holds no row for them, so their input number is 0.
            DSM = 120,
            /// <summary>
            /// Starts right after the eight DSM slots (120 to 127), so each block of eight lines up
            /// with lock slots 1-8; like DSM it has no table row.
            /// </summary>
            RTE = 128,
            /// <summary>
            /// Follows RTE's eight slots (128 to 135) and also has no table row, so GetInputNumber
            /// gives 0 and FindEntry never returns it.
            /// </summary>
            OPT = 136,
        }

        #endregion

        #region [ SystemInputCategory ]

        /// <summary>
        /// Groups inputs for reporting; each table row carries exactly one of these values.
        /// </summary>
        public enum SystemInputCategory
        {
            /// <summary>
            /// Given to rows that fit no group, such as DBaseChanged, Reset and TimeReport.
            /// </summary>
            None,
            ACFail,
            BatteryProblem,
            PowerProblem,
            Fuse,
            Tamper,
            Lan,
            Duress,
            Panic,
            Emergency,
            CommsProblem,
            AccessLocal,
            AccessAlarm,
            AccessSilent,
            DoorForced
        }

        #endregion
        #region [ Properties ]

        /// <summary>
        /// Set by InitializeEntry to the same value used as the row's key in map.
        /// </summary>
        public SystemInputIdentifier Identifier
        {
          get;
          set;
        }

        public SystemInputCategory Category
        {
          get;
          set;
        }

        /// <summary>
        /// Input number on a ModuleType.ControlModule; 0 means a controller has no such input and
        /// no FindEntry key is made for it. For example, CabinetTamper is 1 and Door1DOTL is 50.
        /// </summary>
        public int Controller
        {
          get;
          set;
        }

        /// <summary>
        /// Input number on an LCD terminal, for example Panic is 2 and Deadman is 6.
        /// </summary>
        public int LCDTerminal
        {
          get;
          set;
        }

        /// <summary>
        /// Filled from InitializeEntry's power argument and read for ModuleType.LANPowerSupply; for
        /// example LANFuse is 6 and BattFail is 4.
        /// </summary>
        public int PowerSupply
        {
          get;
          set;
        }

        /// <summary>
        /// Input number on a graphic terminal, for example Door1Reed is 1 and Duress is 15.
        /// </summary>
        public int GraphicTerm
        {
          get;
          set;
        }

        /// <summary>
        /// Input number on an expander, for example ExtACFail is 11 while its controller number is
        /// 106.
        /// </summary>
        public int Expander
        {
          get;
          set;
        }

        /// <summary>
        /// Input number on a two-door reader, for example Reader1Duress is 17.
        /// </summary>
        public int TwoDoor
        {
          get;
          set;
        }
        /// <summary>
        /// Filled from InitializeEntry's irdr argument and read for ModuleType.IntelligentReader;
        /// for example Reader10Duress is 62.
        /// </summary>
        public int IRDR
        {
          get;
          set;
        }
        /// <summary>
        /// Filled from InitializeEntry's fradio argument and read for ModuleType.RFExpander; the
        /// Xmit rows appear only in this column.
        /// </summary>
        public int FradioExp
        {
          get;
          set;
        }


        /// <summary>
        /// InitializeEntry never sets this, so every table row leaves it at 0 and the VirtualModule
        /// branch in Ensure_Are_Maps_Created adds no key from the table.
        /// </summary>
        public int VirtualModule
        {
          get;
          set;
        }

        #endregion

        #region [ Public Static Methods ]

        /// <summary>
        /// Reverse lookup from a point number reported by a module to its table row. The point
        /// number must already include the module type's zone count, since that is how the keys
        /// were made: a controller point equal to NumZones(ControlModule) plus 1 gives the
        /// CabinetTamper row.
        /// </summary>
        public static SystemInputMapping FindEntry(ModuleType moduleType, byte pointNumber)
        {
            // modmap is empty until this first call builds it; without it every lookup would miss.
            Ensure_Are_Maps_Created();

            // Tuple compares its items by value, so this new tuple finds the key stored during the
            // build.
            var key = Tuple.Create(moduleType, pointNumber);

            SystemInputMapping item;
            if (SystemInputMapping.modmap.TryGetValue(key, out item))
                return item;

            // Returned for points that carry no system input, such as ordinary zone points at or
            // below the zone count, or any module type with no row at that number.
            return null;
        }

        /// <summary>
        /// Forward lookup from an input to its number on one module type, taken straight from the
        /// row's column. For example, LowVolts gives 8 on a ControlModule, 11 on a GraphicTerminal
        /// and 0 on an LCDTerminal. The result has no zone offset added, unlike FindEntry's keys.
        /// </summary>
        public static int GetInputNumber(ModuleType moduleType, SystemInputIdentifier sysInput)
        {
            Ensure_Are_Maps_Created();

            SystemInputMapping input;
            // Identifiers with no row, such as DSM, RTE and OPT, come back as 0, the same value
            // used for an input a module does not have.
            if (! map.TryGetValue(sysInput, out input))
                return 0;

            // Each case picks the column for that module type; the column names do not all match
            // the ModuleType names, such as IRDR for IntelligentReader and FradioExp for
            // RFExpander.
            switch (moduleType)
            {
                case ModuleType.ControlModule:
                    return input.Controller;
                case ModuleType.LCDTerminal:
                    return input.LCDTerminal;
                case ModuleType.IntelligentReader:
                    return input.IRDR;
                case ModuleType.LANPowerSupply:
                    return input.PowerSupply;
                case ModuleType.RFExpander:
                    return input.FradioExp;
                case ModuleType.GraphicTerminal:
                    return input.GraphicTerm;
                case ModuleType.Expander:
                    return input.Expander;
                case ModuleType.TwoDoorReader:
                    return input.TwoDoor;
                // Gives 0 without reading input.VirtualModule, which no row sets anyway.
                case ModuleType.VirtualModule:
                    return 0;
                default:
                    // Any other module type has no column, so it reports no input.
                    return 0;
            }
        }

        #endregion 


        #region [ Private Static Methods ]

        /// <summary>
        /// Builds one row and stores it under its identifier, replacing any earlier row for the
        /// same identifier. The argument order differs from the property order: after the
        /// identifier come controller, LCD terminal, power supply, graphic terminal, expander,
        /// two-door, IRDR and RF expander, then the category. The VirtualModule column is not among
        /// the arguments.
        /// </summary>
        private static void InitializeEntry(SystemInputIdentifier identifier, int controller, int lcdTerminal, int power, int graphicTerm, int expander, int twoDoor, int irdr, int  fradio, SystemInputCategory category)
        {
            map[identifier] = new SystemInputMapping()
            {
                   Identifier = identifier,
                   Category = category,
                   Controller = controller,
                   TwoDoor = twoDoor,
                   IRDR = irdr,
                   LCDTerminal = lcdTerminal,
                   Expander = expander,
                   PowerSupply = power,
                   FradioExp = fradio,
                   GraphicTerm = graphicTerm
            };
        }

        /// <summary>
        /// Builds the reverse table from map once, under a lock so concurrent first callers cannot
        /// fill it twice or read it half built by the same path. A row with several non-zero
        /// columns gets one key for each of those module types.
        /// </summary>
        private static void Ensure_Are_Maps_Created()
        {
            // Locking modmap itself works because the field is assigned only once, in its
            // initializer.
            lock(modmap)
            {
                // A non-empty modmap marks the build as done; this holds because the table has
                // rows with non-zero columns.
                if (modmap.Count > 0)
                    return;

                // Keys are added for each non-zero column only, so a module type without an input
                // gets no key and FindEntry returns null there. If two rows had the same number in
                // a column, the one enumerated later would overwrite the other.
                foreach (var item in map.Values)
                {
                    if (item.Controller != 0)
                        modmap[Tuple.Create(ModuleType.ControlModule, (byte)(item.Controller + IXLAVO.Integriti.DbObjects.Controller.NumZones(ModuleType.ControlModule)))] = item;

                    if (item.TwoDoor != 0)
                        modmap[Tuple.Create(ModuleType.TwoDoorReader, (byte)(item.TwoDoor + IXLAVO.Integriti.DbObjects.Controller.NumZones(ModuleType.TwoDoorReader)))] = item;

                    if (item.IRDR != 0)
                        modmap[Tuple.Create(ModuleType.IntelligentReader, (byte)(item.IRDR + IXLAVO.Integriti.DbObjects.Controller.NumZones(ModuleType.IntelligentReader)))] = item;

                    if (item.LCDTerminal != 0)
                        modmap[Tuple.Create(ModuleType.LCDTerminal, (byte)(item.LCDTerminal + IXLAVO.Integriti.DbObjects.Controller.NumZones(ModuleType.LCDTerminal)))] = item;

                    if (item.Expander != 0)
                        modmap[Tuple.Create(ModuleType.Expander, (byte)(item.Expander + IXLAVO.Integriti.DbObjects.Controller.NumZones(ModuleType.Expander)))] = item;

                    if (item.PowerSupply != 0)
                        modmap[Tuple.Create(ModuleType.LANPowerSupply, (byte)(item.PowerSupply + IXLAVO.Integriti.DbObjects.Controller.NumZones(ModuleType.LANPowerSupply)))] = item;

                    if (item.FradioExp != 0)
                        modmap[Tuple.Create(ModuleType.RFExpander, (byte)(item.FradioExp + IXLAVO.Integriti.DbObjects.Controller.NumZones(ModuleType.RFExpander)))] = item;

                    if (item.GraphicTerm != 0)
                        modmap[Tuple.Create(ModuleType.GraphicTerminal, (byte)(item.GraphicTerm + IXLAVO.Integriti.DbObjects.Controller.NumZones(ModuleType.GraphicTerminal)))] = item;

                    // Follows the same pattern as the other columns but finds no non-zero
                    // VirtualModule value in the table.
                    if (item.VirtualModule != 0)
                        modmap[Tuple.Create(ModuleType.VirtualModule, (byte)(item.VirtualModule + IXLAVO.Integriti.DbObjects.Controller.NumZones(ModuleType.VirtualModule)))] = item;
                }
            }
            
        }

        #endregion

        #region [ Private Static Members ]

        /// <summary>
        /// Filled by the static constructor, which runs before any static method of the class, so
        /// both lookups see the full table.
        /// </summary>
        private static Dictionary<SystemInputIdentifier, SystemInputMapping> map = new Dictionary<SystemInputIdentifier, SystemInputMapping>();

        /// <summary>
        /// Reverse index from module type and zone-offset point number to a row; empty until
        /// Ensure_Are_Maps_Created runs.
        /// </summary>
        private static Dictionary<Tuple<ModuleType, byte>, SystemInputMapping> modmap = new Dictionary<Tuple<ModuleType, byte>, SystemInputMapping>();

        /// <summary>
        /// One call per row, with columns in InitializeEntry's order. A zero leaves that module
        /// type without the input. Non-zero numbers follow regular steps within each family of
        /// rows, so new rows should keep those steps.
        /// </summary>
        static SystemInputMapping()
        {
            // Present on all eight module types, with different numbers: 1 on a controller, 6 on a
            // graphic terminal, 7 on a two-door reader and 4 on an RF expander.
            InitializeEntry(SystemInputIdentifier.CabinetTamper, 1, 1, 1, 6, 1, 7, 1, 4, SystemInputCategory.Tamper);
            InitializeEntry(SystemInputIdentifier.IntSiren, 2, 0, 0, 0, 2, 0, 0, 0, SystemInputCategory.Tamper);
            InitializeEntry(SystemInputIdentifier.ExtSiren, 3, 0, 0, 0, 3, 0, 0, 0, SystemInputCategory.Tamper);
            InitializeEntry(SystemInputIdentifier.ACFail, 4, 0, 2, 7, 4, 8, 2, 5, SystemInputCategory.ACFail);
            InitializeEntry(SystemInputIdentifier.LowBatt, 5, 0, 3, 8, 5, 9, 3, 6, SystemInputCategory.BatteryProblem);
            InitializeEntry(SystemInputIdentifier.LANFuse, 6, 0, 6, 9, 6, 10, 4, 7, SystemInputCategory.Fuse);
            InitializeEntry(SystemInputIdentifier.DETFuse, 7, 0, 5, 10, 7, 11, 5, 8, SystemInputCategory.Fuse);
            InitializeEntry(SystemInputIdentifier.Aux2Fuse, 0, 0, 8, 0, 0, 0, 0, 0, SystemInputCategory.Fuse);
            InitializeEntry(SystemInputIdentifier.Aux2Tamper, 0, 0, 9, 0, 0, 0, 0, 0, SystemInputCategory.Tamper);
            InitializeEntry(SystemInputIdentifier.BattFail, 0, 0, 4, 0, 0, 0, 0, 0, SystemInputCategory.BatteryProblem);
            InitializeEntry(SystemInputIdentifier.BattFuse, 0, 0, 7, 0, 0, 0, 0, 0, SystemInputCategory.Fuse);
            InitializeEntry(SystemInputIdentifier.BattTest, 10, 0, 15, 13, 10, 14, 8, 11, SystemInputCategory.BatteryProblem);
            InitializeEntry(SystemInputIdentifier.ChgOverCurr, 0, 0, 11, 0, 0, 0, 0, 0, SystemInputCategory.BatteryProblem);
            InitializeEntry(SystemInputIdentifier.DBaseChanged, 12, 0, 0, 0, 0, 0, 0, 0, SystemInputCategory.None);
            InitializeEntry(SystemInputIdentifier.Deadman, 0, 6, 0, 0, 0, 0, 0, 0, SystemInputCategory.None);
            InitializeEntry(SystemInputIdentifier.DetOverCurr, 0, 0, 10, 0, 0, 0, 0, 0, SystemInputCategory.PowerProblem);
            // For door n from 1 to 8, the controller number is 49+n for DOTL, 33+n for Fault and
            // 41+n for Forced, and the IRDR number is 28+n, 12+n and 20+n. Only doors 1 and 2 have
            // two-door reader numbers, and only door 1 has LCD and graphic terminal numbers.
            InitializeEntry(SystemInputIdentifier.Door1DOTL, 50, 4, 0, 5, 0, 5, 29, 0, SystemInputCategory.AccessSilent);
            InitializeEntry(SystemInputIdentifier.Door1Fault, 34, 0, 0, 0, 0, 1, 13, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Door1Forced, 42, 3, 0, 4, 0, 3, 21, 0, SystemInputCategory.DoorForced);
            InitializeEntry(SystemInputIdentifier.Door1Reed, 0, 0, 0, 1, 0, 0, 0, 0, SystemInputCategory.None);
            InitializeEntry(SystemInputIdentifier.Door1Tamper, 0, 0, 0, 3, 0, 0, 0, 0, SystemInputCategory.Tamper);
            InitializeEntry(SystemInputIdentifier.Door1Tongue, 0, 0, 0, 2, 0, 0, 0, 0, SystemInputCategory.None);
            InitializeEntry(SystemInputIdentifier.Door2DOTL, 51, 0, 0, 0, 0, 6, 30, 0, SystemInputCategory.AccessSilent);
            InitializeEntry(SystemInputIdentifier.Door2Fault, 35, 0, 0, 0, 0, 2, 14, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Door2Forced, 43, 0, 0, 0, 0, 4, 22, 0, SystemInputCategory.DoorForced);
            InitializeEntry(SystemInputIdentifier.Door3DOTL, 52, 0, 0, 0, 0, 0, 31, 0, SystemInputCategory.AccessSilent);
            InitializeEntry(SystemInputIdentifier.Door3Fault, 36, 0, 0, 0, 0, 0, 15, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Door3Forced, 44, 0, 0, 0, 0, 0, 23, 0, SystemInputCategory.DoorForced);
            InitializeEntry(SystemInputIdentifier.Door4DOTL, 53, 0, 0, 0, 0, 0, 32, 0, SystemInputCategory.AccessSilent);
            InitializeEntry(SystemInputIdentifier.Door4Fault, 37, 0, 0, 0, 0, 0, 16, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Door4Forced, 45, 0, 0, 0, 0, 0, 24, 0, SystemInputCategory.DoorForced);
            InitializeEntry(SystemInputIdentifier.Door5DOTL, 54, 0, 0, 0, 0, 0, 33, 0, SystemInputCategory.AccessSilent);
            InitializeEntry(SystemInputIdentifier.Door5Fault, 38, 0, 0, 0, 0, 0, 17, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Door5Forced, 46, 0, 0, 0, 0, 0, 25, 0, SystemInputCategory.DoorForced);
            InitializeEntry(SystemInputIdentifier.Door6DOTL, 55, 0, 0, 0, 0, 0, 34, 0, SystemInputCategory.AccessSilent);
            InitializeEntry(SystemInputIdentifier.Door6Fault, 39, 0, 0, 0, 0, 0, 18, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Door6Forced, 47, 0, 0, 0, 0, 0, 26, 0, SystemInputCategory.DoorForced);
            InitializeEntry(SystemInputIdentifier.Door7DOTL, 56, 0, 0, 0, 0, 0, 35, 0, SystemInputCategory.AccessSilent);
            InitializeEntry(SystemInputIdentifier.Door7Fault, 40, 0, 0, 0, 0, 0, 19, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Door7Forced, 48, 0, 0, 0, 0, 0, 27, 0, SystemInputCategory.DoorForced);
            InitializeEntry(SystemInputIdentifier.Door8DOTL, 57, 0, 0, 0, 0, 0, 36, 0, SystemInputCategory.AccessSilent);
            InitializeEntry(SystemInputIdentifier.Door8Fault, 41, 0, 0, 0, 0, 0, 20, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Door8Forced, 49, 0, 0, 0, 0, 0, 28, 0, SystemInputCategory.DoorForced);
            InitializeEntry(SystemInputIdentifier.DownloadFail, 0, 0, 0, 0, 0, 0, 10, 0, SystemInputCategory.None);
            InitializeEntry(SystemInputIdentifier.Duress, 0, 5, 0, 15, 0, 0, 0, 0, SystemInputCategory.Duress);
            // The Ext rows keep a fixed spacing: controller number = expander number + 95 and IRDR
            // number = controller number - 21. For ExtACFail that gives 11 + 95 = 106 and 106 - 21
            // = 85.
            InitializeEntry(SystemInputIdentifier.ExtACFail, 106, 0, 0, 0, 11, 0, 85, 0, SystemInputCategory.ACFail);
            InitializeEntry(SystemInputIdentifier.ExtBattTest, 112, 0, 0, 0, 17, 0, 91, 0, SystemInputCategory.BatteryProblem);
            InitializeEntry(SystemInputIdentifier.ExtDetFuse, 109, 0, 0, 0, 14, 0, 88, 0, SystemInputCategory.Fuse);
            InitializeEntry(SystemInputIdentifier.ExtLANFuse, 108, 0, 0, 0, 13, 0, 87, 0, SystemInputCategory.Fuse);
            InitializeEntry(SystemInputIdentifier.ExtLowBatt, 107, 0, 0, 0, 12, 0, 86, 0, SystemInputCategory.BatteryProblem);
            InitializeEntry(SystemInputIdentifier.ExtLowVolts, 110, 0, 0, 0, 15, 0, 89, 0, SystemInputCategory.PowerProblem);
            InitializeEntry(SystemInputIdentifier.ExtPSFail, 111, 0, 0, 0, 16, 0, 90, 0, SystemInputCategory.PowerProblem);
            InitializeEntry(SystemInputIdentifier.InvalidCard, 0, 0, 0, 14, 0, 0, 0, 0, SystemInputCategory.AccessLocal);
            // One of the inputs present on every module type column, from 8 on an LCD terminal to
            // 21 on graphic and two-door modules.
            InitializeEntry(SystemInputIdentifier.LANComms, 11, 8, 16, 21, 19, 21, 12, 12, SystemInputCategory.Lan);
            InitializeEntry(SystemInputIdentifier.LightLevel, 0, 0, 0, 20, 0, 0, 0, 0, SystemInputCategory.None);
            InitializeEntry(SystemInputIdentifier.LowVolts, 8, 0, 0, 11, 8, 12, 6, 9, SystemInputCategory.PowerProblem);
            InitializeEntry(SystemInputIdentifier.OverVolts, 0, 0, 12, 0, 0, 0, 0, 0, SystemInputCategory.PowerProblem);
            InitializeEntry(SystemInputIdentifier.Panic, 0, 2, 0, 17, 0, 0, 0, 0, SystemInputCategory.Panic);
            InitializeEntry(SystemInputIdentifier.PhoneLine, 14, 0, 0, 0, 0, 0, 0, 0, SystemInputCategory.CommsProblem);
            InitializeEntry(SystemInputIdentifier.PinAttempts, 0, 7, 0, 18, 0, 0, 0, 0, SystemInputCategory.AccessLocal);
            InitializeEntry(SystemInputIdentifier.PSFail, 9, 0, 0, 12, 9, 13, 7, 10, SystemInputCategory.PowerProblem);
            // For reader n from 1 to 16, the controller number is 73+n for Duress, 89+n for Fault
            // and 57+n for Invalid, and the IRDR number is 52+n, 68+n and 36+n. For Reader10Duress
            // that gives 73 + 10 = 83 and 52 + 10 = 62.
            InitializeEntry(SystemInputIdentifier.Reader10Duress, 83, 0, 0, 0, 0, 0, 62, 0, SystemInputCategory.Duress);
            InitializeEntry(SystemInputIdentifier.Reader10Fault, 99, 0, 0, 0, 0, 0, 78, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Reader10Invalid, 67, 0, 0, 0, 0, 0, 46, 0, SystemInputCategory.AccessLocal);
            InitializeEntry(SystemInputIdentifier.Reader11Duress, 84, 0, 0, 0, 0, 0, 63, 0, SystemInputCategory.Duress);
            InitializeEntry(SystemInputIdentifier.Reader11Fault, 100, 0, 0, 0, 0, 0, 79, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Reader11Invalid, 68, 0, 0, 0, 0, 0, 47, 0, SystemInputCategory.AccessLocal);
            InitializeEntry(SystemInputIdentifier.Reader12Duress, 85, 0, 0, 0, 0, 0, 64, 0, SystemInputCategory.Duress);
            InitializeEntry(SystemInputIdentifier.Reader12Fault, 101, 0, 0, 0, 0, 0, 80, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Reader12Invalid, 69, 0, 0, 0, 0, 0, 48, 0, SystemInputCategory.AccessLocal);
            InitializeEntry(SystemInputIdentifier.Reader13Duress, 86, 0, 0, 0, 0, 0, 65, 0, SystemInputCategory.Duress);
            InitializeEntry(SystemInputIdentifier.Reader13Fault, 102, 0, 0, 0, 0, 0, 81, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Reader13Invalid, 70, 0, 0, 0, 0, 0, 49, 0, SystemInputCategory.AccessLocal);
            InitializeEntry(SystemInputIdentifier.Reader14Duress, 87, 0, 0, 0, 0, 0, 66, 0, SystemInputCategory.Duress);
            InitializeEntry(SystemInputIdentifier.Reader14Fault, 103, 0, 0, 0, 0, 0, 82, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Reader14Invalid, 71, 0, 0, 0, 0, 0, 50, 0, SystemInputCategory.AccessLocal);
            InitializeEntry(SystemInputIdentifier.Reader15Duress, 88, 0, 0, 0, 0, 0, 67, 0, SystemInputCategory.Duress);
            InitializeEntry(SystemInputIdentifier.Reader15Fault, 104, 0, 0, 0, 0, 0, 83, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Reader15Invalid, 72, 0, 0, 0, 0, 0, 51, 0, SystemInputCategory.AccessLocal);
            InitializeEntry(SystemInputIdentifier.Reader16Duress, 89, 0, 0, 0, 0, 0, 68, 0, SystemInputCategory.Duress);
            InitializeEntry(SystemInputIdentifier.Reader16Fault, 105, 0, 0, 0, 0, 0, 84, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Reader16Invalid, 73, 0, 0, 0, 0, 0, 52, 0, SystemInputCategory.AccessLocal);
            // Readers 1 and 2 also have two-door reader numbers, 17 and 18 for Duress, 19 and 20
            // for Fault, 15 and 16 for Invalid; higher readers have none.
            InitializeEntry(SystemInputIdentifier.Reader1Duress, 74, 0, 0, 0, 0, 17, 53, 0, SystemInputCategory.Duress);
            InitializeEntry(SystemInputIdentifier.Reader1Fault, 90, 0, 0, 0, 0, 19, 69, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Reader1Invalid, 58, 0, 0, 0, 0, 15, 37, 0, SystemInputCategory.AccessLocal);
            // Only the graphic terminal column has this input, so it is found just for
            // GraphicTerminal points.
            InitializeEntry(SystemInputIdentifier.Reader1Tamper, 0, 0, 0, 16, 0, 0, 0, 0, SystemInputCategory.Tamper);
            InitializeEntry(SystemInputIdentifier.Reader2Duress, 75, 0, 0, 0, 0, 18, 54, 0, SystemInputCategory.Duress);
            InitializeEntry(SystemInputIdentifier.Reader2Fault, 91, 0, 0, 0, 0, 20, 70, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Reader2Invalid, 59, 0, 0, 0, 0, 16, 38, 0, SystemInputCategory.AccessLocal);
            InitializeEntry(SystemInputIdentifier.Reader3Duress, 76, 0, 0, 0, 0, 0, 55, 0, SystemInputCategory.Duress);
            InitializeEntry(SystemInputIdentifier.Reader3Fault, 92, 0, 0, 0, 0, 0, 71, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Reader3Invalid, 60, 0, 0, 0, 0, 0, 39, 0, SystemInputCategory.AccessLocal);
            InitializeEntry(SystemInputIdentifier.Reader4Duress, 77, 0, 0, 0, 0, 0, 56, 0, SystemInputCategory.Duress);
            InitializeEntry(SystemInputIdentifier.Reader4Fault, 93, 0, 0, 0, 0, 0, 72, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Reader4Invalid, 61, 0, 0, 0, 0, 0, 40, 0, SystemInputCategory.AccessLocal);
            InitializeEntry(SystemInputIdentifier.Reader5Duress, 78, 0, 0, 0, 0, 0, 57, 0, SystemInputCategory.Duress);
            InitializeEntry(SystemInputIdentifier.Reader5Fault, 94, 0, 0, 0, 0, 0, 73, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Reader5Invalid, 62, 0, 0, 0, 0, 0, 41, 0, SystemInputCategory.AccessLocal);
            InitializeEntry(SystemInputIdentifier.Reader6Duress, 79, 0, 0, 0, 0, 0, 58, 0, SystemInputCategory.Duress);
            InitializeEntry(SystemInputIdentifier.Reader6Fault, 95, 0, 0, 0, 0, 0, 74, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Reader6Invalid, 63, 0, 0, 0, 0, 0, 42, 0, SystemInputCategory.AccessLocal);
            InitializeEntry(SystemInputIdentifier.Reader7Duress, 80, 0, 0, 0, 0, 0, 59, 0, SystemInputCategory.Duress);
            InitializeEntry(SystemInputIdentifier.Reader7Fault, 96, 0, 0, 0, 0, 0, 75, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Reader7Invalid, 64, 0, 0, 0, 0, 0, 43, 0, SystemInputCategory.AccessLocal);
            InitializeEntry(SystemInputIdentifier.Reader8Duress, 81, 0, 0, 0, 0, 0, 60, 0, SystemInputCategory.Duress);
            InitializeEntry(SystemInputIdentifier.Reader8Fault, 97, 0, 0, 0, 0, 0, 76, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Reader8Invalid, 65, 0, 0, 0, 0, 0, 44, 0, SystemInputCategory.AccessLocal);
            InitializeEntry(SystemInputIdentifier.Reader9Duress, 82, 0, 0, 0, 0, 0, 61, 0, SystemInputCategory.Duress);
            InitializeEntry(SystemInputIdentifier.Reader9Fault, 98, 0, 0, 0, 0, 0, 77, 0, SystemInputCategory.AccessAlarm);
            InitializeEntry(SystemInputIdentifier.Reader9Invalid, 66, 0, 0, 0, 0, 0, 45, 0, SystemInputCategory.AccessLocal);
            // Reset, TimeReport and Unsecured exist only on a controller (13, 16 and 17), so on
            // any other module type they give 0.
            InitializeEntry(SystemInputIdentifier.Reset, 13, 0, 0, 0, 0, 0, 0, 0, SystemInputCategory.None);
            InitializeEntry(SystemInputIdentifier.SlaveFail, 0, 0, 14, 0, 0, 0, 0, 0, SystemInputCategory.None);
            InitializeEntry(SystemInputIdentifier.Temperature, 0, 0, 0, 19, 0, 0, 0, 0, SystemInputCategory.None);
            InitializeEntry(SystemInputIdentifier.TimeReport, 16, 0, 0, 0, 0, 0, 0, 0, SystemInputCategory.None);
            InitializeEntry(SystemInputIdentifier.UnderVolts, 0, 0, 13, 0, 0, 0, 0, 0, SystemInputCategory.PowerProblem);
            InitializeEntry(SystemInputIdentifier.Unibus, 15, 0, 0, 0, 18, 0, 9, 0, SystemInputCategory.CommsProblem);
            InitializeEntry(SystemInputIdentifier.Unsecured, 17, 0, 0, 0, 0, 0, 0, 0, SystemInputCategory.None);
            // The three Xmit rows exist only in the RF expander column, as points 1 to 3.
            InitializeEntry(SystemInputIdentifier.XmitJam, 0, 0, 0, 0, 0, 0, 0, 3, SystemInputCategory.None);
            InitializeEntry(SystemInputIdentifier.XmitLowBatt, 0, 0, 0, 0, 0, 0, 0, 1, SystemInputCategory.BatteryProblem);
            InitializeEntry(SystemInputIdentifier.XmitPollFail, 0, 0, 0, 0, 0, 0, 0, 2, SystemInputCategory.None);
        }

        #endregion 
    }

    #endregion 
}
