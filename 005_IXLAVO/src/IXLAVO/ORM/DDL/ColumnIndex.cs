/*
 * Pairs a DDL column with its sort order and Included flag within an index; the constructor only
 * stores the three values.
 */
namespace IXLAVO.ORM.DDL
{
    public class ColumnIndex
    {
        public DDLColumn Column;
        public SortOrder SortOrder;
        public bool Included;

        public ColumnIndex(DDLColumn column, SortOrder sortOrder, bool bIncluded)
        {
            Column = column;
            SortOrder = sortOrder;
            Included = bIncluded;
        }
    }
}
