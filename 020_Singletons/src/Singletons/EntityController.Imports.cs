/*
 * Prepares imported objects before they are persisted. A user gets a site if it has none, and any
 * cards without a site inherit the user's. Its credentials are then imported and the user is
 * saved. A review has its transition, timestamps and type normalised before the provider tracks
 * it. GetSession returns the review source for review types and an operator-bound session for
 * every other type.
 */
using System;
using System.Linq;
using System.Web.Http;
using IXLAVO.Integriti.Common.ImportExport;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;

namespace Singletons
{
    public partial class EntityController : ApiController
    {
        #region *** Private Methods ***

        /// <summary>
        ///     Ensures the user and its card have a site navigation group, then imports the user's credentials and saves the user
        /// </summary>
        /// <param name="session"></param>
        /// <param name="user"></param>
        private void ImportUser(ISession session, User user)
        {
            // The site is set before the card loop so that cards without a site inherit it.
            if (user.Site == null)
            {
                user.Site = NavigationGroup.DummySite<SiteKeyword>(1);
            }

            // A null card collection is treated as empty.
            foreach (Card card in user.Cards ?? Enumerable.Empty<Card>())
            {
                if (card.Site == null)
                {
                    card.Site = user.Site;
                    // Only cards whose site was changed here are saved in this loop.
                    session.Save(card);
                }
            }

            // When credentials clash, the existing credential is kept.
            CredentialImporterBase.ImportUserCredentials(session, user, CredentialClashBehaviour.TakeExistingCredential);

            session.Save(user);
        }

        private void ProcessReview(ISession session, Review review)
        {
            ReviewBase.Transitions reviewState = review.Transition;

            if (reviewState == ReviewBase.Transitions.None)
            {
                review.Transition = ReviewBase.Transitions.ScheduledTask;
            }

            var reviewLocalTime = review.LocalTimeGenerated;
            var ourLocalTime = DateTime.Now;

            // A local time before 2010 or more than a day ahead of the server clock is treated as
            // invalid. It is replaced with the current time, and the UTC time is derived from it.
            if (reviewLocalTime.Year < 2010 || reviewLocalTime > ourLocalTime.AddDays(1))
            {
                review.LocalTimeGenerated = DateTime.Now;


                review.UTCTimeGenerated = review.LocalTimeGenerated.ToUniversalTime();
            }
            else
            {
                // If local minus UTC exceeds 36 hours either way (for example 40 hours), the UTC
                // time is recomputed from the local time.
                TimeSpan offset = review.LocalTimeGenerated - review.UTCTimeGenerated;

                if (Math.Abs(offset.TotalHours) > 36)
                {
                    review.UTCTimeGenerated = review.LocalTimeGenerated.ToUniversalTime();
                }
            }

            // This runs after a None transition has been defaulted, so the type check sees
            // ScheduledTask.
            if (!TransitionMetadataOracle.GetTransitionsFromType(review.Type).Contains(review.Transition))
            {
                review.Type = TransitionMetadataOracle.GetTypeFromTransition(review.Transition);
            }

            // A zero DatabaseID marks a review not yet stored, which is stamped with this server's
            // display ID.
            if (review.DatabaseID == 0)
            {
                review.SourceName = ApiContext.ServerInstance.DisplayID;
            }

            ApiContext.CurrentProvider.TrackReview(review);
        }

        [NonAction]
        private ISession GetSession(Type dbObjectType)
        {
            // Reviews
            if (typeof(ReviewBase).IsAssignableFrom(dbObjectType))
            {
                return ApiContext.CurrentProvider.GetReviewSource();
            }

            return new OperatorSession(ApiContext.GetSession(), Operator);
        }

        #endregion
    }
}
