/*
 * Defines a one-method contract that consumes a Review and returns nothing.
 */
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    public interface IReviewProcessor
    {
        void ProcessReview(IXLAVO.Integriti.DbObjects.Review review);
    }
}
