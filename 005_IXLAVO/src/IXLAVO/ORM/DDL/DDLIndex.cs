using IXLAVO.ORM.Mapping;
using System.Collections.Generic;
using System.Linq;

namespace IXLAVO.ORM.DDL
{
    /// <summary>
    /// A database index
    /// </summary>
    public class DDLIndex
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DDLIndex" /> class.
        /// </summary>
        /// <param name="name">The name of the index.</param>
        public DDLIndex(string name, bool unique)
        {
            this.Name = name;
            this.Unique = unique;
        }
        
        /// <summary>
        /// Gets the index's name.
        /// </summary>
        /// <value>The index's name.</value>
        public string Name { get; private set; }
        
        /// <summary>
        /// Gets whether the index is unique.
        /// </summary>
        /// <value>Boolean identifying whether the index is unique.</value>
        public bool Unique { get; private set; }
        
        /// <summary>
        /// Gets a list containing all columns within the index's definition.
        /// </summary>
        /// <value>A list of columns within the index's definition.</value>
        public IList<ColumnIndex> Columns
        {
            get
            {
                // The read-only wrapper keeps callers from changing the definition except through
                // AddColumn.
                return m_lstColumns.AsReadOnly();
            }
        }
        
        /// <summary>
        /// Gets the table to which the index applies.
        /// </summary>
        /// <value>The table to which the index applies.</value>
        public DDLTable Table
        {
            get;
            internal set;
        }
        
        /// <summary>
        /// Gets the underlying collection of columns within the index's definition.
        /// </summary>
        /// <value>The underlying collection of columns within the index's definition.</value>
        private List<ColumnIndex> m_lstColumns = new List<ColumnIndex>();
        
        /// <summary>
        /// Adds a column to the index's definition.
        /// </summary>
        /// <param name="column">DDLColumn to add to the index.</param>
        public void AddColumn(DDLColumn column, SortOrder sortOrder, bool bIncluded)
        {
            // Columns keep the order they were added in, and IsSameAs relies on that order. Adding
            // the same column twice is not rejected.
            m_lstColumns.Add(new ColumnIndex(column, sortOrder, bIncluded));
        }
        
        /// <summary>
        /// Two indexes match when uniqueness, column count, and each position's column name
        /// (ignoring case) and sort order all agree. The index names and each column's included
        /// flag are not compared, so renaming an index alone never makes it differ.
        /// </summary>
        internal bool IsSameAs( DDLIndex other )
        {
            if (this.Unique == other.Unique && this.Columns.Count == other.Columns.Count)
            {
                bool bDifferent = false;
                for (int i = 0; i < this.Columns.Count; i++)
                {
                    // Columns are compared by position, so the same columns in a different order
                    // count as a different index.
                    if( !this.Columns[i].Column.ColumnName.Equals( other.Columns[i].Column.ColumnName, System.StringComparison.OrdinalIgnoreCase ) || this.Columns[i].SortOrder != other.Columns[i].SortOrder )
                    {
                        bDifferent = true;
                        break;
                    }
                }
                return !bDifferent;
            }
            return false;
        }
    }
}
