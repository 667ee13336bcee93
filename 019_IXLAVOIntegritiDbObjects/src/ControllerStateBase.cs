/*
 * Holds the persisted state of one controller, which the ORM maps to the ControllerState table:
 * connection status, data-sync progress, the last server seen, the last heartbeat time and three
 * row-version high-water marks. The effective connection status is derived rather than stored, by
 * comparing the time since the last heartbeat with the linked controller's timeout. Nested enums
 * define the status values, and several names are aliases that share one underlying value.
 */
#region Imports

using System;
using System.ComponentModel;
using IXLAVO.ORM.Mapping;
using IXLAVO.Util;
using IXLAVO.Util.Translation;

#endregion

namespace IXLAVO.Integriti.DbObjects
{
	[Serializable]
	[EntityDisplayName("Controller State", "Controller State")]
	[Table(Name = "ControllerState")]
	public abstract class ControllerStateBase : ORM.DBObject
	{
		#region Constructors

		/// <summary>
		/// New blank ControllerState for ORM
		/// </summary>
		public ControllerStateBase()
		{
		}

		/// <summary>
		/// New ControllerState for a correct Controller
		/// </summary>
		/// <param name="c"></param>
		public ControllerStateBase(ControllerBase c)
		{
			// The state takes the controller's ID as its own primary key, so each controller has
			// at most one state row. Passing a null controller fails here.
			ID = c.ID;
			Controller = c;
		}

		#endregion

		[PrimaryKey]
		public int ID { get; set; }

		[IRDisplayName("Controller")]
		[OneToOne]
		public ControllerBase Controller { get; set; }

		[IRCategory("Connection")]
		[IRDisplayName("Connection Status")]
		[Column]
		public ConnectStatus ConnectionStatus { get; set; }

		[ReadOnly(true)]
		[IRCategory("State")]
		[IRDisplayName("Data Synchronisation")]
		[Column]
		public ProgressStatus DataSync { get; set; }

		/// <summary>
		/// Returns NotConnected whenever the heartbeat has timed out, whatever ConnectionStatus
		/// holds.
		/// </summary>
		[ReadOnly(true)]
		public ConnectStatus ConnectionStatusWithTimeout => IsHeartbeatTimedOut
			? ConnectStatus.NotConnected
			: ConnectionStatus;

		[IRDisplayName("Last Server connected to")]
		[ManyToOne(ColumnName = "Server_ID", CascadeDelete = CascadeType.Cascade, CascadeUpdate = CascadeType.Cascade)]
		[ReadOnly(true)]
		[IRCategory("Connection")]
		[LoadWithStub]
		public ServerInstance LastServer { get; set; }

		[IRDisplayName("Last Time Seen (UTC)")]
		[ReadOnly(true)]
		[Column]
		[IRCategory("Connection")]
		public DateTime LastHeartbeatTimeUtc { get; set; }

		public bool IsHeartbeatTimedOut
		{
			get
			{
				TimeSpan diff = DateTime.UtcNow - LastHeartbeatTimeUtc;

				// With no controller there is no timeout to compare against, so the state counts
				// as timed out.
				if(Controller == null)
					return true;

				// For example, with a 30000 ms timeout and a heartbeat 45 s ago, 45000 > 30000, so
				// the state is timed out. A gap exactly equal to the timeout is not.
				return diff.TotalMilliseconds > Controller.HeartbeatTimeoutMSecs;
			}
		}

		[IRDisplayName("Highest Model Row Version")]
		[Column(NotNull=true)]
		[IRCategory("Synchronization")]
		public Int64 HighestModelRowVersion { get; set; }
		
		[IRDisplayName("Highest User Model Row Version")]
		[Column(NotNull=true)]
		[IRCategory("Synchronization")]
		public Int64 HighestUserModelRowVersion { get; set; }

		[IRDisplayName("Highest Aurm User Model Row Version")]
		[Column(NotNull=true)]
		[IRCategory("Synchronization")]
		public Int64 HighestAurmUserModelRowVersion { get; set; }

		[TypeConverter(typeof (EnumDescriptionTypeConverter))]
		public enum ConnectStatus
		{
			[IRDescription("Not Connected")]
			NotConnected,

			[IRDescription("Connected")]
			Connected,
			/// <summary>
			/// Aliases compare equal to their targets, so a stored value cannot show which name was
			/// assigned.
			/// </summary>
			Disconnected = NotConnected,
			Offline = NotConnected,
			Online = Connected
		}

		[TypeConverter(typeof (EnumDescriptionTypeConverter))]
		public enum ControllerStateType
		{
			[IRDescription("Integriti Controller State")]
			IntegritiControllerState,
			[IRDescription("Third Party Controller State")]
			ThirdPartyControllerState
		}

		[TypeConverter(typeof (EnumDescriptionTypeConverter))]
		public enum ProgressStatus
		{
			[IRDescription("Not Started")]
			NotStarted,

			[IRDescription("In Progress")]
			Doing,

			[IRDescription("Writing")]
			Writing,

			[IRDescription("Reading")]
			Reading,

			[IRDescription("Ongoing")]
			Ongoing,

			[IRDescription("Paused")]
			Paused,

			// the controller server's (015) sync steps: starting, running, and back to idle when complete
			Starting = Doing,
			Synchronising = Ongoing,
			Complete = NotStarted,

			// data sync states the application server's hardware status reads
			NoNeedForSync = NotStarted,
			NeedsSyncing = Paused,
			InProgress = Doing
		}

		public override string ToString()
		{
			// Shows the stored status, not ConnectionStatusWithTimeout.
			return ConnectionStatus.Description();
		}
	}
}
