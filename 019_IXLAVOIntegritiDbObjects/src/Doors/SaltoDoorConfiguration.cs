/*
 * Defines a Salto door configuration that adds open-mode, keypad, timed-period, automatic-changes
 * and antipassback settings to the third-party door configuration base. The two static mode arrays
 * drive both halves of its behaviour. IsPropertyVisible uses them to show or hide fields as
 * OpenMode changes, and ValidateBeforeSave uses the same arrays to decide which of those fields
 * must be filled. Because both read the same arrays, adding a mode to one makes the matching field
 * visible and required at once. Validation throws a plain Exception with a user-facing message at
 * the first rule broken.
 */
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;

namespace IXLAVO.Integriti.DbObjects.Doors
{
    [EntityDisplayName("Salto Door Configuration", "Salto Door Configurations")]
    [TypeId(DoorConfiguration.DoorConfigType.SaltoDoor)]
    [Union]
    public class SaltoDoorConfiguration : ThirdPartyDoorConfiguration, IDynamicPropertyVisibility
    {

        /// <summary>
        /// Open Modes that will cause the KeypadCode Field to be visible
        /// </summary>
        public static readonly SaltoDoorOpenMode[] UsesKeypadCode = 
            new SaltoDoorOpenMode[] 
            { 
                SaltoDoorOpenMode.KeypadOnly,
                SaltoDoorOpenMode.TimedKeypad,
                SaltoDoorOpenMode.KeypadAndExitLeavesOpen,
                SaltoDoorOpenMode.AutomaticChanges
            };

        /// <summary>
        /// Open Modes that will cause the TimedPeriodsTable Field to be visible
        /// </summary>
        public static readonly SaltoDoorOpenMode[] UsesTimedPeriod = 
            new SaltoDoorOpenMode[]
            {
                SaltoDoorOpenMode.TimedKeypad,
                SaltoDoorOpenMode.TimedKeyAndPin,
                SaltoDoorOpenMode.TimedOffice,
                SaltoDoorOpenMode.TimedToggle,
                SaltoDoorOpenMode.AutomaticOpening,
                SaltoDoorOpenMode.AutomaticOpeningAndOffice,
                SaltoDoorOpenMode.AutomaticOpeningAndToggle,
            };

        /// <summary>
        /// Returns the same DoorConfigType value that the TypeId attribute on the class carries.
        /// </summary>
        protected override DoorConfiguration.DoorConfigType Type => DoorConfiguration.DoorConfigType.SaltoDoor;

        [IRDisplayName("Open Mode")]
        [IRCategory("Open Mode Settings")]
        [IRDescription("Select the Open Mode used for this Door.\n\n" +
            "The modes available to select may or may not be valid depending on the Integriti software version " +
            "and the SALTO SPACE version a SALTO Integration is connecting to. Ensure the mode selected is valid " +
            "in SALTO by checking the 'Open Modes' dropdown in SALTO SPACE")]
        [Column]
        public SaltoDoorOpenMode OpenMode { get; set; }

        [IRDisplayName("Timed Periods Table No.")]
        [ManyToOne(ColumnName = "TimedPeriodsTable_ID")]
        [IRDescription("Sets the Time Period used for \"Timed\" Open Mode options")]
        [IRCategory("Open Mode Settings")]
        public TimePeriod TimedPeriodsTable { get; set; }

        /// <summary>
        /// ValidateBeforeSave checks the same 1 to 1024 bounds only when OpenMode is
        /// AutomaticChanges, so a default of 0 passes that check under every other mode.
        /// </summary>
        [IRCategory("Open Mode Settings")]
        [Range(1, 1024)]
        [Column]
        [IRDescription("The ID of the Automatic Changes Table used for this Door when in the \"Automatic Changes\" Open Mode\n\n")]
        [IRDisplayName("Automatic Changes Table ID")]
        public int AutomaticChangesTableID { get; set; }

        /// <summary>
        /// ValidateBeforeSave requires this to be non-blank, at most 8 characters and all digits,
        /// but only when OpenMode is in UsesKeypadCode.
        /// </summary>
        [IRCategory("Open Mode Settings")]
        [PasswordPropertyText]
        [Column]
        [IRDescription("Sets the Keypad code used to unlock the door, if Keypad is required")]
        [IRDisplayName("Keypad Code")]
        public string KeypadCode { get; set; }

        [IRCategory("Antipassback Settings")]
        [Column]
        [IRDisplayName("Enable Antipassback")]
        [IRDescription("If set, Antipassback will be enabled, preventing the passing back of credentials")]
        public bool EnableAntipassback { get; set; }

        [IRCategory("Antipassback Settings")]
        [Column]
        [IRDisplayName("Antipassback Direction")]
        [IRDescription("Sets the direction in which Antipassback is prevented.")]
        public SaltoAntipassbackDirection AntipassbackAccessDirection { get; set; }

        [IRCategory("Misc")]
        [IRDisplayName("Salto External ID")]
        [Column]
        [IRDescription("The External ID used to reference this door in Salto. This field is automatically filled by the integration when syncing/importing a door.")]
        public string SaltoExternalID { get; set; }

        // Door settings the lock plug-in (056) sends with a door; no column or editor names them, so they are not stored.
        [Browsable(false)]
        public TimeSpan PostLockoutDelaySecondsEn { get; set; }

        [Browsable(false)]
        public TimeSpan UnlockDurationSecondsEn { get; set; }

        [Browsable(false)]
        public int DoorInputHeldOpenTimerSecondsEn { get; set; }

        [Browsable(false)]
        public bool LockoutCycleApplyEn { get; set; }

        [Browsable(false)]
        public int AlarmSeveritiesEn { get; set; }

        [Browsable(false)]
        public string PrefixBuildingEn { get; set; }

        [Browsable(false)]
        public int LockoutDisable { get; set; }

        /// <summary>
        /// Fixed to false for this door type, whatever the other settings hold.
        /// </summary>
        public override bool CanHaveDynamicUnlockTime => false;


        /// <summary>
        /// Any property not named in a case falls to the default and stays visible. The result
        /// depends on the current OpenMode and EnableAntipassback, so it changes whenever those two
        /// are edited.
        /// </summary>
        public bool IsPropertyVisible(string propertyName)
        {
            switch (propertyName)
            {
                // Only show AntipassbackAccessDirection if Antipassback is Enabled
                case nameof(AntipassbackAccessDirection):
                    return EnableAntipassback;

                // Only show KeypadCode if the OpenMode uses it
                case nameof(KeypadCode):
                    // For example, TimedKeypad or KeypadOnly shows the field, while TimedOffice
                    // hides it.
                    return UsesKeypadCode.Contains(OpenMode);

                // Only show TimedPeriodsTable if the OpenMode uses it
                case nameof(TimedPeriodsTable):
                    return UsesTimedPeriod.Contains(OpenMode);

                case nameof(AutomaticChangesTableID):
                    // Only one mode uses the table ID, so a direct comparison replaces an array
                    // lookup.
                    return OpenMode == SaltoDoorOpenMode.AutomaticChanges;

                // Hide DoorType - we set it ourselves
                case nameof(DoorType):
                    return false;

                // Hide FreeAccessTimePeriod - always blank for saltos
                case nameof(FreeAccessTimePeriod):
                    return false;

                // By default, Show the Property.
                default:
                    return true;

            }
        }
        // Validate that the config's data follows the Salto Syntax
        protected override void ValidateBeforeSave()
        {
            // Checks run in order and stop at the first failure. 0.5 seconds fails here because
            // TotalSeconds is fractional, exactly 255 seconds passes the upper checks, and 255.5
            // seconds fails them.
            if (UnlockTimeStandard.TotalSeconds < 1)
            {
                throw new Exception("'Door Unlock Time' must be greater than or equal to one second");
            }

            if (UnlockTimeHandicapped.TotalSeconds < 1)
            {
                throw new Exception("'Disability Unlock Time' must be greater than or equal to one second");
            }

            if (UnlockTimeStandard.TotalSeconds > 255)
            {
                throw new Exception("'Door Unlock Time' for Salto Doors cannot be longer than 255 seconds");
            }

            if (UnlockTimeHandicapped.TotalSeconds > 255)
            {
                throw new Exception("'Disability Unlock Time' for Salto Doors cannot be longer than 255 seconds'");
            }

            if (UsesKeypadCode.Contains(OpenMode))
            {
                // This runs before the Length and digit checks, so a null code never reaches
                // KeypadCode.Length. A code of only spaces is rejected here rather than by the
                // digit loop.
                if (string.IsNullOrWhiteSpace(KeypadCode))
                {
                    throw new Exception(
                        $"'Keypad Code' cannot be empty when Open Mode is '{EnumDescriptionTypeConverter.GetEnumDescription(OpenMode)}'");
                }

                // For example, "123456789" fails here on length, and "12a4" passes this check but
                // fails in the digit loop below.
                if (KeypadCode.Length > 8)
                { throw new Exception("'Keypad Code' must not exceed 8 characters"); }
                foreach (var c in KeypadCode.ToCharArray())
                {
                    if (!char.IsDigit(c))
                    { throw new Exception("'Keypad Code' must only contain digits"); }
                }
            }

            // Only a missing table is checked; any assigned TimePeriod is accepted.
            if (UsesTimedPeriod.Contains(OpenMode))
            {
                if (TimedPeriodsTable == null)
                {
                    throw new Exception(
                        $"'Timed Periods Table' cannot be empty when Open Mode is '{EnumDescriptionTypeConverter.GetEnumDescription(OpenMode)}'");
                }
            }
            if (OpenMode == SaltoDoorOpenMode.AutomaticChanges)
            {
                // Both bounds are inclusive: 1 and 1024 pass, while 0 and 1025 throw.
                if (AutomaticChangesTableID > 1024 || AutomaticChangesTableID < 1)
                {
                    throw new Exception(
                        $"'Automatic Changes Table ID' must be between 1 and 1024 when Open Mode is '{EnumDescriptionTypeConverter.GetEnumDescription(OpenMode)}'");
                }
            }
        }
    }
}
