namespace IXLAVO.Integriti.DbObjects
{
	using System;
	using System.ComponentModel;
	using IXLAVO.ORM;
	using IXLAVO.ORM.Mapping;
	using IXLAVO.ORM.Entity;
	using IXLAVO.ORM.Entity.Changes;
	using IXLAVO.Util;
	using static IXLAVO.Util.Extensions;
	using IXLAVO.Util.Translation;
	using IXLAVO.Integriti.DbObjects;
	

	/// <summary>
	/// Settings record for one review filter. It decides which event-log messages a communications
	/// task passes on, matching on up to five linked items, task groups, classification, level and
	/// input options.
	/// </summary>
	[Table()]
	[TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
	public class CTReviewFilter : DBObject
	{
	  public CTReviewFilter()
	  {
	    return;
	  }
	  
	  /// <summary>
	  /// User defined operations that we want to execute before the class constructor.
	  /// </summary>
	  protected override void Preconstructor()
	  {
	    base.Preconstructor();
	    // Filled in before construction finishes, so code reading the task groups of a fresh
	    // filter finds an object and not null.
	    this.CommsTaskGroups = new IXLAVO.Integriti.DbObjects.CommsTaskGroup();
	    // Both composite settings are created here, so a new record never starts with them null.
	    // Each is marked as a composition, so it belongs to this filter alone rather than being
	    // shared with other records.
	    this.ReviewClassifications = new IXLAVO.Integriti.DbObjects.ReviewClassificationFlags();
	  }
	  
		/// <summary>
		/// The Primary Key of this class.
		/// </summary>
		[PrimaryKey(GeneratorType = IdentityGeneratorType.DBAutoNumber)]
		public  int ID
		{
		  // Set by the database's own identity generator, so new records should not assign it
		  // themselves.
		  get; set;
		}
		
	  
	  /// <summary>
	  /// The five entity links are independent nullable foreign keys, held in columns Entity_1_ID
	  /// to Entity_5_ID. An empty slot leaves that link unset, so the filter can reference anywhere
	  /// from zero to five items.
	  /// </summary>
	  [Visibility(VisLevel.Default_WithAutoExpand)]
		[ManyToOne(ColumnName="Entity_1_ID")]
	  [IRCategory("Entities")]
	  [IRDisplayName("Entity 1")]
	  public Entity Entity1 { get; set; }
	  
	  
	  [Visibility(VisLevel.Default_WithAutoExpand)]
		[ManyToOne(ColumnName="Entity_2_ID")]
	  [IRCategory("Entities")]
	  [IRDisplayName("Entity 2")]
	  public Entity Entity2 { get; set; }
	  
	  
	  [Visibility(VisLevel.Default_WithAutoExpand)]
		[ManyToOne(ColumnName="Entity_3_ID")]
	  [IRDisplayName("Entity 3")]
	  [IRCategory("Entities")]
	  public Entity Entity3 { get; set; }
	  
	  
	  [Visibility(VisLevel.Default_WithAutoExpand)]
		[ManyToOne(ColumnName="Entity_4_ID")]
	  [IRCategory("Entities")]
	  [IRDisplayName("Entity 4")]
	  public Entity Entity4 { get; set; }
	  
	  
	  [Visibility(VisLevel.Default_WithAutoExpand)]
		[ManyToOne(ColumnName="Entity_5_ID")]
	  [IRCategory("Entities")]
	  [IRDisplayName("Entity 5")]
	  public Entity Entity5 { get; set; }
	  
	  
	  /// <summary>
		/// Group to match that from PG in xmit input entries.
		/// </summary>
		[ManyToOne(ColumnName="CommsTaskGroups")]
	  [IRCategory("Advanced")]
		[IRDisplayName("Comms Task Groups")]
		[IRDescription("Group to match that from PG in xmit input entries.")]
		[Composition]
		public CommsTaskGroup CommsTaskGroups { get; set; }
	  
	  
	  /// <summary>
		/// If set, review will be filtered to send only messages which match the selected classification flags.
		/// </summary>
		[ManyToOne(ColumnName="ReviewClassifications_ID")]
	  [IRCategory("Advanced")]
		[IRDisplayName("Review Classification")]
		[IRDescription("If set, review will be filtered to send only messages which match the selected classification flags.")]
		[Composition]
		public ReviewClassificationFlags ReviewClassifications { get; set; }
	  
	  
	  /// <summary>
		/// No Description.
		/// </summary>
		[Column()]
		[IRDisplayName("Level")]
		public ReviewBase.Levels Level { get; set; }
	  
	  
	  /// <summary>
	  /// The description of En Review.
	  /// </summary>
		[Column()]
	  [IRCategory("Options")]
	  [IRDisplayName("En Review")]
	  public bool EnReview { get; set; }
	  
	  
	  /// <summary>
	  /// The description of Historic Review.
	  /// </summary>
		[Column()]
	  [IRCategory("Options")]
	  [IRDisplayName("Historic Review")]
	  public bool Historic { get; set; }
	  
	  
	  /// <summary>
		/// Select the Input Change Type to pass through the filter.
		/// </summary>
		[Column()]
	  [IRCategory("Input Options")]
		[IRDisplayName("Input Change Type")]
		[IRDescription("Select the Input Change Type to pass through the filter.")]
		[RequiredFirmwareVersion("21.2")]
		public ReviewInputChangeXmitFlags InputChangeType { get; set; }
	  
	  
	  /// <summary>
		/// Select the Input State to pass through the filter.
		/// </summary>
		[Column()]
	  [IRCategory("Input Options")]
		[IRDisplayName("Input State")]
		[IRDescription("Select the Input State to pass through the filter.")]
		[RequiredFirmwareVersion("21.2")]
	  public GlobalState InputState { get; set; }
	  
	  
	  /// <summary>
		/// Review messages that contain Inputs which have this option match the selection in the Process Group will pass through the filter.
		/// </summary>
		[Column()]
	  [IRCategory("Input Options")]
		[IRDisplayName("Process 24 Hour")]
		[IRDescription("Review messages that contain Inputs which have this option match the selection in the Process Group will pass through the filter.")]
		[RequiredFirmwareVersion("21.2")]
		public bool Process24Hr { get; set; }
	  
	  
	  /// <summary>
		/// Review messages that contain Inputs which have this option match the selection will pass through the filter.
		/// </summary>
		[Column()]
	  [IRCategory("Input Options")]
		[IRDisplayName("Test Report")]
		[IRDescription("Review messages that contain Inputs which have this option match the selection will pass through the filter.")]
		[RequiredFirmwareVersion("21.2")]
		public bool TestReport { get; set; }
	  
	  
	  /// <summary>
		/// Review messages that contain Inputs which have this option match the selection in the Process Group will pass through the filter.
		/// </summary>
		[Column()]
	  [IRCategory("Input Options")]
		[IRDisplayName("Delayed Alarm")]
		[IRDescription("Review messages that contain Inputs which have this option match the selection in the Process Group will pass through the filter.")]
		[RequiredFirmwareVersion("21.2")]
		public bool DelayedAlarm { get; set; }
	  
	  /// <summary>
	  /// The ToString for this object.
	  /// </summary>
	  public override string ToString ()
	  {
	    // Always returns the same translated prompt rather than field values, since the record is
	    // shown as an expandable object that is edited through its properties.
	    return TS.Translate("<expand to edit>");
	  }
	  
	}

}
