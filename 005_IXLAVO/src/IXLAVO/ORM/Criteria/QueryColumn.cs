/*
 * Describes one selected column: a property name, the alias it is returned under and an optional
 * aggregate function.
 */
namespace IXLAVO.ORM.Criteria
{
    /// <summary>
    /// A text name of the table and column for a query on a search select
    /// </summary>
    public class QueryColumn
    {
        public QueryColumn(string propertyName, string alias, AggregateFunction aggrFunc = AggregateFunction.None)
        {
            this.PropertyName = propertyName;
            this.Alias = alias;
            this.AggregateFunction = aggrFunc;
        }

        /// <summary>
        /// Without an alias, the property name serves as its own alias, with no aggregate.
        /// </summary>
        public QueryColumn(string propertyName) : this(propertyName, propertyName, AggregateFunction.None)
        { }

        public string PropertyName
        {
            get;
            private set;
        }

        public string Alias
        {
            get;
            private set;
        }

        public AggregateFunction AggregateFunction
        {
            get;
            private set;
        }

        public override bool Equals(object obj)
        {
            QueryColumn other = obj as QueryColumn;
            // Alias is ignored, so Amount AS A and Amount AS B are equal; GetHashCode hashes the
            // same two fields to stay consistent with this.
            return other != null && this.AggregateFunction == other.AggregateFunction && this.PropertyName == other.PropertyName;
        }

        public override int GetHashCode()
        {
            return (this.AggregateFunction, this.PropertyName).GetHashCode();            
        }

        public override string ToString()
        {
            if (AggregateFunction == AggregateFunction.None)
                return $"{PropertyName} AS {Alias}";

            // The enum member name is printed as the function, so Amount with alias Total and a
            // function named Sum gives Sum(Amount) AS Total.
            return $"{AggregateFunction}({PropertyName}) AS {Alias}";            
        }
    }
}
