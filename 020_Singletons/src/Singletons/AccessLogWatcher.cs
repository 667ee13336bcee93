/*
 * Turns elevator access-log entries from a polling client into stored review records and tracks
 * whether the watcher is running. The constructor wires the poller's two events to handlers here.
 * StartCore first replays a catch-up batch fetched since the service's stored poll time, then
 * starts the poller. Both paths feed OnAccessLogReceived, which resolves user, floor and car for
 * each entry, asks the review source for a review, saves it and hands the entry back to the
 * service. The isRunning flag is shared by Start, Stop and the entry loop, which refuses to
 * process entries once it is cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Communication;
using IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs;
using IXLAVO.Logging;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;

namespace Singletons {
public partial class AccessLogWatcher: System.IDisposable
{
   private VeldadexElevatorService2 service;

   private DatabaseManager serverConnection;

   /// <summary>
   /// Built in the constructor with this watcher passed in, and turns each LiftAccessContext into a
   /// Review, or null to skip the entry.
   /// </summary>
   private IReviewSource<LiftAccessContext> reviewSource;

   private Veldadex1KClient client;

   private VeldadexAccessLogPoller poller;

   private IXLAVO.Integriti.Common.Communication.Veldadex1KElevatorIntegrationServiceSettings settings;

   /// <summary>
   /// Gate read by Start, Stop and OnAccessLogReceived; it is set before the catch-up batch is
   /// processed so that batch is accepted.
   /// </summary>
   private bool isRunning;

   private System.String                               runningStateInfo;
   /// <summary>
   /// Starts as Unknown until the first SetRunningState call.
   /// </summary>
   private IXLAVO.Integriti.DbObjects.Communication.RunningStates runningState = IXLAVO.Integriti.DbObjects.Communication.RunningStates.Unknown;
   /// <summary>
   /// Settings come from the elevator service, not from a separate argument, and are shared with
   /// the review source and the poller.
   /// </summary>
   public AccessLogWatcher(VeldadexElevatorService2 elevatorService, DatabaseManager databaseManager, Veldadex1KClient veldadex1KClient, IXLAVO.Integriti.Common.Communication.Veldadex1KServiceData serviceData)
   {
      service = elevatorService;
      serverConnection = databaseManager;
      settings = elevatorService.ServiceSettings;
      reviewSource = new ElevatorLogReview(service, settings, this);
      client = veldadex1KClient;
      poller = new VeldadexAccessLogPoller(client, settings, serviceData, service);
      // Subscribing here means events can arrive only after Start calls poller.Start; Dispose
      // removes both handlers.
      poller.AccessLogReceived += OnAccessLogReceived;
      poller.Refreshed += OnPollerRefreshed;
   }
   public IXLAVO.Integriti.DbObjects.Communication.RunningStates RunningState{get
   {
      return runningState;
   }
   private set
   {
      runningState = value;
   }
}public System.String                               RunningStateInfo{get
{
   return runningStateInfo;
}
private set
{
   runningStateInfo = value;
}
}private void SetRunningState(IXLAVO.Integriti.DbObjects.Communication.RunningStates state, System.String info = "")
{
   // The old state and info are read before the new values are written, so the log line can show
   // both the old and the new pair.
   IXLAVO.Integriti.DbObjects.Communication.RunningStates previousState = InstanceHolder0838.Invoke(this);
   System.String previousInfo = SingletonHolder1255.Invoke(this);
   StaticHolder029.Invoke(this, state);
   InstanceHolder12013.Invoke(this, info);
   Log.Write(IXLAVO.Logging.LogLevel.Info, SingletonHolder1106.Invoke(ResourceStrings.FromMilliseconds(173316), NameResolver.Call(settings), previousState, previousInfo, state, info));
   // The service refreshes only when the state changed or when the helper comparing old and new
   // info returns true, so repeated identical calls leave the service alone.
   if (previousState != InstanceHolder0838.Invoke(this) || SingletonHolder0934.Invoke(previousInfo, SingletonHolder1255.Invoke(this)))
   {
      service.RefreshState();
   }
}private void OnPollerRefreshed(System.Object sender, System.EventArgs args)
{
   // Each poller refresh persists the service status, independent of whether any entries arrived.
   service.SaveServiceStatus();
}private void OnAccessLogReceived(System.Object sender, AccessLogEventArgs2 args)
{
   System.Collections.Generic.List<IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.AccessLogEntryBase>.Enumerator enumerator = InstanceHolder0819.Call(Holder0025.Call(args));
   try
   {
      // Standard enumerator loop written out by hand; the finally block below disposes the
      // enumerator even when the loop is left by the throw.
      while (PrinterQueue.Invoke(ref enumerator))
      {
         IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.AccessLogEntryBase entry = SingletonHolder141.Invoke(ref enumerator);
         // This check sits outside the inner try, so once Stop clears isRunning the exception
         // leaves the handler and the rest of the batch is dropped rather than logged entry by
         // entry.
         if (!isRunning)
         {
            throw InstanceHolder1339.Invoke(ResourceStrings.FromMilliseconds(173571));
         }
         try
         {
            IXLAVO.Integriti.DbObjects.User user = FindUser(entry);
            // The context carries the server's current provider value, the user, the raw entry,
            // the floor and the car, and any of these lookups may yield null.
            LiftAccessContext context = new LiftAccessContext();
            Holder0012.Call(context, SingletonHolder1236.Call(SingletonHolder1362.Call(serverConnection)));
            SingletonHolder93.Call(context, user);
            Holder0623.Call(context, entry);
            Holder0094.Call(context, FindLiftFloor(entry));
            InstanceHolder0559.Call(context, FindLiftCar(entry));
            IXLAVO.Integriti.DbObjects.Review review = reviewSource.GetReview(context);
            if (review == null)
            {
               // A null review means the review source chose not to record this entry; SaveReview
               // and HandleLogEntry are then both skipped.
               continue;
            }
            SaveReview(review);
            service.HandleLogEntry(entry);
         }
         catch (System.Exception ex)
         {
            // A failure on one entry is logged and the loop moves on to the next entry.
            SingletonHolder01312.Invoke(IXLAVO.Logging.LogLevel.Error, ex, InstanceHolder04210.Call(ex));
         }
      }
   }
   finally
   {
      enumerator.Dispose();
   }
}private IXLAVO.Integriti.DbObjects.User FindUser(IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.AccessLogEntryBase entry)
{
   IXLAVO.Integriti.DbObjects.User user = null;
   System.Nullable<System.Int32> userId;
   userId = default( System.Nullable<System.Int32>);
   System.Int64 entityId;
   IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.SessionOpenLogEntry openEntry = default;
   System.Nullable<System.Int32> noUserId;
   // Open entries carry their own user id. Close entries borrow it from the matching open entry
   // that the service looks up. Any other entry type leaves userId null.
   if (entry is IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.SessionOpenLogEntry)
   {
      userId = SingletonHolder0443.Call(entry as IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.SessionOpenLogEntry);
   }
   else if (entry is IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.SessionCloseLogEntry)
   {
      System.Boolean found = Sentinel025.Call(JadeToken.Call(service), InstanceHolder11211.Call(entry as IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.SessionCloseLogEntry), ref openEntry);
      System.Nullable<System.Int32> openUserId;
      if (openEntry == null)
      {
         noUserId = default( System.Nullable<System.Int32>);
         openUserId = noUserId;
      }
      else
      {
         openUserId = SingletonHolder0443.Invoke(openEntry);
      }
      userId = openUserId;
   }
   // When the guard on userId fails, the method returns null with no database session opened.
   if (!Sentinel108.Invoke(ref userId))
   {
      return user;
   }
   // The numeric id goes through its string form into the service's parser, and the result is the
   // key used to load the User.
   entityId = service.ParseEntityId(userId.ToString());
   IXLAVO.ORM.ISession session = InstanceHolder0618.Call(serverConnection);
   try
   {
      user = session.GetObject<IXLAVO.Integriti.DbObjects.User>(entityId);
   }
   finally
   {
      // The session is released in finally, so a failed GetObject still frees it.
      if (session != null)
      {
         SingletonHolder595.ReleaseEnumerator(session);
      }
   }
   return user;
}private IXLAVO.Integriti.DbObjects.LiftFloor FindLiftFloor(IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.AccessLogEntryBase entry)
{
   IXLAVO.Integriti.DbObjects.LiftFloor liftFloor = null;
   System.String floorName = SingletonHolder12017.Call(entry);
   IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.SessionOpenLogEntry openEntry = default;
   // A floor name on the entry itself wins. Only a close entry falls back to the floor number of
   // its matching open entry, turned into a string. Other entry types with no name return null.
   if (floorName == null)
   {
      if (entry is IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.SessionCloseLogEntry)
      {
         System.Boolean found = Sentinel025.Call(JadeToken.Call(service), InstanceHolder11211.Call(entry as IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.SessionCloseLogEntry), ref openEntry);
         System.String openFloorName;
         if (openEntry == null)
         {
            openFloorName = null;
         }
         else
         {
            System.Int32 floorNumber = Holder0023.Invoke(openEntry);
            openFloorName = SharedHolder1162.Invoke(ref floorNumber);
         }
         if (openFloorName == null)
         {
            // A close entry with no matching open entry ends up with an empty name, not null, so
            // the lookup below still runs.
            openFloorName = "";
         }
         floorName = openFloorName;
      }
      else
      {
         return liftFloor;
      }
   }
   // The floor is resolved by name through a service helper that fills liftFloor by reference; it
   // stays null if nothing is found.
   SingletonHolder14015.Call(MarkerFc.Call(service), floorName, ref liftFloor);
   return liftFloor;
}private IXLAVO.Integriti.DbObjects.LiftCar FindLiftCar(IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.AccessLogEntryBase entry)
{
   IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.SessionOpenLogEntry openEntry = default;
   IXLAVO.Integriti.DbObjects.LiftCar liftCar = null;
   System.String liftCarName = SingletonHolder20.Call(entry);
   System.Int32 carNumber;
   // Same fallback as FindLiftFloor: the entry's own car name, else the car number from the
   // matching open entry for a close entry, else null for other types.
   if (liftCarName == null)
   {
      if (entry is IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.SessionCloseLogEntry)
      {
         System.Boolean found = Sentinel025.Call(JadeToken.Call(service), InstanceHolder11211.Call(entry as IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.SessionCloseLogEntry), ref openEntry);
         System.String openLiftCarName;
         if (openEntry == null)
         {
            openLiftCarName = null;
         }
         else
         {
            carNumber = InstanceHolder090.Invoke(openEntry);
            openLiftCarName = SharedHolder1162.Invoke(ref carNumber);
         }
         if (openLiftCarName == null)
         {
            openLiftCarName = "";
         }
         liftCarName = openLiftCarName;
      }
      else
      {
         return liftCar;
      }
   }
   IXLAVO.ORM.ISession session = InstanceHolder0618.Call(serverConnection);
   try
   {
      // When this settings check is true, only an error is logged and the car stays null, so the
      // context is built without a car.
      if (InstanceHolder0484.Invoke(SingletonHolder184.Call(settings)))
      {
         Log.Write(IXLAVO.Logging.LogLevel.Error, ResourceStrings.FromMilliseconds(253913));
      }
      else
      {
         QueryableORMData<IXLAVO.Integriti.DbObjects.LiftCar> query = session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.LiftCar>();
         // Matches on the custom field named by VeldadexCF_TerminalId and takes the first car if
         // several match.
         liftCar = System.Linq.Queryable.FirstOrDefault<IXLAVO.Integriti.DbObjects.LiftCar>(query, car => IXLAVO.ORM.LinqHelper.StringCF(car, settings.VeldadexCF_TerminalId) == liftCarName);
      }
   }
   finally
   {
      if (session != null)
      {
         SingletonHolder595.ReleaseEnumerator(session);
      }
   }
   return liftCar;
}private void SaveReview(IXLAVO.Integriti.DbObjects.Review review)
{
   // The review gets a value taken from the service before it is handed to the current provider
   // for tracking.
   Holder65.Call(review, SingletonHolder0766.Call(service));
   serverConnection.CurrentProvider.TrackReview(review);
}public ReviewBuilder Subscribe()
{
   ReviewBuilder builder = service.CreateReview();
   return builder.ThenApply(reviewBuilder => SharedHolder113.Call(reviewBuilder, IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.StatusStartedByService));
}public void Start()
{
   // Calling Start again while running does nothing, so the catch-up fetch and poller.Start run at
   // most once per start.
   if (isRunning)
   {
      return;
   }
   StartCore();
}private void StartCore()
{
   isRunning = true;
   SingletonHolder1082.Call(JadeToken.Call(service));
   try
   {
      // Catch-up runs only when the service flag checked next is false and the stored poll time
      // passes the check against DateTimeOffset.MinValue.
      System.DateTimeOffset lastPollTime = YearlyCalendar.Call(SingletonHolder69.Call(service));
      if (!Holder0063.Call(SingletonHolder69.Call(service)))
      {
         if (InstanceHolder142.Invoke(lastPollTime, System.DateTimeOffset.MinValue))
         {
            System.TimeSpan elapsed = InstanceHolder1262.Invoke(lastPollTime, ServiceHolder091.Invoke());
            System.DateTimeOffset fromTime;
            // The window is capped. With an elapsed measure of 0.5, fromTime is lastPollTime. With
            // 3, fromTime is the current time shifted by -1 through the same helper, so older
            // entries are not fetched.
            if (!(InstanceHolder0638.Invoke(ref elapsed) < 1d))
            {
               System.DateTimeOffset now = ServiceHolder091.Invoke();
               fromTime = SingletonHolder0817.Invoke(ref now, -1d);
            }
            else
            {
               fromTime = lastPollTime;
            }
            System.Collections.Generic.List<IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.AccessLogEntryBase> entries = InstanceHolder132.Call(client.GetAccessLogsAsync(fromTime, ServiceHolder091.Invoke()));
            // The stored poll time is set to the later of its current value and a value derived
            // from the last fetched entry. An empty batch gives LastOrDefault null.
            StateHolder041.Call(SingletonHolder69.Call(service), DateTimeOffsetExtensions2.Max(YearlyCalendar.Call(SingletonHolder69.Call(service)), StateHolder061.Invoke
               (InstanceHolder0032.Call(System.Linq.Enumerable.LastOrDefault<IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs.AccessLogEntryBase>(entries)))));
            AccessLogEventArgs2 eventArgs = new AccessLogEventArgs2();
            InstanceHolder1372.Call(eventArgs, entries);
            // The catch-up batch goes through the same handler as polled entries, so it gets the
            // same review and HandleLogEntry path.
            OnAccessLogReceived(this, eventArgs);
         }
      }
   }
   catch (System.Exception ex)
   {
      IXLAVO.Logging.LogLevel level = IXLAVO.Logging.LogLevel.Error;
      System.Exception    exception = ex;
      System.String       message = ResourceStrings.FromMilliseconds(254143);
      System.DateTimeOffset now = InstanceHolder7.Current2();
      SingletonHolder01312.Invoke(level, exception, SingletonHolder0512.CreateConverter(message, SingletonHolder0817.Invoke(ref now, -1d)));
   }
   // This flag is cleared whether or not the catch-up succeeded.
   Holder1122.Call(SingletonHolder69.Call(service), false);
   poller.Start();
   RecordTransition(InstanceHolder0967.Invoke(ResourceStrings.FromMilliseconds(173887)), IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.StatusStartedByService, IXLAVO.Integriti.DbObjects.ReviewBase.Levels.Info);
   SetRunningState(IXLAVO.Integriti.DbObjects.Communication.RunningStates.Running, "");
}public void Stop()
{
   // Stop is a no-op when not running. Dispose calls StopCore directly, so it records the
   // transition and sets NotRunning even when the watcher was never started.
   if (!isRunning)
   {
      return;
   }
   StopCore();
}private void StopCore()
{
   // Clearing the flag first makes any batch still being handled throw at its next entry.
   isRunning = false;
   SetRunningState(IXLAVO.Integriti.DbObjects.Communication.RunningStates.NotRunning, "");
   poller.Stop();
   RecordTransition(InstanceHolder0967.Invoke(ResourceStrings.FromMilliseconds(173942)), IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.StatusStartedByService, IXLAVO.Integriti.DbObjects.ReviewBase.Levels.Info);
}private void RecordTransition(System.String message, IXLAVO.Integriti.DbObjects.ReviewBase.Transitions transition, IXLAVO.Integriti.DbObjects.ReviewBase.Levels level = IXLAVO.Integriti.DbObjects.ReviewBase.Levels.Error)
{
   SaveReview(InstanceHolder12112.Invoke(InstanceHolder7.Current2(), SingletonHolder1236.Call(SingletonHolder1362.Call(serverConnection)), transition, level, Sentinel1112.Invoke
      (ResourceStrings.FromMilliseconds(127929), NameResolver.Call(settings), message), null));
}public void Dispose()
{
   // StopCore runs before the handlers are removed, so the poller is stopped while the handlers
   // are still subscribed.
   StopCore();
   poller.AccessLogReceived -= OnAccessLogReceived;
   poller.Refreshed -= OnPollerRefreshed;
}}
}
