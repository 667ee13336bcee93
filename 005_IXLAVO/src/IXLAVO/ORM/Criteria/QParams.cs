using App.Persistence;
using IXLAVO.ORM.Engine;
using IXLAVO.Util;
using System;
using System.Collections.Generic;

namespace IXLAVO.ORM.Criteria
{
    /// <summary>
    /// Main entry point for querying. Used to create the 
    /// query to execute against the EntityEngine
    /// </summary>
    public class QParams
    {
        public QParams(Type type) : this(type.Name)
        {
        }

        /// <summary>
        /// Each dotted segment is kept separately with no record of its position or parent.
        /// </summary>
        HashSet<string> namedTypeSegments = new HashSet<string>();

        public QParams(string typeName)
        {
            this.TypeName = typeName;
            this.SortExpression = new SortExpression();
            this.Joins = new List<JoinCriteria>();
        }

        public string TypeName
        {
            get;
            private set;
        }

        public FilterExpression Filter
        {
            get;
            private set;
        }

        public SortExpression SortExpression
        {
            get;
            private set;
        }

        public List<JoinCriteria> Joins
        {
            get;
            private set;
        }

        /// <summary>
        /// Stays 0 until Top is called.
        /// </summary>
        public int MaxRecords
        {
            get;
            private set;
        }

        public string TableHint
        {
            get;
            private set;
        }

        /// <summary>
        /// Stays null until GroupBy is called.
        /// </summary>
        public string[] GroupColumns
        {
            get;
            private set;
        }

        /// <summary>
        /// Indicate that the qparams handles properties with the given name.
        /// Can be a nested property and will be broken into its constituent parts.
        /// </summary>
        /// <param name="propertyName"></param>
        internal void AddTypeSegments(string propertyName)
        {
            foreach (string propertyAlias in propertyName.Split('.'))
                this.namedTypeSegments.Add(propertyAlias);                
        }

        /// <summary>
        /// Whether or not the given property is "known" to this query
        /// </summary>
        /// <param name="mapping"></param>
        /// <returns></returns>
        internal bool IsPropertyIncluded(AssociationPropertyMapping mapping)
        {
            return this.namedTypeSegments.Contains(mapping.PropertyName);            
        }

        /// <summary>
        /// Sets the criteria for the query
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public QParams Where(FilterExpression filter)
        {
            this.Filter = filter;
            return this;
        }

        /// <summary>
        /// Adds the criteria for the query (AND'd together) if the filter is not null
        /// </summary>
        /// <param name="filter"></param>
        /// <returns></returns>
        public QParams WhereAnd(FilterExpression filter)
        {
            if (this.Filter != filter)
            {
                this.Filter = global::IXLAVO.ORM.Filter.AndIfNotEmpty(this.Filter, filter);
            }
            return this;
        }

        /// <summary>
        /// Sets the order for the query
        /// </summary>
        /// <param name="sortExpression"></param>
        /// <returns></returns>
        public QParams OrderBy(SortExpression sortExpression)
        {
            this.SortExpression = sortExpression;
            return this;
        }

        /// <summary>
        /// Adds the property and sort order to the order of the query
        /// </summary>
        /// <param name="propertyName"></param>
        /// <param name="sortOrder"></param>
        /// <returns></returns>
        public QParams OrderBy(string propertyName, SortOrder sortOrder)
        {
            this.SortExpression.Add(propertyName, sortOrder);
            return this;
        }


        /// <summary>
        /// Join another entity table to the query based up on a particular property
        /// </summary>
        /// <param name="propertyName"></param>
        /// <returns></returns>
        public QParams Join(string propertyName, FilterExpression onCriteria, string alias)
        {
            this.Joins.Add(new JoinCriteria(propertyName, onCriteria, alias));
            return this;
        }

        /// <summary>
        /// Select the top given number of records
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public QParams Top(int value)
        {
            this.MaxRecords = value;
            return this;
        }

        /// <summary>
        /// Group the query by the given properties
        /// </summary>
        /// <param name="groupColumns"></param>
        /// <returns></returns>
        public QParams GroupBy(params string[] groupColumns)
        {
            this.GroupColumns = groupColumns;
            return this;
        }

        /// <summary>
        /// Apply a table hint (abstract to the DBMS) with the query
        /// </summary>
        /// <param name="tableHint"></param>
        /// <returns></returns>
        public QParams With(string tableHint)
        {
            this.TableHint = tableHint;
            return this;
        }

        /// <summary>
        /// For debugging aide, the type of the entity that is
        /// being queried
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return $"{nameof(QParams)}<{TypeName}>";
        }
    }
}
