/*
 * Result shapes for the review grid: a page of records with totals, and the answer to a new-review
 * poll.
 */
namespace IXLAVO.Integriti.WebInterface
{
    public class ReviewDataResult
    {
        /// <summary>
        /// GetReviewData sets this to the snapshot size, lastIndex + 1.
        /// </summary>
        public int RecordsTotal;

        public int Page;

        public int RecordsInPage;

        public int StartIndex;

        public int Length;

        /// <summary>
        /// The filtered entities
        /// </summary>
        public System.Collections.Generic.List<ActionCommands.ReviewRecord> ReviewRecords
            = new System.Collections.Generic.List<ActionCommands.ReviewRecord>();
    }

    /// <summary>
    /// Returned by CheckForNewReviews; true only on the poll that first sees an unseen matching
    /// review.
    /// </summary>
    public class OnReviewInsertedResult
    {
        public bool NewReviewAvailable;

        public OnReviewInsertedResult(bool newReviewAvailable)
        {
            NewReviewAvailable = newReviewAvailable;
        }
    }
}
