/*
 * Runs an elevator integration as a communication service that owns a user sync worker and a lift
 * integrator, and both share one API client and one status data object. Start loads the stored
 * status data and card codec from the database, then builds the card format cache, the client and
 * both workers. TryStart later resets and starts whichever workers the settings enable.
 * CheckForStatusChange merges the two workers' states into one service state and raises a change
 * event only when that state differs. The status data is serialized and raised as a notification
 * on reset, on start and on each session key change.
 */
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Communication;
using static IXLAVO.Integriti.DbObjects.ReviewBase;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using System;
using System.Collections.Concurrent;
using LogLevel = IXLAVO.Logging.LogLevel;

namespace Singletons
{
	public class VeldadexElevatorService : CommunicationServiceBase
	{
		/// <summary>
		/// Lift integrator, created at the end of Start and null before that.
		/// </summary>
		private VeldadexElevatorIntegrator liftSync;

		private VeldadexCardFormatCache CardFormatLookup;

		/// <summary>
		/// The cast goes through object, so settings of another type throw InvalidCastException
		/// when this property is read.
		/// </summary>
		internal VeldadexElevatorIntegrationServiceSettings ElevatorSettings
		{
			get
			{
				return (VeldadexElevatorIntegrationServiceSettings)(object)this.settings;
			}
		}

		internal DatabaseManager Context
		{
			get
			{
				return this.context;
			}
		}

		public VeldadexServiceData VeldadexServiceStatusData { get; set; }

		internal EntitySyncWorker UserSync { get; private set; }

		internal VeldadexElevatorClient VeldadexApi { get; private set; }

		public ConcurrentDictionary<string, LiftFloor> LiftFloorMap { get; set; } = new ConcurrentDictionary<string, LiftFloor>();

		public ConcurrentDictionary<string, LiftCar> LiftCarMap { get; set; } = new ConcurrentDictionary<string, LiftCar>();

		public RunningStates RunningState { get; private set; } = RunningStates.Warning;

		public string RunningStateInfo { get; private set; }

		internal ControllerBase ParentController { get; set; }

		/// <summary>
		/// Does nothing while currentState2 holds its default value. Otherwise it stops both
		/// workers and deactivates the client, logging any failure instead of rethrowing it, so the
		/// state still becomes Off and the Warning state and current status data are still raised.
		/// The null-conditional calls let it run when Start returned before the workers were
		/// created.
		/// </summary>
		public override void Reset()
		{
			if (this.currentState2 != default(Level2))
			{
				try
				{
					this.UserSync?.Stop();
					this.liftSync?.Stop();
					this.VeldadexApi?.SetActive(false);
				}
				catch (Exception exception)
				{
					string message = ResourceStrings.FromMilliseconds(183734) + this.ElevatorSettings.Name;
					Log.WriteException(LogLevel.Error, exception, message, Array.Empty<object>());
				}
				this.currentState2 = Level2.Off;
				this.UpdateRunningState(RunningStates.Warning, null);
				this.RaiseNotification(new ServiceDataEventArgs(this.settings.ID, SerializeHelper.SerializeItem<VeldadexServiceData>(this.VeldadexServiceStatusData)));
			}
		}

		/// <summary>
		/// Only raises the state-changed event. The RunningState and RunningStateInfo properties
		/// are left as they are, because only CheckForStatusChange sets them.
		/// </summary>
		private void UpdateRunningState(RunningStates runningState, string runningStateInfo = null)
		{
			this.RaiseStateChanged(new ServiceStateEventArgs(this.settings.ID, runningState, runningStateInfo), true);
		}

		internal void RefreshRunningState()
		{
			this.CheckForStatusChange();
		}

		internal void ReapplyRunningState()
		{
			this.CheckForStatusChange();
		}

		/// <summary>
		/// Derives the service state from the two enabled flags. With one worker enabled, that
		/// worker's state is copied. With both enabled, the result is Normal if both are Normal,
		/// Degraded if exactly one is, and Error otherwise. For example, user sync Normal and lift
		/// integrator Error gives Degraded.
		/// </summary>
		private void CheckForStatusChange()
		{
			RunningStates previousRunningState = this.RunningState;
			string previousRunningStateInfo = this.RunningStateInfo;
			bool liftIntegrationEnabled = this.ElevatorSettings.ReviewLogger_Enabled;
			bool userSyncEnabled = this.ElevatorSettings.UserSync_Enabled;
			if (!liftIntegrationEnabled && !userSyncEnabled)
			{
				this.RunningState = RunningStates.Warning;
				this.RunningStateInfo = ResourceStrings.FromMilliseconds(183833);
			}
			else if (!liftIntegrationEnabled)
			{
				this.RunningState = this.UserSync.RunningState;
				// The info text joins the formatted state and the worker's own info with a
				// separator string, and only this branch appends an extra suffix.
				this.RunningStateInfo = StringExtensions.JoinWith(string.Format(ResourceStrings.FromMilliseconds(183892), this.UserSync.RunningState), ResourceStrings.FromMilliseconds(158974), this.UserSync.RunningStateInfo) + ResourceStrings.FromMilliseconds(183917);
			}
			else if (!userSyncEnabled)
			{
				this.RunningState = this.liftSync.RunningState;
				this.RunningStateInfo = StringExtensions.JoinWith(string.Format(ResourceStrings.FromMilliseconds(183966), this.liftSync.RunningState), ResourceStrings.FromMilliseconds(158974), this.liftSync.RunningStateInfo);
			}
			else
			{
				bool userSyncNormal = this.UserSync.RunningState == RunningStates.Normal;
				bool liftSyncNormal = this.liftSync.RunningState == RunningStates.Normal;
				if (userSyncNormal && liftSyncNormal)
				{
					this.RunningState = RunningStates.Normal;
				}
				else if (userSyncNormal || liftSyncNormal)
				{
					this.RunningState = RunningStates.Degraded;
				}
				else
				{
					this.RunningState = RunningStates.Error;
				}
				this.RunningStateInfo = StringExtensions.JoinWith(string.Format(ResourceStrings.FromMilliseconds(183892), this.UserSync.RunningState), ResourceStrings.FromMilliseconds(158974), this.UserSync.RunningStateInfo)
					+ StringExtensions.JoinWith(string.Format(ResourceStrings.FromMilliseconds(184041), this.liftSync.RunningState), ResourceStrings.FromMilliseconds(158974), this.liftSync.RunningStateInfo);
			}
			// Compares against the values captured on entry, so repeated calls while the workers
			// are unchanged raise no event.
			if (previousRunningState != this.RunningState || previousRunningStateInfo != this.RunningStateInfo)
			{
				this.UpdateRunningState(this.RunningState, this.RunningStateInfo);
			}
		}

		protected override bool TryStart()
		{
			bool result;
			try
			{
				// Reset stops any workers left from a previous run before the state is set On.
				this.Reset();
				this.currentState2 = Level2.On;
				// Each worker starts only if its own flag is set, and the lift integrator is tied
				// to ReviewLogger_Enabled.
				if (this.ElevatorSettings.ReviewLogger_Enabled)
				{
					this.liftSync.Start();
				}
				if (this.ElevatorSettings.UserSync_Enabled)
				{
					this.UserSync.Start();
				}
				this.UpdateRunningState(RunningStates.Normal, null);
				this.RaiseNotification(new ServiceDataEventArgs(this.settings.ID, SerializeHelper.SerializeItem<VeldadexServiceData>(this.VeldadexServiceStatusData)));
				result = true;
			}
			catch (Exception exception)
			{
				// Any exception while starting, including one thrown by a worker, leaves the
				// service in Maximum with an Error state that carries the exception message, and
				// the method returns false.
				this.currentState2 = Level2.Maximum;
				Log.WriteException(LogLevel.Error, exception, ResourceStrings.FromMilliseconds(186203) + this.ElevatorSettings.Name, Array.Empty<object>());
				this.UpdateRunningState(RunningStates.Error, exception.Message);
				result = false;
			}
			return result;
		}

		public override void Start(CommunicationServiceSettings serviceSettings, DatabaseManager databaseManager)
		{
			// The base call must come first because it supplies the context and settings used
			// below.
			base.Start(serviceSettings, databaseManager);
			ISession session = this.context.GetSession();
			try
			{
				CommunicationService value = session.GetObject<CommunicationService>(this.ElevatorSettings.ID);
				if (value == null)
				{
					// With no stored service row, the method returns before the client and workers
					// are built, so they stay null.
					return;
				}
				if (string.IsNullOrEmpty(value.Status?.ServiceData))
				{
					this.VeldadexServiceStatusData = new VeldadexServiceData();
				}
				else
				{
					try
					{
						this.VeldadexServiceStatusData = SerializeHelper.DeserializeItem<VeldadexServiceData>(value.Status.ServiceData);
					}
					catch (Exception exception)
					{
						// Unreadable stored data is replaced with a fresh object and only a
						// warning is logged, so startup continues.
						this.VeldadexServiceStatusData = new VeldadexServiceData();
						Log.WriteException(LogLevel.Warning, exception, string.Format(ResourceStrings.FromMilliseconds(186296), ResourceStrings.FromMilliseconds(186460), this.ElevatorSettings.Name, this.ElevatorSettings.ID), Array.Empty<object>());
					}
				}
				if (this.ElevatorSettings.CardCodecSerialized != null)
				{
					// Replaces the serialized codec reference with the full object loaded in this
					// session.
					this.ElevatorSettings.UserSync_CardCodec = session.GetObject<CustomEnhancement>(this.ElevatorSettings.CardCodecSerialized.ID);
				}
				// The order matters: the client needs the cache, and both workers need the client.
				// All three share the same status data instance, so a change made by one is seen
				// by the others and by PublishServiceData.
				this.CardFormatLookup = new VeldadexCardFormatCache(this.ElevatorSettings, this.context);
				this.VeldadexApi = new VeldadexElevatorClient(this.ElevatorSettings, this.CardFormatLookup, this.VeldadexServiceStatusData, this);
				this.VeldadexApi.CurrentIdChanged += this.OnCurrentIdChanged;
				this.UserSync = new EntitySyncWorker(this, this.VeldadexApi, this.VeldadexServiceStatusData);
				this.liftSync = new VeldadexElevatorIntegrator(this, this.Context, this.VeldadexApi, this.VeldadexServiceStatusData);
			}
			finally
			{
				// The session is disposed on every exit, including the early return and any
				// exception.
				if (session != null)
				{
					session.Dispose();
				}
			}
		}

		private void OnCurrentIdChanged(object sender, SessionEventArgs e)
		{
			// A session key change is stored and published only while the service is enabled;
			// otherwise the event is ignored.
			bool serviceEnabled = this.ElevatorSettings.Enabled;
			if (serviceEnabled)
			{
				this.VeldadexServiceStatusData.UserSyncSessionKey = e.SessionKey;
				this.PublishServiceData();
			}
		}

		internal void PublishServiceData()
		{
			this.RaiseNotification(new ServiceDataEventArgs(this.settings.ID, SerializeHelper.SerializeItem<VeldadexServiceData>(this.VeldadexServiceStatusData)));
		}

		/// <summary>
		/// Returns a builder preset as an Information-level review with the
		/// ExtensionOperationWarning transition, the service name followed by a resource string as
		/// its description, and the server instance's actor.
		/// </summary>
		public ReviewBuilder CreateReview()
		{
			return new ReviewBuilder().ThenApply(delegate(ReviewBuilder review)
			{
				review.Level = Levels.Information;
				review.Transition = Transitions.ExtensionOperationWarning;
				review.Description = this.settings.Name + ResourceStrings.FromMilliseconds(162190);
				review.Actor = this.context.ServerInstance.Actor;
			});
		}
	}
}
