using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.SkycommandIntegration.WebApi.Server;
using IXLAVO.ORM;
using IXLAVO.Integriti.ServerCommon;

namespace Singletons
{
    /// <summary>
    /// Manages the review object.
    /// </summary>
    public class ReviewManager : IReviewManager
    {
        /// <summary>
        /// Reviews are tracked and sourced through this cache, not saved to the database directly.
        /// </summary>
        private ReviewCacheBase reviewCache;

        public ReviewManager(ReviewCacheBase cache)
        {
            reviewCache = cache;
        }

        /// <summary>
        /// Save the changes on a review.
        /// </summary>
        public void SaveReview(Review r)
        {
            // Saving hands the review to the cache for tracking; no write happens in this call
            // itself.
            reviewCache.TrackReview(r);
        }

        /// <summary>
        /// Prepare a new session for a review.
        /// </summary>
        public ISession GetReviewSession()
        {
            return reviewCache.GetReviewSource();
        }
    }
}
