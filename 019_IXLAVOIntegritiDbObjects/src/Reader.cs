/*
 * Defines the abstract, persisted base for every reader kind, with the columns, relations and
 * option enums that all reader subclasses share. Properties carry mapping attributes (Column,
 * ManyToOne, PrimaryKey) for the ORM and display attributes (IRCategory, IRDisplayName,
 * IRDescription) for property editing. CreateReader is the single factory that turns a
 * ReaderHardwareType into the matching concrete subclass. Subclasses must supply ReaderType,
 * UIIdentifier and IsSamePhysicalReader, and may override IsPropertyVisible to hide settings that
 * do not apply to their hardware.
 */
namespace IXLAVO.Integriti.DbObjects
{
  using System;
  using System.ComponentModel;
  using IXLAVO.ORM;
  using IXLAVO.ORM.Mapping;
  using IXLAVO.Util;
  using IXLAVO.Util.Translation;

  /// <summary>
  /// Abstract, so an instance only exists as one of the subclasses that CreateReader returns.
  /// </summary>
  [Serializable]
  [EntityDisplayName("Reader", "Readers")]
  [Table()]
  [TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
  public abstract class Reader : DBObject, IDynamicPropertyVisibility
  {
    /// <summary>
    /// Key column for the ORM; every constructed reader gets a value here before any caller sees
    /// it.
    /// </summary>
    [PrimaryKey()]
    public Guid ID { get; set; }

    public Reader()
      : base()
    {
      // A fresh Guid is assigned on every construction, so two new readers never share a key even
      // before they are saved.
      this.ID = Guid.NewGuid();
    }

    public static Reader CreateReader(ReaderHardwareType readerType)
    {
      // Every branch returns, so the switch needs no trailing return.
      switch (readerType)
      {
        // The default label sits with None, so any value not listed, including a number cast to
        // ReaderHardwareType that has no member, yields an EmptyReader instead of throwing.
        default:   
        case ReaderHardwareType.None: return new EmptyReader();
        case ReaderHardwareType.OSDP: return new OSDPReader();
        case ReaderHardwareType.Salto: return new SaltoReader();
        case ReaderHardwareType.Aperio: return new AperioReader();
        case ReaderHardwareType.Intego: return new IntegoReader();
        case ReaderHardwareType.Sifer: return new SiferReader();
        case ReaderHardwareType.Tecom: return new TecomReader();
        case ReaderHardwareType.OnboardWiegand: return new OnboardWiegandReader();
        case ReaderHardwareType.UnibusDoorModule: return new UnibusWiegandReader();
        case ReaderHardwareType.WiegandKeypad: return new WiegandKeypad();
        case ReaderHardwareType.Siferpass: return new SiferpassReader();
        case ReaderHardwareType.Allegion: return new AllegionReader();
      }
    }

    public abstract ReaderHardwareType ReaderType { get; }

    /// <summary>
    /// Each subclass decides how it is identified in the user interface.
    /// </summary>
    public abstract string UIIdentifier();
    /// <summary>
    /// Each subclass decides what counts as the same hardware; the argument is another Reader of
    /// any subclass.
    /// </summary>
    public abstract bool IsSamePhysicalReader(Reader lhs);

    /// <summary>
    /// Reader Purpose.
    /// </summary>    
    [Column()]
    [IRCategory("Reader Setup")]
    [IRDescription("Select how the Reader will be used.")]
    [IRDisplayName("Reader Purpose")]
    [Visibility(VisLevel.Default_WithAutoExpand)]
    public Purpose ReaderPurpose { get; set; }

    /// <summary>
    /// Members take implicit values from Door = 0 to AccessLocker = 4; a new reader therefore
    /// starts with Door.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum Purpose
    {
      [IRDescription("Control a Door")]
      Door,
      [IRDescription("Control a Lift")]
      Lift,
      [IRDescription("Log On")]
      Logon,
      [IRDescription("Area Toggle")]
      AreaToggle,
      [IRDescription("Access Locker / Locker Bank")]
      AccessLocker,

      // 031's name for a safe-deposit (locker bank) reader
      StorageLocker = AccessLocker
    }

    /// <summary>
    /// Reader Location.
    /// </summary>    
    [Column()]
    [IRCategory("Reader Setup")]
    [IRDescription("Determines which Door the Reader is associated with, and the location of the Reader in relation to the Door; Inside or Outside.")]
    [IRDisplayName("Location")]
    public ReaderLocations Location { get; set; }

    /// <summary>
    /// Door n has its inside reader at 2n − 1 and its outside reader at 2n; for example door 3
    /// gives InsideDoor3 = 5 and OutsideDoor3 = 6, up to OutsideDoor8 = 16.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ReaderLocations
    {
      [IRDescription("(None)")]
      None = 0,
      //Door 1
      [IRDescription("Inside Door 1")]
      InsideDoor1 = 1,
      [IRDescription("Outside Door 1")]
      OutsideDoor1 = 2,
      //Door 2
      [IRDescription("Inside Door 2")]
      InsideDoor2 = 3,
      [IRDescription("Outside Door 2")]
      OutsideDoor2 = 4,
      //Door 3
      [IRDescription("Inside Door 3")]
      InsideDoor3 = 5,
      [IRDescription("Outside Door 3")]
      OutsideDoor3 = 6,
      //Door 4
      [IRDescription("Inside Door 4")]
      InsideDoor4 = 7,
      [IRDescription("Outside Door 4")]
      OutsideDoor4 = 8,
      //Door 5
      [IRDescription("Inside Door 5")]
      InsideDoor5 = 9,
      [IRDescription("Outside Door 5")]
      OutsideDoor5 = 10,
      //Door 6
      [IRDescription("Inside Door 6")]
      InsideDoor6 = 11,
      [IRDescription("Outside Door 6")]
      OutsideDoor6 = 12,
      //Door 7
      [IRDescription("Inside Door 7")]
      InsideDoor7 = 13,
      [IRDescription("Outside Door 7")]
      OutsideDoor7 = 14,
      //Door 8
      [IRDescription("Inside Door 8")]
      InsideDoor8 = 15,
      [IRDescription("Outside Door 8")]
      OutsideDoor8 = 16,
      /// <summary>
      /// Both aliases equal None (0), so a stored 0 reads back as the same value whichever name set
      /// it; when several names share a value, .NET does not guarantee which name ToString returns.
      /// </summary>
      NotSpecified = None,
      Not_Selected = None
    }

    /// <summary>
    /// Stored through the Area_ID foreign key; the description ties it to the Area Toggle purpose,
    /// and it is also the fallback area for PinStarToggles.
    /// </summary>
    [ManyToOne(ColumnName = "Area_ID")]
    [IRCategory("Reader Setup")]
    [IRDescription("Reader Keypad Area.  Select the Area to control when the Reader purpose is “Area Toggle”.")]
    [IRDisplayName("Keypad Area")]
    public Area KeypadArea { get; set; }

    /// <summary>
    /// TypeFilter limits the choice to a Locker or a LockerBank, although the property type is the
    /// broader ControllerEntity; the link is stored in LockerOrBank_ID.
    /// </summary>
    [TypeFilter(typeof(Locker), typeof(LockerBank))]
    [ManyToOne(ColumnName = "LockerOrBank_ID")]
    [IRCategory("Reader Setup")]
    [IRDisplayName("Locker / Bank")]
    [IRDescription("Select the Locker or Bank of Lockers this reader grants access to.")]
    public ControllerEntity LockerOrBank { get; set; }


    /// <summary>
    /// Do not lockout reader when bad pins received.
    /// </summary>
    [Column()]
    [IRCategory("Reader Setup")]
    [IRDescription("Don't lockout the Reader after it receives a series of bad pin entries.")]
    [IRDisplayName("Don't Lockout On Bad Pin Entries")]
    [RequiredFirmwareVersion("21.0")]
    public bool DontLockoutReaderOnBadPins { get; set; }

    /// <summary>
    /// Optional link through CardFormat_ID; it can be left unset.
    /// </summary>
    [ManyToOne(ColumnName = "CardFormat_ID")]
    [IRCategory("Card Programming")]
    [IRDescription("Optionally select a card format for non-standard wiegand cards and all magnetic cards. \r\nIf the required format is not in the list, additional Card Formats can be added via Card Format programming.")]
    [IRDisplayName("Card Format")]
    [Visibility(VisLevel.Default_WithAutoExpand)]
    public CardFormat CardFormat { get; set; }

    /// <summary>
    /// The reader can use any card and it will be logged to review.
    /// </summary>    
    [Column()]
    [IRCategory("Door Access Options")]
    [IRDescription("Any card of the correct type will be allowed access and the card data will be logged to Review.")]
    [IRDisplayName("Any Card")]
    public bool AnyCard { get; set; }

    /// <summary>
    /// reader sends star key on a pin (an area toggle)
    /// </summary>    
    [Column()]
    [IRCategory("Door Access Options")]
    [IRDescription("When a valid PIN is entered followed by the '*' (instead of 'OK' 'On' or 'Off') the associated area state is toggled.\nThe area is the Users 'Tenancy Area', or if that is not set, the 'Keypad Area'.")]
    [IRDisplayName("PIN * Toggles Area")]
    public bool PinStarToggles { get; set; }

    /// <summary>
    /// Saved as the numeric value of ReaderOutputFeedbackMode, so a new reader starts in Standard
    /// (0).
    /// </summary>
    [Column()]
    [IRCategory("Door Access Options")]
    [IRDescription("Sets the wiegand feedback mode of this reader\n\nStandard - Valid output activates for access granted, invalid output activates for access denied\nValid Output Follows Door - Valid output is activate when the door is unlocked, and the Invalid output activates for access denied")]
    [IRDisplayName("Wiegand Feedback Mode")]
    public ReaderOutputFeedbackMode OutputFeedbackMode { get; set; }

    /// <summary>
    /// Explicit values keep stored numbers stable if members are reordered.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ReaderOutputFeedbackMode
    {
      [IRDescription("Standard")]
      Standard = 0,
      [IRDescription("Valid Output follows Door")]
      ValidOutputFollowsDoor = 1,
    }
    
    /// <summary>
    /// Typed as Entity, but TypeFilter limits the choice to an LCDTerminal or a GraphicTerminal;
    /// the link is stored in PinDevice_ID.
    /// </summary>
    [IRCategory("Door Access Options")]
    [ManyToOne(ColumnName = "PinDevice_ID")]
    [IRDescription("Select a Module/Reader to be used for entering the PIN Code when Card + PIN is required.")]
    [IRDisplayName("PIN Device")]
    [TypeFilter(typeof(LCDTerminal), typeof(GraphicTerminal))]
    public Entity PinDevice { get; set; }


    /// <summary>
    /// Starts as None (0) on a new reader, because that is the enum's default value.
    /// </summary>
    [IRDisplayName("Pin Mode")]
    [IRDescription("Select the format your PIN device sends data in")]
    [Column()]
    [IRCategory("Door Access Options")]
    public WiegandPinMode WiegPinMode { get; set; }

    /// <summary>
    /// Numbers are explicit, from None = 0 to Wieg26Forced = 6; the shown descriptions are the
    /// names displayed for them.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum WiegandPinMode
    {
      [IRDescription("(None)")]
      None = 0,
      [IRDescription("SIFER / OSDP / Motorola")]
      Moto = 1,
      [IRDescription("HID Reader")]
      HID = 2,
      [IRDescription("MR AccessModel Reader")]
      MR = 3,
      [IRDescription("26 Bit Wiegand Keypad")]
      Wieg26 = 4,
      [IRDescription("IXLAVO Weatherproof Terminal")]
      IRWeatherProof = 5,
      [IRDescription("26 Bit Wiegand Keypad Forced")]
      Wieg26Forced = 6,
    }

    /// <summary>
    /// Saved as the numeric ArmingMode value; None (0) turns reader arming off.
    /// </summary>
    [Column()]
    [IRCategory("Door Access Options")]
    [IRDescription("Select the Area Arming Mode if the Reader is to be used for Area Arming on Access Control operations.")]
    [IRDisplayName("Arming Mode")]
    public ArmingMode RdrArmingMode { get; set; }

    /// <summary>
    /// Values run from None = 0 to Lock3sUnlock2s = 11 and are set explicitly so stored numbers
    /// stay fixed.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ArmingMode
    {
      [IRDescription("No Reader Arming")]
      None = 0,
      [IRDescription("Button (User Area)")]
      UserZ8 = 1,
      [IRDescription("Area Empty")]
      ExitCount0 = 2,
      [IRDescription("Button (Exit Area)")]
      ExitZ8 = 3,
      [IRDescription("Button (Entry Area)")]
      EntryZ8 = 4,
      [IRDescription("Three Badge (Exit Area)")]
      Exit3S = 5,
      [IRDescription("Three Badge (Entry Area)")]
      Entry3S = 6,
      [IRDescription("Three Badge (User Area)")]
      User3S = 7,
      [IRDescription("Two Badge Action (from door programming)")]
      Action2S = 8,
      [IRDescription("Two Badge (Free Access)")]
      Unlock2S = 9,
      [IRDescription("Two Badge (Lock), Three Badge (Free Access)")]
      Lock2SUnlock3S = 10,
      /// <summary>
      /// Only this member carries a firmware requirement, which marks it apart from the modes 0 to
      /// 10.
      /// </summary>
      [RequiredFirmwareVersion("21.1")]
      [IRDescription("Three Badge (Lock + Arm), Two Badge (Free Access)")]
      Lock3sUnlock2s = 11,
    }

    /// <summary>
    /// The description shows that ChallengeAll depends on newer controller firmware, while
    /// ChallengeSelected does not.
    /// </summary>
    [IRDescription("When enabled the controller will transact with a connected Integriti Pro to facilitate 'Operator Challenge' when users present cards at this reader.\r\nV18.2 firmware adds the new option of 'Challenge All', which means even users excluded from Operator Challenge will still be challenged at this reader.")]
    [Column()]
    [IRCategory("Door Access Options")]
    [IRDisplayName("Operator Challenge Mode (Ask PC)")]
    public ChallengeModes ChallengeMode { get; set; }

    /// <summary>
    /// None = 0 disables the challenge, and ChallengeAll = 2 widens ChallengeSelected = 1 to every
    /// user.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum ChallengeModes
    {
      [IRDescription("(None)")]
      None = 0,
      [IRDescription("Operator Challenge (selected users)")]
      ChallengeSelected = 1,
      [IRDescription("Challenge All (all users)")]
      ChallengeAll = 2,
    }

    /// <summary>
    /// Per its description, leaving this on stops the 'Last Used' update, which card expiry relies
    /// on.
    /// </summary>
    [IRCategory("Door Access Options")]
    [IRDisplayName("Skip Known Review")]
    [IRDescription("This option will skip the card review for cards that are associated with a user in the controller.\r\nThis needs to be unchecked for the 'Last Used' field to be updated (and for card expiry to work)")]
    [Column()]
    public bool SkipKnownReview { get; set; }


    /// <summary>
    /// Members take implicit values: Wiegand = 0, MagneticStripe = 1, OSDPSmartCard = 2.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum CardStyle
    {
      [IRDescription("Wiegand")]
      Wiegand,
      [IRDescription("Magnetic Stripe")]
      MagneticStripe,
      [IRDescription("Smart Card")]
      OSDPSmartCard,
    }

    /// <summary>
    /// Formats only Location; String.Format uses the enum member name, such as "OutsideDoor2" for
    /// 4, not its IRDescription text.
    /// </summary>
    public override string ToString()
    {
      return String.Format("{0}", Location);
    }

    /// <summary>
    /// ExcludeStartBit = 0 and IncludeStartBit = 1 by implicit numbering.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum RawType
    {
      [IRDescription("Exclude Start Bit")]
      ExcludeStartBit,
      [IRDescription("Include Start Bit")]
      IncludeStartBit,
    }

    /// <summary>
    /// Only None is explicit; the rest count up from it, so CacheTime1hr = 1, CacheTime1week = 7
    /// and CacheTime4month = 11.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum CacheTime
    {
      [IRDescription("(None)")]
      None = 0,
      [IRDescription("1 Hour")]
      CacheTime1hr,
      [IRDescription("4 Hours")]
      CacheTime4hr,
      [IRDescription("8 Hours")]
      CacheTime8hr,
      [IRDescription("1 Day")]
      CacheTime1day,
      [IRDescription("2 Days")]
      CacheTime2day,
      [IRDescription("4 Days")]
      CacheTime4day,
      [IRDescription("1 Week")]
      CacheTime1week,
      [IRDescription("2 Weeks")]
      CacheTime2week,
      [IRDescription("1 Month")]
      CacheTime1month,
      [IRDescription("2 Months")]
      CacheTime2month,
      [IRDescription("4 Months")]
      CacheTime4month,
    }

    /// <summary>
    /// Explicit values from None = 0 to Cache = 2 keep stored numbers stable.
    /// </summary>
    [TypeConverter(typeof(EnumDescriptionTypeConverter))]
    public enum BackupMode
    {
      [IRDescription("(None)")]
      None = 0,
      [IRDescription("First 2 Credentials Pass")]
      First2 = 1,
      [IRDescription("Use Cached Credentials")]
      Cache = 2,
    }

    /// <summary>
    /// The base shows every property, whatever name is passed, including null; subclasses override
    /// this to hide properties by name.
    /// </summary>
    public virtual bool IsPropertyVisible(string propertyName)
    {
      return true;
    }

  }
}
