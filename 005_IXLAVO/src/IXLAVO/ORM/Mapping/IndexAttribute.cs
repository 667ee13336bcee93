using System;
using System.Collections.Generic;

namespace IXLAVO.ORM.Mapping
{
    /// <summary>
    /// This indicator should be used to decorate a class and instruct the persistence layer to create an index that a database+ table
    /// 
    /// Multiple instances of this attribute can be applied to a single class in the event that multiple indexes should be used (which is common SQL/dataabase practice)
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class IndexAttribute : ORMAttribute
    {
        private List<IndexColumn> m_propertyIndexes = new List<IndexColumn>();

        /// <summary>
        /// Constructor
        /// </summary>
        public IndexAttribute(string indexName, bool unique, params string[] indexedProperties)
        {
            this.Name = indexName;
            this.Unique = unique;

            // Example: "Name DESC" gives Name, sorted Descending. "Name" alone gives Ascending.
            // Because the pattern is not anchored, any text with a non-space character matches,
            // and an empty or all-space entry throws.
            var reg = new System.Text.RegularExpressions.Regex("(?<PropertyName>[^ ]+)\\s*(?<SortOrder>ASC|DESC)?");
            foreach (var property in indexedProperties)
            {
                var match = reg.Match(property);
                if (!match.Success)
                {
                    throw new System.ArgumentException(string.Format("The index definition '{0}' is not valid", property));
                }
                var propertyName = match.Groups["PropertyName"].Value;

                // An unmatched group returns an empty string, so an entry with no sort order falls
                // back to Ascending.
                var sortOrder = match.Groups["SortOrder"].Value.ToUpper().Equals("DESC") ? SortOrder.Descending : SortOrder.Ascending;

                // Columns are kept in argument order, and that order becomes the column order of
                // the index.
                m_propertyIndexes.Add(new IndexColumn(propertyName, sortOrder));
            }
        }

        /// <summary>
        /// Gets the name that should be given to the index that is created
        /// </summary>
        internal string Name { get; private set; }

        /// <summary>
        /// Gets a value indicating if the index should be unique
        /// </summary>
        internal bool Unique { get; private set; }

        /// <summary>
        /// Gets the list of columns in the order specified.
        /// </summary>
        internal IList<IndexColumn> PropertyIndexes
        {
            get
            {
                return m_propertyIndexes.AsReadOnly();
            }
        }

        /// <summary>
        /// This class is used to hold the list of columns in (and ostensively their direction) to be created for the index
        /// </summary>
        internal sealed class IndexColumn
        {
            public IndexColumn(string propertyName, SortOrder sortOrder)
            {
                this.PropertyName = propertyName;
                this.SortOrder = sortOrder;
            }

            public string PropertyName { get; private set; }

            public SortOrder SortOrder { get; private set; }
        }
    }
}
