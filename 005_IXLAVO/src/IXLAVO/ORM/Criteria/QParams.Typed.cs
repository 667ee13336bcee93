/*
 * Generic QParams that takes its entity type from T. The builder methods are re-declared with new,
 * so each one delegates to the base and returns this typed instance, and fluent chains keep the
 * QParams<T> type. Because these methods hide rather than override, calls made through a plain
 * QParams reference reach the base methods.
 */
using System.Linq;

namespace IXLAVO.ORM.Criteria
{
    public class QParams<T> : QParams
    {
        public QParams() : base(typeof(T)) { }

        public new QParams<T> Where(FilterExpression filter)
        {
            base.Where(filter);
            return this;
        }

        public new QParams<T> OrderBy(SortExpression sortExpression)
        {
            base.OrderBy(sortExpression);
            return this;
        }

        public new QParams<T> OrderBy(string propertyName, SortOrder sortOrder)
        {
            base.OrderBy(propertyName, sortOrder);
            return this;
        }

        public new QParams<T> Join(string propertyName, FilterExpression onCriteria, string alias)
        {
            base.Join(propertyName, onCriteria, alias);
            return this;
        }

        public new QParams<T> Top(int value)
        {
            base.Top(value);
            return this;
        }
    }
}
