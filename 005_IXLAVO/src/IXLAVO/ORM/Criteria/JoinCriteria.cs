using IXLAVO.ORM.Query;

namespace IXLAVO.ORM.Criteria
{
    /// <summary>
    /// Represents criteria of a join
    /// </summary>
    public class JoinCriteria
    {
        /// <summary>
        /// Joins the table reached through propertyName. Alias is how columns, order and filters
        /// refer to that joined table.
        /// </summary>
        public JoinCriteria(string propertyName, FilterExpression onCriteria, string alias)
        {
            this.PropertyName = propertyName;
            this.OnCriteria = onCriteria;
            this.Alias = alias;
        }

        /// <summary>
        /// Alias of the another table to use within the columns, order, and filters
        /// </summary>
        public string Alias { 
            get; 
            private set; 
        }

        /// <summary>
        /// Property name to join on
        /// </summary>
        public string PropertyName
        {
            get;
            private set;
        }

        /// <summary>
        /// Specific criteria for the kind of join
        /// </summary>
        public FilterExpression OnCriteria
        {
            get;
            private set;
        }
    }
}
