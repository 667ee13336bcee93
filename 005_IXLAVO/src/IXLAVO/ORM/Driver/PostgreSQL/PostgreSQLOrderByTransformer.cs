/*
 * Turns sort elements into PostgreSQL ORDER BY fragments. A plain property sort becomes "name ASC"
 * or "name DESC". A coalesced sort becomes COALESCE over the listed property names, using the
 * first entry's direction. Cast sorts throw.
 */
using System;
using IXLAVO.ORM.Criteria;

namespace IXLAVO.ORM.Driver.PostgreSQL
{
    public class PostgreSQLOrderByTransformer : ISortElementVisitor
    {
        public PostgreSQLOrderByTransformer()
        {
        }
        #region ISortElementVisitor Members

        object ISortElementVisitor.VisitPropertySort(PropertySort expr)
        {
            return String.Format("{0} {1}", expr.PropertyName, GetSortString(expr.SortOrder));
        }

        object ISortElementVisitor.VisitCoalescedPropertySort(CoalescedPropertySort expr)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (PropertySort ps in expr.CoalescedProperties)
            {
                if (sb.Length > 0)
                {
                    sb.Append(',');
                }
                sb.Append(ps.PropertyName);
            }
            // An empty property list returns null instead of producing an empty "COALESCE()". It
            // also makes sure index 0 exists on the next line.
            if (sb.Length == 0)
                return null;
            return String.Format("COALESCE({0}) {1}", sb, GetSortString(expr.CoalescedProperties[0].SortOrder));
        }
        object ISortElementVisitor.VisitCastPropertySort(CastPropertySort expr)
        {
            throw new NotSupportedException();
        }

        #endregion

        private string GetSortString(SortOrder sortOrder)
        {
            switch (sortOrder)
            {
                case SortOrder.Ascending:
                    return "ASC";
                case SortOrder.Descending:
                    return "DESC";
            }
            // Any other sort order gives an empty direction, so the fragment ends in "name " and
            // the database's default order applies.
            return "";
        }

    }
}
