/*
 * Holds, under change tracking, the settings that link one door to a module's readers and lock,
 * and converts between reader locations, reader arming codes and the door-level enums. An instance
 * is built around a Door. Callers then set the module, lock, inside and outside readers and arming
 * modes. They record the outcome of programming through SetAllProgrammingValid or
 * SetInValidProgrammingError, which share the errors list and the valid flag. The static helpers
 * need no instance: two decode a ReaderLocations value, GetAvailableReaders lists door readers
 * still free, and the two ConvertArmingMode overloads map arming modes in each direction.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using static IXLAVO.Integriti.DbObjects.Reader;

namespace IXLAVO.Integriti.SharedTypes.DTO
{
    /// <summary>
    /// The change-tracking base consults IsPropertyChangeTracked for each property, and GetIdentity
    /// gives every instance the same identity.
    /// </summary>
    public class DoorReaderAssociation : ChangeTrackedObject
    {
        /// <summary>
        /// Byte values run from 0 to 9 in declaration order; ConvertArmingMode maps each member to
        /// a reader arming code and back.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ArmingMode : byte
        {
            [IXLAVO.Util.Translation.IRDescription("None")]
            None = 0,
            [IXLAVO.Util.Translation.IRDescription("Button")]
            Button,
            [IXLAVO.Util.Translation.IRDescription("Three Badge")]
            ThreeBadge,
            [IXLAVO.Util.Translation.IRDescription("Area Empty")]
            AreaEmpty,
            [IXLAVO.Util.Translation.IRDescription("Button (User Area)")]
            ButtonUserArea,
            [IXLAVO.Util.Translation.IRDescription("Three Badge (User Area)")]
            ThreeBadgeUserArea,
            [IXLAVO.Util.Translation.IRDescription("Two Badge Action (advanced tab)")]
            TwoBadgeDoorAction,
            [IXLAVO.Util.Translation.IRDescription("Two Badge (Free Access)")]
            TwoBadgeToggleFreeAccess,
            [IXLAVO.Util.Translation.IRDescription("Two Badge (Lock), Three Badge (Free Access)")]
            TwoBadgeLockThreeBadgeFreeAccess,
            [IXLAVO.Util.Translation.IRDescription("Three Badge (Lock + Arm), Two Badge (Free Access)")]
            ThreeBadgeLockTwoBadgeFreeAccess
        }

        /// <summary>
        /// Reader1 to Reader16 have byte values 1 to 16, the same one-based position
        /// GetAvailableReaders gives a reader in the module's list; None is 0.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ReaderNumber : byte
        {
            [IXLAVO.Util.Translation.IRDescription("(None)")]
            None = 0,
            [IXLAVO.Util.Translation.IRDescription("R1")]
            Reader1,
            [IXLAVO.Util.Translation.IRDescription("R2")]
            Reader2,
            [IXLAVO.Util.Translation.IRDescription("R3")]
            Reader3,
            [IXLAVO.Util.Translation.IRDescription("R4")]
            Reader4,
            [IXLAVO.Util.Translation.IRDescription("R5")]
            Reader5,
            [IXLAVO.Util.Translation.IRDescription("R6")]
            Reader6,
            [IXLAVO.Util.Translation.IRDescription("R7")]
            Reader7,
            [IXLAVO.Util.Translation.IRDescription("R8")]
            Reader8,
            [IXLAVO.Util.Translation.IRDescription("R9")]
            Reader9,
            [IXLAVO.Util.Translation.IRDescription("R10")]
            Reader10,
            [IXLAVO.Util.Translation.IRDescription("R11")]
            Reader11,
            [IXLAVO.Util.Translation.IRDescription("R12")]
            Reader12,
            [IXLAVO.Util.Translation.IRDescription("R13")]
            Reader13,
            [IXLAVO.Util.Translation.IRDescription("R14")]
            Reader14,
            [IXLAVO.Util.Translation.IRDescription("R15")]
            Reader15,
            [IXLAVO.Util.Translation.IRDescription("R16")]
            Reader16
        }

        /// <summary>
        /// Lock1 to Lock8 have values 1 to 8, which GetAvailableReaders uses as a one-based index
        /// into the module's doors.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum ReaderLock : byte
        {
            [IXLAVO.Util.Translation.IRDescription("No Lock")]
            None = 0,
            [IXLAVO.Util.Translation.IRDescription("Lock 1")]
            Lock1,
            [IXLAVO.Util.Translation.IRDescription("Lock 2")]
            Lock2,
            [IXLAVO.Util.Translation.IRDescription("Lock 3")]
            Lock3,
            [IXLAVO.Util.Translation.IRDescription("Lock 4")]
            Lock4,
            [IXLAVO.Util.Translation.IRDescription("Lock 5")]
            Lock5,
            [IXLAVO.Util.Translation.IRDescription("Lock 6")]
            Lock6,
            [IXLAVO.Util.Translation.IRDescription("Lock 7")]
            Lock7,
            [IXLAVO.Util.Translation.IRDescription("Lock 8")]
            Lock8,

            // a reader with no lock (020 RequestHandler2)
            NA = None
        }

        /// <summary>
        /// Created empty in the constructor so both programming methods can use it without a null
        /// check; filled by SetInValidProgrammingError and emptied by SetAllProgrammingValid.
        /// </summary>
        List<string> _cblistProgrammingErrors;
        /// <summary>
        /// Starts false, the bool default, so an association reads as not valid until
        /// SetAllProgrammingValid runs.
        /// </summary>
        bool _cbALL_PROGRAMMING_VALID;

        LANModuleBase _cbModule;

        ReaderLock _cbLockNumber;
        ReaderNumber _cbInsideReader;
        ArmingMode _cbInsideArmingMode;

        ReaderNumber _cbOutsideReader;
        ArmingMode _cbOutsideArmingMode;

        bool _cbEnableReedInput;
        bool _cbEnableTonuge;
        /// <summary>
        /// Set only in the constructor and read only through GetDoor; no property setter exists.
        /// </summary>
        Door _cbDoor;
        /// <summary>
        /// The door is stored as given, null included; the errors list is made here so callers can
        /// add errors at once.
        /// </summary>
        public DoorReaderAssociation(Door door)
        {
            ProgrammingErrors = new List<string>();
            _cbDoor = door;
        }

        /// <summary>
        /// Every instance returns the same constant, so identity cannot tell two associations
        /// apart.
        /// </summary>
        public override object GetIdentity()
        {
            return 1;  //Currently no type is used.
        }

        /// <summary>
        /// Mark all programming as valid and clear any programming errors.
        /// </summary>
        public void SetAllProgrammingValid()
        {
            // Clearing the list instead of replacing it keeps any reference a caller holds to
            // ProgrammingErrors in step.
            AllProgrammingValid = true;
            ProgrammingErrors.Clear();
        }

        /// <summary>
        /// Set a specific programming error.
        /// This will result in all programming being marked as invalid.
        /// </summary>
        public void SetInValidProgrammingError(string sReason)
        {
            // Errors accumulate, one per call, and only SetAllProgrammingValid resets them; null
            // or duplicate reasons are added as given.
            AllProgrammingValid = false;
            ProgrammingErrors.Add(sReason);
        }

        
        /// <summary>
        /// List of Errors that occurred during integration programming.
        /// </summary>
        public List<string> ProgrammingErrors
        {
            get => _cblistProgrammingErrors;
            // With a private setter, callers can change the list's contents but cannot swap in
            // another list.
            private set => _cblistProgrammingErrors = value;
        }

        /// <summary>
        /// Were all programming requirements met for automaitic door/reader programming.
        /// </summary>
        public bool AllProgrammingValid
        {
            get => _cbALL_PROGRAMMING_VALID;
            private set => _cbALL_PROGRAMMING_VALID = value;
        }

        /// <summary>
        /// The module to associate the door and relay with.
        /// </summary>
        [TypeFilter(new Type[] { typeof(ReaderModule),typeof(IntelligentReaderModule),  typeof(LCDTerminal), typeof(GraphicTerminal), typeof(ControlModule)})]
        public LANModuleBase Module { get => _cbModule; set => _cbModule = value; }

        /// <summary>
        /// The lock number that the door will utilise.
        /// </summary>
        public ReaderLock LockNumber { get => _cbLockNumber; set => _cbLockNumber = value; }

        /// <summary>
        /// Which reader will be associated with the door.
        /// </summary>
        public ReaderNumber InsideReader { get => _cbInsideReader; set => _cbInsideReader = value; }

        /// <summary>
        /// What will the inside reader initialise.
        /// </summary>
        public ArmingMode InsideArmingMode { get => _cbInsideArmingMode; set => _cbInsideArmingMode = value; }

        /// <summary>
        /// Other reader to use for this door.
        /// </summary>
        public ReaderNumber OutsideReader { get => _cbOutsideReader; set => _cbOutsideReader = value; }

        /// <summary>
        /// What will the outside reader initialise.
        /// </summary>
        public ArmingMode OutsideArmingMode { get => _cbOutsideArmingMode; set => _cbOutsideArmingMode = value; }

        /// <summary>
        /// Enable Reed Input to give Door Position feedback instead of time based after door unlocks.
        /// </summary>
        public bool EnableReedInput { get => _cbEnableReedInput; set => _cbEnableReedInput = value; }

        /// <summary>
        /// Enable Tongue Input to give Door Lock state after unlock instead of time based after door unlocks.
        /// </summary>
        public bool EnableTongueInput { get => _cbEnableTonuge; set => _cbEnableTonuge = value; }

        /// <summary>
        /// Odd location values count as inside and even ones as outside; None gives false. For
        /// example, 3 % 2 == 1, so 3 is inside, while 4 is outside.
        /// </summary>
        public static bool IsLocationInside(ReaderLocations location)
        {
            if (location == ReaderLocations.None)
                return false;

            return ((int)location % 2 == 1);
        }

        /// <summary>
        /// Locations come in inside and outside pairs per lock: 1 and 2 give Lock1, 3 and 4 give
        /// Lock2, and so on. Value 5 is odd, so (5 - 1) / 2 + 1 = 3, Lock3; value 6 is even, so (6
        /// - 2) / 2 + 1 = 3, also Lock3.
        /// </summary>
        public static ReaderLock GetLockFromReaderLocation(ReaderLocations location)
        {
            if (location == ReaderLocations.None)
                return ReaderLock.None;

            int iLoc = (int)location;
            if (iLoc % 2 == 1) // Inside
                return (ReaderLock)((((iLoc - 1) / 2) + 1));
            else
                return (ReaderLock)((((iLoc - 2) / 2) + 1));
        }

        /// <summary>
        /// Returns reader numbers in ascending order for door-purpose readers that have no lock
        /// position, or whose lock's door slot is empty. A null module gives an empty list.
        /// </summary>
        public static List<ReaderNumber> GetAvailableReaders(IDoorAccessModule accessModule)
        {
            List<ReaderNumber> readerNumbers = new List<ReaderNumber>();

            if (accessModule == null)
                return readerNumbers;

            // Only the count is used, to cap results at the last ReaderNumber: 17 values including
            // None.
            var readerEnums = Enum.GetValues(typeof(ReaderNumber));

            var readers = accessModule.Readers;
            var doors = accessModule.Doors;

            // i is the one-based reader number and stops below the smaller of the enum count and
            // the reader count plus one. With 20 readers, i runs from 1 to 16; with 4 readers,
            // from 1 to 4.
            for (int i = 1; i < Math.Min(readerEnums.Length, readers.Count + 1); ++i)
            {
                // The list is zero-based, so reader number i sits at index i - 1.
                Reader reader = readers[i - 1];

                ReaderLock readerLock = GetLockFromReaderLocation(reader.Location);

                if (reader.ReaderPurpose == Purpose.Door)
                {
                    if (readerLock == ReaderLock.None) // Default to Inside/Outside
                    {
                        // A door reader with no lock position is offered without checking the
                        // doors list.
                        readerNumbers.Add((ReaderNumber)(byte)i);
                    }
                    else if ((byte)readerLock <= doors.Count)
                    {
                        // Lock values start at 1, so one is subtracted for the door index; the
                        // check above keeps the index inside the list. A reader whose lock is past
                        // the end of the doors list is skipped.
                        Door owningDoor = doors[(byte)readerLock - 1];
                        // Only an empty door slot makes the reader available; a reader whose lock
                        // already has a door is left out.
                        if (owningDoor == null)
                        {
                            readerNumbers.Add((ReaderNumber)(byte)i);
                        }
                    }
                }
            }

            return readerNumbers;
        }


        /// <summary>
        /// This method will always *try* to lookup the correct arming mode
        /// But will fail the arming mode is not valid for the reader module.
        /// In this case, it is up to the calling function to correct the arming mode, and retry.
        /// </summary>
        public static bool ConvertArmingMode(Reader.ArmingMode readerArmMode, bool bOutsideReader, out ArmingMode doorArmMode)
        {
            // Exit codes are refused on the outside reader and entry codes on the inside reader,
            // returning None and false before the switch runs.
            if (bOutsideReader)
            {
                if (readerArmMode == Reader.ArmingMode.Exit3S || readerArmMode == Reader.ArmingMode.ExitZ8)
                {
                    doorArmMode = ArmingMode.None;
                    return false;
                }
            }

            if (!bOutsideReader)
            {
                if (readerArmMode == Reader.ArmingMode.Entry3S || readerArmMode == Reader.ArmingMode.EntryZ8)
                {
                    doorArmMode = ArmingMode.None;
                    return false;
                }
            }

            // Entry and exit variants of one action fold into the same door mode; for example,
            // ExitZ8 and EntryZ8 both give Button. Converting back therefore relies on
            // bOutsideReader to choose the side.
            switch (readerArmMode)
            {
                case Reader.ArmingMode.None:
                    doorArmMode = ArmingMode.None;
                    break;
                case Reader.ArmingMode.ExitZ8:
                    doorArmMode = ArmingMode.Button;
                    break;
                case Reader.ArmingMode.EntryZ8:
                    doorArmMode = ArmingMode.Button;
                    break;
                case Reader.ArmingMode.Exit3S:
                    doorArmMode = ArmingMode.ThreeBadge;
                    break;
                case Reader.ArmingMode.Entry3S:
                    doorArmMode = ArmingMode.ThreeBadge;
                    break;
                case Reader.ArmingMode.ExitCount0:
                    doorArmMode = ArmingMode.AreaEmpty;
                    break;
                case Reader.ArmingMode.User3S:
                    doorArmMode = ArmingMode.ThreeBadgeUserArea;
                    break;
                case Reader.ArmingMode.UserZ8:
                    doorArmMode = ArmingMode.ButtonUserArea;
                    break;
                case Reader.ArmingMode.Action2S:
                    doorArmMode = ArmingMode.TwoBadgeDoorAction;
                    break;
                case Reader.ArmingMode.Unlock2S:
                    doorArmMode = ArmingMode.TwoBadgeToggleFreeAccess;
                    break;
                case Reader.ArmingMode.Lock2SUnlock3S:
                    doorArmMode = ArmingMode.TwoBadgeLockThreeBadgeFreeAccess;
                    break;
                case Reader.ArmingMode.Lock3sUnlock2s:
                    doorArmMode = ArmingMode.ThreeBadgeLockTwoBadgeFreeAccess;
                    break;
                // An unlisted reader code also gives None and false, so the return value alone
                // cannot tell it from a side mismatch.
                default:
                    doorArmMode = ArmingMode.None;
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Button and ThreeBadge pick entry codes for the outside reader and exit codes for the
        /// inside one; every other mode ignores the side. For example, ThreeBadge on the outside
        /// gives Entry3S, and the other overload with bOutsideReader true maps Entry3S back to
        /// ThreeBadge.
        /// </summary>
        public static Reader.ArmingMode ConvertArmingMode(ArmingMode armingMode, bool bOutsideReader)
        {
            switch (armingMode)
            {
                case ArmingMode.None:
                    return Reader.ArmingMode.None;
                case ArmingMode.Button:
                    return bOutsideReader ? Reader.ArmingMode.EntryZ8 : Reader.ArmingMode.ExitZ8;
                case ArmingMode.ThreeBadge:
                    return bOutsideReader ? Reader.ArmingMode.Entry3S : Reader.ArmingMode.Exit3S;
                case ArmingMode.AreaEmpty:
                    // ExitCount0 is returned for either side, and the other overload accepts it on
                    // both sides, so the round trip holds.
                    return Reader.ArmingMode.ExitCount0;
                case ArmingMode.ThreeBadgeUserArea:
                    return Reader.ArmingMode.User3S;
                case ArmingMode.ButtonUserArea:
                    return Reader.ArmingMode.UserZ8;
                case ArmingMode.TwoBadgeDoorAction:
                    return Reader.ArmingMode.Action2S;
                case ArmingMode.TwoBadgeToggleFreeAccess:
                    return Reader.ArmingMode.Unlock2S;
                case ArmingMode.TwoBadgeLockThreeBadgeFreeAccess:
                    return Reader.ArmingMode.Lock2SUnlock3S;
                case ArmingMode.ThreeBadgeLockTwoBadgeFreeAccess:
                    return Reader.ArmingMode.Lock3sUnlock2s;
            }

            // Reached only for byte values outside the declared members, which fall back to None.
            return Reader.ArmingMode.None;
        }

        /// <summary>
        /// Returns the constructor's door, which nothing here changes afterwards.
        /// </summary>
        public IXLAVO.Integriti.DbObjects.Door GetDoor()
        {
            return _cbDoor;
        }

        /// <summary>
        /// Matching is by property name, so AllProgrammingValid is the only property left
        /// untracked; renaming that property without updating the string would make it tracked.
        /// </summary>
        protected override bool IsPropertyChangeTracked(PropertyInfo pi)
        {
            return pi.Name.ToString().Equals("AllProgrammingValid") == false;
        }

    }
}
