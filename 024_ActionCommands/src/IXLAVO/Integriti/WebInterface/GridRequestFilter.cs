/*
 * Plain data carriers for a grid request, holding search phrase, per-column filters, sort columns,
 * paging and site scope, for code that builds queries from them.
 */
using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Util;

namespace IXLAVO.Integriti.WebInterface
{
    public class FilterColumn
    {
        public OperatorType OperatorType;

        public string PropertyName;

        public string Value;

        /// <summary>
        /// For filters that take several values; Value covers the single-value case.
        /// </summary>
        public List<string> Values = new List<string>();
    }

    public class SortColumn
    {
        public string Name;

        public bool Descending;
    }

    public class GridRequestFilter
    {
        public string SearchPhrase = "";

        public string TypeName = "";

        public bool UseFilterForAvailableCards;

        public bool FilterToSubSites;

        public List<string> SearchColumns = new List<string>();
        
        public List<SortColumn> SortColumns = new List<SortColumn>();

        /// <summary>
        /// Paging defaults to page 1 with 100 rows per page.
        /// </summary>
        public int Page = 1;

        public int PageSize = 100;

        public string IdToFind = "";

        public string SiteId = "";

        public List<FilterColumn> FilterColumns = new List<FilterColumn>();

        public void GridRequestResult()
        {

        }

        /// <summary>
        /// True as soon as one FilterColumn has been added, whatever its values hold.
        /// </summary>
        public bool HasAnyColumnFilter()
        {
            return FilterColumns.Any();
        }
    }
}
