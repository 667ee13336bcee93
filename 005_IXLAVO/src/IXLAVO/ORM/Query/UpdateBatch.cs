using System;
using System.Collections.Generic;
using System.Linq;
using IXLAVO.ORM.Mapping;
using IXLAVO.ORM.DDL;

namespace IXLAVO.ORM.Query
{
    /// <summary>
    /// Represents a serialized graph of work to be commited to the datastore
    /// </summary>
    public class UpdateBatch
    {
        /// <summary>
        /// Set from outside the batch; OrderStatements replaces it with the statement held in the
        /// identity dictionary for the same key, so it matches the instance that survived merging.
        /// </summary>
        private UpdateStatement _primaryStatement = null;
        private List<UpdateStatement> _statements = new List<UpdateStatement>();
        /// <summary>
        /// Maps a (column name, key value) pair to the one statement kept for that row. Every
        /// identity column of a kept statement is registered, so a later statement matching any of
        /// them is merged rather than added.
        /// </summary>
        private Dictionary<System.Tuple<string, object>, UpdateStatement> _identityDictionary = new Dictionary<System.Tuple<string, object>, UpdateStatement>();
        private DDLSchema _ddlSchema;

        /// <summary>
        /// Default Ctor
        /// </summary>
        /// <param name="schema">Allows us to check the FK's for each table</param>
        public UpdateBatch(DDLSchema schema)
        {
            this._ddlSchema = schema;
        }

        /// <summary>
        /// The Main UpdateStatement that represents the object from which graph processing started
        /// </summary>
        internal UpdateStatement PrimaryStatement
        {
            get { return _primaryStatement; }
            set { _primaryStatement = value; }
        }

        /// <summary>
        /// A List of UpdateStatement's built for each object in the graph
        /// </summary>
        public IList<UpdateStatement> Statements
        {
            get
            {
                // Read-only view; statements are added only through AddStatement so the identity
                // dictionary stays in step with the list.
                return _statements.AsReadOnly();
            }
        }

        /// <summary>
        /// Adds an update statement while eliminating any duplicates that base on primary key.  If duplicates are
        /// found, the update statement is merged with the duplicate
        /// </summary>
        /// <param name="statement"></param>
        internal void AddStatement(UpdateStatement statement)
        {
            // Tuples are collected first and registered only after no match is found, so a
            // statement that gets merged never leaves entries pointing at itself.
            var identityTupleList = new List<System.Tuple<string, object>>();

            // Statements with no identity column cannot be matched to a row, so they are always
            // kept as separate entries and never merged.
            if (statement.IdentityColumn == null)
            {
                _statements.Add(statement);
                return;
            }

            foreach (var cv in statement.IdentityColumns)
            {
                var identityTuple = new System.Tuple<string, object>(cv.ColumnName, cv.Value);
                identityTupleList.Add(identityTuple);

                UpdateStatement stmt;
                // Tuple equality compares the column name and the boxed value with Equals, so an
                // int 5 and a long 5 are different keys.
                if (this._identityDictionary.TryGetValue(identityTuple, out stmt))
                {
                    // If it found a statement, merge it with the passed in statement
                    // And return since we have more than one match and therefore don't need to do the process
                    // below more than once
                    stmt.Merge(statement);

                    return;
                }
            }

            foreach (var identityTuple in identityTupleList)
            {
                // Dictionary.Add throws if the tuple is already present, which cannot happen here
                // because every tuple was checked above.
                this._identityDictionary.Add(identityTuple, statement);
            }
            this._statements.Add(statement);
        }

        /// <summary>
        /// This method takes the updates graph and ensures the order of the updates is valid based on 
        /// any fk constraints that might exist
        /// </summary>
        internal void OrderStatements()
        {
            if (this.PrimaryStatement != null)
            {
                // Throws KeyNotFoundException if the primary statement's identity value was never
                // registered through AddStatement.
                this.PrimaryStatement = this._identityDictionary[new System.Tuple<string, object>(this.PrimaryStatement.IdentityColumn, this.PrimaryStatement.IdentityColumns[this.PrimaryStatement.IdentityColumn].Value)];
            }

            // Must run before the loop below; every statement in the list needs its own key in
            // this dictionary or the lookup during ordering throws.
            var dependencyDictionary = GetDependencyDictionary();

            var list = new List<UpdateStatement>();
            // Statements already placed. This also stops the recursion on dependency cycles,
            // because a statement met a second time returns at once.
            var tempHashSet = new HashSet<UpdateStatement>();
            foreach (var updateStatement in this._statements)
            {
                // Depth-first walk: each statement is appended only after the statements it
                // depends on, so rows referenced by a foreign key are written first.
                ProcessOrderUpdateStatements(updateStatement, dependencyDictionary, tempHashSet, list, false);
            }

            // The list holds the same statements in a new order, plus a stub for the primary
            // statement if a cycle led back to it.
            this._statements = list;
        }

        /// <summary>
        /// Recursive function to ensure dependent updates come before the object being processed
        /// </summary>
        /// <param name="updateStatement">The update being processed</param>
        /// <param name="dependencyDictionary">The lookup dictionary for the update dependencies</param>
        /// <param name="tempHashSet">A container to track the updates that we have already processed</param>
        /// <param name="orderedList">The list of ordered updates for the update batch.</param>
        /// <param name="isPrimaryDependency">Indicates that the update is reached through the dependencies of the primary statement</param>
        private void ProcessOrderUpdateStatements(UpdateStatement updateStatement, Dictionary<UpdateStatement, List<UpdateStatement>> dependencyDictionary, HashSet<UpdateStatement> tempHashSet, List<UpdateStatement> orderedList, bool isPrimaryDependency = false)
        {
            // If the dependencies lead back to the primary statement, its row has to exist before the others
            if (isPrimaryDependency && updateStatement.Equals(this.PrimaryStatement))
            {
                // Reached only when a dependency chain that started at the primary statement loops
                // back to it. The primary statement is still unfinished, so a stub without its
                // foreign keys is put first to break the cycle.
                InsertPrimaryStatementStub(orderedList);
            }

            // If the Statement has already been handled, just return since it is already on the list
            if (tempHashSet.Contains(updateStatement))
            {
                return;
            }

            tempHashSet.Add(updateStatement);

            // The dictionary key is the statement instance, so a stub built elsewhere would not be
            // found here.
            foreach (var dependentUpdateState in dependencyDictionary[updateStatement])
            {
                // The flag stays set for the whole subtree below the primary statement, so any
                // path back to it triggers the stub.
                ProcessOrderUpdateStatements(dependentUpdateState, dependencyDictionary, tempHashSet, orderedList, isPrimaryDependency || updateStatement.Equals(this.PrimaryStatement));
            }

            orderedList.Add(updateStatement);
        }

        /// <summary>
        /// Puts an insert or update of the primary statement at the front of the ordered list which only holds the columns
        /// that are not foreign keys, so the primary row exists before the updates that depend on it
        /// </summary>
        /// <param name="orderedList">The list of ordered updates for the update batch.</param>
        private void InsertPrimaryStatementStub(List<UpdateStatement> orderedList)
        {
            // Avoids a second stub when the first entry already has the primary's identity. This
            // relies on ColumnValueCollection.Equals; if that compares by reference, only the
            // primary's own collection counts as a match.
            if (orderedList.Count > 0 && orderedList[0].IdentityColumns.Equals(this.PrimaryStatement.IdentityColumns))
            {
                return;
            }

            // InsertOrUpdate, so the full primary statement can run again later without a
            // duplicate-key failure.
            var stubStatement = new UpdateStatement(UpdateType.InsertOrUpdate, this.PrimaryStatement.Tables, this.PrimaryStatement.IdentityColumn);
            foreach (var cv in this.PrimaryStatement.IdentityColumns)
            {
                stubStatement.AddIdentityValue(cv.ColumnName, cv.Value);
            }

            foreach (var cv in this.PrimaryStatement.InsertColumns)
            {
                // Foreign-key columns are left out because the rows they point to may not exist
                // yet; the full primary statement sets them afterwards.
                if (IsNonForeignKeyColumn(cv.ColumnName))
                    stubStatement.AddColumnValue(cv.ColumnName, cv.Value, true);
            }

            foreach (var cv in this.PrimaryStatement.UpdateColumns)
            {
                if (IsNonForeignKeyColumn(cv.ColumnName))
                    stubStatement.AddColumnValue(cv.ColumnName, cv.Value, false);
            }

            orderedList.Insert(0, stubStatement);
        }

        /// <summary>
        /// Indicates if the given column is a primary key or is not part of a foreign key
        /// </summary>
        /// <param name="columnName">The name of the column</param>
        /// <returns></returns>
        private bool IsNonForeignKeyColumn(string columnName)
        {
            // A column that is both a primary key and part of a foreign key is still copied, since
            // the stub needs its key.
            DDLColumn column = this._ddlSchema.GetColumnDefinition2(columnName);
            return column.PrimaryKey || !column.IsForeignKey;
        }

        /// <summary>
        /// This function inspects the update statements in this update batch to determine if they should depend on another update statement
        /// before being processed.  This is necessary when there are potentioal foreign key rules in place so we can ensure that
        /// the updates should be executed in a certain order
        /// </summary>
        /// <returns></returns>
        private Dictionary<UpdateStatement, List<UpdateStatement>> GetDependencyDictionary()
        {
            var dependencyDictionary = new Dictionary<UpdateStatement, List<UpdateStatement>>();

            var ddlForeignKeyDictionary = this._ddlSchema.GetForeignKeysBySource();
            foreach (var updateStatement in this._statements)
            {
                // Initialize the List of Dependencies to 0...  This will enforce that each statement at least has a key in the dictionary
                // which will help with the ordering process.
                var updateDependencies = new List<UpdateStatement>();
                // An empty list still gets added so every statement has an entry that the ordering
                // code can look up.
                dependencyDictionary.Add(updateStatement, updateDependencies);

                // Get the list of Foreign Keys
                var ddlForeignKeys = new List<DDLForeignKey>();
                foreach (var affectedTable in updateStatement.GetAffectedTables())
                {
                    // Indexing throws if a touched table has no entry in the foreign-key map; the
                    // map is expected to hold every table, even those with no keys.
                    ddlForeignKeys.AddRange(ddlForeignKeyDictionary[affectedTable]);
                }

                foreach (var ddlForeignKey in ddlForeignKeys)
                {
                    // If there is an update column whos value is the same as our foreign key...
                    if (updateStatement.UpdateColumns.HasColumn(ddlForeignKey.SourceColumn.FullColumnName))
                    {
                        UpdateStatement dependencyStatement;
                        // Finds the statement whose identity equals the value this statement
                        // writes into the foreign-key column, meaning the row being referenced.
                        if (this._identityDictionary.TryGetValue(new Tuple<string, object>(ddlForeignKey.TargetColumn.FullColumnName, updateStatement.UpdateColumns[ddlForeignKey.SourceColumn.FullColumnName].Value), out dependencyStatement))
                        {
                            // Add it to the list of items it should depend on
                            if (dependencyStatement.Type != UpdateType.Update)
                                updateDependencies.Add(dependencyStatement);
                        }
                    }
                }
            }

            return dependencyDictionary;
        }
    }
}
