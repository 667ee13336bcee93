/*
 * Maps an alert record onto a database table through ORM attributes. It carries a Guid primary
 * key, a readable display ID, a lookup key, created and updated timestamps, two colour values, a
 * message, a state and a many-to-one link to an operator. Each property shown is a plain get/set
 * over its own private field, so a value changes only when a caller assigns it. The constructor
 * gives every new instance a fresh Guid, and the static ActiveAlertStates array groups two of the
 * states.
 */
using Integriti.Aspects;
using IXLAVO.Integriti.DbObjects.CustomFieldDescriptors;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using PostSharp.Patterns.Contracts;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace IXLAVO.Integriti.DbObjects.Alert
{
    using System.ComponentModel.DataAnnotations;

    using DbObjects.Alert;

    [TypeDescriptionProvider(typeof(DBObjectPropertyDescriptorProvider))]
    [Table]
    [Index("IX_State_Timeouts", false, new[] { "State", "AlertDefinition", "IntegratedDevice", "RTLSAsset", "ClaimTimeout", "FinalizeTimeout"})]
    [Index("IX_State_LastUpdated", false, new[] { "State", "DateTimeUpdated", "Priority" })]
    [Index("IX_State_Key", false, new[] {"State", "AlertKey", "AlertDefinition"})]
    [InterceptCriteria(typeof(BaseCriteriaInterceptor), ApplyToSubclasses = true)]
    public partial class Alert : IXLAVO.ORM.DBObject, ICustomFieldProvidor, ILocationProvider
    {
		private System.Guid databaseId;
		
		private string displayId;
		
		private string alertKey;
		
		private System.DateTimeOffset dateTimeCreated;
		
		private System.DateTimeOffset dateTimeUpdated;
		
		private int activationCount;
		
		private int backgroundColor;
		
		private string latestResponse;
		
		private AlertStates state;
		
		private Actor actor;

		private List<AlertGroup> alertGroups;

		private AlertDefinition alertDefinition;

		private AlertPriority priority;

		private System.DateTimeOffset claimTimeout;

		private int escalationLevel;

		private int attemptCount;

		private int retryCount;

		private System.DateTimeOffset claimTimeout2;

		private System.DateTimeOffset finalizeTimeout;

		private List<AlertAfectedEntity> affectedEntities;

		private Area area;

		private Door door;

		private Input input;

		private Auxiliary auxiliary;

		private User user;

		private ProcessGroup processGroup;

		private LANModuleBase lanModule;

		private TimePeriod timePeriod;

		private Location location;

		private LiftFloor liftFloor;

		private LiftCar liftCar;

		private IntegratedDevice integratedDevice;

		private RTLSAsset rtlsAsset;

		private CustomItemInstance customItemInstance;

		private string customText;

		private bool flag;

		private double latitude;

		private double longitude;

		private double altitude;

		private List<CustomFieldValue> customFieldValues;

		private CustomValueAccessor customValueAccessor;

        // Runs the base constructor first, then assigns a new random Guid through the ID setter,
        // so a freshly built alert already has a distinct key; code that loads a stored alert can
        // overwrite it through the same setter.
        public Alert() : base()
        {
            this.ID = Guid.NewGuid();
        }
        #region Primary Properties
        [PrimaryKey()]
        [IRDisplayName("Database ID")]
        [ReadOnly(true)]
        [IRDescription("The ID of this object in the database.")]
        [Visibility(VisLevel.InPropertyGrid_Hidden)]
        new public System.Guid ID
        {
            get
			{
                return this.databaseId;
            }
            set
			{
                this.databaseId = value;
            }
        }
        #endregion
        #region Standard Properties
        // FieldLength limits the mapped column to 32 characters, but the setter itself stores any
        // string unchanged, including null.
        [Column(FieldLength = 32)]
        [IRDisplayName("ID")]
        [IRDescription("The readable identifier of this alert and its generating server.")]
        public string DisplayID
        {
            get
			{
                return this.displayId;
            }
            set
			{
                this.displayId = value;
            }
        }

        // Mapped with a 255-character column; the setter performs no length or null check.
        [Column(FieldLength = 255)]
        public string AlertKey
        {
            get
            {
                return this.alertKey;
            }
            set
            {
                this.alertKey = value;
            }
        }

		[Column]
        [IRDescription("The date/time this Alert was generated.")]
        [IRDisplayName("Date / Time Created")]
        public System.DateTimeOffset DateTimeCreated
        {
            get
			{
                return this.dateTimeCreated;
            }
            set
			{
                this.dateTimeCreated = value;
            }
        }

		[Column]
        [IRDescription("The date/time this Alert was last updated.")]
        [IRDisplayName("Date / Time Updated")]
        public System.DateTimeOffset DateTimeUpdated
        {
            get
			{
                return this.dateTimeUpdated;
            }
            set
			{
                this.dateTimeUpdated = value;
            }
        }

		// The colour value is kept in the field named activationCount, and the int is stored and
		// returned exactly as assigned.
		[Column()]
        public int ForegroundColor
        {
            get
			{
                return this.activationCount;
            }
            set
			{
                this.activationCount = value;
            }
        }
        
		[Column()]
        public int BackgroundColor
        {
            get
			{
                return this.backgroundColor;
            }
            set
			{
                this.backgroundColor = value;
            }
        }
        
		// Reads and writes the latestResponse field, so Message always returns whatever was last
		// assigned to it.
		[Column]
        [IRDisplayName("Message")]
        [IRDescription("The message associated with this event.")]
        public string Message
        {
            get
			{
                return this.latestResponse;
            }
            set
			{
                this.latestResponse = value;
            }
        }

		[IRDisplayName("State")]
        [Column]
        [IRDescription("The current state of this Alert (Unclaimed, Claimed or Finalised).")]
        public AlertStates State
        {
            get
			{
                return this.state;
            }
            set
			{
                this.state = value;
            }
        }
		
		// Mapped many-to-one, so many alerts can refer to the same Actor; the setter accepts null
		// without a check.
		[ManyToOne()]
        [IRDescription("The Operator who claimed or finalised this Alert (If not unclaimed).")]
        [IRDisplayName("Operator")]
        public Actor Actor
        {
            get
			{
                return this.actor;
            }
            set
			{
                this.actor = value;
            }
        }
        #endregion

        // Shared by all alerts because it is static, and it holds exactly two values, Unclaimed
        // and Claimed, so a membership test against it excludes every other AlertStates value.
        public static AlertStates[] ActiveAlertStates = { AlertStates.Unclaimed, AlertStates.Claimed };
    }
}
