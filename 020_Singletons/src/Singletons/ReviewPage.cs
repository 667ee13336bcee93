using System.Collections.Generic;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    /// <summary>
    /// One page of reviews that the smart phone XML service hands out for a cursor
    /// (ReviewPageCache.LoadPage/ResumePage), or the cursor's result text alone.
    /// </summary>
    public class ReviewPage
    {
        public ReviewPage()
        {
            Reviews = new List<Review>();
        }

        public ReviewPage(List<Review> reviews)
        {
            Reviews = reviews;
        }

        public long Cursor { get; set; }

        public string Result { get; set; }

        public List<Review> Reviews { get; set; }
    }
}
