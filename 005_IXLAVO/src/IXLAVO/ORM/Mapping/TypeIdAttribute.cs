namespace IXLAVO.ORM.Mapping
{
    /// <summary>
    /// Denominator to define a column name that will correspond to the TypeID column. 
    /// This should be applied to the base class of a set of objects in the same table
    /// </summary>
    public class TypeIdAttribute : ORMAttribute
    {
        /// <summary>
        /// Default column name
        /// </summary>
        public const string DEFAULT_TYPE_ID_COLUMN_NAME = "TypeID";

        /// <summary>
        /// The type id value
        /// </summary>
        public object Value { get; private set; }
        
        /// <summary>
        /// The type Id column name
        /// </summary>
        public string ColumnName { get; set; }

        /// <summary>
        /// Constructor for the denominator
        /// </summary>
        /// <param name="value">The type id value</param>
        public TypeIdAttribute(object value)
        {
            this.Value = value;
            this.ColumnName = DEFAULT_TYPE_ID_COLUMN_NAME;
        }

        /// <summary>
        /// Constructor for the denominator
        /// </summary>
        /// <param name="columnName">Column name</param>
        /// <param name="value">The type id value</param>
        public TypeIdAttribute(string columnName, object value)
        {
            // Unlike the single-argument constructor, the column name is taken as given, including
            // null.
            this.Value = value;
            this.ColumnName = columnName;
        }
    }
}
