namespace IXLAVO.Integriti.WebInterface
{
    /// <summary>
    /// Grid arguments
    /// </summary>
    public class ReviewFetchParms
    {
        /// <summary>
        /// The starting point for the dataset to retrieve
        /// </summary>
        public int Start;

        /// <summary>
        /// Number of elements that the caller wants to be returned.
        /// </summary>
        public int Length;

        /// <summary>
        /// Page is 1-based. Page 1 with Start 0 and IncludeLatest makes ReviewCache reload its ID
        /// list.
        /// </summary>
        public int Page;

        public int PageSize;

        public bool IncludeLatest;
    }
}
