/*
 * Turns an in-memory model schema into SQL Server DDL text, either as a full create script for an
 * empty database or as an update script that moves a live database towards the model. The update
 * path first reads the database's tables, columns, keys, triggers and indexes into a second
 * DDLSchema. It then writes guarded CREATE TABLE and ADD COLUMN statements for what the model
 * adds, and runs two comparison passes that only fill the lists of a private DiffContext.
 * DiffContext.BuildScript turns those lists into statements in a fixed order: triggers, defaults,
 * foreign keys and indexes are dropped first, then columns, views and tables, then column types
 * are changed and keys, defaults, indexes and triggers are recreated. Most statements carry an
 * existence check, so rerunning them against an already changed database skips them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using App.Persistence;
using IXLAVO.ORM.DDL;
using IXLAVO.ORM.Mapping;
using IXLAVO.Logging;

namespace IXLAVO.ORM.Driver.MSSQL
{
    public class SchemaGeneration
    {
        /// <summary>
        /// Target model schema given to the constructor; the update path compares it with the
        /// schema read from the database.
        /// </summary>
        private DDLSchema NewSchema;

        public SchemaGeneration(DDLSchema schema)
        {
            this.NewSchema = schema;
        }

        /// <summary>
        /// Builds a script for an empty database: every model table's CREATE (with its primary key)
        /// comes first, and foreign keys and triggers follow in a second loop, so no foreign key is
        /// emitted before every model table's CREATE, whatever order the model lists its tables in.
        /// </summary>
        public List<string> GenerateCreateScript()
        {
            List<string> rval = new List<string>();

            foreach (DDLTable table in this.NewSchema.Tables)
            {
                WriteCreateTable(rval, table);
            }

            foreach (DDLTable table in this.NewSchema.Tables)
            {
                WriteFKConstraints(rval, table.ForeignKeys);
                // Each table's trigger statements follow its foreign keys; WriteCreateDropTrigger
                // drops any existing trigger of the same name before creating it.
                WriteCreateDropTrigger(rval, table.Triggers);
            }

            return rval;
        }

        /// <summary>
        /// The connection must already be open, since the schema queries are executed on it
        /// directly.
        /// </summary>
        public List<string> GenerateUpdateScript(IDbConnection connection)
        {
            List<string> rval = new List<string>();

            // Reads the live schema once; every later comparison uses this snapshot, not the
            // database itself.
            DDLSchema oldSchema = GetConnectionDDL(connection);

            // Missing tables and columns go straight into the result, ahead of every diff
            // statement, so later constraint and column work finds them in place.
            this.WriteCreateTablesAndColumns(rval, oldSchema);

            // CurrentSchema is the database snapshot and TargetSchema the model; the passes only
            // append to lists on this context, and nothing is written until BuildScript.
            DiffContext passData = new DiffContext(oldSchema, NewSchema);

            // Pass one queues model foreign keys, indexes and triggers the database lacks; pass
            // two walks the database tables and queues drops and changes. Their order matters only
            // for the order of entries within a list, which decides which duplicate the later
            // grouping keeps.
            this.ProcessPassOne(passData);
            this.ProcessPassTwo(passData);

            // The diff statements are appended after the create and add statements already in
            // rval.
            rval.AddRange(passData.BuildScript());
            return rval;
        }

        /// <summary>
        /// Write SQL needed to make the over-all diff to the schema possible
        /// </summary>
        /// <param name="passdata"></param>
        private void ProcessPassTwo(DiffContext passdata)
        {
            // Walks the database tables, not the model: a table only the model has is handled by
            // WriteCreateTablesAndColumns and pass one.
            foreach (DDLTable table in passdata.CurrentSchema.Tables)
            {
                // Tables in the mlg schema are never dropped or compared by this pass.
                if (table.SchemaName.Equals("mlg", StringComparison.OrdinalIgnoreCase))
                    continue;

                DDLTable table2;
                // table is the database table and table2 the model table of the same name; the
                // lookup uses the table name alone.
                if (!this.NewSchema.TryFindTable(table.TableName, out table2))
                {
                    // BuildScript turns ViewsToCreate into DROP VIEW statements and TablesToCreate
                    // into DROP TABLE statements, so a database table or view the model lacks is
                    // removed.
                    if(table.IsView)
                    {
                        passdata.ViewsToCreate.Add(table);
                    }
                    else
                    {
                        passdata.TablesToCreate.Add(table);
                    }
                    // Its foreign keys go to ForeignKeysToAdd, which WriteDropFKConstraints drops
                    // before any table is dropped.
                    foreach (DDLForeignKey foreignKey in table.ForeignKeys)
                        passdata.ForeignKeysToAdd.Add(foreignKey);
                }
                else
                {
                    // A model table marked NoDDLChecking leaves its database table out of every
                    // comparison below.
                    if (table2.NoDDLChecking)
                        continue;

                    // Runs before the index loop below, because that loop looks up ColumnsToAdd,
                    // which this call fills for the current table.
                    WriteDiffForColum(passdata, table, table2);

                    // The model's primary key is added whenever the database table lacks either a
                    // PK or its column, provided the model table has a primary key.
                    if ((table.PrimaryKey == null || table.PrimaryKeyColumn == null) && table2.PrimaryKey != null)
                    {
                        //Adding a PK isn't a must, but is a very good idea, so if there is no PrimaryKey w/ column on the data source, Add one.
                        passdata.PrimaryKeysToAdd.Add(table2.PrimaryKey);
                    }

                    // Only indexes present on both sides by name are compared here; model indexes
                    // missing from the database were already queued by pass one.
                    foreach (DDLIndex diffIndex in table2.Indexes)
                    {
                        DDLIndex oldIndex;
                        // TryGetIndex looks on the database table; a model index without a
                        // database counterpart of that name falls through untouched.
                        if (table.TryGetIndex(diffIndex.Name, out oldIndex))
                        {
                            // A changed index is dropped and recreated from the model definition;
                            // BuildScript writes all drops before any creates, so the name is free
                            // again by then.
                            if (!diffIndex.IsSameAs(oldIndex))
                            {
                                //OK, so this index is different in some way, so drop it here and re-create it later in some way
                                passdata.IndexesToDrop.Add(oldIndex);
                                passdata.IndexesToCreate.Add(diffIndex);
                            }
                        }
                    }

                    // Any database index covering a column about to be dropped is dropped first;
                    // an index with two such columns is queued twice, and the later grouping by
                    // table and name collapses the copies.
                    foreach (DDLIndex diffIndex in table.Indexes)
                    {
                        foreach (ColumnIndex index in diffIndex.Columns)
                        {
                            if(passdata.ColumnsToAdd.Find((ccc)=> { return ccc.FullColumnName.Equals(index.Column.FullColumnName); }) != null)
                            {
                                passdata.IndexesToDrop.Add(diffIndex);
                            }
                        }
                    }

                    // foreignKey is the database key; onDBKey receives the matching model key from
                    // table2.
                    foreach (DDLForeignKey foreignKey in table.ForeignKeys)
                    {
                        DDLForeignKey onDBKey;
                        // A database key the model lacks, or models as not enforced, goes to
                        // ForeignKeysToAdd and is therefore only dropped.
                        if (!table2.TryGetForeignKey(foreignKey, out onDBKey) || onDBKey.NotEnforced)
                        {
                            passdata.ForeignKeysToAdd.Add(foreignKey);
                        }
                        else
                        {
                            // When delete rules differ, the model key is queued in
                            // ForeignKeysToDrop, which BuildScript both drops and recreates from
                            // the model. A database rule of ReplaceReferenced against a model rule
                            // of Cascade counts as equal, so that pair causes no rewrite.
                            if (onDBKey.DeleteRule != foreignKey.DeleteRule)
                            {
                                if(!(onDBKey.DeleteRule == DDLForeignKey.CascadeType.ReplaceReferenced && foreignKey.DeleteRule == DDLForeignKey.CascadeType.Cascade))
                                {
                                    // The debug message prints both the delete and the update
                                    // rules of the two keys, although only the delete rule decided
                                    // here.
                                    Log.Write(IXLAVO.Logging.LogLevel.DEBUG, "FK difference:  {0}      {1} != {2}  ||  {3} != {4}", onDBKey.ForeignKeyName, onDBKey.DeleteRule, foreignKey.DeleteRule, onDBKey.UpdateRule, foreignKey.UpdateRule);
                                    passdata.ForeignKeysToDrop.Add(onDBKey);
                                }
                            }

                            // A different target column name also forces the drop and recreate;
                            // the key may already be queued by the rule check, and later grouping
                            // by name keeps one copy.
                            if (foreignKey.TargetColumn.ColumnName != onDBKey.TargetColumn.ColumnName)
                            {
                                passdata.ForeignKeysToDrop.Add(onDBKey);
                            }

                            // When the referenced columns differ in type, nullability or identity,
                            // the referencing column pair is queued as a column change, with the
                            // database column as Item1 and the model column as Item2, matching
                            // WriteDiffForColum.
                            if (foreignKeyHasTypeOrAllowNullDiff(foreignKey.TargetColumn, onDBKey.TargetColumn))
                            {
                                passdata.ChangedColumns.Add(new Tuple<DDLColumn, DDLColumn>(foreignKey.SourceColumn, onDBKey.SourceColumn));
                            }
                        }
                    }

                    // Only legacy database triggers are candidates here; this loop leaves other
                    // database triggers that the model lacks in place.
                    foreach (DDLTrigger trigger in table.Triggers.Where( (trig)=> { return trig.IsLegacy(); } ))
                    {
                        DDLTrigger otherTrigger;
                        if (!table2.TryGetTrigger(trigger, out otherTrigger))
                        {
                            // The database trigger is only dropped; nothing in this pass recreates
                            // it.
                            passdata.TriggersToDrop.Add(trigger);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Compares the columns of the database table with the columns of the model table
        /// </summary>
        /// <param name="passdata"></param>
        /// <param name="table"></param>
        /// <param name="table2"></param>
        private static void WriteDiffForColum(DiffContext passdata, DDLTable table, DDLTable table2)
        {
            // table is the database table and table2 the model table; each database column takes
            // at most one of three outcomes: missing from the model, differing in type, null or
            // identity, or differing only in its default.
            foreach (DDLColumn column in table.Columns)
            {
                DDLColumn column2;
                if (!table2.TryGetColumn(column.ColumnName, out column2))
                {
                    // A dropped column's default constraint is queued too, because SQL Server
                    // refuses to drop a column a default is bound to, and WriteDropDefaults runs
                    // before WriteDropColumns.
                    if (column.DefaultValue != null)
                        passdata.ColumnsWithDefaultsToDrop.Add(column);
                    // ColumnsToAdd collects database columns absent from the model;
                    // WriteDropColumns turns them into DROP COLUMN statements.
                    passdata.ColumnsToAdd.Add(column);
                }
                else if (foreignKeyHasTypeOrAllowNullDiff(column, column2))
                {
                    // A model rowversion column is never altered: only a warning is logged and the
                    // difference stays.
                    if (column2.ColumnType.IsRowVersion)
                    {
                        Log.Write(IXLAVO.Logging.LogLevel.WARNING, "Unable to fix type or null requirements on RowVersion column");
                    }
                    else
                    {
                        passdata.ChangedColumns.Add(new Tuple<DDLColumn, DDLColumn>(column, column2));
                    }
                }
                else if (!string.Equals(GetCleanedDefaultValue(column2), column.DefaultValue, StringComparison.InvariantCultureIgnoreCase))
                {
                    // The model default is formatted and wrapped by GetCleanedDefaultValue and
                    // compared case-insensitively with the database text. Example: a bit column
                    // with model default True becomes ((1)); if the database reports ((1)) nothing
                    // is queued, otherwise the old default is dropped and the model's added. A
                    // null default on either side skips only that side's step.
                    if (column.DefaultValue != null)
                        passdata.ColumnsWithDefaultsToDrop.Add(column);
                    if (column2.DefaultValue != null)
                        passdata.ColumnsToAddDefaults.Add(column2);
                }
            }
        }

        /// <summary>
        /// Check if the specified columns have type or null-ness differences
        /// </summary>
        /// <param name="columnA"></param>
        /// <param name="columnB"></param>
        /// <returns>True if there is a difference in type / null / identity (case 100105) </returns>
        private static bool foreignKeyHasTypeOrAllowNullDiff(DDLColumn columnA, DDLColumn columnB)
        {
            // Any one of three differences suffices: same type and nullability but identity on one
            // side only still returns true. Used for ordinary columns and for foreign key target
            // columns alike.
            bool typeDiff = (columnB.ColumnType.IsEquivalent(columnA.ColumnType) == false);
            bool allowNull = (columnA.NotNull != columnB.NotNull);
            bool identityDiff = (columnA.IsIdentity != columnB.IsIdentity);

            bool rval = typeDiff || allowNull || identityDiff;

            return rval;
        }

        /// <summary>
        /// Calculates the MSSQL formatted default value of the column
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        private static string GetCleanedDefaultValue(DDLColumn column)
        {
            // Returns null for no default, which string.Equals treats as equal only to a null
            // database default.
            if (column.DefaultValue == null)
                return null;

            // Null defaults were returned above; GetDDLFormattedDefaultValue dereferences
            // DefaultValue and must not receive one.
            string value = SchemaGeneration.GetDDLFormattedDefaultValue(column);

            // Function calls and quoted literals get one pair of parentheses, anything else two.
            // Examples: NEWID() gives (NEWID()), 'abc' gives ('abc'), 5 gives ((5)).
            if (value.EndsWith("()") || (value.StartsWith("'") && value.EndsWith("'")))
                return "(" + value + ")";
            else
                return "((" + value + "))";
        }

        /// <summary>
        /// Primary key constraints are named by table alone, e.g. PK_Person; create and drop
        /// statements all build the name here, so they agree.
        /// </summary>
        private static string GetPrimaryKeyConstraintName(string tableName)
        {
            return string.Format("PK_{0}", tableName);
        }

        /// <summary>
        /// Default constraints are named DF_&lt;table&gt;_&lt;column&gt;, e.g. DF_Person_Name;
        /// drops do not depend on this name but look up the actual constraint, so defaults named
        /// otherwise are removed too.
        /// </summary>
        private static string GetDefaultConstraintName(string tableName, string columnName)
        {
            return "DF_" + tableName + "_" + columnName;
        }

        /// <summary>
        /// Collects the foreign keys, indexes and triggers of the model that the database is missing
        /// </summary>
        /// <param name="passdata"></param>
        private void ProcessPassOne(DiffContext passdata)
        {
            // Iterates the model, skipping tables marked NoDDLChecking. A table missing from the
            // database was just created by WriteCreateTablesAndColumns, so all of its foreign
            // keys, indexes and triggers are queued.
            foreach (DDLTable table in this.NewSchema.Tables.Where((t) => { return !t.NoDDLChecking; }))
            {
                DDLTable existingTable;
                if (!passdata.CurrentSchema.TryFindTable(table.TableName, out existingTable))
                {
                    // ForeignKeysOfDroppedTables holds model keys to create; BuildScript writes
                    // them with WriteFKConstraints after all table, column and key changes.
                    passdata.ForeignKeysOfDroppedTables.AddRange(table.ForeignKeys);
                    passdata.IndexesToCreate.AddRange(table.Indexes);
                    passdata.TriggersToCreate.AddRange(table.Triggers);
                }
                else
                {
                    // For an existing table a model key is queued only if it is enforced, its name
                    // is absent from the database table, and its target table is itself checked;
                    // the match is by key name.
                    passdata.ForeignKeysOfDroppedTables.AddRange(table.ForeignKeys.Where((fk) => { return !fk.NotEnforced && !existingTable.HasForeignKey(fk.ForeignKeyName) && !fk.TargetTable.NoDDLChecking; }));
                    // Triggers and indexes are likewise matched by name only; differing index
                    // content is handled in pass two.
                    passdata.TriggersToCreate.AddRange(table.Triggers.Where((trig) => { return !existingTable.HasTrigger(trig.Name); }));
                    passdata.IndexesToCreate.AddRange(table.Indexes.Where((index) => { return !existingTable.HasIndex(index.Name); }));
                }
            }
        }

        /// <summary>
        /// Writes the tables of the model that are missing in the database, and the missing columns of existing tables
        /// </summary>
        /// <param name="rval"></param>
        /// <param name="currentSchema"></param>
        private void WriteCreateTablesAndColumns(List<string> rval, DDLSchema currentSchema)
        {
            // Skips NoDDLChecking tables; the statements written here precede the whole diff
            // script in the result.
            foreach (DDLTable table in this.NewSchema.Tables)
            {
                if (table.NoDDLChecking)
                    continue;

                DDLTable existingTable;
                // A missing table is created whole, with all its columns and primary key, so no
                // ADD COLUMN follows for it.
                if (!currentSchema.TryFindTable(table.TableName, out existingTable))
                {
                    WriteCreateTable(rval, table);
                }
                else
                {
                    // Only columns whose names are missing in the database are gathered; existing
                    // columns that differ are left to WriteDiffForColum.
                    List<DDLColumn> newColumns = new List<DDLColumn>();
                    foreach (DDLColumn column in table.Columns)
                    {
                        DDLColumn existingColumn;
                        if (!existingTable.TryGetColumn(column.ColumnName, out existingColumn))
                            newColumns.Add(column);
                    }

                    if (newColumns.Count > 0)
                        WriteAddColumns(rval, table, newColumns);
                }
            }
        }

        /// <summary>
        /// Builds the column definition used in CREATE TABLE / ADD / ALTER COLUMN statements
        /// </summary>
        /// <param name="column"></param>
        /// <param name="hasConstraint">Send true when writing a column Alter statement - the Default constraint part is then not written</param>
        /// <returns></returns>
        private static string GetDDLColumnDefinition(DDLColumn column, bool hasConstraint)
        {
            // Produces, e.g., Name <sql type> NOT NULL CONSTRAINT [DF_Person_Name] DEFAULT ('x')
            // for a non-null string column with default x on table Person; the type text comes
            // from MSSQLDBDriver.GetSqlTypeName unless the column is a rowversion.
            try
            {
                StringBuilder rval = new StringBuilder();
                rval.Append(column.ColumnName);
                rval.Append(" ");

                if (column.ColumnType.IsRowVersion)
                {
                    rval.Append("ROWVERSION");
                }
                else
                {
                    rval.Append(MSSQLDBDriver.GetSqlTypeName(column.ColumnType));
                }

                // Primary key columns are forced NOT NULL and never get UNIQUE, whatever their
                // NotNull and Unique flags say.
                if (column.PrimaryKey)
                {
                    rval.Append(" NOT NULL");
                }
                else
                {
                    if (column.NotNull)
                        rval.Append(" NOT NULL");
                    else
                        rval.Append(" NULL");

                    // With hasConstraint true only name, type and nullability remain; UNIQUE,
                    // DEFAULT and IDENTITY are left out, and defaults are handled by the separate
                    // drop and create default statements.
                    if (column.Unique && !hasConstraint)
                        rval.Append(" UNIQUE");
                }


                if (column.DefaultValue != null && hasConstraint == false)
                {
                    string defaultValue = GetDDLFormattedDefaultValue(column);
                    // The inline default gets its bracketed DF_ name and one pair of parentheses
                    // around the formatted value, e.g. DEFAULT ('x') or DEFAULT (1).
                    rval.Append(" CONSTRAINT [" + GetDefaultConstraintName(column.Table.TableName, column.ColumnName) + "] DEFAULT (" + defaultValue + ")");
                }



                if (column.IsIdentity && !hasConstraint)
                {
                    // Identity columns are always seeded and incremented by one.
                    rval.Append(" IDENTITY(1,1)");
                }

                return rval.ToString();
            }
            catch (Exception e)
            {
                // Rethrows with the column's full name in the message and the original as inner
                // exception, so a failing type mapping can be traced to its column.
                throw new Exception(string.Format("Exception GetDDLColumnDefinition of column {0}: {1}", column.FullColumnName, e.Message), e);
            }
        }

        /// <summary>
        /// Formats the default value of the column for use in DDL
        /// </summary>
        /// <param name="column"></param>
        /// <returns></returns>
        static string GetDDLFormattedDefaultValue(DDLColumn column)
        {
            // DefaultValue must not be null. A leading ^ marks a raw SQL expression: it is
            // returned without the caret and skips all type-based quoting, e.g. ^GETDATE() gives
            // GETDATE().
            string rval = column.DefaultValue;
            if (column.DefaultValue.StartsWith("^"))
                return column.DefaultValue.Substring(1);

            // Only the exact texts True and False are translated to 1 and 0; any other text, such
            // as true or 1, passes through unchanged.
            if (column.ColumnType.DbType == DbType.Boolean)
            {
                if (rval == bool.FalseString)
                {
                    return "0";
                }
                else if (rval == bool.TrueString)
                {
                    return "1";
                }
                return rval;
            }
            else if (column.ColumnType.DbType == DbType.AnsiString || column.ColumnType.DbType == DbType.String || column.ColumnType.DbType == DbType.Date || column.ColumnType.DbType == DbType.DateTime2 || column.ColumnType.DbType == DbType.DateTime)
            {
                //'lksjdf' - normal string column type

                return string.Format("'{0}'", column.DefaultValue);
            }
            else if (column.ColumnType.DbType == DbType.Guid)
            {
                // A surrogate column defaults to NEWID() whatever its default text is; otherwise
                // NEWID() and NEWSEQUENTIALID() pass through as server functions, matched
                // case-insensitively, and any other value is quoted as a literal.
                if (column.IsSurrogate)
                    return "NEWID()";

                //'692d0c33-149b-458f-9573-58e332270782'
                if ((rval.Equals("NEWID()", StringComparison.OrdinalIgnoreCase) || rval.Equals("NEWSEQUENTIALID()", StringComparison.OrdinalIgnoreCase)))
                {
                    return rval;//sql server function
                }
                else
                {
                    return string.Format("'{0}'", column.DefaultValue);
                }
            }
            else
            {
                // Numbers and other types are emitted as given, so a numeric default 5 stays 5.
                return column.DefaultValue;
            }
        }

        private static void WriteFKConstraints(List<string> rval, IEnumerable<DDLForeignKey> foreignKeys)
        {
            // Each key gets its own statement guarded by constraint name under dbo, so a key
            // already present under that name is left as it is even if its columns differ.
            foreach (DDLForeignKey fk in foreignKeys)
            {
                // Keys marked NotEnforced never produce a constraint.
                if (fk.NotEnforced)
                    continue;
                string cleanedName = fk.ForeignKeyName;
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(string.Format("if not exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[{0}]') and OBJECTPROPERTY(id, N'IsConstraint') = 1)", cleanedName));
                // Placeholders: {0} source table, {1} target table, {2} source column, {3} target
                // column, {4} delete rule text from SchemaQueries.FormatCascadeType, {5}
                // constraint name; no ON UPDATE clause is written.
                sb.AppendLine(string.Format("    ALTER TABLE {0} ADD CONSTRAINT {5} FOREIGN KEY ({2}) REFERENCES {1}({3}) ON DELETE {4} ", fk.SourceTable.TableName, fk.TargetTable.TableName, fk.SourceColumn.ColumnName, fk.TargetColumn.ColumnName, SchemaQueries.FormatCascadeType(fk.DeleteRule), cleanedName));
                rval.Add(sb.ToString());
            }
        }

        private static void WriteCreateDropTrigger(List<string> rval, IEnumerable<DDLTrigger> triggers)
        {
            // Keyed by table name plus trigger name; a later trigger with the same key replaces
            // the earlier one, so each key is written once.
            Dictionary<string, DDLTrigger> seenIt = new Dictionary<string, DDLTrigger>();
            foreach(DDLTrigger trigger in triggers)
            {
                // Rowversion-update triggers produce no statements at all.
                if (trigger.TriggerType == DDLTrigger.TriggerTypes.UpdateColumnRowVersion)
                    continue;

                seenIt[trigger.SourceTable.TableName + trigger.Name] = trigger;
            }
            foreach(DDLTrigger trigger in seenIt.Values)
            {
                string tName = trigger.Name;


                StringBuilder tsb = new StringBuilder();
                // The drop is its own entry, separate from the CREATE, since CREATE TRIGGER must
                // begin its batch in SQL Server.
                tsb.AppendLine(string.Format("IF  EXISTS (SELECT * FROM sys.triggers WHERE object_id = OBJECT_ID(N'[dbo].[{0}]'))", tName));
                tsb.AppendLine(string.Format("    DROP TRIGGER [dbo].[{0}]", tName));
                rval.Add(tsb.ToString());

                tsb.Clear();
                tsb.AppendLine(string.Format("CREATE TRIGGER [dbo].[{0}] ", tName));
                tsb.AppendLine(string.Format("    ON  [dbo].[{0}] ", trigger.SourceTable.TableName));
                // Only CompositionalDelete adds a trigger body here.
                switch(trigger.TriggerType)
                {
                    case DDLTrigger.TriggerTypes.CompositionalDelete:

                        tsb.AppendLine(string.Format("    AFTER INSERT, UPDATE, DELETE", rval));
                        tsb.AppendLine(string.Format("    AS ", rval));
                        tsb.AppendLine(string.Format("BEGIN ", rval));
                        tsb.AppendLine(string.Format("    -- SET NOCOUNT ON added to prevent extra result sets from interfering with SELECT statements. ", rval));
                        tsb.AppendLine(string.Format("    SET NOCOUNT ON; ", rval));
                        // On each insert, update or delete of the source table, removes rows of
                        // RelatedTable whose key appeared among the deleted source column values
                        // and does not reappear among the new ones. Example: an update changing
                        // the column from 7 to 9 deletes related row 7; an update that keeps 7
                        // deletes nothing.
                        tsb.AppendLine(string.Format("	DELETE FROM dbo.{0} WHERE dbo.{1} in (SELECT {2} from DELETED) AND dbo.{1} not in (SELECT {2} from INSERTED where {2} is not null); ", trigger.RelatedTable.TableName, trigger.RelatedTable.PrimaryKeyColumn.FullColumnName, trigger.SourceColumn.ColumnName));
                        tsb.AppendLine(string.Format("END ", rval));
                        break;
                    case DDLTrigger.TriggerTypes.UpdateColumnRowVersion:
                        continue;
                }
                rval.Add(tsb.ToString());
            }
        }

        private static void WriteCreateDropIndex(List<string> rval, IEnumerable<DDLIndex> indexToCreate)
        {
            // Emits one guarded CREATE INDEX statement per index, in the given order and without
            // de-duplication.
            foreach (DDLIndex index in indexToCreate)
            {
                rval.Add(SchemaGeneration.GetCreateIndexStatement(index));
            }
        }

        static string GetCreateIndexStatement(DDLIndex index)
        {
            StringBuilder tsb = new StringBuilder();
            // The guard checks index name together with table name, so an existing index of that
            // name on that table blocks the create.
            tsb.AppendLine(string.Format("if not exists (select * from sys.tables t inner join sys.indexes i on t.object_id = i.object_id where i.name = N'{0}' and t.name = N'{1}') ", index.Name, index.Table.TableName));//This statement >>= OBJECT_ID expensive call each time.
            // Every index is created NONCLUSTERED; only the Unique flag varies the statement.
            tsb.AppendLine(string.Format("    CREATE {0} NONCLUSTERED INDEX [{1}] ON {2} ", index.Unique ? "UNIQUE" : "", index.Name, index.Table.TableName));
            tsb.AppendLine("    (");
            bool first = true;
            // Key columns are the non-included ones, in the order the index lists them; a comma
            // prefix on all but the first keeps the list valid. Example: Name ascending then Age
            // descending give [Name] ASC and , [Age] DESC.
            foreach (ColumnIndex cindex in index.Columns.Where((a) => { return !a.Included; }))
            {
                tsb.AppendLine(string.Format("        {2}[{0}] {1}", cindex.Column.ColumnName, cindex.SortOrder == SortOrder.Ascending ? "ASC" : "DESC", first ? "" : ", "));
                first = false;
            }
            tsb.AppendLine("    )");

            // The INCLUDE clause appears only when at least one column is marked Included.
            if (index.Columns.FirstOrDefault((a) => { return a.Included; }) != null)
            {
                tsb.AppendLine("    INCLUDE(");
                first = true;
                foreach (ColumnIndex cindex in index.Columns.Where((a) => { return a.Included; }))
                {
                    // Included columns carry no sort order and use the same leading-comma scheme.
                    tsb.AppendLine(string.Format("        {0}[{1}]", first ? "" : ", ", cindex.Column.ColumnName));
                    first = false;
                }
                tsb.AppendLine("    )");
            }
            return tsb.ToString();
        }

        private static void WriteAddColumns(List<string> rval, DDLTable table, List<DDLColumn> columns)
        {
            // One guarded ALTER TABLE ADD per column, so each column is added on its own even if
            // others already exist.
            foreach (DDLColumn column in columns)
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("if not exists ( select * from sysobjects inner join syscolumns on sysobjects.id = syscolumns.id");
                sb.AppendLine(string.Format("    where sysobjects.id = object_id(N'[dbo].[{0}]')", table.TableName));
                sb.AppendLine("    and OBJECTPROPERTY(sysobjects.id, N'IsUserTable') = 1");
                sb.AppendLine(string.Format("    and syscolumns.name = N'{0}' ", column.ColumnName));
                sb.AppendLine("    )");
                // The warning line is an SQL comment inside the IF; T-SQL comments are not
                // statements, so the IF still governs the ALTER that follows.
                if (column.DefaultValue == null && column.NotNull)
                    sb.AppendLine("--SCHEMA_WARNING: Adding Not Null column with a default value - If running on existing data, a default value for the new column should be set for the existing data before adding the Not Null constraint");
                // The full definition is used, so default constraint, UNIQUE and IDENTITY arrive
                // together with the column.
                sb.AppendLine(string.Format("        ALTER TABLE {0} ADD {1}", table.TableName, GetDDLColumnDefinition(column, false)));
                rval.Add(sb.ToString());
            }
        }

        private static void WriteCreateTable(List<string> rval, DDLTable table)
        {
            StringBuilder sb = new StringBuilder();
            // The whole CREATE is skipped when a user table of that name exists under dbo, so
            // existing tables are never recreated.
            sb.AppendLine(string.Format("if not exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[{0}]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)", table.TableName));
            sb.AppendLine("BEGIN");
            sb.AppendLine(string.Format("CREATE TABLE [dbo].[{0}]", table.TableName));
            sb.AppendLine("(");
            // Column definitions are joined with a comma, a newline and four spaces, each with its
            // default and identity inline.
            string allcolumns = "    " + string.Join(string.Format(",{0}    ", Environment.NewLine), table.Columns.Select((column) => SchemaGeneration.GetDDLColumnDefinition(column, false)));
            sb.AppendLine(allcolumns);
            sb.AppendLine(")");
            sb.AppendLine("END");
            rval.Add(sb.ToString());
            // The primary key follows as a separate guarded statement; a table with a PrimaryKey
            // must also have a PrimaryKeyColumn, which is dereferenced here.
            if (table.PrimaryKey != null)
            {
                rval.Add(GetCreateAlterPrimaryKeyStatement(table.TableName, table.PrimaryKeyColumn.ColumnName));
            }
        }

        static string GetCreateAlterPrimaryKeyStatement(string tableName, string columnName)
        {
            // Adds a clustered primary key on one column named PK_<table>; the guard looks only
            // for that constraint name.
            string constraintName = GetPrimaryKeyConstraintName(tableName);
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("if not exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[{0}]') and OBJECTPROPERTY(id, N'IsConstraint') = 1)", constraintName));
            sb.AppendLine(string.Format("    ALTER TABLE {0} ADD CONSTRAINT {2} PRIMARY KEY CLUSTERED ({1})", tableName, columnName, constraintName));
            return sb.ToString();
        }

        private static DDLSchema GetConnectionDDL(IDbConnection dbConnection)
        {
            // Rebuilds the database schema from five queries in a fixed order; the column query
            // comes first because it creates the table objects that key, trigger and index rows
            // then look up.
            DDLSchema rval = new DDLSchema();
            using (IDbCommand command = SchemaQueries.GetColumnsCommand(dbConnection))
            {
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string tableName = DBHelperBase.GetColumnValueOrDefault<string>(reader, "TABLE_NAME");
                        string columnName = DBHelperBase.GetColumnValueOrDefault<string>(reader, "COLUMN_NAME");
                        string columnType = DBHelperBase.GetColumnValueOrDefault<string>(reader, "DATA_TYPE");

                        // Nullable only when IS_NULLABLE is YES, compared case-insensitively; any
                        // other value, including none, means NOT NULL.
                        bool nullable = "YES".Equals(DBHelperBase.GetColumnValueOrDefault<string>(reader, "IS_NULLABLE"), StringComparison.CurrentCultureIgnoreCase);
                        string defaultValue = DBHelperBase.GetColumnValueOrDefault<string>(reader, "COLUMN_DEFAULT");
                        string schemaName = DBHelperBase.GetColumnValueOrDefault<string>(reader, "TABLE_SCHEMA");

                        // Length, precision and scale are read for every column; GetDbType keeps
                        // only those its type needs.
                        int characterMaximumLength = DBHelperBase.GetColumnValueConverted<int>(reader, "CHARACTER_MAXIMUM_LENGTH");
                        int columnNumericPrecision = DBHelperBase.GetColumnValueConverted<int>(reader, "numeric_precision");
                        int columnNumericScale = DBHelperBase.GetColumnValueConverted<int>(reader, "NUMERIC_SCALE");
                        string tableType = DBHelperBase.GetColumnValueOrDefault<string>(reader, "TABLE_TYPE");
                        bool isIdentity = DBHelperBase.GetColumnValueOrDefault<bool>(reader, "IsIdentity");
                        string defaultValueFromDb = DBHelperBase.GetColumnValueOrDefault<string>(reader, "DefaultValue");

                        // Tables are grouped under their database schema via GetSchema and created
                        // on the first row naming them; a view is flagged when TABLE_TYPE equals
                        // VIEW exactly.
                        DDLSchema schema = rval.GetSchema(schemaName);
                        DDLTable table;
                        if (!schema.TryFindTable(tableName, out table))
                        {
                            table = new DDLTable(tableName, schema);
                            if (tableType.Equals("VIEW"))
                            {
                                table.IsView = true;
                            }
                            schema.AddTable(table);
                        }
                        DDLColumn column;
                        if (!table.TryGetColumn(columnName, out column))
                        {
                            // The column's default comes from the DefaultValue field, which
                            // WriteDiffForColum compares with the model's wrapped default.
                            column = new DDLColumn(columnName, GetDbType(columnType, characterMaximumLength, columnNumericPrecision, columnNumericScale), true);
                            column.NotNull = !nullable;
                            column.IsIdentity = isIdentity;
                            column.DefaultValue = defaultValueFromDb;
                            table.AddColumn(column);
                        }
                        table.AddColumn(column);
                    }
                }
            }

            // Key, foreign key, trigger and index rows all reach tables through GetSchema and
            // GetTable, so they depend on the column pass having created those tables.
            using (IDbCommand command = SchemaQueries.GetPrimaryKeysCommand(dbConnection))
            {
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string constraintName = DBHelperBase.GetColumnValueOrDefault<string>(reader, "CONSTRAINT_NAME");
                        string tableName = DBHelperBase.GetColumnValueOrDefault<string>(reader, "TABLE_NAME");
                        string columnName = DBHelperBase.GetColumnValueOrDefault<string>(reader, "COLUMN_NAME");
                        string constraintSchema = DBHelperBase.GetColumnValueOrDefault<string>(reader, "CONSTRAINT_SCHEMA");

                        // One row per key column; each row replaces the table's PrimaryKey, so a
                        // table keeps the key built from its last row, always with the Default
                        // generator type.
                        DDLTable table = rval.GetSchema(constraintSchema).GetTable(tableName);

                        DDLPrimaryKey thiskey = new IXLAVO.ORM.DDL.DDLPrimaryKey(table.GetColumn(columnName), IdentityGeneratorType.Default);

                        table.PrimaryKey = thiskey;
                    }
                }
            }

            using (IDbCommand command = SchemaQueries.GetForeignKeysCommand(dbConnection))
            {
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string sourceschema = reader.GetString(reader.GetOrdinal("CONSTRAINT_SCHEMA"));
                        string originatingschema = reader.GetString(reader.GetOrdinal("SRC_SCHEMA"));
                        string targetSchema = reader.GetString(reader.GetOrdinal("TARGET_SCHEMA"));
                        string fkName = reader.GetString(reader.GetOrdinal("CONSTRAINT_NAME"));

                        string sourceTableName = reader.GetString(reader.GetOrdinal("SOURCE_TABLE"));
                        string sourceColumnName = reader.GetString(reader.GetOrdinal("SOURCE_COLUMN"));

                        string targetTableName = reader.GetString(reader.GetOrdinal("TARGET_TABLE"));
                        string targetColumnName = reader.GetString(reader.GetOrdinal("TARGET_COLUMN"));

                        // Both rules are parsed with SchemaQueries.ParseCascadeType; pass two
                        // compares only the delete rule.
                        DDLForeignKey.CascadeType deleteRule = SchemaQueries.ParseCascadeType(reader.GetString(reader.GetOrdinal("DELETE_RULE")));
                        DDLForeignKey.CascadeType userRule = SchemaQueries.ParseCascadeType(reader.GetString(reader.GetOrdinal("UPDATE_RULE")));

                        // The source table is looked up in SRC_SCHEMA and the target in
                        // TARGET_SCHEMA, so a key between two database schemas connects the right
                        // tables.
                        DDLSchema sourceDDLSchema = rval.GetSchema(originatingschema);
                        DDLSchema targetDDLSchema = rval.GetSchema(targetSchema);

                        DDLTable sourceTable = sourceDDLSchema.GetTable(sourceTableName);
                        DDLTable targetTable = targetDDLSchema.GetTable(targetTableName);


                        DDLForeignKey key = new DDLForeignKey(sourceTable, sourceTable.GetColumn(sourceColumnName), targetTable, targetTable.GetColumn(targetColumnName), deleteRule, userRule);

                        // The key is attached to its source table only.
                        sourceTable.AddForeignKey(key);
                    }
                }
            }
            using (IDbCommand command = SchemaQueries.GetTriggersCommand(dbConnection))
            {
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string triggerName = reader.GetString(reader.GetOrdinal("TriggerName"));
                        string tableName = reader.GetString(reader.GetOrdinal("TableName"));
                        bool isInsteadOf = reader.GetBoolean(reader.GetOrdinal("isInsteadOf"));


                        string tableSchema = reader.GetString(reader.GetOrdinal("TableSchema"));

                        DDLTable table = rval.GetSchema(tableSchema).GetTable(tableName);


                        // The trigger type is inferred from its name by DDLTrigger.GetTriggerType;
                        // related table and source column stay null for database triggers.
                        DDLTrigger trigger = new DDLTrigger(DDLTrigger.GetTriggerType(triggerName), table, null, null);
                        trigger.Name = triggerName;
                        table.AddTrigger(trigger);
                    }
                }
            }

            // Indexes are collected first and their columns read only after this reader is
            // disposed, so two readers are never open on the connection at once.
            List<DDLIndex> indexList = new List<DDLIndex>();
            using (IDbCommand command = SchemaQueries.GetIndexesCommand(dbConnection))
            {
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string tableSchema = reader.GetString(reader.GetOrdinal("TABLE_SCHEMA"));
                        string tableName = reader.GetString(reader.GetOrdinal("TableName"));
                        string name = reader.GetString(reader.GetOrdinal("IndexName"));
                        bool unique = reader.GetBoolean(reader.GetOrdinal("IsUnique"));

                        DDLSchema thisschema = rval.GetSchema(tableSchema);

                        DDLIndex index = new DDLIndex(name, unique);
                        DDLTable table = thisschema.GetTable(tableName);
                        indexList.Add(index);
                        table.AddIndex(index);
                    }
                }
            }

            foreach (DDLIndex index in indexList)
            {
                GetIndexInfo(index, dbConnection);
            }
            return rval;
        }


        /// <summary>
        /// Maps INFORMATION_SCHEMA DATA_TYPE names to DbType. Unknown names fall back to Object, so
        /// they are treated as sql_variant when compared. Length is kept only for varbinary,
        /// nvarchar, varchar and nchar; precision and scale only for decimal.
        /// </summary>
        static DDLType GetDbType(string name, int maxLen, int numberPrecision, int numberScale)
        {
            // Names are lower-cased first, so NVARCHAR and nvarchar map alike. Example: numeric
            // with precision 18 maps to UInt32, precision 5 to UInt16, precision 20 or more to
            // UInt64; timestamp maps to Int64 flagged as rowversion, which GetDDLColumnDefinition
            // writes as ROWVERSION.
            switch (name.ToLower())
            {
                case "bigint":
                    return new DDLType(DbType.Int64, 0, 0);
                case "bit":
                    return new DDLType(DbType.Boolean, 0, 0);
                case "datetime":
                    return new DDLType(DbType.DateTime, 0, 0);
                case "datetime2":
                    return new DDLType(DbType.DateTime2, 0, 0);
                case "datetimeoffset":
                    return new DDLType(DbType.DateTimeOffset, 0, 0);
                case "int":
                    return new DDLType(DbType.Int32, 0, 0);
                case "smallint":
                    return new DDLType(DbType.Int16, 0, 0);
                case "sql_variant":
                    return new DDLType(DbType.Object, 0, 0);
                case "float":
                    return new DDLType(DbType.Double, 0, 0);
                case "decimal":
                    return new DDLType(DbType.Decimal, numberPrecision, numberScale);
                case "date":
                    return new DDLType(DbType.Date, 0, 0);

                case "timestamp":
                    return new DDLType(DbType.Int64, 0, 0) { IsRowVersion = true };

                case "money":
                    return new DDLType(DbType.Currency, 0, 0);

                case "tinyint":
                    return new DDLType(DbType.Byte, 0, 0);
                case "uniqueidentifier":
                    return new DDLType(DbType.Guid, 0, 0);
                case "xml":
                    // xml carries a length of -1, where the other fixed types use 0.
                    return new DDLType(DbType.Xml, -1, 0);
                case "varbinary":
                    return new DDLType(DbType.Binary, maxLen, 0);
                case "numeric":
                    {
                        if (numberPrecision >= 20)
                        {
                            return new DDLType(DbType.UInt64, 0, 0);
                        }
                        else if (numberPrecision >= 10)
                        {
                            return new DDLType(DbType.UInt32, 0, 0);
                        }
                        else
                        {
                            return new DDLType(DbType.UInt16, 0, 0);
                        }
                    }
                case "nvarchar":
                    return new DDLType(DbType.String, maxLen, 0);
                case "varchar":
                    return new DDLType(DbType.AnsiString, maxLen, 0);
                case "nchar":
                    return new DDLType(DbType.StringFixedLength, maxLen, 0);
                default:
                    return new DDLType(DbType.Object, 0, 0);
            }
        }

        static void GetIndexInfo(DDLIndex index, IDbConnection dbConnection)
        {
            // One query per index, filtered by schema, table and index name; columns are added in
            // the order the rows arrive, which becomes the key column order.
            using (IDbCommand command = SchemaQueries.GetIndexColumnsCommand(dbConnection, index.Table.SchemaName, index.Table.TableName, index.Name))
            {
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string name = reader.GetString(reader.GetOrdinal("Name"));
                        bool computed = reader.GetBoolean(reader.GetOrdinal("IsComputed"));
                        bool descending = reader.GetBoolean(reader.GetOrdinal("Descending"));
                        bool included = reader.GetBoolean(reader.GetOrdinal("IsIncluded"));

                        DDLColumn column;
                        index.Table.TryGetColumn(name, out column);

                        // Descending becomes SortOrder.Descending, anything else Ascending; the
                        // included flag lets GetCreateIndexStatement place the column in INCLUDE.
                        index.AddColumn(column, descending ? SortOrder.Descending : SortOrder.Ascending, included);
                    }
                }
            }
        }

        /// <summary>
        /// Gathers the work found by the two passes and writes it in dependency order. BuildScript
        /// uses the lists as follows: TablesToCreate, ViewsToCreate and ColumnsToAdd are dropped;
        /// ForeignKeysToAdd only dropped; ForeignKeysToDrop dropped and recreated;
        /// ForeignKeysOfDroppedTables created.
        /// </summary>
        private sealed class DiffContext
        {
            /// <summary>
            /// CurrentSchema is the database snapshot and TargetSchema the model.
            /// </summary>
            internal DDLSchema CurrentSchema;
            internal DDLSchema TargetSchema;
            internal List<DDLTable> TablesToCreate = new List<DDLTable>();
            internal List<DDLTable> ViewsToCreate = new List<DDLTable>();
            internal List<DDLColumn> ColumnsToAdd = new List<DDLColumn>();

            internal List<DDLForeignKey> ForeignKeysToAdd = new List<DDLForeignKey>();
            internal List<DDLForeignKey> ForeignKeysToDrop = new List<DDLForeignKey>();
            internal List<DDLForeignKey> ForeignKeysOfDroppedTables = new List<DDLForeignKey>();

            internal List<DDLIndex> IndexesToDrop = new List<DDLIndex>();
            internal List<DDLIndex> IndexesToCreate = new List<DDLIndex>();

            internal List<DDLColumn> ColumnsWithDefaultsToDrop = new List<DDLColumn>();
            internal List<DDLColumn> ColumnsToAddDefaults = new List<DDLColumn>();

            internal List<DDLPrimaryKey> PrimaryKeysToAdd = new List<DDLPrimaryKey>();

            internal List<DDLTrigger> TriggersToDrop = new List<DDLTrigger>();
            internal List<DDLTrigger> TriggersToCreate = new List<DDLTrigger>();

            /// <summary>
            /// Pairs of database column (Item1) and model column (Item2) whose type, nullability or
            /// identity differ.
            /// </summary>
            internal List<Tuple<DDLColumn, DDLColumn>> ChangedColumns = new List<Tuple<DDLColumn, DDLColumn>>();

            public DiffContext(DDLSchema currentSchema, DDLSchema targetSchema)
            {

                this.CurrentSchema = currentSchema;
                this.TargetSchema = targetSchema;
            }

            internal List<string> BuildScript()
            {
                List<string> rval = new List<string>();
                // Expands each column change into index, default, trigger and foreign key work
                // before anything is written, so those items join the drop and create lists below.
                foreach (Tuple<DDLColumn, DDLColumn> columnDiff in this.ChangedColumns)
                {
                    MergeColumnDiffIntoLaterQueries(columnDiff.Item1, columnDiff.Item2);
                }

                // Drops come first: triggers, defaults, foreign keys and indexes that could block
                // an ALTER or DROP COLUMN go before columns, views and tables.
                WriteDropTriggers(rval);
                WriteDropDefaults(rval);
                WriteDropFKConstraints(rval);
                WriteDropIndexes(rval);
                WriteDropColumns(rval);
                WriteDropViews(rval);
                WriteDropTables(rval);
                // Column changes run after all drops and before key, default, index and trigger
                // creates, so recreated objects see the final column types.
                WriteColumnChanges(rval);
                WriteCreatePrimaryKeys(rval);

                // Recreates ForeignKeysToDrop together with ForeignKeysOfDroppedTables; grouping
                // by name keeps the first key of each name, and WriteFKConstraints skips
                // unenforced ones.
                WriteFKConstraints(rval, this.ForeignKeysToDrop.Union(this.ForeignKeysOfDroppedTables).GroupBy((fk) => { return fk.ForeignKeyName; }).Select((group) => { return group.First(); }));

                WriteCreateDefaults(rval);
                WriteCreateIndexes(rval);

                // Triggers come last, after the tables and columns their bodies refer to.
                WriteCreateDropTrigger(rval, this.TriggersToCreate);

                return rval;
            }

            private void WriteCreatePrimaryKeys(List<string> rval)
            {
                // One guarded clustered key per queued model primary key.
                foreach (DDLPrimaryKey primaryKey in this.PrimaryKeysToAdd)
                {
                    rval.Add(GetCreateAlterPrimaryKeyStatement(primaryKey.PrimaryKeyColumn.Table.TableName, primaryKey.PrimaryKeyColumn.ColumnName));
                }
            }

            /// <summary>
            /// Writes the changes of the changed columns, primary key columns first
            /// </summary>
            /// <param name="rval"></param>
            private void WriteColumnChanges(List<string> rval)
            {
                // OrderBy is stable, so primary key changes lead and the rest keep their queued
                // order; the sequence is lazy and evaluated again for the second loop, yielding
                // the same order because ChangedColumns is not modified in between.
                IOrderedEnumerable<Tuple<DDLColumn, DDLColumn>> orderedChanges = this.ChangedColumns.OrderBy((change) => { return change.Item1.PrimaryKey ? 0 : 1; });

                // Every start step runs before any finish step: start steps rename old columns to
                // YE_OLDE_ copies and fill the new ones, and foreign key fills read the YE_OLDE_
                // copies of their target tables, which finish steps drop.
                foreach (Tuple<DDLColumn, DDLColumn> change in orderedChanges)
                {
                    WriteColumnChangeStart(rval, change.Item1, change.Item2);
                }

                foreach (Tuple<DDLColumn, DDLColumn> change in orderedChanges)
                {
                    WriteColumnChangeFinish(rval, change.Item1, change.Item2);
                }
            }

            private void WriteColumnChangeFinish(List<string> rval, DDLColumn oldColumn, DDLColumn newColumn)
            {
                // Only rebuilt columns have a YE_OLDE_ copy to drop and a freshly added column to
                // complete; plain ALTERs were finished in the start step.
                if (RequiresColumnRebuild(oldColumn, newColumn))
                {
                    StringBuilder dropSb = new StringBuilder();
                    dropSb.AppendLine("--Column Re-typing:  Drop renamed old column");
                    dropSb.AppendLine(string.Format("IF EXISTS ( SELECT 1 FROM sys.tables t INNER JOIN sys.columns c ON t.object_id = c.object_id WHERE t.object_id = object_id( '{0}' ) AND c.name = 'YE_OLDE_{1}' )", newColumn.Table.TableName, newColumn.ColumnName));
                    DDLColumn legacyColumn;
                    // If the model table has a column named OLD_<name>, the old values are copied
                    // into it before the copy is dropped; otherwise they go with the dropped
                    // column.
                    if (newColumn.Table.TryGetColumn("OLD_" + newColumn.ColumnName, out legacyColumn))
                    {
                        dropSb.AppendLine(string.Format("        UPDATE [dbo].[{0}] SET [{1}] = [YE_OLDE_{2}]", newColumn.Table.TableName, legacyColumn.ColumnName, newColumn.ColumnName));
                    }
                    dropSb.AppendLine(string.Format("        ALTER TABLE [dbo].[{0}] DROP COLUMN [YE_OLDE_{1}]", newColumn.Table.TableName, newColumn.ColumnName));
                    rval.Add(dropSb.ToString());

                    StringBuilder alterSb = new StringBuilder();
                    alterSb.AppendLine(string.Format("IF EXISTS ( SELECT 1 FROM sys.tables t INNER JOIN sys.columns c ON t.object_id = c.object_id WHERE t.object_id = object_id( '{0}' ) AND c.name = '{1}' )", newColumn.Table.TableName, newColumn.ColumnName));
                    // The new column was added with only its bare type in the start step; this
                    // ALTER applies the model's nullability.
                    alterSb.AppendLine(string.Format("        ALTER TABLE [dbo].[{0}] ALTER COLUMN {1}", newColumn.Table.TableName, GetDDLColumnDefinition(newColumn, true)));
                    rval.Add(alterSb.ToString());
                }

                // A changed primary key column gets its PK_<table> constraint back here, after the
                // start step dropped it for the database key column.
                if (newColumn.PrimaryKey)
                {
                    rval.Add(GetCreateAlterPrimaryKeyStatement(newColumn.Table.TableName, newColumn.Table.PrimaryKeyColumn.ColumnName));
                }
            }

            private void WriteColumnChangeStart(List<string> rval, DDLColumn oldColumn, DDLColumn newColumn)
            {
                string typeChange = "";
                // The marker line reads like [<old type> to <new type>] [NULL to NOT NULL]; each
                // bracket appears only if that part changed, with type texts from GetSqlTypeName.
                string oldType = MSSQLDBDriver.GetSqlTypeName(oldColumn.ColumnType);
                string newType = MSSQLDBDriver.GetSqlTypeName(newColumn.ColumnType);
                if (oldType != newType)
                {
                    typeChange = string.Format("[{0} to {1}]", oldType, newType);
                }

                string nullChange = "";
                if (oldColumn.NotNull != newColumn.NotNull)
                {
                    string oldNull = oldColumn.NotNull ? "NOT NULL" : "NULL";
                    string newNull = newColumn.NotNull ? "NOT NULL" : "NULL";
                    nullChange = string.Format("[{0} to {1}]", oldNull, newNull);
                }
                // The marker is an SQL comment line added as its own entry; it changes nothing in
                // the database.
                rval.Add(string.Format("--SCHEMA_ERROR: Column Type Change {0}.{1} changed from {2} {3}", newColumn.Table.TableName, newColumn.ColumnName, typeChange, nullChange));

                // The key constraint must go before its column is altered or renamed;
                // WriteColumnChangeFinish recreates it.
                if (oldColumn.PrimaryKey)
                {
                    string constraintName = GetPrimaryKeyConstraintName(oldColumn.Table.TableName);
                    StringBuilder pkSb = new StringBuilder();
                    pkSb.AppendLine(string.Format("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[{0}]') and OBJECTPROPERTY(id, N'IsConstraint') = 1)", constraintName));
                    pkSb.AppendLine(string.Format("    ALTER TABLE {0} DROP CONSTRAINT {1}", oldColumn.Table.TableName, constraintName));
                    rval.Add(pkSb.ToString());
                }

                // Without a rebuild a plain ALTER COLUMN suffices; XACT_ABORT makes any error roll
                // back the transaction.
                if (!RequiresColumnRebuild(oldColumn, newColumn))
                {
                    StringBuilder alterSb = new StringBuilder();
                    alterSb.AppendLine("IF EXISTS ( SELECT 1 FROM sys.tables t INNER JOIN sys.columns c ON t.object_id = c.object_id");
                    alterSb.AppendLine(string.Format("    WHERE t.object_id = object_id( '{0}' ) AND c.name = '{1}' )", oldColumn.Table.TableName, oldColumn.ColumnName));
                    alterSb.AppendLine("BEGIN");
                    alterSb.AppendLine("    SET XACT_ABORT ON;");
                    alterSb.AppendLine("    BEGIN TRANSACTION;");
                    alterSb.AppendLine(string.Format("    ALTER TABLE {0}", oldColumn.Table.TableName));
                    alterSb.AppendLine(string.Format("        ALTER COLUMN {0}", GetDDLColumnDefinition(newColumn, true)));
                    alterSb.AppendLine("    COMMIT TRANSACTION;");
                    alterSb.AppendLine("END");
                    rval.Add(alterSb.ToString());
                    return;
                }

                // Rebuild path: the old column is renamed to YE_OLDE_<name>, a new column of the
                // model type is added under the original name, and data is copied or regenerated
                // into it.
                StringBuilder renameSb = new StringBuilder();
                renameSb.AppendLine("-- Renaming column");
                renameSb.AppendLine("if exists ( select * from sysobjects inner join syscolumns on sysobjects.id = syscolumns.id");
                renameSb.AppendLine(string.Format("    where sysobjects.id = object_id(N'[dbo].[{0}]')", oldColumn.Table.TableName));
                renameSb.AppendLine("    and OBJECTPROPERTY(sysobjects.id, N'IsUserTable') = 1");
                renameSb.AppendLine(string.Format("    and syscolumns.name = N'{0}' )", oldColumn.ColumnName));
                renameSb.AppendLine("   EXEC sp_rename");
                renameSb.AppendLine(string.Format("     @objname = '{0}.{1}',", oldColumn.Table.TableName, oldColumn.ColumnName));
                renameSb.AppendLine(string.Format("     @newname = 'YE_OLDE_{0}',", oldColumn.ColumnName));
                renameSb.AppendLine("     @objtype = 'COLUMN'");
                rval.Add(renameSb.ToString());

                StringBuilder addSb = new StringBuilder();
                string identity = "";
                // Only a model key generated by DBAutoNumber gets NOT NULL IDENTITY(1,1) when
                // added, and SQL Server numbers existing rows itself.
                if (newColumn.PrimaryKey && newColumn.Table.PrimaryKey.IdentityGenerator == IdentityGeneratorType.DBAutoNumber)
                {
                    identity += " NOT NULL IDENTITY(1,1)";
                }
                addSb.AppendLine("-- Renaming column");
                // The guard checks the original name, which the rename above has just freed, so
                // the ADD runs whenever the rename happened.
                addSb.AppendLine("if not exists ( select * from sysobjects inner join syscolumns on sysobjects.id = syscolumns.id");
                addSb.AppendLine(string.Format("    where sysobjects.id = object_id(N'[dbo].[{0}]')", oldColumn.Table.TableName));
                addSb.AppendLine(string.Format("    and OBJECTPROPERTY(sysobjects.id, N'IsUserTable') = 1 and syscolumns.name = N'{0}' ", oldColumn.ColumnName));
                addSb.AppendLine(")");
                addSb.AppendLine(string.Format("    ALTER TABLE {0} ADD {1} {2}{3}", newColumn.Table.TableName, newColumn.ColumnName, MSSQLDBDriver.GetSqlTypeName(newColumn.ColumnType), identity));
                rval.Add(addSb.ToString());

                this.CurrentSchema.GetForeignKeysByTarget();

                if (newColumn.PrimaryKey)
                {
                    // Other key generators need the new key filled: GUID keys get NEWID() where
                    // still null, other types a CAST of the old value; an identity model key is
                    // only logged as an error.
                    if (newColumn.Table.PrimaryKey.IdentityGenerator != IdentityGeneratorType.DBAutoNumber)
                    {
                        StringBuilder updateSb = new StringBuilder();
                        updateSb.AppendLine("-- Update the new PK with a new PK value");
                        if (newColumn.IsIdentity)
                        {
                            Log.Write(IXLAVO.Logging.LogLevel.ERROR, "Converting a PK to an IDENTITY column is not supported.  Consider using a GUID instead.");
                        }
                        if (newColumn.ColumnType.DbType == DbType.Guid)
                        {
                            updateSb.AppendLine(string.Format("UPDATE {0} SET {1} = NEWID() WHERE {1} is NULL", oldColumn.Table.TableName, newColumn.ColumnName));
                        }
                        else
                        {
                            updateSb.AppendLine(string.Format("UPDATE {0} SET {1} = CAST(YE_OLDE_{1} AS {2})", oldColumn.Table.TableName, newColumn.ColumnName, MSSQLDBDriver.GetSqlTypeName(newColumn.ColumnType)));
                        }
                        rval.Add(updateSb.ToString());
                    }
                }
                else if (newColumn.IsForeignKey)
                {
                    // The column's foreign key is found by source column name; First throws if the
                    // table has none, so an IsForeignKey column needs a matching key.
                    DDLForeignKey foreignKey = newColumn.Table.ForeignKeys.First((fk) => { return fk.SourceColumn.ColumnName == newColumn.ColumnName; });
                    StringBuilder fkSb = new StringBuilder();
                    fkSb.AppendLine("-- Update the new FK with the new PK value");
                    // Each referencing row finds its target through the target's YE_OLDE_ key
                    // copy: a row whose old reference was 7 gets the new key of the target row
                    // whose YE_OLDE_ key is 7. This relies on the target key being rebuilt in the
                    // same script, which the key-first ordering places earlier.
                    fkSb.AppendLine(string.Format("UPDATE {0} SET {1} = case when YE_OLDE_{1} is null then null else (select sub_select.{2} from {3} sub_select WHERE sub_select.YE_OLDE_{2} = {0}.YE_OLDE_{1}) end", oldColumn.Table.TableName, newColumn.ColumnName, foreignKey.TargetColumn.ColumnName, foreignKey.TargetTable.TableName));
                    rval.Add(fkSb.ToString());
                }
                else
                {
                    StringBuilder valueSb = new StringBuilder();
                    switch (newColumn.ColumnType.DbType)
                    {
                        case DbType.Guid:
                            // Non-key GUID columns get fresh values instead of converted ones;
                            // rows whose old value was null stay null.
                            valueSb.AppendLine(string.Format("UPDATE {0} SET {1} = case when YE_OLDE_{1} is null then null else NEWID() end", oldColumn.Table.TableName, newColumn.ColumnName));
                            break;
                        case DbType.DateTimeOffset:
                            // Values before year 2 are nulled first, then the rest are converted
                            // with the server's current offset from datepart(tz,
                            // sysdatetimeoffset()), e.g. a server at +60 minutes yields +01:00.
                            valueSb.AppendLine(string.Format("UPDATE {0} SET YE_OLDE_{1} = null WHERE YE_OLDE_{1} < '0002-01-01 00:00:00.0000000';", oldColumn.Table.TableName, newColumn.ColumnName));
                            valueSb.AppendLine(string.Format("UPDATE {0} SET {1} = case when YE_OLDE_{1} is null then null else TODATETIMEOFFSET(YE_OLDE_{1}, datepart(tz,sysdatetimeoffset())) end", oldColumn.Table.TableName, newColumn.ColumnName));
                            break;
                        default:
                            // Every other type is a plain CAST of the old value to the new type.
                            valueSb.AppendLine(string.Format("UPDATE {0} SET {1} = CAST(YE_OLDE_{1} AS {2})", oldColumn.Table.TableName, newColumn.ColumnName, MSSQLDBDriver.GetSqlTypeName(newColumn.ColumnType)));
                            break;
                    }
                    rval.Add(valueSb.ToString());
                }
            }

            /// <summary>
            /// True if the column has to be re-created through a renamed copy instead of a plain ALTER COLUMN
            /// </summary>
            private static bool RequiresColumnRebuild(DDLColumn oldColumn, DDLColumn newColumn)
            {
                // Rebuild candidates are model columns that are foreign keys, primary keys or
                // DateTimeOffset; even those use a plain ALTER when type and identity already
                // match, e.g. when only nullability differs. An int to nvarchar change on any
                // other column also uses ALTER.
                bool rval = newColumn.IsForeignKey || newColumn.PrimaryKey || newColumn.ColumnType.DbType == DbType.DateTimeOffset;
                if (oldColumn.ColumnType.IsEquivalent(newColumn.ColumnType) && oldColumn.IsIdentity == newColumn.IsIdentity)
                {
                    rval = false;
                }
                return rval;
            }

            /// <summary>
            /// Queues the index, default, trigger and foreign key work needed around a changed column
            /// </summary>
            /// <param name="staticColDefinition"></param>
            /// <param name="liveColDefinition"></param>
            private void MergeColumnDiffIntoLaterQueries(DDLColumn staticColDefinition, DDLColumn liveColDefinition)
            {
                // Every database index using the column is dropped and recreated from that same
                // database definition, so the column is unindexed while it changes.
                foreach (DDLIndex index in staticColDefinition.Table.Indexes.Where((i) => { return i.Columns.FirstOrDefault((column) => { return column.Column.ColumnName == staticColDefinition.ColumnName; }) != null; }))
                {
                    this.IndexesToDrop.Add(index);
                    this.IndexesToCreate.Add(index);
                }


                // The database default is dropped and the model default added back afterwards,
                // except on identity model columns.
                if (staticColDefinition.DefaultValue != null)
                    this.ColumnsWithDefaultsToDrop.Add(staticColDefinition);

                if (liveColDefinition.DefaultValue != null && liveColDefinition.IsIdentity == false)
                    this.ColumnsToAddDefaults.Add(liveColDefinition);

                IList<DDLTrigger> staticTriggers = staticColDefinition.Table.Triggers;

                // All database triggers of the table are dropped; only those whose names also
                // exist on the model table are recreated, from the model definition.
                this.TriggersToDrop.AddRange(staticTriggers);

                IEnumerable<DDLTrigger> diffTrigs = liveColDefinition.Table.Triggers.Where((c) => { return staticTriggers.Select((trig) => { return trig.Name; }).Contains(c.Name); });
                this.TriggersToCreate.AddRange(diffTrigs);


                // When the database column is a foreign key, all database keys of its table are
                // dropped, and all model keys of the table are dropped and recreated.
                if (staticColDefinition.IsForeignKey)
                {
                    this.ForeignKeysToAdd.AddRange(staticColDefinition.Table.ForeignKeys);
                    this.ForeignKeysToDrop.AddRange(liveColDefinition.Table.ForeignKeys);
                }
            }

            private void WriteDropTables(List<string> rval)
            {
                // Tables found only in the database are dropped, one statement per name; the
                // commented sp_rename lines let a maintainer turn a drop into a rename by hand.
                foreach (DDLTable table in this.TablesToCreate.GroupBy((t) => { return t.TableName; }).Select((group) => { return group.First(); }))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(string.Format("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[{0}]') and OBJECTPROPERTY(id, N'IsUserTable') = 1)", table.TableName));
                    sb.AppendLine(string.Format("    DROP TABLE [dbo].[{0}]", table.TableName));
                    sb.AppendLine("-- OTHERWISE if this was a rename, delete the above and use this syntax:");
                    sb.AppendLine(string.Format("-- EXEC sp_rename '{0}', 'NEW_TABLE_NAME'", table.TableName));
                    sb.AppendLine("-- Note: You will have to also remove any other SQL generated in this script for this table that was not new (ie indexes / FK's / columns)");
                    rval.Add(sb.ToString());
                }
            }

            private void WriteDropTriggers(List<string> rval)
            {
                // Grouped by trigger name alone, so same-named triggers on two tables produce one
                // drop.
                foreach (DDLTrigger trigger in this.TriggersToDrop.GroupBy((t) => { return t.Name; }).Select((group) => { return group.First(); }))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(string.Format("IF  EXISTS (SELECT * FROM sys.triggers WHERE object_id = OBJECT_ID(N'[dbo].[{0}]'))", trigger.Name));
                    sb.AppendLine(string.Format("    DROP TRIGGER [dbo].[{0}]", trigger.Name));
                    rval.Add(sb.ToString());
                }
            }

            private void WriteDropViews(List<string> rval)
            {
                foreach (DDLTable view in this.ViewsToCreate.GroupBy((t) => { return t.TableName; }).Select((group) => { return group.First(); }))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(string.Format("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[{0}]') and OBJECTPROPERTY(id, N'IsView') = 1)", view.TableName));
                    sb.AppendLine(string.Format("    DROP VIEW [dbo].[{0}]", view.TableName));
                    rval.Add(sb.ToString());
                }
            }

            private void WriteDropDefaults(List<string> rval)
            {
                // Looks up the default's real constraint name in sys.columns and drops it through
                // dynamic SQL, since DROP CONSTRAINT needs a literal name; system-named defaults
                // are dropped as well.
                foreach (DDLColumn column in this.ColumnsWithDefaultsToDrop.GroupBy((c) => { return c.FullColumnName; }).Select((group) => { return group.First(); }))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("declare @defaultConstraint nvarchar(100)");
                    sb.AppendLine("select @defaultConstraint = OBJECT_NAME([default_object_id]) from sys.columns where object_id = OBJECT_ID('[dbo].[" + column.Table.TableName + "]') AND name = N'" + column.ColumnName + "' and default_object_id != 0");
                    sb.AppendLine("if @defaultConstraint IS NOT NULL");
                    sb.AppendLine("    EXEC('ALTER TABLE [dbo].[" + column.Table.TableName + "] DROP CONSTRAINT [' + @defaultConstraint + ']')");
                    rval.Add(sb.ToString());
                }
            }

            private void WriteCreateDefaults(List<string> rval)
            {
                // Adds the model default unless the column already has one; e.g. default x on a
                // string column gives DEFAULT 'x' under the name DF_<table>_<column>.
                foreach (DDLColumn column in this.ColumnsToAddDefaults.GroupBy((c) => { return c.FullColumnName; }).Select((group) => { return group.First(); }))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(string.Format("if not exists (select * from sys.columns where object_id = OBJECT_ID('[dbo].[{0}]') AND name = N'{1}' and default_object_id != 0)", column.Table.TableName, column.ColumnName));
                    sb.AppendLine("    ALTER TABLE [dbo].[" + column.Table.TableName + "] ADD CONSTRAINT [" + GetDefaultConstraintName(column.Table.TableName, column.ColumnName) + "] DEFAULT " + GetDDLFormattedDefaultValue(column) + " FOR [" + column.ColumnName + "]");
                    rval.Add(sb.ToString());
                }
            }

            private void WriteCreateIndexes(List<string> rval)
            {
                // Grouped by table and index name; the first queued definition wins, so the order
                // in which passes and column merges queue indexes decides which definition is
                // created.
                foreach (DDLIndex index in this.IndexesToCreate.GroupBy((i) => { return i.Table.TableName + i.Name; }).Select((group) => { return group.First(); }))
                {
                    rval.Add(GetCreateIndexStatement(index));
                }
            }

            private void WriteDropColumns(List<string> rval)
            {
                // Drops database columns the model lacks, grouped by full column name; if the
                // column was the key, its PK_<table> constraint is dropped first.
                foreach (DDLColumn column in this.ColumnsToAdd.GroupBy((c) => { return c.FullColumnName; }).Select((group) => { return group.First(); }))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("-- Remove this column as we don't use it anymore");
                    if (column.PrimaryKey)
                    {
                        sb.AppendLine("--      It was the primary key, so drop it's pk constraint as well");
                        sb.AppendLine(string.Format("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[{0}]') and OBJECTPROPERTY(id, N'IsConstraint') = 1)", GetPrimaryKeyConstraintName(column.Table.TableName)));
                        sb.AppendLine(string.Format("    ALTER TABLE [dbo].[{0}] DROP CONSTRAINT [{1}]", column.Table.TableName, GetPrimaryKeyConstraintName(column.Table.TableName)));
                        sb.AppendLine("");
                    }
                    sb.AppendLine("if exists ( select * from sysobjects inner join syscolumns on sysobjects.id = syscolumns.id");
                    sb.AppendLine(string.Format("    where sysobjects.id = object_id(N'[dbo].[{0}]')", column.Table.TableName));
                    sb.AppendLine("    and OBJECTPROPERTY(sysobjects.id, N'IsUserTable') = 1");
                    sb.AppendLine(string.Format("    and syscolumns.name = N'{0}' ", column.ColumnName));
                    sb.AppendLine("    )");
                    sb.AppendLine(string.Format("        ALTER TABLE [dbo].[{0}] DROP COLUMN [{1}]", column.Table.TableName, column.ColumnName));
                    sb.AppendLine("--   OTHERWISE if this was a rename, delete the above, (and the create for this column higher above) and use this syntax:");
                    sb.AppendLine("--   EXEC sp_rename");
                    sb.AppendLine(string.Format("--     @objname = '{0}.{1}',", column.Table.TableName, column.ColumnName));
                    sb.AppendLine("--     @newname = 'NEW_COLUMN_NAME',");
                    sb.AppendLine("--     @objtype = 'COLUMN'");
                    rval.Add(sb.ToString());
                }
            }

            private void WriteDropIndexes(List<string> rval)
            {
                // Uses the schema.table.index form for the drop; the existence check looks only at
                // the index name in sysindexes.
                foreach (DDLIndex index in this.IndexesToDrop.GroupBy((i) => { return i.Table.TableName + i.Name; }).Select((group) => { return group.First(); }))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine("--SCHEMA_WARNING: An Index is different in the model compared to the database");
                    sb.AppendLine("--                it will be dropped and re-created so it matches the predefined schema");
                    sb.AppendLine(string.Format("IF EXISTS (SELECT * FROM sysindexes WHERE name = N'{0}' )", index.Name));
                    sb.AppendLine(string.Format("    DROP INDEX {0}.{1}.{2}", index.Table.SchemaName, index.Table.TableName, index.Name));
                    rval.Add(sb.ToString());
                }
            }

            private void WriteDropFKConstraints(List<string> rval)
            {
                // Drops both keys that disappear and keys about to be recreated, grouped by name
                // plus source table; the existence check uses the key name under dbo.
                foreach (DDLForeignKey foreignKey in this.ForeignKeysToAdd.Union(this.ForeignKeysToDrop).GroupBy((fk) => { return fk.ForeignKeyName + fk.SourceTable.TableName; }).Select((group) => { return group.First(); }))
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(string.Format("if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[{0}]') and OBJECTPROPERTY(id, N'IsConstraint') = 1)", foreignKey.ForeignKeyName));
                    sb.AppendLine(string.Format("    ALTER TABLE [dbo].[{0}] DROP CONSTRAINT [{1}]", foreignKey.SourceTable.TableName, foreignKey.ForeignKeyName));
                    rval.Add(sb.ToString());
                }
            }
        }
    }
}
