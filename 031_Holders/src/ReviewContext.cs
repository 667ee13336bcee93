using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace Holders
{
    /// <summary>
    /// One controller review record being translated. Record is a field so that handlers can pass
    /// its parts by reference.
    /// </summary>
    public sealed class ReviewContext
    {
        public REVIEW_T Record;

        /// <summary>
        /// The review's message text, where the controller sent one.
        /// </summary>
        public string Message;

        public ReviewContext(WELLEVIO_REVIEW_T review)
        {
            Record = review.m_content;
        }
    }
}
