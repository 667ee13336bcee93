/*
 * Queues user change records and, on one background thread, programs them to an elevator
 * controller or removes them from it. ApplyChanges sorts each record into a program or delete
 * QueuedChange, puts it on a concurrent queue and signals an event. The thread started by Start
 * waits on that event, takes items one at a time and handles each in its own session. It also
 * tracks and persists the highest row version it has handled. The shared mStop flag is true while
 * running: ApplyChanges accepts nothing until Start sets it, and Stop clears it and signals the
 * event so the thread's loop ends.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.Util;
using Levels = IXLAVO.Integriti.DbObjects.ReviewBase.Levels;
using Transitions = IXLAVO.Integriti.DbObjects.ReviewBase.Transitions;

namespace Singletons
{
  public partial class EntitySyncWorker : ISyncState, IDisposable
  {
    #region Fields

    /// <summary>
    /// Lock object for the queue of deleted/new/modified users
    /// </summary>
    private readonly AutoResetEvent asynUserQueueLock = new AutoResetEvent(false);

    /// <summary>
    /// The main thread
    /// </summary>
    private Thread asynUserQueueThread;

    private VeldadexElevatorService mVeldadexService;

    private VeldadexElevatorClient mVeldadexClient;

    private TransitionLog transitionLog = new TransitionLog();

    /// <summary>
    /// Filled by whichever thread calls ApplyChanges and drained only by the worker thread, so a
    /// concurrent queue is used instead of a lock.
    /// </summary>
    private ConcurrentQueue<QueuedChange> mAsynUsersToProgram = new ConcurrentQueue<QueuedChange>();

    /// <summary>
    /// Set to true while the worker is running
    /// </summary>
    private bool mStop;

    /// <summary>
    /// Largest RowVersion among items the worker thread has processed. It is only ever raised, and
    /// WriteHighestSyncRowversion persists it.
    /// </summary>
    private long highestQueueProcessed;

    private long permissionedToOperatorId;


    /// <summary>
    /// </summary>
    private ThrottledAction asynUserRemoveAction = new ThrottledAction(TimeSpan.FromSeconds(1));

    #endregion Fields

    public EntitySyncWorker(VeldadexElevatorService service, VeldadexElevatorClient client, VeldadexServiceData serviceData)
    {
      mVeldadexService = service;
      mVeldadexClient = client;
      // Both values start from the persisted UserSyncRowVersion, so processing resumes from the
      // last saved point rather than from zero.
      HighestSyncedRowVersion = highestQueueProcessed = service.VeldadexServiceStatusData.UserSyncRowVersion;
    }

    #region Props

    public RunningStates RunningState { get; private set; } = RunningStates.Stopped;

    public string RunningStateInfo { get; private set; }

    public Guid SourceId => mVeldadexService.Id;

    public HashSet<EntityType> SynchronisedTypes
    {
      get
      {
        // A new set is built on each access, so a caller that modifies the returned set does not
        // change what later calls see.
        var ret = new HashSet<EntityType> { EntityType.User };
        return ret;
      }
    }

    public HashSet<EntityStateType> SynchronisedStateTypes
    {
      get
      {
        var ret = new HashSet<EntityStateType> { EntityStateType.CardState };
        return ret;
      }
    }



    /// <summary>
    /// The list of types that should trigger a resync 
    /// </summary>
    public HashSet<Type> TypesToTriggerSync
    {
      get
      {
        var ret = new HashSet<Type> { typeof(Card) };
        
        return ret;
      }
    }

    public bool Disabled { get; set; } = true;

    /// <summary>
    /// The count of the number of users waiting to be programmed
    /// </summary>
    public int ControllerId => mAsynUsersToProgram.Count;



    /// <summary>
    /// The row version of the last row that was synced
    /// </summary>
    public long HighestSyncedRowVersion { get; set; }

    /// <summary>
    /// The row version of the last state row that was synced
    /// </summary>
    public long HighestSyncedStateRowVersion { get; set; }

    /// <summary>
    /// Returns a new empty set on every access.
    /// </summary>
    public HashSet<int> ValidControllers => new HashSet<int>();

    public long PermissionedToOperatorId
    {
      get => permissionedToOperatorId;
      private set => permissionedToOperatorId = value;
    }
    #endregion Props

    #region Methods

    #region Cached Data Management

    public void ApplyChanges(ISession session, AclFilterBuilder filter, List<EntityChangeRecord> transationList)
    {
      Log.Write(LogLevel.Debug, Strings.RequestingInfoFromDB);
      // Records are ignored when the list is null or empty, or when Start has not yet set mStop
      // (or Stop has cleared it).
      if (transationList == null || !transationList.Any() || !mStop) return;
      Log.Write(LogLevel.Debug, string.Format(Strings.QueueSize, transationList.Count));

      foreach (var entity in transationList)
      {
        try
        {
          // A deleted record carries only an ID and row version. A stub User holding just that ID
          // is queued so the worker can still send the delete.
          var deletedEntity = entity.Entity as DeletedEntity;
          if (deletedEntity != null)
          {
            Log.Write(LogLevel.Debug, Strings.RecievedDelete);
            var deletedUser = new User();
            deletedUser.ID = deletedEntity.ID;
            mAsynUsersToProgram.Enqueue(new QueuedChange(deletedUser, true, deletedEntity.RowVersion));
            continue;
          }

          var userEntity = entity.Entity as User;
          if (userEntity == null)
          {
            continue;
          }

          // A user that exists but no longer qualifies for this elevator service is queued as a
          // delete, so it is removed from the controller rather than left programmed.
          if (!mVeldadexService.ElevatorSettings.IsVeldadexUser(userEntity))
          {
            Log.Write(LogLevel.Debug, string.Format(Strings.RecievedDeleteUser, userEntity));
            mAsynUsersToProgram.Enqueue(new QueuedChange(userEntity, true, entity.RowVersion));
            continue;
          }

          Log.Write(LogLevel.Debug, string.Format(Strings.RecievedData, userEntity));
          mAsynUsersToProgram.Enqueue(new QueuedChange(userEntity, false, entity.RowVersion));
        }
        catch (Exception e)
        {
          // A failure is handled per record, so one bad record sets the Error state but the rest
          // of the list is still queued.
          Log.WriteException(LogLevel.Error, e, e.ToString());
          RecordTransition(TS.Translate(Strings.OperatorQueueCalculationError), Transitions.Desu_SyncError, Levels.Info);
          SetRunningState(RunningStates.Error, e.ToString());
        }
      }

      //Shout to the other thread to do its job and process the Queued users
      asynUserQueueLock.Set();
    }

    #endregion Cached Data Management

    #region Thread

    public void Start()
    {
      if (mStop) return;
      // The flag is set before the initial sync and thread start, because the worker loop exits
      // immediately while it is false.
      mStop = true;
      // Runs synchronously on the caller's thread, so Start does not return until the initial sync
      // finishes or fails.
      RunInitialSync();
      var thread = new Thread(ThreadEntryPoint);
      thread.IsBackground = true;
      asynUserQueueThread = thread;
      this.asynUserQueueThread.Start();
      DeviceSyncManager.Instance.Register(this);
      DeviceSyncManager.Instance.RequestSync(SourceId);

      RecordTransition(TS.Translate(Strings.SyncStarting), Transitions.Desu_Information, Levels.Info);
      SetRunningState(RunningStates.Running);
    }

    public void Stop()
    {
      if (!mStop) return;

      mStop = false;
      SetRunningState(RunningStates.Stopped);

      //Pulse the task so it will die when it gets to the next wait loop
      asynUserQueueLock.Set();
      // Persists the row version straight away instead of waiting for the one second debounce used
      // by the worker thread.
      WriteHighestSyncRowversion();

      DeviceSyncManager.Instance.Unregister(SourceId);
      DeviceSyncManager.Instance.CancelPendingSync(SourceId);

      RecordTransition(TS.Translate(Strings.SyncStopping), Transitions.Desu_Information, Levels.Info);
    }


    private void ThreadEntryPoint()
    {
      Log.Write(LogLevel.Debug, Strings.EntryQueueInit);
      QueuedChange queuedUser = default(QueuedChange);

      while (mStop)
      {

        try
        {
          //If there is nothing to do then wait untill we are woken up, do not continue this loop until we time out
          if (mAsynUsersToProgram.IsEmpty)
          {
            // With an AutoResetEvent, a Set made while the thread is busy stays signalled, so this
            // wait returns at once. The 10 second timeout also lets the loop recheck mStop when no
            // signal comes.
            asynUserQueueLock.WaitOne(TimeSpan.FromSeconds(10));
          }

          // A timeout or a stop signal can leave the queue empty. Continuing goes back to the
          // while condition, which ends the loop once Stop has cleared mStop.
          if (!mAsynUsersToProgram.TryDequeue(out queuedUser)) continue;
          Log.Write(LogLevel.Debug, Strings.EntryQueueDequeue);

          ProcessQueuedItem(queuedUser);
          Log.Write(LogLevel.Debug, Strings.ProgramTaskComplete);
          FlushTransitionLog();
          SetRunningState(RunningStates.Running);
          // Items are not guaranteed to arrive in row-version order, so only a larger value is
          // kept. For row versions 5, 12 then 9, the stored value goes 5, 12 and stays 12.
          if (highestQueueProcessed < queuedUser.RowVersion)
          {
            highestQueueProcessed = queuedUser.RowVersion;
            // Each raise of the row version asks the one second throttled action to run the write,
            // rather than writing to the service data for every item.
            asynUserRemoveAction.Debounce(WriteHighestSyncRowversion, true);
          }
        }
        catch (Exception e)
        {
          Log.WriteException(LogLevel.Error, e, e.ToString());
          RecordTransition(Strings.OperatorQueueCalculationError, Transitions.Desu_SyncError, Levels.Info);
          SetRunningState(RunningStates.Error,e.ToString());
        }
      }

      Log.Write(LogLevel.Debug, Strings.EntryQueueDone);
      // Flushes any entries left after the last processed item, so they are still reported once
      // the thread ends.
      FlushTransitionLog();
    }

    private void FlushTransitionLog()
    {
      // ToList builds the full review list before the log is cleared, so clearing cannot affect
      // the reviews about to be tracked.
      var reviews = transitionLog.GroupByTransition(() => mVeldadexService.CreateReview()).ToList();
      transitionLog.Clear();
      foreach (var review in reviews)
      {
        mVeldadexService.Context.CurrentProvider.TrackReview(review.WithTimeGenerated().Build());
      }
    }

    private void ProcessQueuedItem(QueuedChange queuedUser)
    {
      Log.Write(LogLevel.Debug, Strings.EntryQueueWaitingPrograming);
      // Records which action was under way, so the catch block can report the matching failure.
      Transitions e = Transitions.None;
      try
      {
        using (var mSession = mVeldadexService.Context.GetSession())
        {
          // The user is reloaded by ID in a new session, so the current stored state is used
          // rather than the copy captured when the change was queued.
          var userEntity = mSession.GetObject<User>(queuedUser?.UserEntity?.ID);

          if (queuedUser.IsDelete)
          {
            e = HndleUserUpdatingReadbacks(queuedUser, e, userEntity);
          }
          else
          {
            Log.Write(LogLevel.Debug, Strings.ProgramNewEntity);
            e = Transitions.Desu_Information_AttemptingToDownload;
            DownloadToCardholderController(userEntity);
          }
        }
      }
      catch (Exception ex)
      {
        // Because the exception is handled here, ThreadEntryPoint still counts the item as
        // processed and may raise its row version.
        e = GetFailedTransition(e);
        transitionLog.AddEntry(e, string.Format(Strings.EntryQueueException, queuedUser.UserEntity.ID));
        Log.WriteException(LogLevel.Error, ex, ex.ToString());
      }
    }

    private Transitions HndleUserUpdatingReadbacks(QueuedChange queuedUser, Transitions e, User userEntity)
    {
      // The stored user is preferred. A deleted record's stub user from the queue is the fallback,
      // since it still holds the ID needed for the delete command.
      var user = userEntity ?? queuedUser.UserEntity;
      if (user == null)
      {
        // With no user at all, no command is sent and the incoming transition is returned
        // unchanged.
        Log.Write(LogLevel.Error,Strings.EntryQueueDeleteNoId);
      }
      else
      {
        Log.Write(LogLevel.Debug, Strings.EntryQueueDeleteAttempt);
        e = Transitions.Desu_Information_AttemptingToDelete;
        SendDeletecardholderCommand(user.ID);
      }

      return e;
    }

    private static Transitions GetFailedTransition(Transitions transision)
    {
      // Maps the attempted action to its failure. AttemptingToDownload gives DownloadFailed,
      // AttemptingToDelete gives DeleteFailed, and None gives ErrorMaybeRetry, which covers a
      // failure before any action started (for example, while opening the session).
      switch (transision)
      {
        case Transitions.Desu_Information_AttemptingToDownload:
          return Transitions.Desu_Error_DownloadFailed;
        case Transitions.Desu_Information_AttemptingToDelete:
          return Transitions.Desu_Error_DeleteFailed;
        default:
          return Transitions.Desu_ErrorMaybeRetry;
      }
    }

    private void RunInitialSync()
    {
      try
      {
        // Marks the initial sync as incomplete and publishes that status before the sync starts.
        mVeldadexService.VeldadexServiceStatusData.InitialSyncComplete = false;
        mVeldadexService.PublishServiceData();
        var syncService = new VeldadexSyncService(mVeldadexService);
        syncService.RunSync();
      }
      catch (Exception e)
      {
        Log.WriteException(LogLevel.Error, e, e.ToString());
        RecordTransition(Strings.InitialSyncError, Transitions.Desu_Information, Levels.Info);
        SetRunningState(RunningStates.Error, e.ToString());
      }
    }

    private void SetRunningState(RunningStates state, string info = "")
    {
      var previousState = RunningState;
      var previousInfo = RunningStateInfo;
      RunningState = state;
      RunningStateInfo = info;
      // The service is only notified on a real change. Setting Running with empty info after every
      // processed item does not trigger ReapplyRunningState each time.
      if (previousState != RunningState || previousInfo != RunningStateInfo)
      {
        mVeldadexService.ReapplyRunningState();
      }
    }

    #endregion Thread
    

    #region ReviewManagement

    /// <summary>
    /// Saves highestQueueProcessed, which starts at the version loaded at construction, so calling
    /// this before any item is processed in this run writes that version back unchanged.
    /// </summary>
    private void WriteHighestSyncRowversion()
    {
      mVeldadexService.VeldadexServiceStatusData.UserSyncRowVersion = highestQueueProcessed;
      mVeldadexService.PublishServiceData();
    }

    /// <summary>
    /// Adds a new review for the service
    /// </summary>
    /// <param name="msg">The extra message to log</param>
    /// <param name="transition">The state of the communication</param>
    /// <param name="level">The new review severity level</param>
    private void RecordTransition(string msg, Transitions transition, Levels level = Levels.Verbose)
    {
      // The elevator settings name is put in front of the message, and the time is taken from the
      // local clock when the review is recorded.
      mVeldadexService.Context.CurrentProvider.TrackReview(new Review(DateTime.Now, mVeldadexService.Context.ServerInstance.Actor, transition, level, $"{mVeldadexService.ElevatorSettings.Name} {msg}"));
    }

    #endregion ReviewManagement

    #region Public Tasks

    public ReviewBuilder TakeNextEntity()
    {
      var builder = mVeldadexService.CreateReview();
      // The transition is not set yet; it is applied to the review when the builder is run.
      return builder.ThenApply(review => review.Transition = Transitions.Desu_Information);
    }

    public void Dispose()
    {
      // Safe to call more than once, because Stop returns straight away once mStop is false.
      Stop();
    }

    #endregion Public Tasks

    #endregion Methods
  }
}
