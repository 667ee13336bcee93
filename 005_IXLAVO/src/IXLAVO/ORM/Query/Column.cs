/*
 * Describes one query column as a table name plus a column name and renders it as SQL text.
 * FullColumnName gives "table.column", or just the column name when NoDDL is set or the table is
 * blank. The implicit string conversion and ToString both go through FullColumnName, so a Column
 * can be used wherever a column string is expected. Alias uses m_AliasToUse when it is set and
 * otherwise falls back to FullColumnName, then truncates. Equality and hashing look only at the
 * two names.
 */
using System;

namespace IXLAVO.ORM.Query
{
    public class Column
    {
        private string m_TableName;
        private string m_ColumnName;
        private bool   m_NoDDL;

        public string m_AliasToUse = null;

        public Column(string tableName, string columnName)
        {
            TableName = tableName;
            ColumnName = columnName;
        }

        /// <summary>
        /// TableName stays null here, and FullColumnName treats that like a blank table and returns
        /// the bare name.
        /// </summary>
        public Column(string columnName)
        {
            ColumnName = columnName;
        }

        public Column()
        {
            ColumnName = "";
            TableName = "";
        }
        
        public string TableName
        {
            get                 { return m_TableName; }
            set                 { m_TableName = value; }            
        }

        public string ColumnName
        {
            get                 { return m_ColumnName; }
            set                 { m_ColumnName = value; }            
        }

        public string FullColumnName
        {
            get
            {
                if (NoDDL || string.IsNullOrWhiteSpace(TableName) )
                {
                    return ColumnName;
                }

                return this.TableName + "." + this.ColumnName;
            }
        }

        public static implicit operator string(Column value)
        {
            return value.ToString();
        }

        public override string ToString()
        {
            return FullColumnName;
        }

        public override bool Equals(object obj)
        {
            Column rhs = obj as Column;
            if (rhs == null) return false;

            // NoDDL and the alias are not compared, so two columns that differ only in those count
            // as equal.
            return string.Equals(TableName, rhs.TableName) && string.Equals(ColumnName, rhs.ColumnName);
        }

        public override int GetHashCode()
        {
            return (TableName?.GetHashCode() ?? 0) ^ (ColumnName?.GetHashCode() ?? 0);
        }

        public bool NoDDL
        {
            get
            {
                return m_NoDDL;
            }
            set
            {
                m_NoDDL = value;
            }
        }

        /// <summary>
        /// PostgreSQL keeps only the first 63 characters of a name, so a longer alias is cut to that length
        /// here, where both the select and the reader's lookup take it.
        /// </summary>
        public string Alias
        {
            get
            {
                // Example: TableName "orders", ColumnName "id" and no alias give "orders.id",
                // which is 9 characters and is returned unchanged.
                string alias = m_AliasToUse ?? FullColumnName;
                return alias != null && alias.Length > 63 ? alias.Substring(0, 63) : alias;
            }
        }
    }
}
