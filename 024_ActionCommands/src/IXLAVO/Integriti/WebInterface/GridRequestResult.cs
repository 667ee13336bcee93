/*
 * Carries one page of grid output: the page number, the total count and the rows.
 */
namespace IXLAVO.Integriti.WebInterface
{
    using System.Collections;

    /// <summary>
    /// Multi-partite result
    /// </summary>
    public class GridRequestResult
    {
        public int Total;

        public int Page;

        public IEnumerable Result;

        /// <summary>
        /// Leaves Result null and both counts zero.
        /// </summary>
        public GridRequestResult()
        {

        }

        public GridRequestResult(int page, int total, IEnumerable result)
        {
            Page = page;
            Total = total;
            Result = result;
        }
    }
}
