using System;
using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;
using IXLAVO.ORM;

namespace Singletons
{
    /// <summary>
    /// The review thread that Initialize creates and Start starts: each wake-up (a review insert,
    /// or Stop) drains the new reviews through ProcessReview until the monitor is stopped.
    /// </summary>
    public partial class ReviewMonitor
    {
        private void ReviewLoop()
        {
            while (!IsStopped)
            {
                try
                {
                    List<ReviewJoinEntities> reviews;
                    do
                    {
                        using (ISession session = serverConnection.GetSession())
                        using (ICachedAnswerSession cachedSession = serverConnection.CurrentProvider.GetReviewSource())
                            reviews = joinEntityReview.FetchNewReviews(session, cachedSession, 50);
                        foreach (ReviewJoinEntities review in reviews)
                            ProcessReview(review);
                    } while (reviews.Count > 0 && !IsStopped);
                }
                catch (Exception ex)
                {
                    Log.WriteException(LogLevel.Error, ex, "IP transmission review loop");
                }
                reviewSignal.WaitOne();
            }
        }
    }
}
