/*
 * Decides whether a Review matches an optional id list and an optional filter. Ids are checked
 * against EntityCache2 first, and a filter with a value then decides the result alone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Criteria;

namespace Singletons
{
    public static class ReviewMatching
    {
        public static bool MatchesReview(Review benchmarker, FilterExpression filterExpression, IEnumerable<long> ids)

        {
            var idExists = false;
            if (ids != null)
            {
                if (ids.Any())
                {
                    // Candidates are IDs of non-null entities plus Object_1 and Object_2 when they
                    // hold Guids.
                    var items = benchmarker.Entities.Where(x => x != null).Select(x => x.ID).Cast<object>().ToList();
                    items.AddRange(new object[] { benchmarker.Object_1, benchmarker.Object_2 }.OfType<Guid>()
                        .Cast<object>());
                    foreach (var id in ids)
                    {
                        if (EntityCache2.Instance.ContainsAny(id, benchmarker, items))
                        {
                            idExists = true;
                        }
                        else
                        {
                            // Every id must pass; the first miss returns false without checking
                            // the filter.
                            return false;
                        }
                    }
                }
            }

            if (filterExpression != null)
            {
                if (filterExpression.HasValue())
                {
                    return TruthEvaluator.IsMatch(benchmarker, filterExpression);
                }
            }
            // Reached only without a usable filter: null or empty ids give false.
            return idExists;
        }
    }
}
