/*
 * Counts alerts that are waiting for acknowledgement and alerts that have an unacknowledged alert,
 * optionally limited to a set of group IDs. It also raises AlertChanged whenever a
 * messaging-service alert update reports a state change. The constructor subscribes to the shared
 * MessageReceived event and Dispose unsubscribes, so every instance must be disposed to stop
 * receiving updates. To filter by group, call InitializeGroups before GetSummaryData.
 */
using IXLAVO.Util;
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.ORM;
using IXLAVO.ORM.LinqProvider;
using System.Linq;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.SharedTypes.RPCInterfaces;

namespace App.Reporting
{
    public sealed class AlertSummaryQuery : IAlertChangedQuery
    {
        public event EventHandler<EventArgs<Alert.AlertStates>> AlertChanged;

        /// <summary>
        /// Starts empty, which means no group filter. A null list makes GetSummaryData skip
        /// querying entirely.
        /// </summary>
        private List<long> _groupsIds = new List<long>();

        public AlertSummaryQuery()
        {
            ServerApplication.Current.DbManager.MessagingServices.MessageReceived += MessagingServicesOnMessageReceived;
        }

        private void OnAlertChanged(Alert.AlertStates changedTo)
        {
            var handler = AlertChanged;
            // The sender is always null. Copying the delegate first means a subscriber removed
            // after the null check is not invoked on a null reference.
            handler?.Invoke(null, new EventArgs<Alert.AlertStates>(changedTo));
        }

        public void InitializeGroups(List<long> groupIds)
        {
            // The caller's list is stored by reference, so later changes to it affect every later
            // query.
            _groupsIds = groupIds;
        }

        public AlertSummaryData GetSummaryData()
        {
            var alertData = new AlertSummaryData();

            // With no list, the counts keep whatever values a new AlertSummaryData starts with,
            // and no session is opened.
            if (_groupsIds == null)
                return alertData;

            using (var session = ServerApplication.Current.DbManager.GetSession())
            {
                // An empty list counts alerts across all groups.
                if (_groupsIds.Count == 0)
                {
                    alertData.UnclaimedCount = session.CreateLinqQuery<Alert>()
                        .Where(alert => (int) alert.State == (int) Alert.AlertStates.WaitingForAck).Count();

                    alertData.ClaimedCount = session.CreateLinqQuery<Alert>()
                        .Where(alert => (int) alert.State == (int) Alert.AlertStates.UnacknowledgedAlertExists).Count();
                }
                else
                {

                    // An alert counts once if any of its groups is listed. For example, an alert
                    // in groups 3 and 7 with the list [7] adds one.
                    alertData.UnclaimedCount = session.CreateLinqQuery<Alert>()
                        .Where(alert => (int)alert.State == (int)Alert.AlertStates.WaitingForAck &&
                            (alert.Groups.Any(x => _groupsIds.Contains(x.ID)))).Count();

                    alertData.ClaimedCount = session.CreateLinqQuery<Alert>()
                        .Where(alert => (int)alert.State == (int)Alert.AlertStates.UnacknowledgedAlertExists &&
                        (alert.Groups.Any(x => _groupsIds.Contains(x.ID)))).Count();
                }
            }

            return alertData;
        }

        private void MessagingServicesOnMessageReceived(object sender, MessageReceivedEventArgs e)
        {
            if (!(e.Message is AlertUpdatedMessage update))
                return;
            // Updates without the State flag are ignored, so AlertChanged fires only for reported
            // state changes.
            if (!update.ChangeType.HasFlag(AlertUpdateChangeType.State))
                return;
            OnAlertChanged(update.AlertState);
        }

        #region Disposable Implementation

        public void Dispose()
        {
            ServerApplication.Current.DbManager.MessagingServices.MessageReceived -= MessagingServicesOnMessageReceived;
        }

        #endregion
    }
}
