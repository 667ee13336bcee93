/*
 * Turns sort elements into T-SQL ORDER BY fragments by visiting them. Each property name is looked
 * up in the schema and becomes a qualified column name, or is used as written when the schema
 * returns no column. A coalesced sort becomes one COALESCE over several columns, and a cast sort
 * throws.
 */
using System;
using System.Text;
using IXLAVO.ORM.Query;
using IXLAVO.ORM.Criteria;
using IXLAVO.ORM.DDL;

namespace IXLAVO.ORM.Driver.MSSQL
{
	public class MSSQLOrderByTransformer : ISortElementVisitor
	{
        private DDLSchema _DBSchema;

        public MSSQLOrderByTransformer(DDLSchema schema)
        {
            _DBSchema = schema;
        }

        #region ISortElementVisitor Members

        object ISortElementVisitor.VisitPropertySort(PropertySort propSort)
        {
            // If the schema has no column for this name, the property name goes into the SQL as
            // written, so it can also carry an expression.
            var column = _DBSchema.GetColumnDefinition2(propSort.PropertyName);
            string colName;

            if (column == null) colName = propSort.PropertyName;
            else colName = MSSQLDBDriver.GetQualifiedColumnName(column);

            return string.Format("{0} {1}", colName, GetSortOrderString(propSort.SortOrder));
        }

        object ISortElementVisitor.VisitCoalescedPropertySort(CoalescedPropertySort coalSort)
        {
            var props = new StringBuilder();

            foreach (PropertySort prop in coalSort.CoalescedProperties)
            {
                // A comma goes before every column but the first, giving for example
                // "COALESCE(colA,colB)".
                if (props.Length > 0)
                {
                    props.Append(',');
                }

                var column = _DBSchema.GetColumnDefinition2(prop.PropertyName);

                if (column == null) props.Append(prop.PropertyName);
                else props.Append(MSSQLDBDriver.GetQualifiedColumnName(column));
            }

            // An empty coalesced list yields null instead of "COALESCE() ASC".
            if (props.Length == 0) return null;
            // Only the first property's direction is used. For A descending and B ascending this
            // gives "COALESCE(colA,colB) DESC".
            return string.Format("COALESCE({0}) {1}", props, GetSortOrderString(coalSort.CoalescedProperties[0].SortOrder));
        }

        object ISortElementVisitor.VisitCastPropertySort(CastPropertySort castSort)
        {
            throw new NotSupportedException();
        }

        private string GetSortOrderString(SortOrder order)
        {
            switch (order)
            {
                case SortOrder.Ascending:
                    return "ASC";
                case SortOrder.Descending:
                    return "DESC";
                // Any other order gives an empty string, so the fragment ends in a space and the
                // database's default direction applies.
                default:
                    return "";
            }
        }

        #endregion
	}
}
