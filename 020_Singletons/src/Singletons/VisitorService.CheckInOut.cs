/*
 * Runs visitor check-in, check-out and timed cleanup for the visitor service, working through ORM
 * sessions from Connection. CheckOutVisitors and CheckInVisitors both walk every visitor
 * management configuration that has an auto-checkout door and pass each matching door ID with the
 * configuration ID to a per-door callback. IsTransitionAllowed maps a door access transition onto
 * a configured door direction. HandleRequest wraps ProcessInternal so failures come back as a
 * reply object. UpdateVisitorCounts deletes visits whose checkout is older than their
 * configuration's keep period, then deletes visitors left with no visits.
 */
using System.Linq;
using Singletons;

namespace Singletons {
    public partial class VisitorService {
        public void CheckOutVisitors() {
            // Each door ID is passed to RegisterDoorEntry together with the ID of the
            // configuration that named it.
            ForEachAutoCheckoutDoor(new System.Action<long, System.Guid>(RegisterDoorEntry));
        }

        public void CheckInVisitors() {
            // Same walk as check-out, but each door and configuration ID pair goes to
            // IsDoorRegistered.
            ForEachAutoCheckoutDoor(new System.Action<long, System.Guid>(IsDoorRegistered));
        }

        private void ForEachAutoCheckoutDoor(System.Action<long, System.Guid> doorAction) {
            // The session stays open for the whole loop because the door query below is enumerated
            // lazily inside it.
            using (IXLAVO.ORM.ISession session = Connection.GetSession()) {
                foreach (var config in session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration>().ToList()) {
                    // Configurations without an auto-checkout door are skipped, which also avoids
                    // reading ID from a null reference.
                    if (config.AutoCheckoutDoor == null) continue;

                    var doors =
                        from door in session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.Door>()
                        where door.ID == config.AutoCheckoutDoor.ID
                        select door;
                    using (var iter = doors.GetEnumerator()) {
                        while (iter.MoveNext()) {
                            var door = iter.Current;
                            // The callback receives the door's ID and the configuration's ID, not
                            // the door object.
                            doorAction(door.ID, config.ID);
                        }
                    }
                }
            }
        }

        private bool IsTransitionAllowed(IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration.DoorDirection direction, IXLAVO.Integriti.DbObjects.ReviewBase.Transitions transition) {
            // Door-open-intruder, secondary-authorisation and two-person-authorisation transitions
            // count alongside Access_Granted as entries or exits.
            bool isOtherEntry = transition == IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.Door_Open_Intruder_Entry || transition == IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.Secondary_Authorisation_Entry || transition == IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.Two_Person_Authorisation_Entry;
            bool isOtherExit = transition == IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.Door_Open_Intruder_Exit || transition == IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.Secondary_Authorisation_Exit || transition == IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.Two_Person_Authorisation_Exit;
            bool isEntry = (transition == IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.Access_Granted_Entry || isOtherEntry);
            bool isExit = (transition == IXLAVO.Integriti.DbObjects.ReviewBase.Transitions.Access_Granted_Exit || isOtherExit);
            // For example, direction In with Access_Granted_Exit gives false, while InOut accepts
            // it; any other direction value returns false.
            switch (direction) {
                case IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration.DoorDirection.InOut:
                    return (isEntry || isExit);
                case IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration.DoorDirection.In:
                    return isEntry;
                case IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration.DoorDirection.Out:
                    return isExit;
                default:
                    return false;
            }
        }

        private void RaiseStatusChanged() {
            // Copying the delegate to a local means the null check and the call use the same
            // handler; it is raised with null sender and arguments.
            var handler = this.statusChanged;
            if (!(handler == null)) handler(null, null);
        }

        public IXLAVO.Integriti.DbObjects.Messages.VisitorManagementReply HandleRequest(string request) {
            // Success starts false, so an exception from ProcessInternal leaves it false and fills
            // ErrorMessage instead of propagating.
            var response = new IXLAVO.Integriti.DbObjects.Messages.VisitorManagementReply {
                Success = false
            };
            try {
                this.ProcessInternal(request);
                response.Success = true;
            }
            catch (System.Exception ex) {
                IXLAVO.Logging.Log.WriteException(IXLAVO.Logging.LogLevel.Error, ex, "Exception processing visitor management request.");
                response.ErrorMessage = ex.Message;
            }
            return response;
        }

        private void UpdateVisitorCounts(object state) {
            using (var log = new IXLAVO.Logging.AutoLog(IXLAVO.Logging.LogLevel.Performance, "Performing auto checkout")) {
                using (var session = Connection.GetSession()) {
                    try {
                        // Only configurations that keep visitors for a set time are used for
                        // cleanup.
                        var checkoutDestinations = session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration>().Where(vm => vm.KeepVisitor == IXLAVO.Integriti.DbObjects.VisitorManagementConfiguration.VisitorPersistor.PersistForTime);
                        // Every selected visit must have a checkout time, combined below with an
                        // OR over per-configuration cutoffs.
                        IXLAVO.ORM.Criteria.AggregateExpression filter = IXLAVO.ORM.Filter.And(new IXLAVO.ORM.Criteria.FilterExpression[] { IXLAVO.ORM.Filter.IsNotNull("CheckOutTime") });
                        var destinations = new System.Collections.Generic.List<IXLAVO.ORM.Criteria.AggregateExpression>();

                        foreach (var destination in checkoutDestinations) {
                            var duration = new System.TimeSpan(destination.KeepVisitorDurationDays, 0, 0, 0);
                            var time = System.DateTime.Now;
                            // With KeepVisitorDurationDays 7 and now at noon on the 10th, the
                            // cutoff is noon on the 3rd; visits under that configuration checked
                            // out before it match.
                            var checkoutTime = time.Subtract(duration);
                            destinations.Add(IXLAVO.ORM.Filter.And(new IXLAVO.ORM.Criteria.FilterExpression[] { IXLAVO.ORM.Filter.Equal("AssociatedVisitConfiguration", destination.ID), IXLAVO.ORM.Filter.Less("CheckOutTime", new System.DateTimeOffset(checkoutTime)) }));
                        }

                        var query = session.CreateQuery<IXLAVO.Integriti.DbObjects.VisitorManagerVisit>(IXLAVO.ORM.Filter.And(new IXLAVO.ORM.Criteria.FilterExpression[] { filter, IXLAVO.ORM.Filter.Or(destinations) }), null).List();

                        var visitCount = 0;
                        var visits = query.ToList();
                        var visitors = visits.Select(v => v.Visitor).Distinct();
                        visits.ForEach(v => session.Delete(v));
                        // Collects IDs of the affected visitors that still have a visit after the
                        // deletions above.
                        var remaining = session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.VisitorManagerVisit>().Where(v => visitors.Contains(v.Visitor)).Select(v => v.Visitor).Select(u => u.ID).ToHashSet();

                        foreach (var visitor in visitors) {
                            // A visitor with any remaining visit is kept; only visitors with none
                            // are deleted and counted in visitCount.
                            if (remaining.Contains(visitor.ID)) continue;

                            visitCount++;
                            session.Delete(visitor);
                        }

                        // Reports the number of visits removed and the number of visitors removed.
                        log.AppendToMessage(string.Format("Performed Auto Checkout {0} for {1} visitors.", visits.Count, visitCount));
                    } catch (System.Exception ex) {
                        log.AppendToMessage(" {0}", -1);
                        log.AppendToMessage(string.Format("Performing Auto CheckoutFailed {0}", ex.Message));
                    }
                }
            }
        }
    }
}
