using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using IXLAVO.Integriti.Common.Licensing;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.LinqProvider;
namespace Singletons
{
    public class ChallengeNotifier : IDisposable , IReviewProcessor
    {
        private DatabaseManager serverConnection;
        private ReviewCacheBase reviewCache;
        private IXLAVO.Util.ThrottledAction m_cachePopulator = new IXLAVO.Util.ThrottledAction(TimeSpan.FromSeconds(1));
        private Random m_random = new Random();
        /// <summary>
        /// The whole list is replaced in one assignment by PopulateCache and never changed in
        /// place, so ProcessReview always reads a complete list, old or new.
        /// </summary>
        private volatile List<(ChallengeDefinition, FilterExpression, FilterExpression)> m_cachedChallenges =
            new List<(ChallengeDefinition, FilterExpression, FilterExpression)>();

        public ChallengeNotifier(DatabaseManager context, ReviewCacheBase cache)
        {
            serverConnection = context;
            reviewCache = cache;

            serverConnection.MessagingServices.MessageReceived += DataChangeMonitor_MessageReceived;

            // Loads the cache once at startup through the throttled action.
            m_cachePopulator.Debounce(() => { PopulateCache(); }, false);
        }

        /// <summary>
        /// Only door reviews with a granted or denied result, a licensed OperatorChallenge feature,
        /// a nonzero door and user, and at least one cached challenge for this direction go on to
        /// the database.
        /// </summary>
        public void ProcessReview(Review review)
        {
            var reviewType = review.Type;
            if (reviewType != ReviewBase.ReviewTypes.UserAccess)
            {
                return;
            }

            //See if we have any challenges configured
            if (!m_cachedChallenges.Any())
                return;

            if (!review.IsAccessGranted &&
                !review.IsAccessDenied)
            {
                return;
            }

            if (!LicenseManager2.Instance.HasFeature(FeatureType.AdvancedAlertFeatures))
                return;

            if (review.GetEntityIdOfType(EntityType.Door) == 0 ||
                review.GetEntityIdOfType(EntityType.User) == 0)
                return;

            var doorDirection = ChallengeDefinition.DecodeDirection(review.Transition);

            // This query is lazy, so it runs again over the same list snapshot in Any() and in the
            // foreach below.
            var filteredList = m_cachedChallenges.Where(x => x.Item1.IsDirectionAccepted(doorDirection));
            if (!filteredList.Any())
                return;

            using (var session = serverConnection.GetSession())
            {
                // Read-uncommitted is used only to load the door and user; nothing is written in
                // this transaction.
                using (var trans = session.BeginTransaction(IsolationLevel.ReadUncommitted))
                {
                    var door = session.GetObject<Door>(review.GetEntityIdOfType(EntityType.Door));
                    var user = session.GetObject<User>(review.GetEntityIdOfType(EntityType.User));
                    // If the door or user no longer exists, no challenge is sent.
                    if (door == null ||
                        user == null)
                        return;

                    var challengeMessage = new OperatorChallengeMessage(Guid.Empty, review.AssociatedReview(),
                        door.CreateLightweightEntityFromEntity(),
                        0, user.CreateLightweightEntityFromEntity(), door.CreateLightweightEntityFromEntity());
                    challengeMessage.Direction = doorDirection;

                    challengeMessage.ChallengeResponseReceived = false;

                    challengeMessage.WasAllowed = review.IsAccessGranted;
                    // This is the same object as challengeMessage. Each matching challenge
                    // overwrites its fields and gets a fresh ChallengeDefinitionUuid before
                    // sending.
                    var challengeMessageClone = challengeMessage;

                    foreach (var challenge in filteredList)
                    {
                        // A challenge applies only when the door matches its door filter and the
                        // user matches its user filter.
                        if (TruthEvaluator.IsMatch(door, challenge.Item2))
                        {
                            if (TruthEvaluator.IsMatch(user, challenge.Item3))
                            {
                                var cdef = challenge.Item1;
                                challengeMessageClone.MessageProfile = cdef.ChallengeMessageProfile();
                                challengeMessageClone.KeywordName = cdef.ApplyToDoorKeywords().Name;

                                challengeMessageClone.RequireOperatorIntervention = cdef.RequireOperatorInterventionOnTimeout();
                                var roi = ShouldChallengeOperator(cdef, challengeMessageClone);
                                challengeMessageClone.RequiresInteraction = roi;

                                // A response timeout is registered for every matching challenge. A
                                // second one with the forced-response timeout is added only when
                                // the operator is challenged.
                                ChallengeTimeoutMonitor.Register(cdef.ChallengeResponseTimeout(),
                                    new ChallengeTimeout(user, door, cdef, cdef.RequireOperatorInterventionOnTimeout(), doorDirection));

                                if (roi)
                                    ChallengeTimeoutMonitor.Register(cdef.GetChallengeForcedOperatorResponseTimeout(),
                                        new ChallengeTimeout(user, door, cdef, cdef.RequireOperatorInterventionOnTimeout(), doorDirection));

                                challengeMessageClone.ChallengeDefinitionUuid = Guid.NewGuid();
                                serverConnection.MessagingServices.BroadcastMessage(challengeMessageClone);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Next(0, n) returns 0 to n - 1, so the operator is challenged with probability p / n. For
        /// example, n = 100 and p = 25 gives about a 25% chance.
        /// </summary>
        private bool ShouldChallengeOperator(ChallengeDefinition challengeDefinition, OperatorChallengeMessage operatorChallengeMessage)
        {
            return (m_random.Next(0, challengeDefinition.RandomSelectionTotal)) < challengeDefinition.RandomSelectionOccurrances;
        }

        private void DataChangeMonitor_MessageReceived(object sender, MessageReceivedEventArgs e)
        {
            var dcm = e.Message as DataChangedMessage;
            // Only changes to ChallengeDefinition rows trigger a reload.
            if (dcm == null || typeof(ChallengeDefinition) != dcm.EntityType)
                return;

            m_cachePopulator.Debounce(() => { PopulateCache(); }, true);
        }

        private void PopulateCache()
        {
            using (var session = serverConnection.GetSession())
            {
                var query = session.CreateLinqQuery<ChallengeDefinition>();
                // Definitions that require intervention but have zero operator probability are
                // left out of the cache.
                var results = query.Where(x => x.RequireOperatorIntervention == ChallengeDefinition.ReqiresOperatorInputOptions.Never || x.RandomSelectionOccurrances > 0).ToList();
                var list = new List<(ChallengeDefinition, FilterExpression, FilterExpression)>();
                foreach (var result in results)
                {
                    try
                    {
                        // Definitions without a usable door filter or user filter are skipped,
                        // because matching needs both.
                        if (result.DoorFilter == null || !result.DoorFilter.HasValue() ||
                            result.UserFilter == null || !result.UserFilter.HasValue())
                            continue;

                        // Any exception here, including from ApplyToDoorKeywords, drops only this
                        // definition. The rest of the list still loads.
                        var KeywordDef = result.ApplyToDoorKeywords();
                        list.Add((result, result.DoorFilter, result.UserFilter));
                    }
                    catch
                    {
                        // ignored
                    }
                }

                m_cachedChallenges = list;
            }
        }

        public void Dispose()
        {
            m_cachePopulator.Dispose();

            serverConnection.MessagingServices.MessageReceived -= DataChangeMonitor_MessageReceived;
        }
    }
}
