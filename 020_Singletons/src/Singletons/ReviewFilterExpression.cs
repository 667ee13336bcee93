using System;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace Singletons
{
    /// <summary>
    /// The review cursor's classification filter (ReviewPageCache.ResumePage): the property
    /// combined with the flags by the named bit operator is non-zero. The ORM has no bit operator,
    /// and a review carries one classification, so it is asked as "is any of the set flags".
    /// </summary>
    internal static class ReviewFilterExpression
    {
        internal static FilterExpression NonZero(string propertyName, string bitOperator, ReviewBase.ClassificationFlags flags)
        {
            return Filter.AnyOf(propertyName, Enum.GetValues(typeof(ReviewBase.ClassificationFlags)).Cast<ReviewBase.ClassificationFlags>()
                .Where(flag => flag != 0 && (flags & flag) == flag).Distinct().ToList());
        }
    }
}
