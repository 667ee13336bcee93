using System;
using IXLAVO.ORM;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util.Translation;
using PostSharp.Extensibility;
using System.ComponentModel;
using IXLAVO.Util;
using Newtonsoft.Json;

namespace IXLAVO.Integriti.DbObjects
{
	/// <summary>
	/// Represents a response to a ChallengeDefinition which was distributed from a controller
	/// Parent controller ID, has a link to a ControllerEvent. Also stores 
	/// response from an individual, and the operator who was controlling the response
	/// </summary>
	[Table]
	[EntityDisplayName("Challenge Response", "Challenge Responses")]
	public class ChallengeResponse : DBObject, IPermissionableObject
	{
		/// <summary>
		/// Descriptions drive how each status is shown in grids and the property grid through the
		/// type converter.
		/// </summary>
		[TypeConverter(typeof(EnumDescriptionTypeConverter))]
		public enum ChallengeStatus
		{
			[IRDescription("Pending")]
			Pending,

			[IRDescription("Granted")]
			Granted,

			[IRDescription("Denied")]
			Denied,
			Allowed = Granted,
			Unanswered = Pending,
			Unknown = Pending
		}

		/// <summary>
		/// Holds a directly assigned controller ID; 0 means none was assigned.
		/// </summary>
		private int _DBControllerID;

		/// <summary>
		/// Constructor
		/// </summary>
		public ChallengeResponse()
		{
			// Every new instance gets its own key up front, so records can be referenced before
			// they are saved.
			ID = Guid.NewGuid();
		}

		/// <summary>
		/// ID of the ChallengeResponse
		/// </summary>
		[Visibility(VisLevel.InPropertyGrid_Hidden)]
		[ReadOnly(true)]
		[PrimaryKey]
		[IXLAVO.Util.Translation.IRDisplayName("Database ID")]
		[IRDescription("The ID of this object in the database.")]
		public Guid ID { get; set; }

		/// <summary>
		/// The Site of the challenge response
		/// </summary>
		[DelayLoad(false)]
		[IXLAVO.Util.Translation.IRDisplayName("Site")]
		[Visibility(VisLevel.InGrid | VisLevel.InPropertyGrid | VisLevel.InWebInterface | VisLevel.InMultiSelect | VisLevel.ImportExport | VisLevel.Filter | VisLevel.ImportKey)]
		[ManyToOne(ColumnName = "Site_ID")]
		public SiteKeyword Site { get; set; }

		/// <summary>
		/// The current response status
		/// </summary>
		[IXLAVO.Util.Translation.IRDisplayName("Challenge Status")]
		[Column]
		public ChallengeStatus Status { get; set; }

		/// <summary>
		/// The ID of the ChallengeDefinition we're responding to.
		/// </summary>
		[Column(ColumnName = "ChallengeDefinition_ID")]
		public Guid ChallengeDefinitionID { get; set; }

		/// <summary>
		/// The time the challenge was requested. This is a copy of the ControllerEvent.DateTime event time, or the time of the Remote login
		/// </summary>
		[Column]
		[IXLAVO.Util.Translation.IRDisplayName("Time Requested")]
		public DateTimeOffset DateTimeRequested { get; set; }

		/// <summary>
		/// The time the operator responded
		/// </summary>
		[Column]
		[IXLAVO.Util.Translation.IRDisplayName("Time Actioned")]
		public DateTimeOffset DateTimeActioned { get; set; }

		/// <summary>
		/// The operator who responded to the challenge
		/// </summary>
		[IXLAVO.Util.Translation.IRDisplayName("Operator")]
		[ManyToOne(ColumnName = "Actor_ID", CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
		[DelayLoad(false)]
		public Actor Operator { get; set; }

		/// <summary>
		/// The User requesting the response
		/// </summary>
		[IXLAVO.Util.Translation.IRDisplayName("User")]
		[ManyToOne(ColumnName = "TUser_ID", NotEnforced = true)]
		public User User { get; set; }

		/// <summary>
		/// Maps the same TUser_ID column as User and is only read on load, so changing it does not
		/// change the saved user; set User instead.
		/// </summary>
		[Column(ColumnName = "TUser_ID")]
		[LoadOnly]
		public long UserID { get; set; }

		/// <summary>
		/// The door challenged
		/// </summary>
		[IXLAVO.Util.Translation.IRDisplayName("Door")]
		[ManyToOne(ColumnName = "Door_ID", NotEnforced = true)]
		public Door Door { get; set; }

		/// <summary>
		/// Shares the Door_ID column with Door and is load-only; assign Door to change which door
		/// is saved.
		/// </summary>
		[Column(ColumnName = "Door_ID")]
		[LoadOnly]
		public long DoorID { get; set; }

		/// <summary>
		/// The direction at the door challenged
		/// </summary>
		[Column]
		[IXLAVO.Util.Translation.IRDisplayName("Direction")]
		public ChallengeDefinition.DoorDirection Direction { get; set; }

		/// <summary>
		/// The Controller which sees the event and sends the distribution
		/// </summary>
		[ManyToOne(CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
		public Controller Controller { get; set; }

		/// <summary>
		/// The ID of the controller sending the distribution
		/// </summary>
		public int ControllerID
		{
			get
			{
				// A nonzero value set directly takes precedence over the loaded Controller, so an
				// explicit ID is never overwritten by the navigation property.
				if (_DBControllerID != 0)
					return _DBControllerID;

				// Falls back to the loaded Controller's ID, and to 0 when no Controller is
				// attached; 0 therefore means no controller is known.
				return Controller?.ID ?? 0;
			}
			// Setting 0 clears the override and makes the getter read from Controller again.
			set => _DBControllerID = value;
		}

		/// <summary>
		/// The ID of the event that triggered the distribution / called for the response
		/// </summary>
		[Column] // we can't force a foreign ref here, as controller events auto delete
		public long ControllerEventID { get; set; }

		/// <summary>
		/// Overrides the standard display of random selection for use where a
		/// message is desused instead of just 'true'
		/// </summary>
		[Column]
		public string RandomSelectionMessage { get; set; }

		/// <summary>
		/// If true, the user with this response was selected via a random selection from
		/// the pool of possible responders.
		/// </summary>
		[Column]
		[IXLAVO.Util.Translation.IRDisplayName("Randomly Selected")]
		[IXLAVO.Util.Translation.IRDescription("Indicates this user was randomly selected")]
		public bool IsRandomSelection { get; set; }

		/// <summary>
		/// Will contain the Random Selection message if this user was randomly selected
		/// </summary>
		[IXLAVO.Util.Translation.IRDescription("Will contain the Random Selection message if this user was randomly selected")]
		[IXLAVO.Util.Translation.IRDisplayName("Random Selection Message")]
		public string RandomMessageDisplay
		{
			get
			{
				// Returns an empty string rather than null when the user was not randomly
				// selected, so the displayed column is blank.
				if (IsRandomSelection == false)
					return "";

				// May still be null when the user was randomly selected but no message was stored.
				return RandomSelectionMessage;
			}
		}

		/// <summary>
		/// Left empty on purpose, so no setup runs here before construction.
		/// </summary>
		protected override void Preconstructor()
		{
		}

		/// <summary>
		/// Validates the SiteLink before save.
		/// </summary>
		protected override void ValidateBeforeSave()
		{
			base.ValidateBeforeSave();

			// Runs after the base validation so a missing site is replaced with the dummy site for
			// 1 before save, keeping Site_ID populated.
			if (Site == null)
				Site = NavigationGroup.DummySite<SiteKeyword>(1);
		}
	}
}
