namespace IXLAVO.ORM.Query
{
    /// <summary>
    /// Represents a column being queried for returned in a select query
    /// </summary>
    public class SelectColumn
    {
        /// <summary>
        /// Both values are fixed at construction; neither is validated, so nulls pass through to
        /// the query text.
        /// </summary>
        private readonly string m_Name;
        private readonly string m_Alias;

        /// <summary>
        /// Constructs a SelectColumn object using a name and an alias. 
        /// </summary>
        /// <param name="name">Column Name (including table, if applicable).</param>
        /// <param name="alias">How the column should be returned and known in the query.</param>
        public SelectColumn(string name, string alias)
        {
            m_Name = name;
            m_Alias = alias;
        }

        /// <summary>
        /// Column Name.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
        }

        /// <summary>
        /// Alias for the column.
        /// </summary>
        public string Alias
        {
            get { return m_Alias; }
        }

        public override string ToString()
        {
            // Used for diagnostics only; the SQL itself is built elsewhere from Name and Alias.
            return string.Format("SelectColumn: {0} AS {1}", Name, Alias);
        }
    }
}
