/*
 * Gathers the parts of a select statement as plain data: output columns with aliases, source
 * tables, joins, filter, sort, group-by list, row limit and a table hint. No SQL text is built
 * here. SQLExpression holds that kind of result, an expression string together with its parameter
 * list.
 */
using System;
using System.Collections.Generic;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.Query;

namespace IXLAVO.ORM.Query
{

    /// <summary>
    /// Represents a query to be executed against a database
    /// </summary>
    public class SelectQuery
    {
        List<SelectColumn> m_SelectColumns          = new List<SelectColumn>();
        FilterExpression m_Filter;
        SortExpression m_Sort;
        Int32 m_MaxResults;
        String tableHint;

        /// <summary>
        /// Unlike the other lists, m_GroupBy starts null and stays null until a caller assigns one.
        /// </summary>
        List<String> m_GroupBy;

        private readonly List<String>           m_Tables = new List<string>();
        private readonly List<JoinParameters>   m_Joins  = new List<JoinParameters>();
        
        public IList<SelectColumn> Columns
        {
            // Columns is a read-only view, so AddColumn is the only way to add select columns,
            // whereas Tables and Joins return the live lists for callers to change directly.
            get { return m_SelectColumns.AsReadOnly(); }
        }

        public List<String> Tables
        {
            get { return m_Tables; }
        }

        public List<JoinParameters> Joins
        {
            get { return m_Joins; }
        }

        public FilterExpression FilterExpression
        {
            get { return m_Filter; }
            set { m_Filter = value; }
        }

        public SortExpression SortExpression
        {
            get { return m_Sort; }
            set { m_Sort = value; }
        }

        public Int32 MaxResults
        {
            get { return m_MaxResults; }
            set { m_MaxResults = value; }
        }

        public String TableHint
        {
            get { return tableHint; }
            set { tableHint = value; }
        }

        public List<string> GroupBy
        {
            get
            {
                return m_GroupBy;
            }
            set
            {
                m_GroupBy = value;
            }
        }

        public SelectQuery()
        {

        }

        public void AddColumn(String columnName)
        {
            // Example: "orders.id" gets the alias "orders_id", so the alias contains no dot; a
            // name without a dot serves as its own alias.
            string alias = columnName.Replace('.', '_');
            m_SelectColumns.Add(new SelectColumn(columnName, alias));
        }

        public void AddColumn(String columnName, String alias)
        {
            m_SelectColumns.Add(new SelectColumn(columnName, alias));
        }
    }

    public class SQLExpression
    {
        private readonly String                 m_Expression;
        private readonly List<QueryParameter>   m_QueryParameters;

        public SQLExpression(String expression, List<QueryParameter> queryParameters)
        {
            m_Expression = expression;
            // The list is stored as passed and not copied, so later changes the caller makes to it
            // show through QueryParameters.
            m_QueryParameters = queryParameters;
        }

        public String Expression
        {
            get { return m_Expression; }
        }

        public List<QueryParameter> QueryParameters
        {
            get { return m_QueryParameters; }
        }
    }

}
