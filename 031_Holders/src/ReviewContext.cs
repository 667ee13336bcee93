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

        public ReviewContext(WELLEVIO_REVIEW_T review)
        {
            Record = review.m_content;
        }
    }
}
