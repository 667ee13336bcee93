/*
 * Keeps a cached list of alert definitions whose source is a review alert source config and fires
 * the matching ones for each processed review. The constructor subscribes to the source's
 * messenger and schedules an initial refresh through the throttled action; a data-changed message
 * about AlertDefinition schedules another. A refresh loads the definitions, keeps the
 * review-sourced ones, hands them to AlertDetailFactory and then swaps the list reference.
 * Disposal cancels the throttled action and unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using IXLAVO.ORM;

using IXLAVO.Integriti.DbObjects.Alert;
using IXLAVO.Util;

namespace Singletons
{
    public class ReviewAlertRefresher : AlertHandlerBase, IReviewProcessor
    {
        private readonly ThrottledAction refreshAction = new ThrottledAction(TimeSpan.FromSeconds(1));

        /// <summary>
        /// Only ever replaced by assignment, never changed in place, so ProcessReview on another
        /// thread sees either the old list or the new one.
        /// </summary>
        private volatile List<AlertDefinition> reviewAlerts = new List<AlertDefinition>();

        public ReviewAlertRefresher(DatabaseManager databaseManager, ReviewCacheBase reviewCache) 
            : base(databaseManager)
        {
            SharedHolder83.Subscribe(InstanceHolder1336.GetMessenger(Source), OnMessageReceived);
            DefaultHolder003.Trigger(refreshAction, OnInitialRefresh, false);
        }

        public void ProcessReview(IXLAVO.Integriti.DbObjects.Review review)
        {
            // The list reference is captured here, so Any and the foreach both enumerate the same
            // list even if a refresh swaps the field between them.
            var matchingAlerts = reviewAlerts
                .Where(definition => VersionGate.GetSource(definition) is ReviewAlertSourceConfig config && AlertDetailFactory.IsAlertSourceMatch(config, review))
                ;

            if (!matchingAlerts.Any())
                return;

            // A session is opened only when at least one definition matches.
            using var db = InstanceHolder0618.OpenSession(Source);

            foreach (var definition in matchingAlerts)
            {
                var alert = definition;
                var joinEntities = db.GetObject<IXLAVO.Integriti.DbObjects.ReviewJoinEntities>(DualHolder134.GetId(review));

                // Each trigger runs through RetryRunner with 5 as its count argument; the join
                // entities are loaded once per definition, outside the retried action.
                RetryRunner.Run(ResourceStrings.FromMilliseconds(269307), () =>
                {
                    ProcessTrigger(alert, SharedHolder08.CreateContext(joinEntities, null, null));
                }, 5);
            }

        }

        private void OnMessageReceived(object sender, MessageReceivedEventArgs args)
        {
            // Messages that are not a DataChangedMessage for the AlertDefinition type are ignored.
            if (!(SingletonHolder1395.GetMessage(args) is DataChangedMessage message && StateHolder071.AreEqual(InstanceHolder1017.GetValue(typeof(AlertDefinition).TypeHandle), Holder91.GetTypeHandle(message))))
            {
                return;
            }

            DefaultHolder003.Trigger(refreshAction, OnAlertDefinitionsChanged, true);
        }

        private void RefreshAlerts()
        {
            var session = InstanceHolder0618.OpenSession(Source);

            try
            {
                var allAlerts = SelfHolder071.Filter(session.CreateQuery<AlertDefinition>(), LiftHolder16.Equal(ResourceStrings.FromMilliseconds(18552), true)).ToList();

                var filteredAlerts = allAlerts.Where(definition => VersionGate.GetSource(definition) is ReviewAlertSourceConfig).ToList();
                AlertDetailFactory.RefreshAlertDefinitions(filteredAlerts);
                // Assigned after RefreshAlertDefinitions so ProcessReview cannot use the new list
                // before the factory has been given it.
                reviewAlerts = filteredAlerts;
            }
            finally
            {
                // The session is disposed even when the query or the factory call throws.
                session?.Dispose();
            }
        }
        #region Disposable
        protected override void DisposeManaged()
        {
            LiftHolder15.Cancel(refreshAction);
            SelfInstanceHolder107.Unsubscribe(InstanceHolder1336.GetMessenger(Source), OnMessageReceived);
            base.DisposeManaged();
        }
        #endregion

        private void OnAlertDefinitionsChanged()
        {
            RefreshAlerts();
        }

        private void OnInitialRefresh()
        {
            RefreshAlerts();
        }
    }
}
