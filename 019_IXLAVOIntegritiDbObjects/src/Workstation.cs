namespace IXLAVO.Integriti.DbObjects
{
    using System;
    using System.ComponentModel;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util;
    using IXLAVO.Util.Translation;
    using IXLAVO.ORM;

    /// <summary>
    /// The class is Serializable so every field must stay serializable; the TimeZoneInfo property
    /// is kept as a string partly for storage, and any new property of a non-serializable type
    /// would break serialization of the whole record.
    /// </summary>
    [EntityDisplayName("Workstation", "Workstations")]
    [Serializable()]
    [Table()]
    [Audit(Enabled = true)]
    public class Workstation : IntegritiObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Workstation"/> class.
        /// </summary>
        public Workstation()
        {
            // A fresh Guid is assigned on construction so the object carries its primary key
            // before it is ever saved; records loaded from the database overwrite it through the
            // ID setter.
            this.ID = Guid.NewGuid();
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the unique ID of this instance in the database.
        /// </summary>
        /// <value>The ID.</value>
        [PrimaryKey()]
        public Guid ID { get; set; }

        /// <summary>
        /// Gets or sets the host name of this Workstation.
        /// Used in conjunction with IPAddress, when attempting to identify this Workstation.
        /// </summary>
        /// <value>The name of the host.</value>
        [Column()]
        [ReadOnly(true)]
        [IRDisplayName("Host Name")]
        public string HostName { get; set; }

        /// <summary>
        /// Gets or sets the operating system version.
        /// Populated by the Designer
        /// </summary>
        /// <value>The operating system version.</value>
        [Column()]
        [ReadOnly(true)]
        [IRDisplayName("Operating System Version")]
        public string OSVersion { get; set; }

        /// <summary>
        /// Gets or sets the operating system build number.
        /// Populated by the Designer
        /// </summary>
        /// <value>The operating system build number.</value>
        [Column()]
        [ReadOnly(true)]
        public int OSBuildNumber { get; set; }

        /// <summary>
        /// Gets or sets the dot net version installed on this Workstation.
        /// Populated by the Designer.
        /// </summary>
        /// <value>The dot net version.</value>
        [Column()]
        [ReadOnly(true)]
        [IRDisplayName("Dot Net Version")]
        public string DotNetVersion { get; set; }

        /// <summary>
        /// Gets or sets the TimeZoneInfo of this Workstation.
        /// Designer and Gatekeeper should use this field to determine what time it is in UTC,
        /// and display dates in local time.
        /// TimeZoneInfo objects cannot be stored directly in the database, so string representation is used.
        /// Use 'ToString()' to serialise, and 'FromString()' to deserialise.
        /// </summary>
        /// <value>The time zone info.</value>
        [Column()]
        [IRDisplayName("Time Zone")]
        public string TimeZoneInfo { get; set; }

        /// <summary>
        /// Gets or sets the string representation of the Date and Time of the last successful login.
        /// </summary>
        /// <value>The last successful login.</value>
        [Column()]
        [ReadOnly(true)]
        [Audit(Enabled = false)]
        [IRDisplayName("Last Successful Login")]
        public string LastSuccessfulLogin { get; set; }

        /// <summary>
        /// Gets or sets the last successful login date.
        /// </summary>
        /// <value>The last successful login date.</value>
        [Column()]
        [ReadOnly(true)]
        [Audit(Enabled = false)]
        [IRDisplayName("Last Successful Login Date")]
        public DateTime LastSuccessfulLoginDate { get; set; }

        /// <summary>
        /// Gets or sets the 'Rank' of this Workstation. This will be used to determine which
        /// Workstation to prefer when attenpting to 'auto' select one.
        /// This will yield Workstations to choose in order or lowest rank to highest rank.
        /// </summary>
        /// <value>The rank.</value>
        [Column()]
        [IRDisplayName("Rank")]
        [IRDescription("Select the 'Rank' of this Workstation. This will be used to determine which Workstations to prioritise when automatically selecting one, such as in the Control Workstation Task Action.\r\nThis is applied in conjunction with the Rank of Operators\r\nLower values will be preferred over higher values.")]
        public int Rank { get; set; }

        /// <summary>
        /// Gets or sets the lock down mode.
        /// </summary>
        /// <value>The lock down mode.</value>
        [Column()]
        [IRDescription("Used to prevent System Designer and Gatekeeper from using a workstation.\nClients can be locked out based on their hostname, or hostname and IP address.\nNote: 'Lockout Hostname & IP' may lock out other clients if they are all behind the same NAT router.")]
        [IRDisplayName("Lock Down Mode")]
        public LockDownModes LockDown { get; set; }

        /// <summary>
        /// Gets or sets the lock down input.
        /// </summary>
        /// <value>The lock down input.</value>
        [ManyToOne(ColumnName = "LockdownInput_ID")]
        [IRDisplayName("Lock Down Input")]
        [IRDescription("When Programmed, this workstation can only be used when this input is sealed, and the controller it is connected to is online.\nA Controller input (ie C01:Z17) is recommended because the host modules LAN status is not checked.")]
        public Input LockDownInput { get; set; }

        /// <summary>
        /// Gets or sets the last failed login.
        /// </summary>
        /// <value>The last failed login.</value>
        [Column()]
        [ReadOnly(true)]
        [Audit(Enabled = false)]
        [IRDisplayName("Last Failed Login")]
        public string LastFailedLogin { get; set; }

        /// <summary>
        /// Gets or sets the last failedful login date.
        /// </summary>
        /// <value>The last failedful login date.</value>
        [Column()]
        [ReadOnly(true)]
        [Audit(Enabled = false)]
        [IRDisplayName("Last Failed Login Date")]
        public DateTime LastFailedfulLoginDate { get; set; }

        /// <summary>
        /// Gets or sets the IP address.
        /// </summary>
        /// <value>The IP address.</value>
        [Column()]
        [ReadOnly(true)]
        [IRDisplayName("IP Address")]
        public string IPAddress { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has reserved client seat.
        /// </summary>
        /// <value><c>true</c> if this instance has reserved client seat; otherwise, <c>false</c>.</value>
        [Column()]
        [ReadOnly(true)]
        [IRDisplayName("Reserved Client Seat")]
        [IRDescription("1 'Client Seat' is reserved for logins from this 'Workstation'")]
        public bool HasReservedClientSeat { get; set; }
        #endregion

        #region Overrides

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents this instance.
        /// </summary>
        /// <returns>A <see cref="System.String"/> that represents this instance.</returns>
        public override string ToString()
        {
            // Returns the host name unchanged, so a Workstation whose HostName was never populated
            // yields null here rather than an empty string; callers that display or concatenate
            // the result must allow for that.
            return this.HostName;
        }

        #endregion

        /// <summary>
        /// The converter lets the IRDescription text on each member be shown in place of the raw
        /// enum name, so renaming a member does not change what users see but editing its
        /// description does.
        /// </summary>
        [TypeConverter(typeof(EnumDescriptionTypeConverter))]
        public enum LockDownModes
        {
            /// <summary>
            /// Zero is the default for an int-backed enum, so a new Workstation, or a row with no
            /// stored value, starts out not locked down.
            /// </summary>
            [IRDescription("Not Locked Down")]
            NotLockedDown = 0,
            /// <summary>
            /// The numeric values are what the LockDown column stores; reordering or renumbering
            /// these members would change the meaning of rows already saved.
            /// </summary>
            [IRDescription("Lockout Hostname")]
            HostName = 1,
            /// <summary>
            /// Matching on both host name and IP address can catch several clients at once when
            /// they share one public address, as the LockDown description warns for clients behind
            /// the same NAT router.
            /// </summary>
            [IRDescription("Lockout Hostname & IP")]
            HostAndIPAddress = 2,
        }
    }
}
