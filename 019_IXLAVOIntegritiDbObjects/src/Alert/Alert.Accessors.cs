namespace IXLAVO.Integriti.DbObjects.Alert
{
    using IXLAVO.ORM;
    using IXLAVO.ORM.Entity;
    using IXLAVO.ORM.Mapping;
    using IXLAVO.Util;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Stores all current and historic alerts processed by the system.
    /// </summary>
    public partial class Alert : IXLAVO.ORM.DBObject, IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.ICustomFieldProvidor, ILocationProvider
    {
        /// <summary>
        /// Initialise a new instance of <see cref="Alert"/>
        /// </summary>
        protected override void Preconstructor()
        {
            // The base class runs its own setup first, before this class fills in its lists.
            base.Preconstructor();
            // A new alert starts with empty lists rather than null, so callers can add to them
            // straight away without a null check.
            this.Groups = new List<AlertGroup>();
            this.AffectedEntities = new List<AlertAfectedEntity>();
            this.CustomFieldValues = new List<CustomFieldValue>();
            // The accessor is bound to this alert. Its setter is private, so this is the only
            // place it is assigned.
            this.CustomFieldAccessor = new IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomValueAccessor(this);
        }

        /// <summary>
        /// If there is a backing RTLS Asset reference for this Alert this will be that asset otherwise Null.
        /// </summary>
        [IXLAVO.Util.Translation.IRDisplayName("RTLS Asset")]
        [IXLAVO.ORM.Mapping.ManyToOne(NotEnforced = true, ColumnName = "RTLSAsset_ID"), DelayLoadAttribute(true)]
        public RTLSAsset RTLSAsset { get; set; }

        /// <summary>
        /// If there is a back integrated device configured for this Alert this will be that device.
        /// </summary>
        [IXLAVO.Util.Translation.IRDisplayName("Integrated Device")]
        [IXLAVO.ORM.Mapping.ManyToOne(NotEnforced = true, ColumnName = "CustomItemInstance_ID"), DelayLoadAttribute(true)]
        public CustomItemInstance CustomItem { get; set; }

        /// <summary>
        /// Accessor for <see cref="LatestResponse"/>
        /// </summary>
        [IXLAVO.Util.Translation.IRDisplayName("Latest Response")]
        [IXLAVO.ORM.Mapping.Column]
        public string LatestResponse { get; set; }

        /// <summary>
        /// Accessor for <see cref="MaximumActivationsReached"/>
        /// </summary>
        [IXLAVO.Util.Translation.IRDisplayName("Maximum Activations Reached")]
        [IXLAVO.ORM.Mapping.Column]
        public bool MaximumActivationsReached { get; set; }

        /// <summary>
        /// Accessor for <see cref="XPosition"/> which is useful if this alert came from a map enabled piece of hardware with a known location configured in the system.
        /// </summary>
        [IXLAVO.ORM.Mapping.Column(NotNull = true)]
        [IXLAVO.Util.Translation.IRDisplayName("Location X Coordinate")]
        public double XPosition { get; set; }

        /// <summary>
        /// Accessor for <see cref="YPosition"/> which is useful if this alert came from a map enabled piece of hardware with a known location configured in the system.
        /// </summary>
        [IXLAVO.ORM.Mapping.Column(NotNull = true)]
        [IXLAVO.Util.Translation.IRDisplayName("Location Y Coordinate")]
        public double YPosition { get; set; }

        /// <summary>
        /// Accessor for <see cref="ZPosition"/> which is useful if this alert came from a map enabled piece of hardware with a known location configured in the system.
        /// </summary>
        [IXLAVO.ORM.Mapping.Column(NotNull = true)]
        [IXLAVO.Util.Translation.IRDisplayName("Location Z Coordinate")]
        public double ZPosition { get; set; }

        /// <summary>
        /// If this alert has valid coordinates then the value is true otherwise false.
        /// </summary>
        [IXLAVO.ORM.Mapping.ProjectedColumn(NotInSelect = true, Alias = "HasPosition", RawSQL = "(CASE WHEN XPosition = 0 AND YPosition = 0 AND ZPosition = 0 THEN 0 ELSE 1 END)", RawSQLPostgresql = "(CASE WHEN XPosition = 0 AND YPosition = 0 AND ZPosition = 0 THEN 0 ELSE 1 END)")]
        [IXLAVO.Util.Translation.IRDisplayName("Has Map Coordinates")]
        public bool HasPosition { get; }

        /// <summary>
        /// A list of custom field values that are currently configured.
        /// </summary>
        [IXLAVO.ORM.Mapping.OneToMany]
        [IXLAVO.ORM.Entity.Changes.Composition]
        public List<CustomFieldValue> CustomFieldValues { get; set; }

        /// <summary>
        /// Provides access to the <see cref="IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomValueAccessor"/> that provides strongly typed access to the custom field values.
        /// </summary>
        public IXLAVO.Integriti.DbObjects.CustomFieldDescriptors.CustomValueAccessor CustomFieldAccessor { get; private set; }

        /// <summary>
        /// ToString value that is shown in the UI
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The text shown in the UI is the alert's Message, so an alert with no message set has
            // no display text.
            return this.Message;
        }

        /// <summary>
        /// Message is backed by the displayId field.
        /// </summary>
        private string GetMessage()
        {
            return this.displayId;
        }

        /// <summary>
        /// The value is stored as given: null or empty text is accepted unchanged.
        /// </summary>
        private void SetMessage(string value)
        {
            this.displayId = value;
        }

        private string GetAlertKey()
        {
            return this.alertKey;
        }

        private void SetAlertKey(string value)
        {
            this.alertKey = value;
        }

        /// <summary>
        /// The triggered time is backed by dateTimeCreated.
        /// </summary>
        private DateTimeOffset GetTriggeredTime()
        {
            return this.dateTimeCreated;
        }

        private void SetTriggeredTime(DateTimeOffset value)
        {
            this.dateTimeCreated = value;
        }

        /// <summary>
        /// The resolved time is backed by dateTimeUpdated.
        /// </summary>
        private DateTimeOffset GetResolvedTime()
        {
            return this.dateTimeUpdated;
        }

        private void SetResolvedTime(DateTimeOffset value)
        {
            this.dateTimeUpdated = value;
        }

        private int GetActivationCount()
        {
            return this.activationCount;
        }

        /// <summary>
        /// There is no range check, so zero or a negative count is stored as given.
        /// </summary>
        private void SetActivationCount(int value)
        {
            this.activationCount = value;
        }

        private int GetMaxActivations()
        {
            return this.backgroundColor;
        }

        private void SetMaxActivations(int value)
        {
            this.backgroundColor = value;
        }

        private string GetLatestResponseText()
        {
            return this.latestResponse;
        }

        /// <summary>
        /// The value is stored without trimming or a length check.
        /// </summary>
        private void SetLatestResponseText(string value)
        {
            this.latestResponse = value;
        }

        private AlertStates GetState()
        {
            return this.state;
        }

        /// <summary>
        /// The value is stored as given; there is no check that the move from the current state is
        /// allowed.
        /// </summary>
        private void SetState(AlertStates value)
        {
            this.state = value;
        }

        private Actor GetActor()
        {
            return this.actor;
        }

        private void SetActor(Actor value)
        {
            this.actor = value;
        }

        /// <summary>
        /// This returns the stored list itself, not a copy, so changes made by the caller change
        /// this alert's groups.
        /// </summary>
        private List<AlertGroup> GetGroups()
        {
            return this.alertGroups;
        }

        /// <summary>
        /// This keeps a reference to the caller's list, and null replaces the empty list set up at
        /// construction.
        /// </summary>
        private void SetGroups(List<AlertGroup> value)
        {
            this.alertGroups = value;
        }

        private AlertDefinition GetAlertDefinition()
        {
            return this.alertDefinition;
        }

        private void SetAlertDefinition(AlertDefinition value)
        {
            this.alertDefinition = value;
        }

        private AlertPriority GetPriority()
        {
            return this.priority;
        }

        private void SetPriority(AlertPriority value)
        {
            this.priority = value;
        }

        private DateTimeOffset GetLastUpdated()
        {
            return this.claimTimeout;
        }

        private void SetLastUpdated(DateTimeOffset value)
        {
            this.claimTimeout = value;
        }

        private int GetEventCount()
        {
            return this.escalationLevel;
        }

        /// <summary>
        /// The value is stored as given, with no range check.
        /// </summary>
        private void SetEventCount(int value)
        {
            this.escalationLevel = value;
        }

        private int GetAttemptCount()
        {
            return this.attemptCount;
        }

        /// <summary>
        /// The attempt count is stored with no upper limit.
        /// </summary>
        private void SetAttemptCount(int value)
        {
            this.attemptCount = value;
        }

        private int GetRetryCount()
        {
            return this.retryCount;
        }

        /// <summary>
        /// The retry count is stored with no upper limit.
        /// </summary>
        private void SetRetryCount(int value)
        {
            this.retryCount = value;
        }

        private DateTimeOffset GetClaimTimeout()
        {
            return this.claimTimeout2;
        }

        /// <summary>
        /// The claim timeout is backed by claimTimeout2.
        /// </summary>
        private void SetClaimTimeout(DateTimeOffset value)
        {
            this.claimTimeout2 = value;
        }

        private DateTimeOffset GetFinalizeTimeout()
        {
            return this.finalizeTimeout;
        }

        /// <summary>
        /// The finalize timeout is stored as given, with no check against the other timestamps.
        /// </summary>
        private void SetFinalizeTimeout(DateTimeOffset value)
        {
            this.finalizeTimeout = value;
        }

        /// <summary>
        /// This returns the stored list itself, so any edits the caller makes apply to this alert.
        /// </summary>
        private List<AlertAfectedEntity> GetAffectedEntities()
        {
            return this.affectedEntities;
        }

        /// <summary>
        /// This keeps a reference to the caller's list, and null replaces the empty list set up at
        /// construction.
        /// </summary>
        private void SetAffectedEntities(List<AlertAfectedEntity> value)
        {
            this.affectedEntities = value;
        }

        private Area GetArea()
        {
            return this.area;
        }

        /// <summary>
        /// The area reference is stored as given, and null is accepted.
        /// </summary>
        private void SetArea(Area value)
        {
            this.area = value;
        }

        private Door GetDoor()
        {
            return this.door;
        }
    }
}
