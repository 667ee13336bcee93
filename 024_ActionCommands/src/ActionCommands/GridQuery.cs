/*
 * Serves one page of a server-side data grid for the object type named in a GridRequestFilter. The
 * constructor resolves the type's metadata, the searchable columns and the sort order. LoadIds
 * then applies the site partition filter, the column or search-phrase filters and an optional
 * available-card filter, and keeps every matching Id in sorted order. GetPage uses that Id list
 * alone to pick and clamp the page number, and FetchRows loads full objects only for the Ids in
 * that window. TotalCount, GetPage and FetchRows all read the Id list, so calling them before
 * LoadIds fails on a null list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.WebInterface;
using IXLAVO.ORM;
using IXLAVO.ORM.Criteria;

namespace ActionCommands
{
    public class GridQuery
    {
        /// <summary>
        /// Gets the collection of Searchable Colums Used for this filter
        /// </summary>
        public List<string> SearchColumns { get; private set; }

        /// <summary>
        /// Gets the TypeInfo of the type being searched
        /// </summary>
        public DBObjectTypeInfo TypeInfo { get; private set; }
        
        /// <summary>
        /// Collection of Ids to load, this is loaded by LoadIds and then the objects are loaded
        /// on demand based on a search and window
        /// </summary>
        private IList m_idList;

        /// <summary>
        /// Gets the count of items once this filter is executed
        /// </summary>
        public int TotalCount
        {
            // Counts the Ids found by the last LoadIds call, which are all matching rows and not
            // just the rows of the current page.
            get { return m_idList.Count; }
        }

        private readonly GridRequestFilter m_filter;
        /// <summary>
        /// Built once from the request's SortColumns, kept in request order, and used by both
        /// LoadIds and FetchRows so the Id list and each page share one ordering.
        /// </summary>
        private readonly List<PropertySort> m_sortProperties = new List<PropertySort>();

        public GridQuery(GridRequestFilter request)
        {
            m_filter = request;
            // Resolved first because the searchable-column and sort set-up below look up property
            // descriptors through it.
            TypeInfo = DBObjectTypeInfo.Get(m_filter.TypeName);
            CreateSearchableColumnList();
            CreateSortParams();
        }

        private FilterExpression CreateFilterExpression()
        {
            // Column filters take precedence: when any are present the search phrase is ignored
            // entirely, and with neither the method returns null so LoadIds adds no grid filter.
            if (m_filter.HasAnyColumnFilter())
            {
                List<FilterExpression> filters = new List<FilterExpression>();


                // Each column adds at most one expression; properties whose type matches none of
                // the branches below add nothing.
                foreach (var column in m_filter.FilterColumns)
                {
                    var propDesc = TypeInfo.GetPropertyDescriptor(column.PropertyName);
                    // Column names that are not properties of the type are skipped rather than
                    // failing the query.
                    if (propDesc == null)
                        continue;

                    var propType = propDesc.PropertyType;

                    var propName = column.PropertyName;

                    // Reference properties are compared through their Id, so a filter on a
                    // property named Site becomes a comparison on Site.Id against the supplied
                    // value.
                    if (typeof(EntityState).IsAssignableFrom(propType))
                    {
                        propName += ".Id";
                        filters.Add(new PropertyExpression(propName, column.OperatorType, column.Value));
                    }
                    else if (typeof(AbstractIntegritiObject).IsAssignableFrom(propType) || typeof(SiteKeyword).IsAssignableFrom(propType) || typeof(Actor).IsAssignableFrom(propType))
                    {
                        propName += ".Id";
                        filters.Add(new PropertyExpression(propName, column.OperatorType, column.Value));
                    }
                    else if (DatePartPropertyExpression.IsValidDatePart(column.OperatorType, propType))
                    {
                        // Only the year part of the date is compared.
                        filters.Add(new DatePartPropertyExpression(DatePartType.Year, propName, column.OperatorType, column.Value));
                    }
                    else if (propType.IsEnum)
                    {
                        // Values that don't name a member of the enum (a case-sensitive match) are
                        // dropped; if none remain, the column adds no filter at all.
                        List<object> enums = new List<object>();
                        foreach (var enumFilter in column.Values)
                        {
                            if (Enum.IsDefined(propType, enumFilter))
                            {
                                enums.Add(Enum.Parse(propType, enumFilter));
                            }
                        }

                        if (enums.Count > 0)
                        {
                            filters.Add(Filter.AnyOf(propName, enums));
                        }
                    }
                    else if (propType.IsPrimitive || propType == typeof(string))
                    {
                        // AnyOf uses the whole Values list; every other operator uses the single
                        // Value.
                        if (column.OperatorType == OperatorType.AnyOf)
                        {
                            filters.Add(Filter.AnyOf(propName, column.Values));
                        }
                        else
                        {
                            filters.Add(new PropertyExpression(propName, column.OperatorType, column.Value));
                        }
                    }
                }

                // The column expressions are combined with AND, so a row must satisfy every one of
                // them.
                return Filter.And(filters);
            }
            else if (string.IsNullOrWhiteSpace(m_filter.SearchPhrase))
            {
                return null;
            }
            else
            {
                // The search columns are rebuilt here by the same type rules as
                // CreateSearchableColumnList, replacing the list set by the constructor.
                SearchColumns = new List<string>();
                foreach (var columnName in m_filter.SearchColumns)
                {
                    var columnDescriptor = TypeInfo.GetPropertyDescriptor(columnName);
                    if (columnDescriptor != null)
                    {
                        var columnType = columnDescriptor.PropertyType;

                        if (columnType == typeof(string))
                        {
                            SearchColumns.Add(columnName);
                        }
                        else if (typeof(EntityState).IsAssignableFrom(columnType))
                        {
                            SearchColumns.Add(columnName + ".Id");
                        }
                        else if (typeof(AbstractIntegritiObject).IsAssignableFrom(columnType))
                        {
                            SearchColumns.Add(columnName + ".Id");
                        }
                    }
                }

                // With no usable column the phrase is matched against Id, so the search still has
                // one expression to OR.
                if (SearchColumns.Count == 0)
                    SearchColumns.Add("Id");

                // A row matches when any search column contains the phrase, e.g. phrase "door"
                // over Name and Description gives Contains(Name) OR Contains(Description).
                return Filter.Or(SearchColumns.Select(n => CreateSearchablePropertyExpression(n)));
            }
        }


        /// <summary>
        /// Gets a list of searchable columns for this Filter based on DBObject Attributes
        /// </summary>
        private void CreateSearchableColumnList()
        {
            // String columns are searched directly, entity-state and object references through
            // their Id, and columns of any other type or unknown name are left out.
            SearchColumns = new List<string>();

            foreach (var columnName in m_filter.SearchColumns)
            {
                var columnDescriptor = TypeInfo.GetPropertyDescriptor(columnName);
                if (columnDescriptor != null)
                {
                    var columnType = columnDescriptor.PropertyType;

                    if (columnType == typeof(string))
                    {
                        SearchColumns.Add(columnName);
                    }
                    else if (typeof(EntityState).IsAssignableFrom(columnType))
                    {
                        SearchColumns.Add(columnName + ".Id");
                    }
                    else if (typeof(AbstractIntegritiObject).IsAssignableFrom(columnType))
                    {
                        SearchColumns.Add(columnName + ".Id");
                    }
                }
            }
        }

        /// <summary>
        /// Convert the sort order into Typed PropertySorts
        /// </summary>
        private void CreateSortParams()
        {
            // Descending maps to SortOrder.Descending and anything else to Ascending; the column
            // names are used as given.
            foreach (var requestSort in m_filter.SortColumns)
                m_sortProperties.Add(new PropertySort(requestSort.Name, requestSort.Descending ? SortOrder.Descending : SortOrder.Ascending));
        }


        public void LoadIds(ISession session)
        {
            List<FilterExpression> filterList = new List<FilterExpression>();

            // Built from SiteId and FilterToSubSites; a null result adds no site restriction.
            FilterExpression subSiteFilter = WebHelpers.BuildPartitionFilter(session, m_filter.SiteId, m_filter.FilterToSubSites);
            if (subSiteFilter != null)
            {
                filterList.Add(subSiteFilter);
            }

            FilterExpression gridFilter = CreateFilterExpression();
            if (gridFilter != null)
            {
                filterList.Add(gridFilter);
            }

            // Limits results to credentials whose State is one of the active states and whose User
            // is unset.
            if (m_filter.UseFilterForAvailableCards)
            {
                filterList.Add(Filter.AnyOf(nameof(CredentialBase.State), CredentialBase.ActiveCredentialStates));
                filterList.Add(Filter.IsNull(nameof(CredentialBase.User)));
            }

            // Every entry in filterList must hold; only Id is projected, and the sort fixes each
            // Id's position for paging.
            m_idList = session.CreateQuery(TypeInfo.Type).Where(Filter.And(filterList)).OrderBy(new SortExpression(m_sortProperties)).Project("Id");
        }

        /// <summary>
        /// This function loads the items page 
        /// </summary>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public virtual IList FetchRows(ISession session, int index, int count)// index = skip count = take
        {
            // Takes the Ids at positions index to index+count-1 of the sorted list and loads those
            // objects; the sort is applied again because the query selects by Id set, not by list
            // position.
            return session.CreateQuery(TypeInfo.Type).Where(Filter.AnyOf("Id", m_idList.OfType<object>().Skip(index).Take(count))).OrderBy(new SortExpression(m_sortProperties)).List();
        }

        public GridRequestResult GetPage(ISession session)
        {
            int page = m_filter.Page;
            int pageSize = m_filter.PageSize;

            if (!String.IsNullOrEmpty(m_filter.IdToFind))
            {
                // IdToFind arrives as text and is converted to the primary key's type so IndexOf
                // can match the stored key values; text that can't be converted throws.
                object idToFind = Convert.ChangeType(m_filter.IdToFind, TypeInfo.ORMTypeInfo.PrimaryKey.TargetType);
                int indexToFind = m_idList.IndexOf(idToFind);
                if (indexToFind != -1)
                {
                    // Pages are 1-based: an Id at index 23 with page size 10 gives floor(2.3)+1 =
                    // page 3. An Id not in the list leaves the requested page unchanged.
                    page = (int)Math.Floor((double)indexToFind / (double)pageSize) + 1;
                }
            }

            // A page past the end is pulled back to the last page, e.g. 25 rows at size 10 give 3
            // pages, so page 5 becomes 3; with no rows it becomes page 1.
            int pages = (int)Math.Ceiling((double)TotalCount / (double)pageSize);
            if (page > pages)
            {
                page = pages == 0 ? 1 : pages;
            }

            // Converts the 1-based page into the number of Ids to skip, e.g. page 3 at size 10
            // skips 20.
            int index = ((page - 1) * pageSize);

            var items = FetchRows(session, index, pageSize);

            // Page holds the page actually served, which may differ from the one requested.
            return new GridRequestResult() { Page = page, Total = TotalCount, Result = items };
        }

        private PropertyExpression CreateSearchablePropertyExpression(string propertyName)
        {
            return Filter.Contains(propertyName, m_filter.SearchPhrase);
        }
    }

}
