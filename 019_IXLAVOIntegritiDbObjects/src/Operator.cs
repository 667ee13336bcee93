/*
 * Defines the persisted operator account entity that the ORM attributes map to a table. It holds
 * the login identity, password material, lockout and expiry state, UI preferences, and links to
 * User, Actor, Site, OperatorType and layouts. The constructor always creates an OperatorActor,
 * because the Name setter copies each name onto that actor. ValidateBeforeSave fills in a site
 * when none is set. The two-factor data is stored only as an XML string and converted on each
 * access. The unique IX_UserName index covers UserName together with OAuthProvider, so a user name
 * only has to be unique within one provider.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using IXLAVO.Integriti.DbObjects.Permissions;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// Keeps track of operators that are configured to use the system.
	/// </summary>
	[Serializable]
	[Table]
    [Index("IX_UserName", true, "UserName ASC", "OAuthProvider ASC")]
    [Index("IX_OpenIdIdentifier", false, "OpenIdIdentifier ASC")]
    [EntityDisplayName("Operator", "Operators")]
    [Audit(Enabled=true)]
    public class Operator : DBObject, IPermissionableObject
    {
		private User m_user;
		private Actor m_actor;
		private SiteKeyword m_site;
        /// <summary>
        /// Starts as an empty string rather than null, so a new operator reads an empty Name until
        /// one is assigned.
        /// </summary>
        private string m_strName = "";

        private string m_strUserName;
        private ExternalAuthenticationProvider m_oAuthProvider;
        private string m_strOpenIdIdentifier;
        private AuthenticationMode m_authenticationMode;
        private bool m_blnDisabled;
        private DateTimeOffset m_lockedOutUntil;
        private string m_strLastSuccessfulLogin;
        private DateTime m_lastSuccessfulLoginDate;
        private int m_loginCount;
        private bool m_blnPasswordExpired;
        private DateTimeOffset m_dateTimePasswordLastSet;
        private string m_strPasswordHistory;
        private OperatorType m_operatorType;
        private SystemLayout m_preferredLayoutGateKeeper;
        private SystemLayout m_preferredLayoutSystemDesigner;
        private int m_intRank;
        private string m_strNotes;
        private string m_strTheme;
        private string m_strThemePaletteName;
        /// <summary>
        /// Hash and salt are left out of .NET binary serialization, so a serialized copy of an
        /// operator does not carry them. Both arrays start at 32 bytes to match the FieldLength of
        /// their columns.
        /// </summary>
        [NonSerialized]
        private byte[] m_passwordHash = new byte[32];
        [NonSerialized]
        private byte[] m_passwordSalt = new byte[32];
        private bool m_autoSaveOn;
        private bool m_hasReservedClientSeat;
        private string m_twoFactorAuthDataXml;

        /// <summary>
        /// The actor must exist before Name is assigned, because the Name setter writes Actor.Name.
        /// Replacing Actor with null afterwards would make the next Name assignment fail.
        /// </summary>
        public Operator()
		{
		    this.Actor = new OperatorActor();
		}

        /// <summary>
        /// Chains to the parameterless constructor so the OperatorActor is still created before the
        /// ID is set.
        /// </summary>
        public Operator(long id) : this()
        {
            this.ID = id;
        }

        /// <summary>
        /// The operator that work done by the server application itself is attributed to; set by the host.
        /// </summary>
        public static Operator EmbeddedApplicationOperator { get; set; }

        /// <summary>
        /// Base validation runs first. A missing site is then replaced by NavigationGroup.DummySite
        /// with argument 1, so Site_ID always has a value when the row is saved.
        /// </summary>
        protected override void ValidateBeforeSave()
        {
            base.ValidateBeforeSave();

            if (this.Site == null)
            {
                Site = NavigationGroup.DummySite<SiteKeyword>(1);
            }
        }

        /// <summary>
        /// The database assigns the key on insert, so a new operator has no meaningful ID until it
        /// has been saved.
        /// </summary>
        [PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
        public long ID { get; set; }

        /// <summary>
        /// Gets or sets the staff member whose details are stored in this table.
        /// </summary>
        [ManyToOne(ColumnName = "TUser_ID")]
        public User User
        {
            get => m_user;
            set => m_user = value;
        }

        /// <summary>
        /// Gets or sets the actor whose details are stored in this table.
        /// </summary>
        [ManyToOne(ColumnName = "Actor_ID", CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
        [Composition]
        public Actor Actor
        {
            get => m_actor;
            set => m_actor = value;
        }

        /// <summary>
        /// Gets or sets the site that this operator belongs to.
        /// </summary>
        [IRDisplayName("Site")]
        [IRCategory("Details")]
        [Visibility(VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.InMultiSelect | VisLevel.ImportExport | VisLevel.Filter | VisLevel.ImportKey)]

        [DelayLoad(false)]
        [ManyToOne(ColumnName = "Site_ID")]
        public virtual SiteKeyword Site
        {
            get => m_site;
            set => m_site = value;
        }

        /// <summary>
        /// The name of the Operator
        /// </summary>
        [IRDescription("The name of this operator account.")]
        [Column]
        [IRDisplayName("Name")]
        [Visibility(VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.InMultiSelect | VisLevel.ImportExport | VisLevel.Filter | VisLevel.ImportKey)]
        public string Name
        {
            get => m_strName;
            // Sets both the stored name and the actor's name, keeping the two in step. For
            // example, Name = "Front Desk" leaves both m_strName and Actor.Name as "Front Desk".
            set
            {
                m_strName = value;
                Actor.Name = value;
            }
        }

        /// <summary>
        /// The username the Operator uses to log in.
        /// </summary>
        [IRDisplayName("User Name")]
        [IRDescription("The username used to log in to this operator account.")]
        [Column(FieldLength = 255)]
        public string UserName
        {
            // Forms the unique IX_UserName key together with OAuthProvider. Two operators can both
            // be "admin" only if their providers differ.
            get => m_strUserName;
            set => m_strUserName = value;
        }

        /// <summary>
        /// The password hash.
        /// </summary>
        [Browsable(false)]
        [Audit(Enabled = false)]
        [Column(FieldType = DbType.Binary, FieldLength = 32)]
        public byte[] PasswordHash
        {
            // Auditing is off, so hash changes are kept out of the audit trail. The setter stores
            // the array reference as given and does no length check; only the column length
            // constrains it.
            get => m_passwordHash;
            set => m_passwordHash = value;
        }

        /// <summary>
        /// The password salt.
        /// </summary>
        [Browsable(false)]
        [Audit(Enabled = false)]
        [Column(FieldType = DbType.Binary, FieldLength = 32)]
        public byte[] PasswordSalt
        {
            get => m_passwordSalt;
            set => m_passwordSalt = value;
        }

        /// <summary>
        /// If set, defines the way in which this user is allowed to be authenticated.  If null, specifies that
        /// the allowed authentication mode should not be constrained for this user.
        /// </summary>
        [ManyToOne]
        public ExternalAuthenticationProvider OAuthProvider
        {
            // Also part of the unique IX_UserName key, so changing the provider can clash with
            // another operator that has the same UserName.
            get => m_oAuthProvider;
            set => m_oAuthProvider = value;
        }

        /// <summary>
        /// The OpenID identifier, defining this user's identity when they are authenticated with OpenID.
        /// </summary>
        [IRDisplayName("OpenID Identifier")]
        [Column(FieldLength = 255)]
        public string OpenIdIdentifier
        {
            get => m_strOpenIdIdentifier;
            set => m_strOpenIdIdentifier = value;
        }

        /// <summary>
        /// Determines how this user is permitted to authenticate.
        /// </summary>
        [IRDisplayName("Authentication Mode")]
        [Column]
        public AuthenticationMode AuthenticationMode
        {
            get => m_authenticationMode;
            set => m_authenticationMode = value;
        }

        [IRDescription("Select whether the account is disabled and prevented from logging in.")]
        [Column]
        [IRDisplayName("Disabled")]
        public bool Disabled
        {
            get => m_blnDisabled;
            set => m_blnDisabled = value;
        }

        /// <summary>
        /// A new operator holds default(DateTimeOffset), the minimum value, which is earlier than
        /// any real time.
        /// </summary>
        [Column]
        [IRDisplayName("Locked Out Until")]
        public DateTimeOffset LockedOutUntil
        {
            get => m_lockedOutUntil;
            set => m_lockedOutUntil = value;
        }

        [IRDisplayName("Last Successful Login")]
        [Column]
        [ReadOnly(true)]
        [Visibility(Level = VisLevel.InGrid)]
        [Audit(Enabled = false)]
        public string LastSuccessfulLogin
        {
            // Read-only, shown only in grids, and not audited. These login statistics are meant to
            // be written by the login process rather than edited by users.
            get => m_strLastSuccessfulLogin;
            set => m_strLastSuccessfulLogin = value;
        }

        [Audit(Enabled = false)]
        [IRDisplayName("Last Successful Login Date")]
        [ReadOnly(true)]
        [Visibility(Level = VisLevel.InGrid)]
        [Column]
        public DateTime LastSuccessfulLoginDate
        {
            // Held as a DateTime, unlike the DateTimeOffset values used for the lockout and
            // password-set times.
            get => m_lastSuccessfulLoginDate;
            set => m_lastSuccessfulLoginDate = value;
        }

        [Audit(Enabled = false)]
        [ReadOnly(true)]
        [Column]
        [Visibility(Level = VisLevel.InGrid)]
        [IRDisplayName("Login Count")]
        public int LoginCount
        {
            // Not audited, so incrementing it on each login adds no audit entries.
            get => m_loginCount;
            set => m_loginCount = value;
        }

        [Column]
        [IRDescription("Select whether the Operator will be required to change their password at the next login.")]
        [IRDisplayName("Password Expired")]
        public bool PasswordExpired
        {
            get => m_blnPasswordExpired;
            set => m_blnPasswordExpired = value;
        }

        [Column]
        [Audit(Enabled = false)]
        public DateTimeOffset DateTimePasswordLastSet
        {
            // Not audited. It starts at the minimum DateTimeOffset until a password is set.
            get => m_dateTimePasswordLastSet;
            set => m_dateTimePasswordLastSet = value;
        }

        [Column]
        [Audit(Enabled = false)]
        public string PasswordHistory
        {
            // Stored as one free-form string column that is not audited. Its format is not defined
            // by this class.
            get => m_strPasswordHistory;
            set => m_strPasswordHistory = value;
        }

        /// <summary>
        /// Gets or sets the operator type for this operator.
        /// </summary>
        [ManyToOne]
        [IRDescription("The operator type that defines permissions for this Operator. If no operator type is selected, this Operator will be a system administrator with all permissions.")]
        [IRDisplayName("Operator Type")]
        public OperatorType OperatorType
        {
            get => m_operatorType;
            set => m_operatorType = value;
        }

        [IRDisplayName("GateKeeper Layout")]
        [IRDescription("The preferred layout used with GateKeeper for this Operator.")]
        [ManyToOne(ColumnName = "GateKeeperLayout_ID")]
        public SystemLayout PreferredLayoutGateKeeper
        {
            get => m_preferredLayoutGateKeeper;
            set => m_preferredLayoutGateKeeper = value;
        }

        [ManyToOne(ColumnName = "SystemDesignerLayout_ID")]
        [IRDescription("The preferred layout used with System Designer for this Operator.")]
        [IRDisplayName("System Designer Layout")]
        public SystemLayout PreferredLayoutSystemDesigner
        {
            get => m_preferredLayoutSystemDesigner;
            set => m_preferredLayoutSystemDesigner = value;
        }

        /// <summary>
        /// Gets the priority of this operator when one is selected automatically.
        /// </summary>
        [Column]
        [IRDisplayName("Rank")]
        [IRDescription("Select the 'Rank' of this Operator. This will be used to determine which Operators to prioritise when automatically selecting one, such as in the Control Workstation Task Action.\r\nThis is applied in conjunction with the Rank of Workstations\r\nLower values will be preferred over higher values.")]
        public int Rank
        {
            get => m_intRank;
            set => m_intRank = value;
        }

        /// <summary>
        /// A FieldLength of int.MaxValue lets notes be stored with no practical length limit.
        /// </summary>
        [Column(FieldLength = int.MaxValue)]
        [IRDisplayName("Notes")]
        public string Notes
        {
            get => m_strNotes;
            set => m_strNotes = value;
        }

        [Column]
        public string Theme
        {
            get => m_strTheme;
            set => m_strTheme = value;
        }

        [Column]
        public string ThemePaletteName
        {
            get => m_strThemePaletteName;
            set => m_strThemePaletteName = value;
        }

        [Column]
        public bool AutoSaveOn
        {
            get => m_autoSaveOn;
            set => m_autoSaveOn = value;
        }

        [IRDescription("1 'Client Seat' is reserved for logins from this 'Operator'")]
        [Column]
        [IRDisplayName("Reserved Client Seat")]
        [ReadOnly(true)]
        public bool HasReservedClientSeat
        {
            // Marked read-only, so users cannot toggle it from the property grid even though it is
            // a stored column.
            get => m_hasReservedClientSeat;
            set => m_hasReservedClientSeat = value;
        }

        /// <summary>
        /// This XML string is the only persisted form of the two-factor data. TwoFactorAuthData
        /// reads and writes through it.
        /// </summary>
        [Column(FieldType = DbType.Xml)]
        public string TwoFactorAuthDataXml
        {
            get => m_twoFactorAuthDataXml;
            set => m_twoFactorAuthDataXml = value;
        }

        [IRDisplayName("Two-Factor Authentication Data")]
        public TwoFactorAuthData TwoFactorAuthData
        {
            // There is no cached object: every read deserializes the XML again. Changes to a
            // returned object are stored only when it is assigned back, because only the setter
            // writes TwoFactorAuthDataXml.
            get => SerializeHelper.DeserializeItem<TwoFactorAuthData>(this.TwoFactorAuthDataXml);
            set => this.TwoFactorAuthDataXml = SerializeHelper.SerializeItem<TwoFactorAuthData>(value);
        }

        /// <summary>
        /// Still mapped to a column, so it is read and saved, but it is hidden from designers and
        /// from code completion.
        /// </summary>
        [Column]
        [Obsolete("This property has been replaced with CanGeneratePINs.")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool HideAutoGeneratedPins { get; set; }

		/// <summary>
		/// Prefers Name unless it is null or whitespace, then UserName, then an empty string. For
		/// example, Name "  " with UserName "admin" gives "admin", and with UserName null gives "".
		/// </summary>
		public override string ToString()
		{
			if (!string.IsNullOrWhiteSpace(Name))
			{
				return Name;
			}
			return UserName ?? "";
		}
	}
}
