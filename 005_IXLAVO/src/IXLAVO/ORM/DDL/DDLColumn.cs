/*
 * Describes one column of a DDL table: its name, type, key and constraint flags, default value and
 * owning table. Most setters are internal, so only code in the same assembly can change a column
 * after it is built. IsForeignKey has a public setter, which DDLForeignKey uses to mark its source
 * column.
 */
using App.Persistence;

namespace IXLAVO.ORM.DDL
{
    public class DDLColumn
    {
        private string m_strColumnName;
        private DDLType m_colType;
        private bool m_bPrimaryKey;
        private bool m_bNotNull;
        private string m_strDefault;
        private bool m_bUnique;
        private bool m_bIdentity;
        private bool m_bSurrogate;
        private bool m_bForeignKey;
        private DDLTable m_table;

        /// <summary>
        /// Unless skipNameFormat is true, the given name is passed through
        /// MiscHelpers.GetLastNameSegment before it is stored.
        /// </summary>
        internal DDLColumn(string name, DDLType type, bool skipNameFormat = false)
        {
            ColumnName = skipNameFormat ? name : MiscHelpers.GetLastNameSegment(name);
            ColumnType = type;
        }

        public string ColumnName
        {
            get
            {
                return m_strColumnName;
            }
            internal set
            {
                m_strColumnName = value;
            }
        }

        /// <summary>
        /// Adds the owning table's name when a table is set, e.g. table Orders and column ID give
        /// Orders.ID; a column with no table returns just ColumnName.
        /// </summary>
        public string FullColumnName
        {
            get
            {
                if (Table == null)
                    return ColumnName;
                return string.Format("{0}.{1}", Table.TableName, ColumnName);
            }
        }

        public DDLType ColumnType
        {
            get
            {
                return m_colType;
            }
            internal set
            {
                m_colType = value;
            }
        }

        public bool PrimaryKey
        {
            get
            {
                return m_bPrimaryKey;
            }
            internal set
            {
                m_bPrimaryKey = value;
            }
        }

        /// <summary>
        /// The getter returns true for primary keys and row version types whatever the stored flag
        /// says. For example, setting NotNull false on a primary key column still reads back true.
        /// </summary>
        public bool NotNull
        {
            get
            {
                if (PrimaryKey || ColumnType.IsRowVersion)
                {
                    return true;
                }
                return m_bNotNull;
            }
            internal set
            {
                m_bNotNull = value;
            }
        }

        public string DefaultValue
        {
            get
            {
                return m_strDefault;
            }
            internal set
            {
                m_strDefault = value;
            }
        }

        public bool Unique
        {
            get
            {
                return m_bUnique;
            }
            internal set
            {
                m_bUnique = value;
            }
        }

        public bool IsIdentity
        {
            get
            {
                return m_bIdentity;
            }
            internal set
            {
                m_bIdentity = value;
            }
        }

        public bool IsSurrogate
        {
            get
            {
                return m_bSurrogate;
            }
            internal set
            {
                m_bSurrogate = value;
            }
        }

        public bool IsForeignKey
        {
            get
            {
                return m_bForeignKey;
            }
            set
            {
                m_bForeignKey = value;
            }
        }

        /// <summary>
        /// Back reference to the owning table; it stays null until set, and FullColumnName depends
        /// on it.
        /// </summary>
        public DDLTable Table
        {
            get
            {
                return m_table;
            }
            internal set
            {
                m_table = value;
            }
        }

        /// <summary>
        /// Shows the bare column name without the table, e.g. Col: ID.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Col: {0}", ColumnName);
        }
    }
}
