using System;
using System.ComponentModel;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Filter;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Criteria;
using DevExpress.Data.Filtering;

namespace App.Grid
{
    /// <summary>
    /// Holds the element type plus optional grid filter, sort, extra filter and display theme; each
    /// constructor sets only the members it takes, leaving the rest null or default.
    /// </summary>
    public class ListQuery
    {
        /// <summary>
        /// This class wraps up the information needed to populate a server list.
        /// </summary>
        /// <param name="type"></param>
        public ListQuery(Type type)
        {
            Type = type;
        }
        public ListQuery(Type type, CriteriaOperator filter) : this(type)
        {
            Filter = filter;
        }

        public ListQuery(Type type, FilterExpression additionalFilter) : this(type)
        {
            AdditionalFilter = additionalFilter;
        }

        /// <summary>
        /// Chains through the filter constructor, so Type, Filter and Sort are all set.
        /// </summary>
        public ListQuery(Type type, CriteriaOperator filter, ListSortDescriptionCollection sort) : this(type, filter)
        {
            Sort = sort;
        }
        

        /// <summary>
        /// Sets AdditionalFilter rather than Filter, unlike the CriteriaOperator overloads.
        /// </summary>
        public ListQuery(Type type, FilterExpression filter, DisplayTheme theme) : this(type)
        {            
            AdditionalFilter = filter;
            Theme = theme;
        }

        public Type Type { get; set; }

        /// <summary> Grid filter conditions </summary>
        public CriteriaOperator Filter { get; set; }

        /// <summary> Grid sort conditions </summary>
        public ListSortDescriptionCollection Sort { get; set; }

        /// <summary> Additional filter </summary>
        public FilterExpression AdditionalFilter { get; set; }

        public DisplayTheme Theme { get; set; }
    }
}
