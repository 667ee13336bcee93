/*
 * Stores reviews and supplies the session used for review data.
 */
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Server
{
    public interface IReviewManager
    {
        void SaveReview(Review r);

        ISession GetReviewSession();
    }
}
