using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM.Criteria;

namespace App.Schematics
{
    /// <summary>
    /// Filters an already loaded list by a criteria expression, as a query would, so
    /// <c>ListAll&lt;T&gt;()?.Where(criteria)?.List()</c> reads like the query form.
    /// </summary>
    public static class FilterListExtensions
    {
        public static IEnumerable<T> Where<T>(this IEnumerable<T> items, FilterExpression filter)
        {
            return items.Where(item => TruthEvaluator.IsMatch(item, filter));
        }

        public static List<T> List<T>(this IEnumerable<T> items)
        {
            return items.ToList();
        }
    }
}
