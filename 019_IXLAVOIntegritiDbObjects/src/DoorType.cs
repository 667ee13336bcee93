/*
 * Defines a stored door-type record that holds separate entry and exit rules (dual user,
 * forced-door masking, anti-passback, button mode, area disarming, credential mode and which
 * credential kinds are accepted), plus advanced door-open-too-long settings. The two time settings
 * are stored as raw tick counts in mapped columns and shown to editors as TimeSpan properties that
 * convert on every get and set. Equality and hashing rest on ID alone, so two instances with the
 * same ID match whatever their settings. IsPropertyVisible lets an editor hide each side's
 * accept-credential flags unless that side's credential mode is Single, Dual or Triple Credential.
 */
using System;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using System.ComponentModel.DataAnnotations;

namespace IXLAVO.Integriti.DbObjects
{
    [IXLAVO.ORM.Mapping.Table]
    [IXLAVO.ORM.Mapping.TypeId(Integriti.DbObjects.EntityType.DoorType)]
    [IXLAVO.Util.Translation.EntityDisplayName("Door Type", "Door Types")]
    [Serializable]
    public partial class DoorType : GlobalEntity, IDynamicPropertyVisibility
    {
        /// <summary>
        /// Every accept-credential flag starts true on both sides, so a new door type accepts all
        /// six credential kinds on entry and exit. The other bool settings start false, and the
        /// enum settings keep their zero default.
        /// </summary>
        public DoorType()
        {
            EntryAcceptCardCredential = true;
            EntryAcceptPinCredential = true;
            EntryAcceptLicensePlateCredential = true;
            EntryAcceptFaceBiometricCredential = true;
            EntryAcceptHandBiometricCredential = true;
            EntryAcceptEyeBiometricCredential = true;

            // The exit side gets the same six defaults as the entry side, so both directions start
            // out symmetric.
            ExitAcceptCardCredential = true;
            ExitAcceptPinCredential = true;
            ExitAcceptLicensePlateCredential = true;
            ExitAcceptFaceBiometricCredential = true;
            ExitAcceptHandBiometricCredential = true;
            ExitAcceptEyeBiometricCredential = true;
        }

        /// <summary>
        /// Constructor for Door Type with a number
        /// </summary>
        /// <param name="number">IXLAVO internal number</param>
        public DoorType(int number)
            : this()
        {
            // Number is assigned after the chained parameterless constructor has run, so a
            // numbered instance also gets all the accept-credential defaults.
            Number = number;
        }
        protected override EntityType EntityType
        {
            // Returns the same constant that the TypeId attribute on the class names, so both ways
            // of identifying the entity type agree.
            get { return EntityType.DoorType; }
        }


        /// <summary>
        /// Entry-side settings start here; each one is a mapped Column, and its IR attributes
        /// supply the editor's label, help text and "Entry" grouping.
        /// </summary>
        [IRDisplayName("Dual User"), IRDescription("Select if two users are required for door entry"), IRCategory("Entry")]
        [Column]
        public bool EntryDualUser { get; set; }

        /// <summary>
        /// The display name sits in a separate attribute from the description here; attribute order
        /// has no effect on the result.
        /// </summary>
        [IRDescription("When selected, Rex/ren is used to mask door forced, not unlock door.\r\nDoor forced will be suppressed for half the DOTL time.")]
        [Column]
        [IRDisplayName("Mask Forced Mode"), IRCategory("Entry")]
        public bool EntryMaskForcedMode { get; set; }



        /// <summary>
        /// Stored as an AntiPassbackMode value; the description text is what the editor shows for
        /// each mode.
        /// </summary>
        [IRDisplayName("Anti-Passback Mode"), IRDescription("Select the Anti-Passback mode for entry: \r\nNone - No Anti-Passback.\r\nSoft - The Area the User is about to enter is checked against the User's current location.  If these Areas are the same, access is still granted, but an Anti-passback violation is logged to Review.\r\nHard - The Area the User is about to enter is checked against the User’s current location.  If these Areas are the same, access is denied and an Anti-passback violation is logged to Review.\r\nHarder - The Area the User is about to enter, and the Area the Reader is located in, are both checked against the User’s current location.  If the entry Area is the same or the Reader Area is not the same, access is denied and an Anti-passback violation is logged to Review.\r\nTimed - Same as Hard Anti-passback, except that Amnesty is automatically applied when the Anti-Passback time for that User expires.\r\n\r\nFor “Hard” and “Harder” Anti-passback, amnesty can be provided for an individual User via the “Set Area User is in” (Uarea) Action.\r\n"), IRCategory("Entry")]
        [Column]
        public AntiPassbackMode EntryAntiPassbackMode { get; set; }

        [IRDisplayName("Entry Button Mode"), IRDescription("Defines Entry button operation:\r\n\r\nNone - Entry button is Disabled\r\nEnable - Entry button is Enabled\r\nDeadlock - Entry button is Enabled, but only while the Area that the button is located in is Off (Disarmed)   i.e. The Area on the same side of the Door."), IRCategory("Entry")]
        [Column]
        public ButtonModes EntryButtonMode { get; set; }

        [IRDisplayName("Disarm Door Entry Area"), IRDescription("Disarm door entry area on entry if permissions allow."),
         IRCategory("Entry")]
        [Column]
        public bool EntryDoorAreaOff { get; set; }

        [IRDisplayName("Disarm User Area"), IRDescription("Disarm user area on entry if permissions allow."), IRCategory("Entry")]
        [Column]
        public bool EntryUserAreaOff { get; set; }

        /// <summary>
        /// This value decides, through IsPropertyVisible, whether the six EntryAccept flags below
        /// are visible at all.
        /// </summary>
        [IRDisplayName("Credential Mode"), IRDescription("Select the credential mode for entry:\r\n\r\nNone - No credential requirement.\r\nCredential Only - Credential must be used.\r\nPIN Only - PIN Code must be used.\r\nCredential/PIN - Credential or PIN code may be used.\r\nCredential + PIN - User’s Credential must be followed by the User’s PIN Code.\r\nSingle Credential - A single credential of the types specified may be used.\r\nDual Credential - Two types of the chosen credential types must be used.\r\nTriple Credential - Three of the chosen credential types must be used.\r\n\r\nCredentials are specified by selecting Single, Dual or Triple Factor Authentication options, then editing the 'Entry Accept' options in this Door Type\r\n\r\nUsing the Single/Dual/Triple Credential Modes will not allow for offline access. It also prevents the use of PIN Device programming on associated readers (ie. using a keypad as a PIN entry device on the reader)."), IRCategory("Entry")]
        [Column]
        public CredentialModes EntryCredentialMode { get; set; }

        /// <summary>
        /// This and the next five flags are hidden unless EntryCredentialMode is Single, Dual or
        /// Triple Credential. Hiding affects only visibility: the values are still stored and keep
        /// their previous state.
        /// </summary>
        [IRDisplayName("Accept Card Credential"), IRDescription("If checked, Card Credentials will be accepted for entry to this Door Type"), IRCategory("Entry")]
        [Column]
        public bool EntryAcceptCardCredential { get; set; }

        [IRDisplayName("Accept PIN"), IRDescription("If checked, PIN will be accepted for entry to this Door Type"), IRCategory("Entry")]
        [Column]
        public bool EntryAcceptPinCredential { get; set; }

        [IRDisplayName("Accept License Plate Credential"), IRDescription("If checked, License Plate Credentials will be accepted for entry to this Door Type"), IRCategory("Entry")]
        [Column]
        public bool EntryAcceptLicensePlateCredential { get; set; }

        [IRDisplayName("Accept Face Biometric Credential"), IRDescription("If checked, Face Biometric Credentials will be accepted for entry to this Door Type"), IRCategory("Entry")]
        [Column]
        public bool EntryAcceptFaceBiometricCredential { get; set; }

        [IRDisplayName("Accept Hand Biometric Credential"), IRDescription("If checked, Finger, Hand or Palm Biometric Credentials will be accepted for entry to this Door Type"), IRCategory("Entry")]
        [Column]
        public bool EntryAcceptHandBiometricCredential { get; set; }

        [IRDisplayName("Accept Eye Biometric Credential"), IRDescription("If checked, Eye Biometric Credentials will be accepted for entry to this Door Type"), IRCategory("Entry")]
        [Column]
        public bool EntryAcceptEyeBiometricCredential { get; set; }

        /// <summary>
        /// Exit-side settings start here and mirror the entry side property for property, grouped
        /// under "Exit".
        /// </summary>
        [IRDisplayName("Dual User"), IRDescription("Select if two users are required for door exit."), IRCategory("Exit")]
        [Column]
        public bool ExitDualUser { get; set; }

        /// <summary>
        /// This carries the same help text as the entry mask-forced setting but belongs to the exit
        /// side.
        /// </summary>
        [IRDescription("When selected, Rex/ren is used to mask door forced, not unlock door.\r\nDoor forced will be suppressed for half the DOTL time."), IRCategory("Exit")]
        [Column]
        [IRDisplayName("Mask Forced Mode")]
        public bool ExitMaskForcedMode { get; set; }

        /// <summary>
        /// Exit anti-passback is stored independently of EntryAntiPassbackMode, so the two sides
        /// may use different modes.
        /// </summary>
        [IRDisplayName("Anti-Passback Mode"), IRDescription("None - No Anti-Passback.\r\nSoft - The Area the User is about to enter is checked against the User's current location.  If these Areas are the same, access is still granted, but an Anti-passback violation is logged to Review.\r\nHard - The Area the User is about to enter is checked against the User’s current location.  If these Areas are the same, access is denied and an Anti-passback violation is logged to Review.\r\nHarder - The Area the User is about to enter, and the Area the Reader is located in, are both checked against the User’s current location.  If the entry Area is the same or the Reader Area is not the same, access is denied and an Anti-passback violation is logged to Review.\r\nTimed - Same as Hard Anti-passback, except that Amnesty is automatically applied when the Anti-Passback time for that User expires.\r\n\r\nFor “Hard” and “Harder” Anti-passback, amnesty can be provided for an individual User via the “Set Area User is in” (Uarea) Action.\r\n"), IRCategory("Exit")]
        [Column]
        public AntiPassbackMode ExitAntiPassbackMode { get; set; }

        /// <summary>
        /// Exit button behaviour is stored separately from EntryButtonMode, so the same ButtonModes
        /// value can be chosen differently per side.
        /// </summary>
        [IRDisplayName("Exit Button Mode"), IRDescription("Defines Exit button operation:\r\n\r\nNone - Exit button is Disabled\r\nEnable - Exit button is Enabled\r\nDeadlock - Exit button is Enabled, but only while the Area that the button is located in is Off (Disarmed)   i.e. The Area on the same side of the Door."), IRCategory("Exit")]
        [Column]
        public ButtonModes ExitButtonMode { get; set; }

        [IRDisplayName("Disarm Door Exit Area"), IRDescription("Disarm door exit area on exit if permissions allow."),
         IRCategory("Exit")]
        [Column]
        public bool ExitDoorAreaOff { get; set; }

        [IRDisplayName("Disarm User Area"), IRDescription("Disarm user area on exit if permissions allow"), IRCategory("Exit")]
        [Column]
        public bool ExitUserAreaOff { get; set; }

        /// <summary>
        /// This value alone controls, through IsPropertyVisible, whether the six ExitAccept flags
        /// are visible; EntryCredentialMode has no effect on them.
        /// </summary>
        [IRDisplayName("Credential Mode"), IRDescription("Select the credential mode for entry:\r\n\r\nNone - No credential requirement.\r\nCredential Only - Credential must be used.\r\nPIN Only - PIN Code must be used.\r\nCredential / PIN - Credential or PIN code may be used.\r\nCredential + PIN - User’s Credential must be followed by the User’s PIN Code.\r\nSingle Credential - A single credential of the types specified may be used.\r\nDual Credential - Two types of the chosen credential types must be used.\r\nTriple Credential - Three of the chosen credential types must be used.\r\n\r\nCredentials are specified by selecting Single, Dual or Triple Credential options, then editing the 'Exit Accept' options in this Door Type\r\n\r\nUsing the Single/Dual/Triple Credential Modes will not allow for offline access. It also prevents the use of PIN Device programming on associated readers (ie. using a keypad as a PIN entry device on the reader)."), IRCategory("Exit")]
        [Column]
        public CredentialModes ExitCredentialMode { get; set; }

        /// <summary>
        /// This and the next five exit flags follow the same visibility rule as the entry ones, but
        /// keyed on ExitCredentialMode.
        /// </summary>
        [IRDisplayName("Accept Card Credential"), IRDescription("If checked, Card Credentials will be accepted for exiting this Door Type"), IRCategory("Exit")]
        [Column]
        public bool ExitAcceptCardCredential { get; set; }

        [IRDisplayName("Accept PIN"), IRDescription("If checked, PIN will be accepted for exiting this Door Type"), IRCategory("Exit")]
        [Column]
        public bool ExitAcceptPinCredential { get; set; }

        [IRDisplayName("Accept License Plate Credential"), IRDescription("If checked, License Plate Credentials will be accepted for exiting this Door Type"), IRCategory("Exit")]
        [Column]
        public bool ExitAcceptLicensePlateCredential { get; set; }

        [IRDisplayName("Accept Face Biometric Credential"), IRDescription("If checked, Face Biometric Credentials will be accepted for exiting this Door Type"), IRCategory("Exit")]
        [Column]
        public bool ExitAcceptFaceBiometricCredential { get; set; }

        [IRDisplayName("Accept Hand Biometric Credential"), IRDescription("If checked, Finger, Hand or Palm Biometric Credentials will be accepted for exiting this Door Type"), IRCategory("Exit")]
        [Column]
        public bool ExitAcceptHandBiometricCredential { get; set; }

        [IRDisplayName("Accept Eye Biometric Credential"), IRDescription("If checked, Eye Biometric Credentials will be accepted for exiting this Door Type"), IRCategory("Exit")]
        [Column]
        public bool ExitAcceptEyeBiometricCredential { get; set; }

        /// <summary>
        /// This flag is a stored setting only; IsPropertyVisible does not consult it, so DOTLTime
        /// and WarnTime stay visible whether it is set or not.
        /// </summary>
        [IRDisplayName("Override Door DOTL")]
        [IRDescription("If set the DOTL time and DOTL warn time in the door type will be used instead of the ones in the door")]
        [IRCategory("Advanced Door Configuration")]
        [Column]
        public bool OverrideDoorDOTL { get; set; }

        /// <summary>
        /// Stored as a plain mapped flag with no visibility condition.
        /// </summary>
        [IRDisplayName("No Rex/Ren Review"), IRDescription("When selected, no review will be generated for REN/REX activations"), IRCategory("Advanced Door Configuration")]
        [Column]
        public bool NoRexRenReview { get; set; }

        /// <summary>
        /// Stored as a plain mapped flag with no visibility condition.
        /// </summary>
        [IRDisplayName("Allow Rex/Ren in Override"), IRDescription("When selected, and the door is 'override locked', allow the REX/REN to still open the door"), IRCategory("Advanced Door Configuration")]
        [Column]
        public bool AllowRexRenInOverride { get; set; }

        /// <summary>
        /// This is the stored column behind DOTLTime. It holds TimeSpan ticks, which are
        /// 100-nanosecond units, and it has no IR attributes, so it has no editor label of its own.
        /// </summary>
        [Column]
        public long DOTLTimeTicks { get; set; }

        /// <summary>
        /// PersistedProperty links this unmapped TimeSpan to DOTLTimeTicks. The editor limit of
        /// 65,535,000 ms is 65,535 seconds, which is 18 h 12 min 15 s and matches the maximum
        /// stated in the description.
        /// </summary>
        [IRDisplayName("Door Open Too Long Time")]
        [IRDescription("When Override Door DOTL is selected, Determine how long a door may remain open until a DOTL warning or alarm is generated.\r\n\r\nIf the Door remains open longer than this time, then:\r\n-\tIf a DOTL Warning Time is not programmed, the relevant DOTL (Door Held) System Input on the Module will go into alarm.\r\n-\tIf a DOTL Warning Time is programmed (see below), the relevant local DOTL Warning output on the Module will be turned on for the Warning Time.  If the Door continues to remain open for longer than the warning time, the relevant DOTL (Door Held) System Input on the Module will go into alarm.\r\n\r\nProgrammed in Hours, Minutes and Seconds up to a maximum of 18 Hrs, 12 Mins and 15 Seconds."), IRCategory("Advanced Door Configuration")]
        [PersistedProperty("DOTLTimeTicks")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 65535000, EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
        public TimeSpan DOTLTime
        {
            // This builds a new TimeSpan from the stored ticks on every read. For example,
            // 900,000,000 ticks reads back as 90 seconds.
            get { return TimeSpan.FromTicks(DOTLTimeTicks); }
            // The full tick count is stored with no rounding or clamping. Any range limit comes
            // only from the TimeEditor attribute, so code that sets the value directly can store
            // values outside 0–65,535,000 ms.
            set { DOTLTimeTicks = value.Ticks; }
        }

        /// <summary>
        /// This flag carries a RequiredFirmwareVersion attribute of "22.2" in addition to its
        /// column mapping.
        /// </summary>
        [IRDisplayName("DOTL During Free Access")]
        [IRDescription("If set Door Open Too Long will be processed while the door is in free access"), IRCategory("Advanced Door Configuration")]
        [RequiredFirmwareVersion("22.2")]
        [Column]
        public bool DOTLWhileUnlocked { get; set; }

        /// <summary>
        /// This is the stored column behind WarnTime, in the same 100-nanosecond tick units as
        /// DOTLTimeTicks.
        /// </summary>
        [Column]
        public long WarnTimeTicks { get; set; }

        /// <summary>
        /// WarnTime uses the same editor limits and mask as DOTLTime.
        /// </summary>
        [IRDisplayName("Warn Time")]
        [IRDescription("When Override Door DOTL is selected, Determines the DOTL Warning timer period."), IRCategory("Advanced Door Configuration")]
        [TimeEditor(MinimumValueMS = 0, MaximumValueMS = 65535000, EditMask = "hh 'hours' mm 'mins' ss 'secs'")]
        public TimeSpan WarnTime
        {
            // This converts ticks to a TimeSpan on every read, just as DOTLTime does. For example,
            // 50,000,000 ticks reads back as 5 seconds.
            get { return TimeSpan.FromTicks(WarnTimeTicks); }
            // The setter writes the exact tick count with no validation, just as the DOTLTime
            // setter does.
            set { WarnTimeTicks = value.Ticks; }
        }

        public override bool Equals(object obj)
        {
            // The as cast gives null both for a null argument and for any object that is not a
            // DoorType, so both cases fall to the false branch. Instances of classes derived from
            // DoorType pass the cast.
            var doortype = obj as DoorType;
            if (doortype == null)
            {
                return false;
            }

            // Only IDs are compared. Two instances with the same ID but different entry or exit
            // settings count as equal, and two instances with identical settings but different IDs
            // do not.
            return ID.Equals(doortype.ID);
        }

        public override int GetHashCode()
        {
            // Hashing uses the same ID that Equals compares, so equal door types always produce
            // equal hash codes and behave consistently as dictionary keys or set members.
            return ID.GetHashCode();
        }

        //Dynamic Visibility

        public bool IsPropertyVisible(string propertyName)
        {
            // Names are matched as exact, case-sensitive strings against the property names; a
            // name with different casing goes to the default branch.
            switch (propertyName)
            {
                case "EntryAcceptCardCredential":
                case "EntryAcceptPinCredential":
                case "EntryAcceptLicensePlateCredential":
                case "EntryAcceptEyeBiometricCredential":
                case "EntryAcceptFaceBiometricCredential":
                case "EntryAcceptHandBiometricCredential":
                    // This gives true only for the three multi-factor modes. For example,
                    // EntryCredentialMode = DualCredential shows all six entry flags, while any
                    // other mode, such as None or PIN Only, hides them.
                    return EntryCredentialMode == CredentialModes.SingleCredential || EntryCredentialMode == CredentialModes.DualCredential || EntryCredentialMode == CredentialModes.TripleCredential;

                case "ExitAcceptCardCredential":
                case "ExitAcceptFaceBiometricCredential":
                case "ExitAcceptHandBiometricCredential":
                case "ExitAcceptPinCredential":
                case "ExitAcceptLicensePlateCredential":
                case "ExitAcceptEyeBiometricCredential":
                    // The same three-mode test is applied here, but it reads ExitCredentialMode,
                    // so hiding entry flags never hides exit flags and the reverse.
                    return ExitCredentialMode == CredentialModes.SingleCredential || ExitCredentialMode == CredentialModes.DualCredential || ExitCredentialMode == CredentialModes.TripleCredential;



                default:
                    // Every other property, including the credential modes themselves, the DOTL
                    // settings and any unknown name, is always visible. A null name also reaches
                    // this branch, because a string switch on null matches no case.
                    return true;
            }
        }
    }
}
