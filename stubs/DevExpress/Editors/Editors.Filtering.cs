// Stand-in for the DevExpress library (DevExpress.XtraEditors.Filtering, DevExpress.Data.Filtering.Helpers):
// the columns a filter editor offers, which a grid supplies for its own columns.
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering.Helpers;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.Data.Filtering.Helpers
{
    /// <summary>Which comparisons a filter column offers.</summary>
    public enum FilterColumnClauseClass { Generic, String, DateTime, Lookup, Blob }
}

namespace DevExpress.XtraEditors.Filtering
{
    /// <summary>A column that a filter can test: its field, caption, type and value editor.</summary>
    public abstract class FilterColumn
    {
        public abstract string FieldName { get; }
        public abstract string ColumnCaption { get; }
        public abstract Type ColumnType { get; }
        public abstract RepositoryItem ColumnEditor { get; }
        /// <summary>Text columns compare as strings, dates as dates, anything else generically.</summary>
        public virtual FilterColumnClauseClass ClauseClass
        {
            get
            {
                var t = Nullable.GetUnderlyingType(ColumnType) ?? ColumnType;
                return t == typeof(string) ? FilterColumnClauseClass.String : t == typeof(DateTime) ? FilterColumnClauseClass.DateTime : FilterColumnClauseClass.Generic;
            }
        }
        public override string ToString() => ColumnCaption;
    }

    public class FilterColumnCollection : List<FilterColumn>
    {
        public FilterColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
    }
}
