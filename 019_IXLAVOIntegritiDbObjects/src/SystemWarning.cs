/*
 * Defines the persisted record for a system warning. Each concrete subclass fixes a category, and
 * the warning's type must map to that category before a save passes validation. A new instance
 * gets a fresh ID, the current time and a Medium priority. A missing site is filled in at save
 * time. Suppression is time-based and worked out on each read, and equality and hashing depend on
 * the ID alone.
 */
using System;
using System.ComponentModel;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;

namespace IXLAVO.Integriti.DbObjects
{
    /// <summary>
    /// Abstract, so only subclasses are stored. Each subclass supplies Category, which decides
    /// which warning types it may hold.
    /// </summary>
    [Table]
    [Index("IX_WarningType_Source", false, "WarningType", "Source")]
    [Index("IX_Entity_Type", false, "AffectedEntity", "WarningType")]
    [Serializable]
    [EntityDisplayName("System Warning", "System Warnings")]
    public abstract class SystemWarning : DBObject, IPermissionableObject
    {
        #region SCD
        private SiteKeyword site;
        private WarningType warningType;
        private WarningPriority priority;
        private DateTimeOffset creationDate;
        private string text;
        private string details;
        private string source;
        private Entity affectedEntity;
        private DateTimeOffset suppressedUntil;
        private Actor suppressedBy;
        private string suppressionNotes;

        /// <summary>
        /// The fixed category of the concrete subclass. ValidateBeforeSave compares it with the
        /// category derived from WarningType.
        /// </summary>
        protected abstract WarningCategory Category { get; }

        /// <summary>
        /// The getter returns the subclass's Category rather than a stored value. Queries project
        /// it from SystemWarning.TypeID, and it is excluded from the select list.
        /// </summary>
        [ProjectedColumn(NotInSelect = true, RawSQL = "SystemWarning.TypeID")]
        [IRDisplayName("Warning Category")]
        [IRCategory("Warning Details")]
        public WarningCategory WarningCategory
        {
            get { return this.Category; }
        }

        /// <summary>
        /// Set to a new Guid by the parameterless constructor. Equals and GetHashCode depend only
        /// on this value.
        /// </summary>
        [PrimaryKey]
        public Guid ID { get; set; }

        /// <summary>
        /// Read-only in the interface. If it is still null when saved, ValidateBeforeSave assigns
        /// the dummy site numbered 1.
        /// </summary>
        [ManyToOne(ColumnName = "Site_ID")]
        [DelayLoad(false)]
        [IRDisplayName("Site")]
        [Visibility(VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.InMultiSelect | VisLevel.ImportExport | VisLevel.ImportKey | VisLevel.Filter)]
        [ReadOnly(true)]
        public SiteKeyword Site
        {
            get { return this.site; }
            set { this.site = value; }
        }

        /// <summary>
        /// Must map through GetWarningCategory to the subclass's Category, or the save throws.
        /// </summary>
        [Column]
        [IRDisplayName("Warning Type")]
        [IRCategory("Warning Details")]
        public WarningType WarningType
        {
            get { return this.warningType; }
            set { this.warningType = value; }
        }

        /// <summary>
        /// Defaults to Medium through Preconstructor.
        /// </summary>
        [Column]
        [IRDisplayName("Priority")]
        [IRCategory("Warning Details")]
        public WarningPriority Priority
        {
            get { return this.priority; }
            set { this.priority = value; }
        }

        /// <summary>
        /// Stamped with the local current time by the parameterless constructor.
        /// </summary>
        [Column]
        [Visibility(VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.ImportExport | VisLevel.Filter)]
        [IRDisplayName("Created")]
        [ReadOnly(true)]
        [IRDescription("The date/time that the warning was first created.")]
        [IRCategory("Warning Details")]
        public DateTimeOffset CreationDate
        {
            get { return this.creationDate; }
            set { this.creationDate = value; }
        }

        [Column]
        [IRDescription("A brief summary of the warning.")]
        [IRDisplayName("Summary")]
        [IRCategory("Warning Details")]
        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }

        [Column]
        [IRDescription("Details regarding the cause of the System Warning.")]
        [IRDisplayName("Details")]
        [IRCategory("Warning Details")]
        public string Details
        {
            get { return this.details; }
            set { this.details = value; }
        }

        [Column]
        public string Source
        {
            get { return this.source; }
            set { this.source = value; }
        }
        
        /// <summary>
        /// Both updates and deletes cascade through the AffectedEntity_ID key.
        /// </summary>
        [ManyToOne(ColumnName = "AffectedEntity_ID", CascadeUpdate = CascadeType.Cascade, CascadeDelete = CascadeType.Cascade)]
        [IRDescription("The Entity this System Warning is affecting. Where specified, this warning will be shown in the Entity's editor in the attached warning list.")]
        [IRDisplayName("Affected Entity")]
        [IRCategory("Warning Details")]
        public Entity AffectedEntity
        {
            get { return this.affectedEntity; }
            set { this.affectedEntity = value; }
        }

        /// <summary>
        /// An unset value is default(DateTimeOffset), which is earlier than any current time, so a
        /// new warning is not suppressed.
        /// </summary>
        [Column]
        [IRDescription("Select the time this warning is suppressed until. This warning will be hidden from the warnings list until the specified time.")]
        [IRCategory("Warning Options")]
        [IRDisplayName("Suppressed Until")]
        public DateTimeOffset SuppressedUntil
        {
            get { return this.suppressedUntil; }
            set { this.suppressedUntil = value; }
        }

        public bool IsSuppressed
        {
            // Compared with the clock on every read, so suppression lapses without a save. For
            // example, a value one hour ahead reads true now and false after that hour.
            get { return SuppressedUntil > DateTimeOffset.Now; }
        }

        /// <summary>
        /// As with AffectedEntity, the key cascades from the operator: deleting the suppressing
        /// operator deletes the warning, and deleting the warning leaves the operator.
        /// </summary>
        [ManyToOne(ColumnName = "SuppressedBy_ID", CascadeUpdate = CascadeType.Cascade, CascadeDelete = CascadeType.Cascade)]
        [IRDescription("The operator who suppressed this warning.")]
        [IRDisplayName("Suppressed By")]
        [IRCategory("Warning Details")]
        public Actor SuppressedBy
        {
            get { return this.suppressedBy; }
            set { this.suppressedBy = value; }
        }

        [Column]
        [IRDescription("Notes specified on why the warning was suppressed.")]
        [IRDisplayName("Suppression Notes")]
        [IRCategory("Warning Details")]
        public string SuppressionNotes
        {
            get { return this.suppressionNotes; }
            set { this.suppressionNotes = value; }
        }

        /// <summary>The kind of the affected object, when a warning names one beyond its entity.</summary>
        [Column]
        public string AffectedType { get; set; }

        /// <summary>The key of the affected entity (with its controller, for hardware warnings).</summary>
        [Column]
        public string AffectedKey { get; set; }

        /// <summary>When the condition behind the warning was resolved, with its local time and offset in minutes.</summary>
        [Column]
        public DateTimeOffset ResolvedAt { get; set; }

        [Column]
        public DateTime ResolvedAtTime { get; set; }

        [Column]
        public int ResolvedAtTimeZoneOffset { get; set; }
        #endregion

        /// <summary>
        /// Every construction produces a distinct ID, so two new instances are never equal until
        /// one's ID is overwritten.
        /// </summary>
        public SystemWarning()
        {
            ID = Guid.NewGuid();
            CreationDate = DateTimeOffset.Now;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so ID and CreationDate are set before the
        /// type.
        /// </summary>
        public SystemWarning(WarningType warningType) : this()
        {
            WarningType = warningType;
        }

        /// <summary>
        /// Runs the base checks first, then the category check, and only then the site default. A
        /// warning that fails the category check therefore never has its site filled in.
        /// </summary>
        protected override void ValidateBeforeSave()
        {
            base.ValidateBeforeSave();
            
            // For example, SqlConfiguration maps to SystemHealth, so storing it on a subclass
            // whose Category is Hardware throws here.
            if (Category != GetWarningCategory(WarningType))
                throw new Exception("Invalid Warning Type for selected Warning Category");

            if (Site == null)
                Site = NavigationGroup.DummySite<SiteKeyword>(1);
        }

        /// <summary>
        /// Calls the base first, then sets the default priority. A subclass that overrides this and
        /// skips the base call loses that default.
        /// </summary>
        protected override void Preconstructor()
        {
            base.Preconstructor();

            Priority = WarningPriority.Medium;
        }

        /// <summary>
        /// A pure mapping from warning type to category. Any type not listed, including ones added
        /// to the enum later, falls through to None. Such a type validates only on a subclass whose
        /// Category is None. For example, OfflineController gives Hardware and
        /// DefaultUserCredentials gives SystemSecurity.
        /// </summary>
        public static WarningCategory GetWarningCategory(WarningType warningType)
        {
            switch (warningType)
            {
                case WarningType.ServerOffline:
                case WarningType.ReviewDatabaseCreationFailure:
                case WarningType.LowDriveCapacity:
                case WarningType.SqlConfiguration:
                case WarningType.VersionCompatibility:
                case WarningType.ServerIdWriteFailure:
                    return WarningCategory.SystemHealth;
                case WarningType.DefaultUserCredentials:
                case WarningType.InsecureCommunicationHandler:
                case WarningType.OperatorLegacyOAuthAuthentication:
                    return WarningCategory.SystemSecurity;
                case WarningType.ControllerFirmwareVersion:
                case WarningType.ControllerFirmwareTooNew:
                case WarningType.ControllerDataSyncError_Read:
                case WarningType.ControllerDataSyncError_Write:
                case WarningType.OfflineController:
                case WarningType.ControllerLicensing:
                case WarningType.MissingUEK:
                case WarningType.FirmwareDoesNotSupportPartition:
                    return WarningCategory.Hardware;
                case WarningType.OfflineIntegration:
                case WarningType.IntegrationDataSyncError:
                case WarningType.IntegrationLicensing:
                case WarningType.SkycommandUserLinkFailure:
                    return WarningCategory.Integration;
            }
            return WarningCategory.None;
        }

        /// <summary>
        /// Equality is by ID alone, so instances of different subclasses with the same ID are
        /// equal. Null and objects that are not SystemWarning compare unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            SystemWarning sw = obj as SystemWarning;

            return sw != null && sw.ID == ID;
        }

        /// <summary>
        /// Consistent with Equals because both use only ID. The ID setter is public, so changing ID
        /// while the object is held in a hashed collection leaves it under the old hash.
        /// </summary>
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }
    }
}
