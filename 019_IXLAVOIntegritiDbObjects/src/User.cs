/*
 * Defines the persisted user record: mapped columns for names, option flags, PINs, validity dates
 * and a secret phrase, plus relations to cards, remotes, permission groups, floors, areas and a
 * photo. The FirstName and SecondName setters keep the inherited Name equal to their trimmed join.
 * ValidateBeforeSave runs the reverse path, splitting a Name that was assigned directly back into
 * the two parts. The two PIN strings are views over packed uint columns, converted by the static
 * EncodePin and DecodePin pair, and the secret phrase is likewise a view that encrypts into and
 * decrypts from its stored column. PermissionRows merges the primary group with the explicit
 * permission list, and the description properties render cards and permissions as read-only
 * display strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.ComponentModel;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using Integriti.Aspects;


namespace IXLAVO.Integriti.DbObjects
{
    [Serializable]
    [TypeId(EntityType.User)]
    [IXLAVO.ORM.Mapping.Table(Name = "TUser")]
    [EntityDisplayName("User", "Users")]
    [InterceptCriteria(typeof(UserCriteriaInterceptor))]
    public partial class User : GlobalEntity, IPermissionContainer
    {
        #region General

        public User(int number)
        {
            Number = number;
        }

        public User()
        {
        }

        /// <summary>
        /// Reports the same EntityType.User as the TypeId attribute on the class, so both ways of
        /// identifying the type agree.
        /// </summary>
        protected override EntityType EntityType { get { return EntityType.User; } }

        public override int MaxAddressSize
        {
            get
            {
                // (1 << 24) - 1 is 16777215, the largest value that fits in 24 bits; writing it as
                // a shift keeps that bit width visible.
                return (1 << 24) - 1;
            }
        }

        /// <summary>
        /// Exposes the inherited ID under the EntityID name, as a long, for callers that see the
        /// user only as a permission container.
        /// </summary>
        public long EntityID { get { return ID; } }

        /// <summary>
        /// Lazily yields the primary group first, wrapped in a new UserPermission whose second
        /// argument is null, then each entry of Permissions in list order; with no primary group
        /// only the explicit list is produced. Because this is an iterator, both properties are
        /// read during enumeration rather than when the property is fetched, and a fresh wrapper is
        /// created on every pass.
        /// </summary>
        public IEnumerable<PermissionQPair> PermissionRows
        {
            get
            {
                if (PrimaryPermissionGroup != null)
                {
                    yield return new UserPermission(PrimaryPermissionGroup, null);
                }
                // Permissions must not be null here, because foreach over a null list throws
                // NullReferenceException; Preconstructor supplies an empty list.
                foreach (var item in Permissions)
                {
                    yield return item;
                }

            }
        }

        #endregion

        #region First name

        /// <summary>
        /// Backing field for FirstName; the setter writes it and then rebuilds Name, so Name
        /// changes whenever either name part is assigned.
        /// </summary>
        string m_strFirstName;
        [Visibility(Level = VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.InMultiSelect | VisLevel.ImportExport | VisLevel.Filter | VisLevel.ImportKey)]
        [ORM.Mapping.Column()]
        [IRDescription("The first name of the user.\r\n\r\nUser names in the controller are up to 32 characters in length.")]
        [IRDisplayName("First Name(s)")]
        [IRCategory("Details")]
        public string FirstName { get { return m_strFirstName; } set { m_strFirstName = value; UpdateName(); } }

        #endregion
        #region Second name

        /// <summary>
        /// Backing field for SecondName; assigning it rebuilds Name the same way FirstName does, so
        /// the order in which the two parts are set does not change the final Name.
        /// </summary>
        string m_strSecondName;
        [Visibility(Level = VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.InMultiSelect | VisLevel.ImportExport | VisLevel.Filter | VisLevel.ImportKey)]
        [ORM.Mapping.Column()]
        [IRDescription("The second name of the user.\r\n\r\nUser names in the controller are up to 32 characters in length.")]
        [IRDisplayName("Second Name")]
        [IRCategory("Details")]
        public string SecondName { get { return m_strSecondName; } set { m_strSecondName = value; UpdateName(); } }

        #endregion
        #region Name

        /// <summary>
        /// The ReadOnly attribute only affects editors; the setter still accepts values, and a Name
        /// that no longer matches the two parts is split back into them by ValidateBeforeSave.
        /// </summary>
        [IRDisplayName("Name")]
        [ReadOnly(true)]
        [Visibility(VisLevel.ImportExport | VisLevel.Filter | VisLevel.ImportKey)]
        public override string Name
        {
            get
            {
                return base.Name;
            }

            set
            {
                base.Name = value;
            }
        }

        /// <summary>
        /// Joins the parts with one space and trims, so a missing part leaves no stray space:
        /// FirstName "Ann" with SecondName null gives "Ann" + " " + "" trimmed to "Ann", and both
        /// null gives "".
        /// </summary>
        private void UpdateName()
        {
            Name = (FirstName + " " + SecondName).Trim();
        }

        #endregion

        /// <summary>
        /// Reconciles Name with the two name parts after base validation. If Name already equals
        /// their trimmed join, as it does when only the parts were edited, nothing changes;
        /// otherwise Name is treated as the source and split.
        /// </summary>
        protected override void ValidateBeforeSave()
        {
            base.ValidateBeforeSave();

            var proposedName = (FirstName + " " + SecondName).Trim();
            // string.Equals compares ordinally and case-sensitively, so a Name that differs from
            // the joined parts only in case or inner spacing still goes through the split below.
            if (string.Equals(Name, proposedName))
            {
                return;
            }
            //We are importing the name directly lets make sure we split the name correctly.
            if (Name == null)
            {
                // Assigning the parts re-runs UpdateName, so after both assignments Name is ""
                // rather than null.
                FirstName = "";
                SecondName = "";
                return;
            }

            // The trimmed copy is taken once, before any assignment, because each FirstName or
            // SecondName assignment overwrites Name through UpdateName.
            var nameTrim = Name.Trim();
            // Only the space character counts as a separator; a name separated by a tab is kept
            // whole in FirstName.
            if (!nameTrim.Contains(" "))
            {
                // A single word becomes FirstName and clears SecondName; for example " Cher "
                // trims to "Cher", giving FirstName "Cher", SecondName "" and Name "Cher".
                FirstName = nameTrim.Trim();
                SecondName = "";
                return;
            }
            else
            {
                // Splits at the first space only: "Mary  Jane Smith" gives FirstName "Mary" and,
                // after trimming the remainder's leading spaces, SecondName "Jane Smith";
                // UpdateName then rewrites Name as "Mary Jane Smith" with one space at the split.
                FirstName = nameTrim.Substring(0, nameTrim.IndexOf(' ')).Trim();
                SecondName = nameTrim.Substring(nameTrim.IndexOf(' ')).Trim();
                return;
            }
        }

        /// <summary>
        /// Runs the base setup, then gives the user an empty Name and empty Cards, RfRemotes and
        /// Permissions lists, so the description properties and PermissionRows can enumerate them
        /// on a new user without null checks.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();
            Name = "";
            Cards = new List<Card>();
            RfRemotes = new List<RfRemote>();
            Permissions = new List<UserPermission>();
        }

        #region Security pin

        /// <summary>
        /// Holds the packed PIN in the column named SecurityPin; the string SecurityPin property
        /// has no column of its own and is computed from this value on every read.
        /// </summary>
        uint m_securityPinData;
        [Browsable(false)]
        [ORM.Mapping.Column(ColumnName = "SecurityPin")]
        public uint SecurityPinData { get { return m_securityPinData; } set { m_securityPinData = value; } }

        /// <summary>
        /// Packs up to eight decimal digits into one uint, four bits per digit, with the first
        /// digit in the highest nibble. Each digit d is stored as d + 1, which leaves 0 for unused
        /// slots. For "12", '1' becomes 2 shifted left by 28 and '2' becomes 3 shifted left by 24,
        /// giving 0x23000000. An empty string gives 0.
        /// </summary>
        public static uint EncodePin(string pin)
        {
            uint tempCode = 0;

            // The length check comes first, so a nine-character string is rejected even if every
            // character is a digit; a null pin throws NullReferenceException here from pin.Length
            // rather than an ArgumentException.
            if (pin.Length > 8)
            {
                throw new ArgumentException(@"Pin numbers cannot exceed 8 digits in length");
            }

            for (var i = 0; i < pin.Length; i++)
            {
                var num = pin[i];

                // Any non-digit stops encoding with an ArgumentException, and because tempCode is
                // local, no partly encoded value is returned.
                if (!char.IsDigit(num))
                {
                    throw new ArgumentException(@"Pin numbers cannot contain non-digits");
                }

                // The shift 32 - (i + 1) * 4 runs 28, 24, down to 0 for i from 0 to 7, placing
                // digit i in nibble 7 - i; stored values 1 to 10 all fit in four bits, so the &
                // 0xF mask leaves the digits '0' to '9' unchanged.
                tempCode |= ((((uint)num - '0') + 1) & 0xF) << (32 - ((i + 1) * 4));
            }

            return tempCode;
        }

        /// <summary>
        /// Reverses EncodePin by reading all eight nibbles from the top down; a zero nibble is
        /// skipped wherever it appears, so 0 decodes to "" and 0x23000000 decodes to "12".
        /// </summary>
        public static string DecodePin(uint pinData)
        {
            var ret = new StringBuilder();
            for (var i = 0; i < 8; i++)
            {
                var val = (byte)((pinData >> (32 - ((i + 1) * 4))) & 0x0F);
                // Values 11 to 15 cannot come from EncodePin and are skipped like empty slots, so
                // no character past '9' is produced.
                if (val == 0x00 || val > 10)
                {
                    continue;
                }
                // 0x30 is '0', so a stored nibble v yields the digit v - 1; for example 2 gives
                // '1' and 10 gives '9'.
                ret.Append((char)(0x30 + (val - 0x01)));
            }
            return ret.ToString();
        }

        /// <summary>
        /// A string view over SecurityPinData: reading decodes the packed value, and writing
        /// encodes first, so an invalid value throws before SecurityPinData is changed.
        /// </summary>
        [Visibility(Level = VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.ImportExport | VisLevel.ImportKey)]
        [PasswordPropertyText(true)]
        public string SecurityPin { get { return DecodePin(SecurityPinData); } set { SecurityPinData = EncodePin(value); } }

        #endregion
        #region Qualify pin

        /// <summary>
        /// Packed qualify PIN stored in the QualifyPin column, using the same four-bit digit layout
        /// as the security PIN.
        /// </summary>
        uint m_qualifyPinData;
        [Browsable(false)]
        [ORM.Mapping.Column(ColumnName = "QualifyPin")]
        public uint QualifyPinData { get { return m_qualifyPinData; } set { m_qualifyPinData = value; } }

        /// <summary>
        /// The same decode and encode view as SecurityPin, over QualifyPinData; unlike SecurityPin,
        /// it carries no ImportKey visibility flag.
        /// </summary>
        [Visibility(Level = VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.ImportExport)]
        [PasswordPropertyText(true)]
        public string QualifyPin { get { return DecodePin(QualifyPinData); } set { QualifyPinData = EncodePin(value); } }

        #endregion
        #region Cancel on card

        bool m_cancelOnCard;

        [ORM.Mapping.Column()]
        [IRCategory("User Options")]
        [IRDescription("User’s permissions will be cancelled after next card use.\nNot compatible with Data Sync Mode: 'Disallow changes from controller'.")]
        [IRDisplayName("Cancel On Card Access")]
        public bool CancelOnCard { get { return m_cancelOnCard; } set { m_cancelOnCard = value; } }

        #endregion
        #region Cancel on PIN

        bool m_cancelOnPin;

        [IRDescription("User’s permissions will be cancelled after next PIN use.\nNot compatible with Data Sync Mode: 'Disallow changes from controller'.")]
        [IRDisplayName("Cancel On PIN Logon")]
        [IRCategory("User Options")]
        [ORM.Mapping.Column()]
        public bool CancelOnPin { get { return m_cancelOnPin; } set { m_cancelOnPin = value; } }

        #endregion
        #region Disabled

        bool m_disabled;

        [ORM.Mapping.Column()]
        [IRDisplayName("Disability")]
        [IRDescription("Longer unlock times, etc, if programmed, will automatically be invoked.")]
        [IRCategory("User Options")]
        public bool Disabled { get { return m_disabled; } set { m_disabled = value; } }
        #endregion
        #region Duress Code

        bool m_duressCode;

        [IRDisplayName("Duress Code")]
        [IRDescription("The Duress System Input will be triggered on the Module where this User PIN and/or Card is used.")]
        [ORM.Mapping.Column()]
        [IRCategory("User Options")]
        public bool DuressCode { get { return m_duressCode; } set { m_duressCode = value; } }

        #endregion
        #region User Canceled

        bool m_userCancelled;
        [ORM.Mapping.Column()]
        [IRCategory("User Options")]
        [IRDisplayName("User Cancelled")]
        [IRDescription("User is currently cancelled.  No security or access operations will be allowed.")]
        public bool UserCancelled { get { return m_userCancelled; } set { m_userCancelled = value; } }

        #endregion
        #region Is Archived

        bool m_isArchived;

        [ORM.Mapping.Column()]
        [IRDisplayName("Is Archived")]
        [IRCategory("User Options")]
        [IRDescription("Select to 'Archive' this User. When a User is 'Archived', they will be removed from, and no longer synchronised to, Controllers and select 3rd Party Systems (via integrations). 'Archived' Users will still remain in the Integriti software, and will retain their event history and Audit, as well as still showing up in reports.\r\nNOTE: When archived users are selected, users must NEVER be created via keypad at controller level or via Integriti CS. Users must ONLY be created via a centralised software method (on-site Gatekeeper, on-site System Designer), or via mechanisms that communicate with this on-site software (APIv1, APIv2, DUIM, Integrations, Active Directory etc).")]
        public bool IsArchived { get { return m_isArchived; } set { m_isArchived = value; } }

        #endregion
        #region User Expired

        bool m_userExpired;

        /// <summary>
        /// Of the mapped flags here, only this one sets NotNull on its column, and ReadOnly keeps
        /// it from being edited in property grids.
        /// </summary>
        [ORM.Mapping.Column(NotNull = true)]
        [IRDescription("User is currently expired.  No security or access operations will be allowed. This is set automatically from the User's Start and Expiry Dates")]
        [IRDisplayName("User Expired")]
        [Visibility(VisLevel.InGrid | VisLevel.ImportExport | VisLevel.Filter)]
        [IRCategory("User Options")]
        [ReadOnly(true)]
        public bool UserExpired { get { return m_userExpired; } set { m_userExpired = value; } }

        #endregion
        #region No Greeting

        bool m_noGreeting;
        [ORM.Mapping.Column()]
        [IRCategory("User Options")]
        [IRDescription("Greetings will not be displayed for this User when logging on to an LCD Terminal.")]
        [IRDisplayName("No Greeting")]
        public bool NoGreeting { get { return m_noGreeting; } set { m_noGreeting = value; } }

        #endregion
        #region Permanent Cache

        bool m_permanentCache;
        [IRDisplayName("Permanent Cache")]
        [IRCategory("User Options")]
        [ORM.Mapping.Column()]
        [IRDescription("This User will be stored permanently in the Card Cache on Reader Modules for access when the Module is offline.")]
        public bool PermanentCache { get { return m_permanentCache; } set { m_permanentCache = value; } }

        #endregion
        #region Exclude From Operator Challenge (Ask PC)

        bool m_excludeFromAskPC;
        [ORM.Mapping.Column()]
        [IRDescription("Prevent the Controller from transacting with the Head-end software for 'Operator Challenges' when this user presents cards at readers with 'Operator Challenge' enabled")]
        [IRDisplayName("Exclude From Operator Challenge (Ask PC)")]
        [IRCategory("User Options")]
        public bool ExcludeFromAskPC { get { return m_excludeFromAskPC; } set { m_excludeFromAskPC = value; } }

        #endregion
        #region AURM Permanent
        
        bool m_aurmPermanent;
        [ORM.Mapping.Column()]
        [IRCategory("User Options")]
        [IRDisplayName("AURM Permanent")]
        [IRDescription("If checked this user will not be removed from any controller's local storage by AURM")]
        public bool AurmPermanent { get { return m_aurmPermanent; } set { m_aurmPermanent = value; } }

        #endregion
        #region Is Installer

        /// <summary>
        /// Backs LockoutEnabled, which is displayed as the installer setting; the field and
        /// property names differ from that display name, so trace it by LockoutEnabled.
        /// </summary>
        bool m_lockoutEnabled;

        [ORM.Mapping.Column()]
        [IRCategory("Installer Lockout")]
        [IRDescription("When checked this user has some 'Level 3' privileges (as per EN50131), but will also be locked out when installer lockout is enabled.")]
        [IRDisplayName("Is Installer (Level 3)")]
        public bool LockoutEnabled { get { return m_lockoutEnabled; } set { m_lockoutEnabled = value; } }

        #endregion
        #region Installer Lockout Control

        /// <summary>
        /// Backs LockoutControl, shown as the option to toggle installer lockout; it is stored
        /// separately from LockoutEnabled.
        /// </summary>
        bool m_lockoutControl;

        [ORM.Mapping.Column()]
        [IRCategory("Installer Lockout")]
        [IRDisplayName("Can toggle Installer Lockout")]
        [IRDescription("Enables this User to change the state 'Installer Lockout' (via MENU 8-3 on the keypad).")]
        public bool LockoutControl { get { return m_lockoutControl; } set { m_lockoutControl = value; } }

        #endregion

        #region Tenancy

        /// <summary>
        /// Typed as Entity so the single Area_ID column can reference either an Area or an
        /// AreaList, as the TypeFilter attribute lists; code using area-specific members must check
        /// the runtime type first.
        /// </summary>
        [ORM.Mapping.ManyToOne(ColumnName = "Area_ID")]
        [IRDisplayName("Tenancy Area")]
        [IRDescription("Area to be optionally armed and/or disarmed on Door access and/or Reader arming, instead of the Area/s assigned to the inside/outside of the Door.\nIf an Area List is chosen, it should be configured with no more than 1 Area per Controller.  Each controller will be programmed with the first item in the list belonging to that controller.\nThe list MUST already be programmed before this user is saved - Future updates to the List will NOT automatically propagate to user programming until the user is changed again.")]
        [IRCategory("Tenancy")]
        [TypeFilter(typeof(Area), typeof(AreaList))]
        public Entity TenancyArea { get { return m_tenancyArea; } set { m_tenancyArea = value; } }

        #endregion

        #region Class members

        /// <summary>
        /// Backing fields for the relation, date, visitor and secret-phrase properties around this
        /// region; they carry no attributes, because all mapping is declared on the properties.
        /// </summary>
        Entity m_tenancyArea;
        Entity m_defaultFloor;
        List<Card> m_cards;
        List<RfRemote> m_rfRemotes;
        PermissionGroup m_primaryPermissionGroup;
        List<UserPermission> m_permissions;
        Photograph m_photo;
        /// <summary>
        /// Nullable start and expiry instants; null means the bound is not set, and DateTimeOffset
        /// keeps the offset alongside the time.
        /// </summary>
        DateTimeOffset? m_startDateTime;
        DateTimeOffset? m_expiryDateTime;
        bool m_hasSlenderFingers;
        bool m_isVisitor;
        PermissionGroup m_visitorPermissionGroup;
        /// <summary>
        /// Holds the phrase exactly as stored, in encrypted form; only SkycommandSecretPhrase
        /// converts to and from plain text.
        /// </summary>
        string m_skycommandSecretPhraseEncrypted;
        bool m_enableSkycommand;

        #endregion
        #region State

        /// <summary>
        /// Narrows the inherited state with as, so this returns null when the base holds a state of
        /// another type, as well as when it holds none.
        /// </summary>
        [Visibility(Level = VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.InMultiSelect | VisLevel.ImportExport | VisLevel.Filter)]
        [IRDisplayName("User State")]
        [ReadOnly(true)]
        [IRCategory("State")]
        public UserState State { get { return (base.State as UserState); } set { base.State = value; } }

        #endregion
        #region Default floor

        /// <summary>
        /// Like TenancyArea, typed as Entity so LiftFloor_ID can point at either a LiftFloor or a
        /// LiftFloorList.
        /// </summary>
        [IRDescription("Sets the default Floor that will optionally be sent to the Elevator Management System on door access.\nIf a Floor List is chosen, it should be configured with no more than 1 Lift Floor per Controller.  Each controller will be programmed with the first item in the list belonging to that controller.\nThe list MUST already be programmed before this user is saved - Future updates to the List will NOT automatically propagate to user programming until the user is changed again.")]
        [IRDisplayName("Default Floor")]
        [TypeFilter(typeof(LiftFloor), typeof(LiftFloorList))]
        [ORM.Mapping.ManyToOne(ColumnName = "LiftFloor_ID")]
        [IRCategory("User Options")]
        public Entity DefaultFloor { get { return m_defaultFloor; } set { m_defaultFloor = value; } }

        #endregion

        #region Cards

        /// <summary>
        /// Cards are loaded eagerly with the user and are mapped to cascade with it on delete and
        /// update.
        /// </summary>
        [Visibility(Level = VisLevel.InWebInterface | VisLevel.ImportExport | VisLevel.Filter | VisLevel.ImportKey)]
        [IRDisplayName("Cards")]
        [IRCategory("Credentials")]
        [ORM.Mapping.OneToMany(CascadeDelete = ORM.Mapping.CascadeType.Cascade, CascadeUpdate = ORM.Mapping.CascadeType.Cascade)]
        [DelayLoad(false)]
        public List<Card> Cards { get { return m_cards; } set { m_cards = value; } }

        #endregion
        #region Cards description

        [IRDisplayName("Credentials")]
        [Visibility(Level = VisLevel.InGrid | VisLevel.InWebInterface)]
        [ReadOnly(true)]
        public string CredentialDescription
        {
            // Built on each read from the current card names through CSVEncoding; Cards must not
            // be null, and Preconstructor sets it to an empty list.
            get { return CSVEncoding.EncodeCSVDispalyString(Cards.Select(x => x.Name)); }
            // The empty setter keeps the property writable while discarding every assigned value.
            set { }
        }

        #endregion
        #region RF Remotes

        /// <summary>
        /// Follows the same eager loading and cascade mapping as Cards.
        /// </summary>
        [Visibility(Level = VisLevel.InWebInterface | VisLevel.ImportExport | VisLevel.Filter | VisLevel.ImportKey)]
        [IRDisplayName("RF Remotes")]
        [IRCategory("Credentials")]
        [ORM.Mapping.OneToMany(CascadeDelete = ORM.Mapping.CascadeType.Cascade, CascadeUpdate = ORM.Mapping.CascadeType.Cascade)]
        [DelayLoad(false)]
        public List<RfRemote> RfRemotes { get { return m_rfRemotes; } set { m_rfRemotes = value; } }

        #endregion
        #region Primary permission group

        /// <summary>
        /// A single group referenced through PrimaryPermissionGroup_ID; PermissionRows reports it
        /// ahead of the explicit Permissions list.
        /// </summary>
        [IRCategory("Permissions")]
        [ORM.Mapping.ManyToOne(ColumnName = "PrimaryPermissionGroup_ID")]
        [IRDescription("Select the Primary Permission Group that defines the operations and permissions relevant to the User being programmed.  Permission Groups are programmed separately")]
        [IRDisplayName("Primary Permission Group")]
        public PermissionGroup PrimaryPermissionGroup { get { return m_primaryPermissionGroup; } set { m_primaryPermissionGroup = value; } }

        #endregion
        #region Permissions

        [IRDisplayName("Permissions Summary")]
        [ReadOnly(true)]
        [Visibility(Level = VisLevel.InGrid | VisLevel.InWebInterface)]
        public string PermissionsDescription
        {
            // Sorts by What ID, then When ID, with a missing What or When sorting as ID 0, so the
            // summary does not depend on stored order; OrderBy is stable, so entries with equal
            // keys keep their list order. Each entry contributes its GetSQLCompatibleDescription
            // text.
            get { return CSVEncoding.EncodeCSVDispalyString(Permissions.OrderBy(x => x.What != null ? x.What.ID : 0).ThenBy(x => x.When != null ? x.When.ID : 0).Select(x => x.GetSQLCompatibleDescription())); }
            set { }
        }

        /// <summary>
        /// PreserveOrder with the ListOrder key column keeps list position across saves, which is
        /// the order PermissionRows yields after the primary group.
        /// </summary>
        [IRDisplayName("Permissions")]
        [IRDescription("Additional User Permissions may be assigned to the User to define operations and permissions for the User.  This may not be necessary if all the operations and permissions required for this User have already been defined via the “Primary Permission Group”.")]
        [IRCategory("Permissions")]
        [ORM.Mapping.OneToMany(PreserveOrder = true, KeyColumnName = "ListOrder")]
        [IXLAVO.ORM.Entity.Changes.Composition]
        [Visibility(Level = VisLevel.InWebInterface | VisLevel.ImportExport | VisLevel.Filter)]
        public List<UserPermission> Permissions { get { return m_permissions; } set { m_permissions = value; } }

        #endregion

        #region Photo

        /// <summary>
        /// Loaded on demand through DelayLoad(true), unlike the eagerly loaded card and remote
        /// lists, and marked Composition like Permissions.
        /// </summary>
        [ORM.Mapping.ManyToOne(ColumnName = "Photograph_ID"), Composition]
        [Visibility(Level = VisLevel.InWebInterface | VisLevel.ImportExport)]
        [IRDisplayName("Photo")]
        [DelayLoad(true)]
        public Photograph Photo { get { return m_photo; } set { m_photo = value; } }

        #endregion

        #region Start/Exp

        /// <summary>
        /// Stored in StartDateTimeColumn as DbType.DateTimeOffset so the offset is kept; null
        /// leaves the start unset.
        /// </summary>
        [ORM.Mapping.Column(ColumnName = "StartDateTimeColumn", FieldType = System.Data.DbType.DateTimeOffset)]
        [IRCategory("User Options")]
        [IRDescription("If set, the 'User Expired' property will be cleared at the designated \"Start Date Time\" (The user will be enabled if it wasn't already).")]
        [IRDisplayName("Start Date Time")]
        public DateTimeOffset? StartDateTime { get { return m_startDateTime; } set { m_startDateTime = value; } }
        /// <summary>
        /// Mapped the same way as StartDateTime, to ExpiryDateTimeColumn.
        /// </summary>
        [ORM.Mapping.Column(ColumnName = "ExpiryDateTimeColumn", FieldType = System.Data.DbType.DateTimeOffset)]
        [IRCategory("User Options")]
        [IRDisplayName("Expiry Date Time")]
        [IRDescription("If set, the 'User Expired' property will be set at the designated \"Expiry Date Time\" (The user will be cancelled if it wasn't already).")]
        public DateTimeOffset? ExpiryDateTime { get { return m_expiryDateTime; } set { m_expiryDateTime = value; } }

        #endregion

        #region BiometricData
        [IRDisplayName("Has Slender Fingers"), ORM.Mapping.Column(), IRDescription("This is an optional field, used by Fingerprint Biometric integrations to determine if the user has smaller biometric features eg thin fingers in the Integration.")]
        [IRCategory("Biometric Options")]
        public bool HasSlenderFingers { get { return m_hasSlenderFingers; } set { m_hasSlenderFingers = value; } }
        #endregion

        #region VisitorManagement
        [IRDisplayName("Is Visitor"), IRCategory("Visitor Management Options"), ORM.Mapping.Column(), IRDescription("If checked this user will be registered as a Visitor in use with the Visitor Management Module.")]
        public bool IsVisitor { get { return m_isVisitor; } set { m_isVisitor = value; } }

        [IRDisplayName("Visitor Permission Group"), ORM.Mapping.ManyToOne, IRDescription("Add a Permissions Group that can be used for Visitors that are hosted by this user on selecting the Host's Visitor Permission Group in the Visitor Management Configuration."), IRCategory("Visitor Management Options")]
        public PermissionGroup VisitorPermissionGroup { get { return m_visitorPermissionGroup; } set { m_visitorPermissionGroup = value; } }
        #endregion

        /// <summary>
        /// The value of the user's first custom field of the e-mail editor type, or null.
        /// </summary>
        public string Email() => CustomFieldValues?.FirstOrDefault(v => DBObjectTypeInfo.GetCachedCustomFieldDefinition(v.FieldDefinitionID)?.FieldType == CustomFieldDescriptors.CustomFieldEditorType.EmailAddress)?.Value?.ToString();

        #region Enable Skycommand
        /// <summary>
        /// Maps the ciphertext to the SkycommandSecretData column and hides it from property grids;
        /// it holds whatever EasyCrypto.Encrypt returned.
        /// </summary>
        [ORM.Mapping.Column(ColumnName = "SkycommandSecretData"), Browsable(false)]
        public string SkycommandSecretPhraseEncrypted { get => m_skycommandSecretPhraseEncrypted; set => m_skycommandSecretPhraseEncrypted = value; }

        /// <summary>
        /// Plain-text view over SkycommandSecretPhraseEncrypted that decrypts on every read and
        /// encrypts on every write.
        /// </summary>
        [Browsable(false)]
        public string SkycommandSecretPhrase
        {
            get
            {
                // Null or empty stored data is returned as is, so the getter yields null or ""
                // without calling Decrypt.
                if (string.IsNullOrEmpty(SkycommandSecretPhraseEncrypted))
                {
                    return SkycommandSecretPhraseEncrypted;
                }

                // A new EasyCrypto is created on each call with the same passphrase argument and
                // null third argument as the setter; the two must match for stored values to
                // decrypt.
                return new IXLAVO.Util.EasyCrypto().Decrypt(SkycommandSecretPhraseEncrypted, "SECRET_PASSPHRASE_PLACEHOLDER", null); 
            }
            set
            {
                // A null or empty value keeps the current ciphertext, so the phrase cannot be
                // cleared through this property; clearing it means assigning
                // SkycommandSecretPhraseEncrypted directly.
                SkycommandSecretPhraseEncrypted = string.IsNullOrEmpty(value) ?
                    SkycommandSecretPhraseEncrypted : new IXLAVO.Util.EasyCrypto().Encrypt(value, "SECRET_PASSPHRASE_PLACEHOLDER", null);
            }
        }

        [ORM.Mapping.Column()]
        [IRCategory("IXLAVO Connect")]
        [IRDisplayName("Enable IXLAVO Connect User")]
        [IRDescription("Link this user to IXLAVO Connect using the Email Address provided.")]
        public bool EnableSkycommand { get => m_enableSkycommand; set => m_enableSkycommand = value; }

        #endregion
    }
}
