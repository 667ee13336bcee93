using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Criteria;

namespace IXLAVO.ORM.Query
{
    /// <summary>
    /// This class can be used to build an Insert, Update, or Delete statement... it should not be used to perform a select
    /// </summary>
    public class UpdateStatement
    {
        /// <summary>
        /// Type, tables and identity column are fixed at construction; only the column collections
        /// and SurrogateIdentity change afterwards.
        /// </summary>
        private UpdateType _updateType;
        private string _identityColumnName;

        private SurrogateIdentity _identity;

        private List<string> _tables;
        private ColumnValueCollection _insertColumns;
        private ColumnValueCollection _updateColumns;
        private ColumnValueCollection _identityColumns;

        /// <summary>
        /// Default ctor
        /// </summary>
        /// <param name="queryType">The type of query</param>
        /// <param name="tableNames">The tables that should be touched by the query</param>
        public UpdateStatement(UpdateType queryType, List<string> tableNames, string identityColumnName)
        {
            this.Type = queryType;
            this.Tables = tableNames;

            this.InsertColumns = new ColumnValueCollection();
            this.UpdateColumns = new ColumnValueCollection();
            this.IdentityColumns = new ColumnValueCollection();

            this.IdentityColumn = identityColumnName;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="queryType">The type of query</param>
        /// <param name="tableName">The tables that should be touched by the query</param>
        public UpdateStatement(UpdateType queryType, string tableName)
            : this(queryType, new List<string>(new string[] { tableName }), null)
        {

        }

        /// <summary>
        /// Gets and sets whether this insert statement is for an insert or update
        /// </summary>
        public UpdateType Type
        {
            get { return _updateType; }
            private set { _updateType = value; }
        }

        /// <summary>
        /// The Column that should be returned from the CommitChanges Function from the DataStore... Usually the Identity Column
        /// </summary>
        public string IdentityColumn
        {
            get { return this._identityColumnName; }
            private set { this._identityColumnName = value; }
        }

        /// <summary>
        /// This property is used when an entity is saved to allow for the assignment of an IDirtyEntity's ID property
        /// </summary>
        public SurrogateIdentity SurrogateIdentity
        {
            get { return this._identity; }
            set { this._identity = value; }
        }

        public List<string> Tables
        {
            get { return _tables; }
            private set { _tables = value; }
        }

        /// <summary>
        /// All of the Columns that should be touched with an insert
        /// </summary>
        public ColumnValueCollection InsertColumns
        {
            get { return _insertColumns; }
            private set { _insertColumns = value; }
        }

        /// <summary>
        /// All of the Columns that should be touched with an update
        /// </summary>
        public ColumnValueCollection UpdateColumns
        {
            get { return _updateColumns; }
            private set { _updateColumns = value; }
        }

        /// <summary>
        /// The columns that should be used to filter the update
        /// </summary>
        public ColumnValueCollection IdentityColumns
        {
            get { return _identityColumns; }
            private set { _identityColumns = value; }
        }

        public bool HasChanges
        {
            // A delete needs no column values; any other type with both collections empty would
            // write nothing.
            get { return this.Type == UpdateType.Delete || this.InsertColumns.Count > 0 || this.UpdateColumns.Count > 0; }
        }

        /// <summary>
        /// Gets a list of columns for the given table name
        /// </summary>
        /// <param name="tableName">The table name to retrieve the columns for</param>
        /// <returns></returns>
        public ColumnValueCollection GetInsertColumns(string tableName)
        {
            var columns = new ColumnValueCollection();
            foreach (var cv in this.InsertColumns)
            {
                // Equals is case-sensitive, so a table name has to match exactly how the column
                // recorded it.
                if (cv.TableName.Equals(tableName))
                    columns.AddColumnValue(cv);
            }

            return columns;
        }

        /// <summary>
        /// Gets a list of identity columns for the given table name
        /// </summary>
        /// <param name="tableName">The table name to retrieve the columns for</param>
        /// <returns></returns>
        public ColumnValueCollection GetIdentityColumns(string tableName)
        {
            var columns = new ColumnValueCollection();
            foreach (var cv in this.IdentityColumns)
            {
                if (cv.TableName.Equals(tableName))
                    columns.AddColumnValue(cv);
            }

            return columns;
        }
        
        public FilterExpression GetWhereClause(string table)
        {
            var identityColumns = new List<ColumnValue>();
            foreach (var identity in this.IdentityColumns)
            {
                if (identity.TableName.Equals(table))
                {
                    identityColumns.Add(identity);
                }
            }
            // A WHERE clause with no key would touch every row in the table, so having no identity
            // column for the table is an error.
            if (identityColumns.Count == 0)
                throw new InvalidOperationException();

            // A single key gives a plain equality test; composite keys are combined with AND, for
            // example Id = 1 AND Region = 2.
            if (identityColumns.Count == 1)
            {
                return new PropertyExpression(identityColumns[0].ColumnName, OperatorType.Equals, identityColumns[0].Value);
            }
            else
            {
                var aggregateExpression = new AggregateExpression(GroupOperator.And);
                foreach (var identity in identityColumns)
                {
                    aggregateExpression.SubExpressions.Add(new PropertyExpression(identity.ColumnName, OperatorType.Equals, identity.Value));
                }

                return aggregateExpression;
            }
        }

        public List<string> GetAffectedTables()
        {
            // Insert, delete and upsert write to every mapped table, while an Update only touches
            // the tables that have a changed column.
            if (this.Type == UpdateType.InsertNew || this.Type == UpdateType.Delete || this.Type == UpdateType.InsertOrUpdate)
                return this.Tables;

            return this.GetUpdatedTables();
        }

        public List<string> GetUpdatedTables()
        {
            var uniqueUpdateTableList = new HashSet<string>();
            // Set for fast lookup; the return value follows the order of Tables and not the order
            // the columns were added.
            foreach (var  column in this.UpdateColumns)
            {
                uniqueUpdateTableList.Add(column.TableName);
            }

            var rtnList = new List<string>();
            foreach (var table in this.Tables)
            {
                if (uniqueUpdateTableList.Contains(table))
                    rtnList.Add(table);
            }

            return rtnList;
        }

        /// <summary>
        /// Adds a ColumnValue to both the insert and update ColumnValueCollection's
        /// </summary>
        /// <param name="columnName">The name of the column</param>
        /// <param name="value">The value of the column</param>
        public void AddColumnValue(string columnName, object value)
        {
            // Not a default value, so the column goes into both the insert and the update
            // collections.
            this.AddColumnValue(columnName, value, false);
        }

        /// <summary>
        /// Adds a ColumnValue to the insert collection and adds it to the update collection if it is not a default value
        /// </summary>
        /// <param name="columnName">The name of the column</param>
        /// <param name="value">The value of the column</param>
        /// <param name="isDefault">Indicates if the given value is the default value for the column.  If true, the column is not added to the update collection</param>
        public void AddColumnValue(string columnName, object value, bool isDefault)
        {
            // The same ColumnValue instance is shared by both collections.
            ColumnValue columnValue = new ColumnValue(columnName, value);
            this.InsertColumns.AddColumnValue(columnValue);
            if (!isDefault)
                this.UpdateColumns.AddColumnValue(columnValue);
        }

        /// <summary>
        /// Identity columns and Type are not merged; the receiving statement keeps its own. Merging
        /// only adds columns; how duplicate columns are resolved is up to
        /// ColumnValueCollection.AddColumnValue.
        /// </summary>
        public void Merge(UpdateStatement updateStatement)
        {
            foreach (var cv in updateStatement.UpdateColumns)
            {
                this.UpdateColumns.AddColumnValue(cv);
            }

            foreach (var cv in updateStatement.InsertColumns)
            {
                this.InsertColumns.AddColumnValue(cv);
            }
        }

        /// <summary>
        /// Adds a ColumnValue to the identity column collection
        /// </summary>
        /// <param name="columnName">The name of the column</param>
        /// <param name="value">The value of the column</param>
        public void AddIdentityValue(string columnName, object value)
        {
            this.IdentityColumns.AddColumnValue(columnName, value);
        }
    }
}
