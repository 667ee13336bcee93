/*
 * Evaluates review triggers: ProcessReview derives a scheduled time for a review and hands both to
 * the inherited trigger evaluation, while the ShouldFire override decides one trigger binding by
 * collecting ids from the guard tour instance and asking ReviewTriggerScheduler whether the
 * trigger applies.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.Common.Scheduler;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.GuardTour;
using IXLAVO.ORM;

namespace Singletons
{
    public class ReviewTriggerRunner : TriggerEvaluatorBase<ReviewTrigger>, IReviewProcessor
    {
        private ReviewCacheBase reviewCache;

        public ReviewTriggerRunner(DatabaseManager databaseManager, ReviewCacheBase reviewCache) : base(databaseManager)
        {
            this.reviewCache = reviewCache;
        }

        public void ProcessReview(Review review)
        {
            DateTimeOffset scheduledTime = InstanceHolder0742.Invoke(review);
            EvaluateTriggers(review, scheduledTime);
        }

        protected override bool ShouldFire(DBObject integritiObject, TriggerBinding2 executor, GuardTourInstance gi)
        {
            HashSet<long> test = SingletonHolder812.Create();
            SingletonHolder0442.Invoke(test, EntityIdProvider.Invoke(TourInstanceAccessor.Invoke(gi)));
            // The "as" cast passes null when the object is not a Review, whereas the explicit
            // ReviewTrigger cast throws InvalidCastException on a mismatch.
            return ReviewTriggerScheduler.IsTriggerApplicable((ReviewTrigger)SharedInstanceHolderG.Invoke(executor), integritiObject as Review, test, Holder083.Invoke(executor));
        }
    }
}
