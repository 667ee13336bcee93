/*
 * Decides, for a door and a schedule, which review a scheduled door open or close produces and
 * whether a door action is queued after it; it also reassigns communication services to this
 * machine. Both queue methods put the door in a small scope object and hand that object's callback
 * to context.CreateReview. Unless they return early, they then build a new DoorAction with an Open
 * or Close predicate. That action, serialized with the door, is passed as an OnSuccess edge into a
 * structure obtained from context. LoadCommunicationServiceIds uses its own session and
 * transaction and releases both in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.ORM.XML;
using IXLAVO.Integriti.DbObjects;
using static IXLAVO.Integriti.DbObjects.ReviewBase;
using IXLAVO.Integriti.Common.Qualification;

namespace Singletons
{
    public partial class CardReviewScheduler : IDisposable
    {
        /// <summary>
        /// Creates one of three ScheduledDoorOpen reviews, each with its own resource string and
        /// assignment callback. Only the third path also queues an Open action: it runs when the
        /// door is not DoorForcedOpen and the door's action is missing or fails qualification.
        /// </summary>
        private void QueueDoorActionReview(IXLAVO.ORM.XML.DBObjectXMLSerializer serializer, IXLAVO.Integriti.DbObjects.Door door, IXLAVO.Integriti.DbObjects.DoorSchedule schedule)
        {
            CardReviewScheduler.DoorContext doorContext = new CardReviewScheduler.DoorContext();
            doorContext.door = door;
            DoorState doorState = SingletonHolder09511.Invoke(doorContext.door);
            if (doorState != null)
            {
                // A forced-open door gets its own review and no Open action, because the method
                // returns straight after.
                if (SingletonHolder282.Invoke(doorState) == DoorState.DState.DoorForcedOpen)
                {
                    context.CreateReview(Transitions.ScheduledDoorOpen, SingletonHolder14010.Call(ResourceStrings.FromMilliseconds(19797), new object[]
					{
						InstanceHolder097.Invoke(schedule),
						doorContext.door
					}), doorContext.AssignDoorToReview);
                    return;
                }
            }
            DoorAction action = SelfInstanceHolder134.Invoke(SelfInstanceHolder020.Invoke(doorContext.door));
            if (action != null)
            {
                // The conversion below runs only when DefaultHolder087 returns false for the
                // door's action. Either way, the resulting dateTime is the value IsQualified
                // tests.
                DateTime dateTime = InstanceHolder733.Call();
                if (!DefaultHolder087.Invoke(SelfInstanceHolder134.Invoke(SelfInstanceHolder020.Invoke(doorContext.door))))
                {
                    // The tick count is rewrapped as DateTimeKind.Local before the adjustment
                    // derived from the door's controller is applied.
                    long dt = SelfInstanceHolder044.Call(ref dateTime);
                    DateTime localTime = new DateTime(dt, DateTimeKind.Local);
                    dateTime = InstanceHolder1384.Call(ref localTime, StaticHolder041.Invoke(SingletonHolder0375.Invoke((Controller) TokenHolder116.Invoke(doorContext.door))));
                }
                // A qualified action records its review with AssignDoorToReviewRecord and returns
                // without queuing anything.
                if (EntityQualifier.IsQualified(SelfInstanceHolder134.Invoke(SelfInstanceHolder020.Invoke(doorContext.door)), dateTime, false))
                {
                    context.CreateReview(Transitions.ScheduledDoorOpen, SingletonHolder14010.Call(ResourceStrings.FromMilliseconds(19949), new object[]
					{
						InstanceHolder097.Invoke(schedule),
						doorContext.door
					}), doorContext.AssignDoorToReviewRecord);
                    return;
                }
            }
            context.CreateReview(Transitions.ScheduledDoorOpen, SingletonHolder14010.Call(ResourceStrings.FromMilliseconds(20159), new object[]
			{
				InstanceHolder097.Invoke(schedule),
				doorContext.door
			}), doorContext.AssignDoorToReviewEntry);
            // The new action gets the Open predicate and is tied to the door. Both are then
            // serialized with the same serializer into an OnSuccess edge.
            DoorAction openAction = ValueHolder96.Call();
            TokenHolder016.Invoke(openAction, ActionPredicate.Open);
            DoorAction doorAction = openAction;
            bool linked = Holder075.Invoke(doorAction, doorContext.door);
            SelfHolder015.Invoke(doorAction);
            InstanceHolder0533.Invoke(InstanceHolder1336.Invoke(context), InstanceHolder0317.Call(Sentinel04.Call(), SentinelHolder068.Invoke(serializer, doorAction), StateHolder079.Invoke(serializer, doorContext.door), ActionEdgeType.OnSuccess));
        }

        private void QueueDoorStateReview(IXLAVO.ORM.XML.DBObjectXMLSerializer serializer, IXLAVO.Integriti.DbObjects.Door door, IXLAVO.Integriti.DbObjects.DoorSchedule schedule, bool alreadyActive)
        {
            CardReviewScheduler.DoorReviewAltScope doorContext = new CardReviewScheduler.DoorReviewAltScope();
            doorContext.door = door;
            // With alreadyActive true, this review is created before the state check, so it exists
            // even if the method then returns for an open door.
            if (alreadyActive)
            {
                context.CreateReview(Transitions.ScheduledDoorClose, SingletonHolder14010.Call(ResourceStrings.FromMilliseconds(20297), new object[]
				{
					InstanceHolder097.Invoke(schedule),
					doorContext.door
				}), doorContext.AssignDoorToReviewAlt);
            }
            DoorState doorState = SingletonHolder09511.Invoke(doorContext.door);
            // A door reported as DoorOpen ends the method without a Close action. A null state
            // falls through to the code below.
            if (doorState != null && SingletonHolder282.Invoke(doorState) == DoorState.DState.DoorOpen)
            {
                return;
            }
            // Together with the branch above, at most one review is created per call. When
            // alreadyActive is false and the door is open, none is created.
            if (!alreadyActive)
            {
                context.CreateReview(Transitions.ScheduledDoorClose, SingletonHolder14010.Call(ResourceStrings.FromMilliseconds(20384), new object[]
				{
					InstanceHolder097.Invoke(schedule),
					doorContext.door
				}), doorContext.AssignDoorToReviewAltEntry);
            }
            // Mirrors the tail of QueueDoorActionReview, using ActionPredicate.Close.
            DoorAction closeAction = ValueHolder96.Call();
            TokenHolder016.Invoke(closeAction, ActionPredicate.Close);
            DoorAction doorAction = closeAction;
            bool linked = Holder075.Invoke(doorAction, doorContext.door);
            SelfHolder015.Invoke(doorAction);
            InstanceHolder0533.Invoke(InstanceHolder1336.Invoke(context), InstanceHolder0317.Call(Sentinel04.Call(), SentinelHolder068.Invoke(serializer, doorAction), StateHolder079.Invoke(serializer, doorContext.door), ActionEdgeType.OnSuccess));
        }

        private void LoadCommunicationServiceIds()
        {
            ISession session = CreateSession();
            try
            {
                CardReviewScheduler.IdSourceScope scope = new CardReviewScheduler.IdSourceScope();
                // idSource and scope are the same object, so the ServerIds set through idSource
                // are the ones the service query reads from scope.
                CardReviewScheduler.IdSourceScope idSource = scope;
                var serverQuery = session.CreateLinqQuery<ServerInstance>();
                List<ServerInstance> servers = (from v in serverQuery
				where (int)v.ServerType == 1
				select v).ToList<ServerInstance>();
                // Both delegates are created on first use, stored in static fields of
                // DelegateCache and reused on later calls.
                Func<ServerInstance, bool> serverPredicate = CardReviewScheduler.DelegateCache.ServerOnlineSelector;
                if (serverPredicate == null)
                {
                    serverPredicate = new Func<ServerInstance, bool>(CardReviewScheduler.DelegateCache.SharedInstance.IsServerStopped);
                    CardReviewScheduler.DelegateCache.ServerOnlineSelector = serverPredicate;
                }
                // Where and Select are deferred, so ServerIds is an unevaluated sequence over the
                // already loaded servers list. It is evaluated only when something enumerates it,
                // such as the Contains in the service query.
                idSource.ServerIds = servers.Where(serverPredicate).Select(CardReviewScheduler.DelegateCache.ServerUidSelector ?? (CardReviewScheduler.DelegateCache.ServerUidSelector = new Func<ServerInstance, Guid>(CardReviewScheduler.DelegateCache.SharedInstance.GetServerIdentifier)));
                var serviceQuery = session.CreateLinqQuery<CommunicationService>();
                // Keeps services with RunMode 0 that either have no server or whose server ID is
                // not among ServerIds.
                List<CommunicationService> list = (from cs in serviceQuery
				where (int)cs.RunMode == 0 && (cs.Server == null || !scope.ServerIds.Contains(cs.Server.ID))
				select cs).ToList<CommunicationService>();
                ITransaction transaction = InstanceHolder0016.Invoke(session);
                try
                {
                    // List<T>.Enumerator is a struct, so it is advanced and read through ref
                    // calls. This makes each step change this variable rather than a copy.
                    List<CommunicationService>.Enumerator enumerator = QuartzSentinel.Invoke(list);
                    try
                    {
                        while (InstanceHolder853.Call(ref enumerator))
                        {
                            CommunicationService communicationService = SingletonHolder416.Call(ref enumerator);
                            ServiceMachineHolder.Invoke(communicationService, Holder110.Call(MachineSettings.MachineId));
                            DefaultHolder059.Invoke(session, communicationService);
                        }
                    }
                    finally
                    {
                        enumerator.Dispose();
                    }
                    // Runs only after every service in the list has been processed; an exception
                    // inside the loop skips it.
                    Holder1353.Invoke(transaction);
                }
                catch (Exception)
                {
                    // The exception is passed on to SharedHolder1412 with the transaction and is
                    // not rethrown, so callers see a normal return.
                    SharedHolder1412.Invoke(transaction);
                }
                finally
                {
                    // The transaction is released before the outer finally releases the session,
                    // each only when not null.
                    if (transaction != null)
                    {
                        SingletonHolder595.ReleaseEnumerator(transaction);
                    }
                }
            }
            finally
            {
                if (session != null)
                {
                    SingletonHolder595.ReleaseEnumerator(session);
                }
            }
        }
    }
}
