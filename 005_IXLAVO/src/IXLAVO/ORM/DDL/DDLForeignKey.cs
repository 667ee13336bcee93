/*
 * Describes one foreign key from a source column in one table to a target column in another, with
 * delete and update cascade rules and two extra flags. Its name is built from the tables and the
 * source column. Building it marks the source column as a foreign key.
 */
using System;

namespace IXLAVO.ORM.DDL
{
    public class DDLForeignKey
    {
        /// <summary>
        /// Cascade choices held by DeleteRule and UpdateRule; this class only stores them.
        /// </summary>
        public enum CascadeType
        {
            None,
            Cascade,
            NullValue,
            SetDefault,
            ReplaceReferenced
        }

        private DDLTable m_srcTable;
        private DDLTable m_tgtTable;
        private DDLColumn m_srcColumn;
        private DDLColumn m_tgtColumn;
        private CascadeType m_deleteCascade;
        private CascadeType m_updateCascade;
        private bool m_notEnforced;
        private bool m_involveInheritance;

        /// <summary>
        /// The source column must not be null, because its IsForeignKey flag is set here;
        /// NotEnforced and ForInheritance start out false.
        /// </summary>
        public DDLForeignKey(DDLTable sourceTable, DDLColumn sourceColumn, DDLTable targetTable, DDLColumn targetColumn, CascadeType deleteRule, CascadeType updateRule)
        {
            SourceTable = sourceTable;
            SourceColumn = sourceColumn;
            SourceColumn.IsForeignKey = true;
            TargetTable = targetTable;
            TargetColumn = targetColumn;
            DeleteRule = deleteRule;
            UpdateRule = updateRule;
        }

        /// <summary>
        /// Built from the source table, source column and target table, e.g. Orders, CustomerID and
        /// Customers give FK_Orders_CustomerID_Customers; the target column is not part of the
        /// name.
        /// </summary>
        public string ForeignKeyName
        {
            get
            {
                return String.Format("FK_{0}_{1}_{2}", SourceTable.TableName, SourceColumn.ColumnName, TargetTable.TableName);
            }
        }

        public DDLTable SourceTable
        {
            get
            {
                return m_srcTable;
            }
            set
            {
                m_srcTable = value;
            }
        }

        public DDLTable TargetTable
        {
            get
            {
                return m_tgtTable;
            }
            set
            {
                m_tgtTable = value;
            }
        }

        public DDLColumn SourceColumn
        {
            get
            {
                return m_srcColumn;
            }
            // Assigning a new column here does not set its IsForeignKey flag; only the constructor
            // does that.
            set
            {
                m_srcColumn = value;
            }
        }

        public DDLColumn TargetColumn
        {
            get
            {
                return m_tgtColumn;
            }
            set
            {
                m_tgtColumn = value;
            }
        }

        public DDLForeignKey.CascadeType DeleteRule
        {
            get
            {
                return m_deleteCascade;
            }
            set
            {
                m_deleteCascade = value;
            }
        }

        public DDLForeignKey.CascadeType UpdateRule
        {
            get
            {
                return m_updateCascade;
            }
            set
            {
                m_updateCascade = value;
            }
        }

        public bool NotEnforced
        {
            get
            {
                return m_notEnforced;
            }
            set
            {
                m_notEnforced = value;
            }
        }

        public bool ForInheritance
        {
            get
            {
                return m_involveInheritance;
            }
            set
            {
                m_involveInheritance = value;
            }
        }
    }
}
