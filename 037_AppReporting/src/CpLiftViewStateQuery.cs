/*
 * Tracks which lift floor states one lift view shows and tells listeners when any of them change.
 * InitializeLiftView builds the set of watched keys, one per car and floor pair, and marks each of
 * them as pending. The handler for database change messages adds changed watched identities to the
 * pending set and raises StateChanged. GetStateChanges then empties the pending set and loads the
 * matching LiftFloorState records. Both sets are shared between the message handler and callers,
 * and one lock guards them.
 */
using IXLAVO.Integriti.DbObjects;
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;
using IXLAVO.Integriti.WebInterface;
using IXLAVO.Util;

namespace App.Reporting
{
    public sealed class LiftViewService: ILiftViewServices
    {
        public ILiftViewStateQuery CreateLiftViewQuery()
        {
            return new LiftViewStateQuery();
        }
    }
    public sealed class LiftViewStateQuery: ILiftViewStateQuery
    {
        public event EventHandler StateChanged;

        /// <summary>
        /// The handler is attached on construction, so each instance stays subscribed until Dispose
        /// detaches it.
        /// </summary>
        public LiftViewStateQuery()
        {
            ((BaseDBManager)ServerApplication.Current.DbManager).MessagingServices.MessageReceived += QueryDmMessageReceived;
        }

        public void InitializeLiftView(Guid id)
        {
            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                var liftView = session.GetObject<LiftView>(id);
                var cars = liftView.LiftCars;
                var floors = liftView.LiftFloors;
                var floorIds = floors.Select(f => f.ID);

                lock (_stateChangeLock)
                {
                    queryIdToKeyMap.Clear();
                }

                foreach (var car in cars)
                {
                    // Only floors that the car serves and that are also among the view's floors
                    // get a key; two cars each serving three of the view's floors give six keys.
                    foreach (var floor in car.LiftFloors.Where(f => floorIds.Contains(f.ID)))
                    {
                        // The same string is used as the LiftFloorState ID that GetStateChanges
                        // filters on and is matched against the identities carried by change
                        // messages.
                        var key = $"LiftFloorState:floorId={floor.ID}:carId={car.ID}";
                        lock (_stateChangeLock)
                        {
                            bool entryCreated = queryIdToKeyMap.Add(key);
                            // Marking each key pending makes the next GetStateChanges return the
                            // full initial state.
                            bool change = _stateChanges.Add(key);
                        }
                    }
                }
            }
        }
        public void Dispose()
        {
            ((BaseDBManager)ServerApplication.Current.DbManager).MessagingServices.MessageReceived -= QueryDmMessageReceived;
        }

        public List<LiftFloorState> GetStateChanges()
        {
            List<object> result;
            List<string> typedResult;
            // Copying and clearing under the lock means a change that arrives meanwhile lands in
            // the next call rather than being dropped.
            lock (_stateChangeLock)
            {
                result = _stateChanges.ToList();
                typedResult = _stateChanges.Cast<string>().ToList();
                _stateChanges.Clear();
            }
            // With nothing pending, no database session is opened.
            if (result.Count == 0)
                return new List<LiftFloorState>();

            using (ISession session = ServerApplication.Current.GetDatabaseSession())
            {
                return session.CreateQuery<LiftFloorState>()
                    .Where(Filter.AnyOf("ID", typedResult))
                    .List();
            }
        }

        private void RaiseStateChange()
        {
            var eh = StateChanged;
            // Sender and arguments are null, so listeners learn what changed only by calling
            // GetStateChanges.
            eh?.Invoke(null, null);
        }

        private void QueryDmMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            DataChangedMessage change = e.Message as DataChangedMessage;

            if (change != null)
            {
                if (typeof(LiftFloorState).IsAssignableFrom(change.EntityType))
                {
                    bool raise = false;
                    lock (_stateChangeLock)
                    {
                        // Identities outside the watched set are ignored, so changes to floor
                        // states not in this view raise nothing.
                        if (change.Identities.Any(qy => queryIdToKeyMap.Contains(qy)))
                        {
                            var finalKeys = change.Identities.Where(qy => queryIdToKeyMap.Contains(qy as string)).ToList();
                            if (finalKeys.Count() > 0)
                            {
                                _stateChanges.UnionWith(finalKeys);
                                raise = true;
                            }
                        }
                    }
                    // The event is raised after the lock is released.
                    if (raise)
                        RaiseStateChange();
                }
            }
        }

        private HashSet<string> queryIdToKeyMap = new HashSet<string>();
        private HashSet<object> _stateChanges = new HashSet<object>();
        private object _stateChangeLock = new object();
    }
}
