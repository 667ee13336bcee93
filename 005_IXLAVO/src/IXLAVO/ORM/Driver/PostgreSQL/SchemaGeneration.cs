/*
 * Produces PostgreSQL DDL as a list of statement strings, either to build the whole mapped
 * DDLSchema from scratch or to bring a live database in line with it. The create path writes every
 * table first and only then foreign keys and triggers, so each reference finds its target. The
 * update path reads the database's tables, columns, keys, triggers and indexes into a second
 * DDLSchema. It emits create-table and add-column statements for what is missing, then fills a
 * SchemaDiffContext with lists of objects to drop, recreate or retype, which renders them in a
 * fixed dependency order. Many statements are guarded by IF EXISTS, IF NOT EXISTS or a DO block
 * that checks information_schema, so they do nothing when the object is already in the wanted
 * state.
 */
using App.Persistence;
using IXLAVO.ORM.DDL;
using IXLAVO.ORM.Mapping;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

namespace IXLAVO.ORM.Driver.PostgreSQL
{
    /// <summary>
    /// Holds only the target schema. Every other result lives in local lists or in a
    /// SchemaDiffContext built for each update call, so the same instance can generate scripts
    /// repeatedly.
    /// </summary>
    public class SchemaGeneration
    {
        /// <summary>
        /// Tables flagged NoDDLChecking are never created, altered or compared. They still count as
        /// known tables, though, so their database counterparts are not dropped by the update path.
        /// </summary>
        private DDLSchema wantedSchema;

        public SchemaGeneration(DDLSchema schema)
        {
            this.wantedSchema = schema;
        }

        /// <summary>
        /// Runs two passes over the same filtered tables. The first emits every CREATE TABLE, each
        /// followed by its primary key block. The second adds foreign keys and triggers. For
        /// example, with Orders referencing Customers, both tables exist before the Orders foreign
        /// key statement runs, whatever order the tables are listed in. No connection is used; the
        /// script is built from the model alone.
        /// </summary>
        public List<string> GenerateCreateScript()
        {
            List<string> ddl = new List<string>();
            foreach (DDLTable table in wantedSchema.Tables.Where(c => !c.NoDDLChecking))
            {
                AddCreateTable(ddl, table);
            }
            foreach (DDLTable table in wantedSchema.Tables.Where(c => !c.NoDDLChecking))
            {
                AddForeignKeys(ddl, table.ForeignKeys);
                AddTriggers(ddl, table.Triggers);
            }
            return ddl;
        }

        /// <summary>
        /// Needs a usable connection, because the introspection queries run before anything else.
        /// The returned list starts with create-table and add-column statements and continues with
        /// the drop, retype and recreate statements from BuildUpdateScript. Nothing is executed
        /// here; the caller decides what to run.
        /// </summary>
        public List<string> GenerateUpdateScript(IDbConnection connection)
        {
            List<string> ddl = new List<string>();
            // A fresh DDLSchema is built from information_schema-style queries. It is the
            // "database" side of every comparison below.
            DDLSchema existingSchema = IntrospectDatabaseSchema(connection);

            SchemaDiffContext shell = new SchemaDiffContext(existingSchema, wantedSchema);

            // New tables and columns go first, so the later index, key and trigger statements can
            // refer to them.
            AddCreateScript(ddl, existingSchema);
            CollectModelAdditions(shell);
            CollectDatabaseDifferences(shell);
            ddl.AddRange(shell.BuildUpdateScript());
            return ddl;
        }

        /// <summary>
        /// Walks the database side table by table and queues everything that differs from the
        /// model. A database table with no model counterpart is queued for dropping. Otherwise its
        /// columns, primary key, indexes, foreign keys and legacy triggers are compared against the
        /// model table.
        /// </summary>
        private void CollectDatabaseDifferences(SchemaDiffContext shell)
        {
            //Weed out the keepers and get the removals
            foreach (DDLTable existingTable in shell.databaseSchema.Tables)
            {
                // Tables in the "mlg" schema, matched in any letter case, are passed over
                // entirely, so nothing in them is ever dropped or altered.
                if (existingTable.SchemaName.Equals("mlg", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                DDLTable model;
                // A table can also match a model partition table. Only when both lookups fail is
                // the table treated as unknown.
                if (wantedSchema.TryFindTable(existingTable.TableName, out model) == false
                    && wantedSchema.TryFindPartitionTable(existingTable.TableName, out model) == false)
                {
                    // Despite their names, tablesToCreate and viewsToCreate collect database
                    // objects the model lacks. HandleRemovedViews and HandleRemovedTables turn
                    // them into DROP VIEW and DROP TABLE statements. The table's foreign keys are
                    // queued so their constraints are dropped first.
                    if (existingTable.IsView)
                        shell.viewsToCreate.Add(existingTable);
                    else
                        shell.tablesToCreate.Add(existingTable);
                    foreach (var fk in existingTable.ForeignKeys)
                    {
                        shell.foreignKeysToCreate.Add(fk);
                    }
                    continue;
                }

                // A model table flagged NoDDLChecking was found, which keeps the database table
                // from being dropped, but none of its contents are compared.
                if (model.NoDDLChecking == false)
                {
                    // Must run before the index and foreign key loops below. They look for this
                    // table's dropped columns in columnsToAdd, which CommonTableTests fills.
                    CommonTableTests(shell, existingTable, model);

                    // The model's key is queued only when the database table has none. A database
                    // key on a different column than the model's is not detected here.
                    if (existingTable.PrimaryKey == null || existingTable.PrimaryKeyColumn == null)
                    {
                        shell.primaryKeysToCreate.Add(model.PrimaryKey);
                    }

                    // Only model indexes whose name already exists in the database are checked. A
                    // definition mismatch gives a drop of the database index plus a create from
                    // the model. Model indexes missing from the database are queued by
                    // CollectModelAdditions instead.
                    foreach (DDLIndex index in model.Indexes)
                    {
                        DDLIndex existingIndex;
                        if (existingTable.TryGetIndex(index.Name, out existingIndex))
                        {
                            if (!index.IsSameAs(existingIndex))
                            {
                                shell.indexesToDrop.Add(existingIndex);
                                shell.indexesToCreate.Add(index);
                            }
                        }
                    }

                    // Any database index that covers a column about to be dropped is dropped as
                    // well. columnsToAdd holds columns of this table and of tables visited
                    // earlier, matched by full column name. An index with two such columns is
                    // queued twice; HandleRemovedIndexes keeps one per table and index name.
                    foreach (DDLIndex index in existingTable.Indexes)
                    {
                        foreach (ColumnIndex column in index.Columns)
                        {
                            if (shell.columnsToAdd.Find(x => x.FullColumnName.Equals(column.Column.FullColumnName, StringComparison.OrdinalIgnoreCase)) != null)
                            {
                                shell.indexesToDrop.Add(index);
                            }
                        }
                    }

                    // TryGetForeignKey looks the database key up in the model. On success
                    // existingFK is the model's version, so the replacement queued below carries
                    // the model's rules.
                    foreach (DDLForeignKey key in existingTable.ForeignKeys)
                    {
                        DDLForeignKey existingFK;
                        // A database key the model lacks, or one the model marks as not enforced,
                        // is queued only for dropping.
                        if (model.TryGetForeignKey(key, out existingFK) == false
                            || existingFK.NotEnforced == true)
                        {
                            shell.foreignKeysToCreate.Add(key);
                            continue;
                        }
                        // Differing delete rules queue the model key for drop and re-add. One
                        // pairing is tolerated: a model rule of ReplaceReferenced against a
                        // database rule of None. For example, database None with model Cascade is
                        // replaced, but database None with model ReplaceReferenced is left alone.
                        if (existingFK.DeleteRule != key.DeleteRule)
                        {
                            if (!(existingFK.DeleteRule == DDLForeignKey.CascadeType.ReplaceReferenced && key.DeleteRule == DDLForeignKey.CascadeType.None))
                            {
                                Logging.Log.Write(Logging.LogLevel.Debug, "FK difference:  {0}      {1} != {2}  ||  {3} != {4}",
                                        existingFK.ForeignKeyName, existingFK.DeleteRule, key.DeleteRule, existingFK.UpdateRule, key.UpdateRule);
                                shell.foreignKeysToReplace.Add(existingFK);
                            }
                        }
                        //If a removed column is the primary key of the FK's target table then this FK needs to change out
                        if (shell.columnsToAdd.Find(x => x.PrimaryKey && x.Table.TableName.Equals(key.TargetColumn.Table.TableName, StringComparison.OrdinalIgnoreCase)) != null)
                        {
                            // The key is dropped and re-added from the model definition when its
                            // target table's primary key column is among the columns being
                            // dropped. Only columns collected so far, from this and earlier
                            // tables, are seen.
                            shell.foreignKeysToReplace.Add(existingFK);
                        }
                    }

                    // Only triggers that IsLegacy reports are considered for removal. Other
                    // database triggers are never dropped by this comparison.
                    foreach (DDLTrigger trigger in existingTable.Triggers.Where(c => c.IsLegacy()))
                    {
                        DDLTrigger existingTrigger;
                        if (model.TryGetTrigger(trigger, out existingTrigger) == false)
                        {
                            shell.triggersToDrop.Add(trigger);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Compares each database column with the model column of the same name. A column missing
        /// from the model goes to columnsToAdd, which is later rendered as DROP COLUMN. A type or
        /// nullability mismatch becomes a (database, model) pair in columnChanges. Model columns
        /// missing from the database are not handled here; AddCreateScript adds them.
        /// </summary>
        private static void CommonTableTests(SchemaDiffContext shell, DDLTable existingTable, DDLTable model)
        {
            foreach (DDLColumn column in existingTable.Columns)
            {
                DDLColumn modelColumn;
                if (!model.TryGetColumn(column.ColumnName, out modelColumn))
                {
                    shell.columnsToAdd.Add(column);
                    continue;
                }

                // DateTime and DateTime2 are both written as TIMESTAMP, which reads back as
                // DateTime2, so a model DateTime column matches it.
                var columnTypeAreDifferent = !modelColumn.ColumnType.IsEquivalent(column.ColumnType)
                    && !(modelColumn.ColumnType.DbType == DbType.DateTime && column.ColumnType.DbType == DbType.DateTime2);
                // True when exactly one side is NOT NULL. For example, a nullable database column
                // against a NOT NULL model column triggers a change even when the types match.
                var columnNullTypeDifferent = !(modelColumn.NotNull == column.NotNull);
                if (columnNullTypeDifferent || columnTypeAreDifferent)
                {
                    // Row-version columns are never retyped. The mismatch is only logged, and the
                    // database column stays as it is.
                    if (modelColumn.ColumnType.IsRowVersion)
                    {
                        Logging.Log.Write(Logging.LogLevel.Error, "Unable to fix type or null requirements on RowVersion column");
                    }
                    else
                    {
                        // Item1 is always the database column and Item2 the model column.
                        // RetypeColumn and FinishColumnRetype rely on that order.
                        shell.columnChanges.Add(new Tuple<DDLColumn, DDLColumn>(column, modelColumn));
                    }
                }
            }
        }

        /// <summary>
        /// For table Orders this gives "PK_Orders". The create, drop and existence-check statements
        /// all derive the name from here, so they agree.
        /// </summary>
        private static string GeneratePrimaryKeyName(string tableName)
        {
            return string.Format("PK_{0}", tableName);
        }

        /// <summary>
        /// Queues model objects absent from the database. Despite its name, obsoleteForeignKeys
        /// holds foreign keys to add, and obsoleteTriggers holds triggers to create.
        /// BuildUpdateScript emits both after all drops and retypes.
        /// </summary>
        private void CollectModelAdditions(SchemaDiffContext shell)
        {
            foreach (DDLTable table in wantedSchema.Tables.Where(c => !c.NoDDLChecking))
            {
                DDLTable existingTable;
                // For a table the database lacks, AddCreateScript already wrote its CREATE TABLE.
                // Here all of its foreign keys, indexes and triggers are queued to follow.
                if (!shell.databaseSchema.TryFindTable(table.TableName, out existingTable))
                {
                    shell.obsoleteForeignKeys.AddRange(table.ForeignKeys);
                    shell.indexesToCreate.AddRange(table.Indexes);
                    shell.obsoleteTriggers.AddRange(table.Triggers);
                }
                else
                {
                    // Keys are added only when enforced, absent from the database under the
                    // lower-cased name, and pointing at a table that is not NoDDLChecking. Lower
                    // case is the form PostgreSQL stores unquoted identifiers in.
                    shell.obsoleteForeignKeys.AddRange(table.ForeignKeys.Where(c => !c.NotEnforced
                        && !existingTable.HasForeignKey(c.ForeignKeyName.ToLower())
                        && !c.TargetTable.NoDDLChecking));
                    shell.obsoleteTriggers.AddRange(table.Triggers.Where(c => !existingTable.HasTriggerShortName(c.ShortName.ToLower())));
                    shell.indexesToCreate.AddRange(table.Indexes.Where(c => !existingTable.HasIndex(c.Name.ToLower())));
                }
            }
        }

        /// <summary>
        /// Emits CREATE TABLE for each checked model table the database lacks, and ADD column for
        /// each model column missing from an existing table. Existing columns are never altered
        /// here; type and nullability differences go through columnChanges.
        /// </summary>
        private void AddCreateScript(List<string> script, DDLSchema existingSchema)
        {
            foreach (DDLTable table in wantedSchema.Tables)
            {
                if (table.NoDDLChecking == false)
                {
                    DDLTable existingModel;
                    if (existingSchema.TryFindTable(table.TableName, out existingModel) == false)
                    {
                        // The created table also gets its primary key block, via AddCreateTable.
                        AddCreateTable(script, table);
                    }
                    else
                    {
                        List<DDLColumn> columnsToAdd = new List<DDLColumn>();
                        foreach (DDLColumn column in table.Columns)
                        {
                            DDLColumn existingColumn;

                            //If it's not in the db, add it to the list
                            if (existingModel.TryGetColumn(column.ColumnName, out existingColumn) == false)
                            {
                                columnsToAdd.Add(column);
                            }
                        }
                        //Add Columns
                        if (columnsToAdd.Count > 0)
                        {
                            // One statement per missing column, in model column order.
                            AddColumns(script, table, columnsToAdd);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each column becomes its own script entry, for example "ALTER TABLE IF EXISTS
        /// sales.Orders ADD IF NOT EXISTS Note &lt;type&gt;". The column definition gets the same
        /// NOT NULL, UNIQUE and DEFAULT rules as in CREATE TABLE.
        /// </summary>
        private static void AddColumns(List<string> script, DDLTable table, List<DDLColumn> columnsToAdd)
        {
            for (int i = 0; i < columnsToAdd.Count; i++)
            {
                DDLColumn column = columnsToAdd[i];
                StringBuilder sb = new StringBuilder();
                sb.AppendLine(string.Format(@"        ALTER TABLE IF EXISTS {0}.{1} ADD IF NOT EXISTS {2}",
                table.SchemaName,
                table.TableName,
                GetDDLColumnDefinition(column)));
                script.Add(sb.ToString());
            }
        }

        /// <summary>
        /// Builds one CREATE TABLE IF NOT EXISTS statement with one column definition per line. It
        /// is followed by a separate primary key statement when the table has a key.
        /// </summary>
        private static void AddCreateTable(List<string> script, DDLTable table)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine(string.Format("CREATE TABLE IF NOT EXISTS {0}.{1}", table.SchemaName, table.TableName));
            sb.AppendLine("(");
            // Columns are joined with a comma, a newline and four spaces. For columns A and B this
            // gives "    A …,\n    B …", with no trailing comma before the closing parenthesis.
            string columns = "    " + string.Join(string.Format(",{0}    ", Environment.NewLine),
                table.Columns.Select(c => GetDDLColumnDefinition(c)));
            sb.AppendLine(columns);
            sb.AppendLine(");");

            script.Add(sb.ToString());

            // The key constraint follows as its own statement, as the update script and the
            // SQL Server script do; the upsert's ON CONFLICT needs it. The key column itself is
            // always NOT NULL, via GetDDLColumnDefinition.
            if (table.PrimaryKey != null)
            {
                // Whenever PrimaryKey is set, the table must also expose PrimaryKeyColumn, because
                // its name is read without a null check.
                script.Add(GenerateCreatePrimaryKeyText(table.SchemaName, table.TableName, table.PrimaryKeyColumn.ColumnName));
            }
        }

        /// <summary>
        /// Wraps ADD CONSTRAINT in an anonymous DO block. The constraint is only added when
        /// information_schema.table_constraints has no row with the same lower-cased constraint and
        /// table names, so repeating the statement is harmless.
        /// </summary>
        private static string GenerateCreatePrimaryKeyText(string schema, string tableName, string column)
        {
            string pkdefName = GeneratePrimaryKeyName(tableName);

            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("DO $$"));
            sb.AppendLine(string.Format("BEGIN"));
            // Unquoted identifiers are stored in lower case, so PK_Orders is recorded as
            // pk_orders. The LOWER calls make the check find it.
            sb.AppendLine(string.Format("  IF NOT (SELECT EXISTS (SELECT 1 FROM information_schema.table_constraints WHERE constraint_name = LOWER('{0}') AND table_name = LOWER('{1}'))) THEN", pkdefName, tableName));
            sb.AppendLine(string.Format("    ALTER TABLE IF EXISTS {3}.{0} ADD CONSTRAINT {2} PRIMARY KEY ({1});", tableName, column, pkdefName, schema));
            sb.AppendLine(string.Format("  END IF;"));
            sb.AppendLine(string.Format("END;"));
            sb.AppendLine(string.Format("$$;"));

            return sb.ToString();
        }

        /// <summary>
        /// Emits two separate statements for the table: one drops a
        /// DF_&lt;table&gt;_&lt;column&gt;_GENERATOR constraint and one drops the PK_&lt;table&gt;
        /// constraint, both only if present. RetypeColumn calls it before a primary key column
        /// changes type. The model must have a primary key column.
        /// </summary>
        internal static void DropDefaultGenerator(List<string> script, DDLTable model)
        {
            var tableName = model.TableName;
            string column = model.PrimaryKeyColumn.ColumnName;

            string dfname = string.Format("DF_{0}_{1}_GENERATOR", tableName, column);
            string pkdefName = GeneratePrimaryKeyName(tableName);

            StringBuilder sb = new StringBuilder();

            sb.AppendLine(string.Format("    ALTER TABLE IF EXISTS {2}.{0} DROP CONSTRAINT IF EXISTS {2}.{1}"
                            , tableName, dfname, model.SchemaName));
            script.Add(sb.ToString());

            sb.Clear();
            sb.AppendLine(string.Format("    ALTER TABLE IF EXISTS {2}.{0} DROP CONSTRAINT IF EXISTS {2}.{1}"
                            , tableName, pkdefName, model.SchemaName));
            script.Add(sb.ToString());
        }

        /// <summary>
        /// Emits one idempotent DO block per enforced foreign key. The block adds the constraint
        /// only when information_schema shows no constraint of that name on the source table. Only
        /// the delete rule is written; an ON UPDATE clause is never emitted.
        /// </summary>
        private static void AddForeignKeys(List<string> script, IEnumerable<DDLForeignKey> foreignKeys)
        {
            foreach (DDLForeignKey foreignKey in foreignKeys)
            {
                // Keys marked NotEnforced produce no statement at all.
                if (foreignKey.NotEnforced == false)
                {
                    // The name may be shortened to fit PostgreSQL's 63-character identifier limit.
                    // HandleRemovedFKs uses the same function, so drops and creates agree on the
                    // name.
                    string fkcName = GetNameWithout63CharLimitation(foreignKey);

                    StringBuilder sb = new StringBuilder();

                    sb.AppendLine(string.Format("DO $$"));
                    sb.AppendLine(string.Format("BEGIN"));

                    //If there is no schema on the target table (the PK table) the table names are used unqualified
                    if (String.IsNullOrEmpty(foreignKey.TargetTable.SchemaName))
                    {
                        // With no target schema, both table names are left unqualified and resolve
                        // through the connection's search path.
                        string sourceTableName = string.Format("{0}", foreignKey.SourceTable.TableName);
                        string targetTableDef = string.Format("{0}", foreignKey.TargetTable.TableName);

                        sb.AppendLine(string.Format("  IF NOT (SELECT EXISTS (SELECT 1 FROM information_schema.table_constraints WHERE constraint_name = LOWER('{0}') AND table_name = LOWER('{1}'))) THEN",
                            fkcName, foreignKey.SourceTable.TableName));
                        sb.AppendLine(string.Format(@"      ALTER TABLE IF EXISTS {0} ADD CONSTRAINT {5} FOREIGN KEY ({2}) REFERENCES {1}({3}) ON DELETE {4}; ",
                            sourceTableName,
                            targetTableDef,
                            foreignKey.SourceColumn.ColumnName,
                            foreignKey.TargetColumn.ColumnName,
                            PostgresSchemaCommands.FormatCascadeRule(foreignKey.DeleteRule),
                            fkcName));

                    }
                    else
                    {
                        // The schema is taken from each table separately, so source and target may
                        // sit in different schemas.
                        string sourceTableName = string.Format("{0}.{1}", foreignKey.SourceTable.SchemaName, foreignKey.SourceTable.TableName);
                        string targetTableDef = string.Format("{0}.{1}", foreignKey.TargetTable.SchemaName, foreignKey.TargetTable.TableName);

                        sb.AppendLine(string.Format("  IF NOT (SELECT EXISTS (SELECT 1 FROM information_schema.table_constraints"));
                        // The existence check also filters constraint_schema, using the target
                        // table's schema.
                        sb.AppendLine(string.Format("                   WHERE constraint_name = LOWER('{0}') AND table_name = LOWER('{1}') AND constraint_schema = LOWER('{2}'))) ",
                            fkcName, foreignKey.SourceTable.TableName, foreignKey.TargetTable.SchemaName));

                        sb.AppendLine(string.Format("  THEN "));
                        sb.AppendLine(string.Format(@"      ALTER TABLE IF EXISTS {0} ADD CONSTRAINT {5} FOREIGN KEY ({2}) REFERENCES {1}({3}) ON DELETE {4}; ",
                            sourceTableName,
                            targetTableDef,
                            foreignKey.SourceColumn.ColumnName,
                            foreignKey.TargetColumn.ColumnName,
                            PostgresSchemaCommands.FormatCascadeRule(foreignKey.DeleteRule),
                            fkcName));
                    }

                    sb.AppendLine(string.Format("  END IF;"));
                    sb.AppendLine(string.Format("END;"));
                    sb.AppendLine(string.Format("$$;"));

                    script.Add(sb.ToString());
                }
            }
        }

        /// <summary>
        /// Renders one column as used inside CREATE TABLE and ADD column: name, type, then
        /// constraints. Identity columns become SERIAL, or BIGSERIAL for Int64, which makes
        /// PostgreSQL generate values. Any exception is rethrown with the full column name in the
        /// message, so a failed type lookup can be traced to its column.
        /// </summary>
        private static string GetDDLColumnDefinition(DDLColumn column)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(column.ColumnName);
                sb.Append(" ");

                // Row-version columns use the dbo.rowversion_type type and never the mapped
                // DbType.
                if (column.ColumnType.IsRowVersion)
                {
                     sb.Append("dbo.rowversion_type");
                }
                else
                {
                    if (column.IsIdentity)
                    {
                        if (column.ColumnType.DbType == DbType.Int64)
                        {
                            sb.Append("BIGSERIAL");
                        }
                        else
                        {
                            sb.Append("SERIAL");
                        }
                    }
                    else
                    {
                        // Object-typed columns take their type name from GetSqlTypeName, qualified
                        // with the owning table's schema.
                        if (column.ColumnType.DbType == DbType.Object)
                        {
                            sb.AppendFormat("{0}.{1}", column.Table.SchemaName, PostgreSQLDBDriver.GetSqlTypeName(column.ColumnType));
                        }
                        else
                        {
                            sb.Append(PostgreSQLDBDriver.GetSqlTypeName(column.ColumnType));
                        }
                    }
                }
                // A primary key column gets only NOT NULL. UNIQUE and DEFAULT are skipped even if
                // set, since the separate primary key constraint covers uniqueness.
                if (column.PrimaryKey)
                {
                    sb.Append(" NOT NULL");
                }
                else
                {
                    if (column.NotNull)
                    {
                        sb.Append(" NOT NULL");
                    }
                    if (column.Unique)
                    {
                        sb.Append(" UNIQUE");
                    }
                    // Defaults are translated per type by GetDefaultValue, not copied verbatim.
                    if (column.DefaultValue != null)
                    {
                        sb.AppendFormat(" DEFAULT {0}", GetDefaultValue(column));
                    }
                }

                return sb.ToString();
            }
            catch (Exception edf)
            {
                throw new Exception(string.Format("Exception GetDDLColumnDefinition of column {0}: {1}", column.FullColumnName, edf.Message), edf);
            }
        }


        /// <summary>
        /// Renders the column fragment used after ALTER COLUMN. It inserts TYPE before the type
        /// name, giving for example "Total TYPE &lt;type&gt; NOT NULL" for a non-key column. The
        /// constraint rules after the type match GetDDLColumnDefinition.
        /// </summary>
        private static string GetDDLColumnType(DDLColumn column)
        {
            try
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(column.ColumnName);
                sb.Append(" ");

                if (column.ColumnType.IsRowVersion)
                {
                    sb.Append("dbo.rowversion_type");
                }
                else
                {
                    if (column.IsIdentity)
                    {
                        sb.Append("TYPE ");
                        if (column.ColumnType.DbType == DbType.Int64)
                        {
                            sb.Append("BIGSERIAL");
                        }
                        else
                        {
                            sb.Append("SERIAL");
                        }
                    }
                    else
                    {
                        sb.Append("TYPE ");
                        sb.Append(PostgreSQLDBDriver.GetSqlTypeName(column.ColumnType));
                    }
                }
                if (column.PrimaryKey)
                {
                    sb.Append(" NOT NULL");
                }
                else
                {
                    if (column.NotNull)
                    {
                        sb.Append(" NOT NULL");
                    }
                    if (column.Unique)
                    {
                        sb.Append(" UNIQUE");
                    }
                    if (column.DefaultValue != null)
                    {
                        sb.AppendFormat(" DEFAULT {0}", GetDefaultValue(column));
                    }
                }

                return sb.ToString();
            }
            catch (Exception edf)
            {
                throw new Exception(string.Format("Exception GetDDLColumnDefinition of column {0}: {1}", column.FullColumnName, edf.Message), edf);
            }
        }


        /// <summary>
        /// Translates a model default into a PostgreSQL default expression, chosen by the column's
        /// DbType.
        /// </summary>
        private static string GetDefaultValue(DDLColumn column)
        {
            string val = column.DefaultValue;

            if (column.ColumnType.DbType == DbType.Boolean)
            {
                // The comparison is exact, so only "False" and "True", as Boolean's string forms,
                // are translated. Any other boolean default falls through and is returned
                // unchanged.
                if (val == Boolean.FalseString)
                {
                    return "false";
                }
                else if (val == Boolean.TrueString)
                {
                    return "true";
                }
            }
            else if (column.ColumnType.DbType == DbType.AnsiString
                    || column.ColumnType.DbType == DbType.String
                  )
            {
                // Every text column gets an empty-string default, whatever the model value is.
                return "''::text";
            }
            else if (column.ColumnType.DbType == DbType.DateTime
                  || column.ColumnType.DbType == DbType.DateTime2
                  )
            {
                // Date-time columns get the epoch literal regardless of the model value.
                return "'epoch'";
            }
            else if (column.ColumnType.DbType == DbType.Guid)
            {
                // A NEWID() default, in any case, becomes an expression that builds a uuid from an
                // md5 hash. Any other value is quoted as a literal.
                if (column.DefaultValue.Equals("NEWID()", StringComparison.OrdinalIgnoreCase))
                {
                    return "(md5(random()::text || clock_timestamp()::text)::uuid)";
                }
                else
                {
                    return $"'{column.DefaultValue}'";
                }
            }

            // Other types, and unmatched booleans, pass the model string through unchanged.
            return column.DefaultValue;

        }

        /// <summary>
        /// Returns the key's name unchanged when it fits in 63 characters, the longest identifier
        /// PostgreSQL keeps. Longer names are rebuilt as FK_&lt;source table&gt;_&lt;source
        /// column&gt;_&lt;target table&gt; with vowels removed. If that is still too long,
        /// MakeShortName truncates the three parts instead.
        /// </summary>
        private static string GetNameWithout63CharLimitation(DDLForeignKey foreignKey)
        {
            string fkcName = foreignKey.ForeignKeyName;
            // Postgres constraints have a hard limitation on the name length to 63 characters
            if (fkcName.Length > 63)
            {
                //Try removing vowels to shorten the names
                fkcName = fkcName = string.Format("FK_{0}_{1}_{2}",
                            RemoveVowels(foreignKey.SourceTable.TableName),
                            RemoveVowels(foreignKey.SourceColumn.ColumnName),
                            RemoveVowels(foreignKey.TargetTable.TableName)
                            );
                // The second fallback starts again from the full names, not the vowel-stripped
                // ones.
                if (fkcName.Length > 63)
                {
                    fkcName = MakeShortName("FK",
                                foreignKey.SourceTable.TableName,
                                foreignKey.SourceColumn.ColumnName,
                                foreignKey.TargetTable.TableName,
                                63
                                );
                }
            }

            return fkcName;
        }

        /// <summary>
        /// Enumerable.Except yields distinct elements only, so repeated characters also vanish
        /// after their first occurrence. For example, "Address" becomes "drs": A and e are removed,
        /// and the second d and second s are dropped as duplicates.
        /// </summary>
        private static string RemoveVowels(string v)
        {
            var vowels = "aeiouAEIOU";
            return new string(v.Except(vowels).ToArray());
        }

        /// <summary>
        /// Truncates three name parts into prefix_first_second_third. The check counts three
        /// separators. Example: prefix "FK", first part 40 characters, second 12, third 30. first =
        /// 20 and second = 8; 2+20+8+30+3 = 63 is not over 63, so the full third part is kept and
        /// the result is exactly 63 characters long. Substring throws if a computed length exceeds
        /// its part, which these ratios never do.
        /// </summary>
        public static string MakeShortName(string prefix, string sFirst, string sSecond, string sThird, int nSize = 63)
        {
            string sResult = "";
            int first = sFirst.Length / 2;
            int second = sSecond.Length;
            int third = sThird.Length;
            // A short second part, five characters or fewer such as "Id", is kept whole. The first
            // part is then cut to a third of its length instead of half.
            if (second > 5)
                second = second * 2 / 3;
            else
                first = sFirst.Length / 3;

            // Only when the total still exceeds nSize is the third part halved. For example, 30
            // characters become 15.
            if (prefix.Length + first + second + third + 3 > nSize)
            {
                third = third / 2;
                sResult = string.Format("{0}_{1}_{2}_{3}", prefix, sFirst.Substring(0, first), sSecond.Substring(0, second), sThird.Substring(0, third));
            }
            else
                sResult = string.Format("{0}_{1}_{2}_{3}", prefix, sFirst.Substring(0, first), sSecond.Substring(0, second), sThird);

            return sResult;

        }

        /// <summary>
        /// Regenerates each trigger from scratch. For each one it drops the trigger and its
        /// function if they exist, creates a plpgsql function named &lt;ShortName&gt;_func, and
        /// then creates the trigger that runs it.
        /// </summary>
        private static void AddTriggers(List<string> script, IEnumerable<DDLTrigger> filteredTriggers)
        {
            Dictionary<string, DDLTrigger> distinctTriggeredTables = new Dictionary<string, DDLTrigger>();
            foreach (DDLTrigger filteredTrigger in filteredTriggers)
            {
                // The key concatenates the source table name and the trigger name, so a repeated
                // trigger overwrites the earlier entry and is emitted once.
                distinctTriggeredTables[filteredTrigger.SourceTable.TableName + filteredTrigger.Name] = filteredTrigger;
            }

            foreach (var trigger in distinctTriggeredTables.Values)
            {
                var tableName = trigger.ShortName;
                var unqualifiedName = tableName;
                var fName = unqualifiedName + "_func";

                StringBuilder sb = new StringBuilder();

                // Drop existing trigger and function
                switch (trigger.TriggerType)
                {
                    // Compositional delete: the function lives in the related table's schema and
                    // removes the related row when a source row is deleted.
                    case DDLTrigger.TriggerTypes.CompositionalDelete:
                        sb.AppendFormat("DROP TRIGGER IF EXISTS {0} on {1}.{2};", tableName, trigger.SourceTable.SchemaName, trigger.SourceTable.TableName);
                        script.Add(sb.ToString());
                        sb.Clear();

                        sb.AppendLine(string.Format($"DROP FUNCTION IF EXISTS {trigger.RelatedTable.SchemaName}.{fName};"));
                        script.Add(sb.ToString());
                        sb.Clear();

                        // Create trigger function
                        sb.AppendLine(string.Format($"CREATE FUNCTION  {trigger.RelatedTable.SchemaName}.{fName}() RETURNS TRIGGER "));
                        sb.AppendLine();
                        sb.AppendLine(string.Format("AS $$ "));
                        sb.AppendLine(string.Format("BEGIN"));
                        sb.AppendLine(string.Format("IF TG_OP = 'DELETE' THEN"));
                        // For example, deleting an Orders row deletes the related-table rows whose
                        // primary key equals the deleted row's source column value.
                        sb.AppendLine(string.Format("     DELETE FROM {0}.{1} WHERE {2} = OLD.{3};", 
                            trigger.RelatedTable.SchemaName, 
                            trigger.RelatedTable.TableName, 
                            trigger.RelatedTable.PrimaryKeyColumn.FullColumnName,
                            trigger.SourceColumn.ColumnName));
                        sb.AppendLine(string.Format("END IF;"));
                        sb.AppendLine(string.Format("RETURN OLD;"));
                        sb.AppendLine(string.Format("END $$ LANGUAGE 'plpgsql';"));
                        break;
                    // Row-version trigger: the function lives in the source table's schema and
                    // stamps the row-version column from that schema's row_version_seq sequence.
                    case DDLTrigger.TriggerTypes.UpdateColumnRowVersion:
                        sb.AppendFormat("DROP TRIGGER IF EXISTS {0} on {1}.{2};", tableName, trigger.SourceTable.SchemaName, trigger.SourceTable.TableName);
                        script.Add(sb.ToString());
                        sb.Clear();

                        sb.AppendFormat("DROP FUNCTION IF EXISTS {0}.{1};", trigger.SourceTable.SchemaName, fName);
                        script.Add(sb.ToString());
                        sb.Clear();

                        // Create trigger function
                        sb.AppendFormat($"CREATE FUNCTION {trigger.SourceTable.SchemaName}.{fName}() RETURNS TRIGGER ");
                        sb.AppendLine(string.Format("AS $$ "));
                        sb.AppendLine(string.Format("BEGIN"));
                        // For insert and update we update the row version in the table itself
                        sb.AppendLine(string.Format("IF TG_OP = 'INSERT' THEN"));
                        // Only the last dotted segment of the column name is used, because NEW
                        // exposes plain column names.
                        sb.AppendLine(string.Format("     new.{0} := ROW(nextval('{2}.{1}'));", MiscHelpers.GetLastNameSegment(trigger.SourceColumn.ColumnName), "row_version_seq", trigger.SourceTable.SchemaName));
                        sb.AppendLine(string.Format("END IF;"));
                        sb.AppendLine(string.Format("IF TG_OP = 'UPDATE' THEN"));
                        sb.AppendLine(string.Format("     new.{0} := ROW(nextval('{2}.{1}'));", MiscHelpers.GetLastNameSegment(trigger.SourceColumn.ColumnName), "row_version_seq", trigger.SourceTable.SchemaName));
                        sb.AppendLine(string.Format("END IF;"));
                        sb.AppendLine(string.Format("RETURN NEW;"));
                        sb.AppendLine(string.Format("END $$ LANGUAGE 'plpgsql';"));

                        sb.AppendLine();
                        break;
                }
                // For the two known trigger types this adds the CREATE FUNCTION text. The DROP
                // statements were already added as separate entries.
                script.Add(sb.ToString());
                sb.Clear();

                sb.AppendFormat("CREATE TRIGGER {0} ", tableName);
                // Add trigger
                switch (trigger.TriggerType)
                {
                    case DDLTrigger.TriggerTypes.CompositionalDelete:
                        // The trigger fires on insert, update and delete, but the function only
                        // acts when TG_OP is DELETE. For other operations it returns OLD without
                        // changes.
                        sb.AppendLine(string.Format("    AFTER INSERT OR UPDATE OR DELETE"));
                        sb.AppendLine(string.Format("    ON  {0}.{1} ", trigger.SourceTable.SchemaName, trigger.SourceTable.TableName));
                        sb.AppendLine(string.Format(" FOR EACH ROW "));
                        sb.AppendLine(string.Format(" EXECUTE PROCEDURE {0}.{1}(); ", trigger.RelatedTable.SchemaName, fName));
                        sb.AppendLine();
                        break;
                    case DDLTrigger.TriggerTypes.UpdateColumnRowVersion:
                        // BEFORE is required here, because assignments to NEW only reach the
                        // stored row in a BEFORE row trigger.
                        sb.AppendLine(string.Format(" BEFORE INSERT OR UPDATE"));
                        sb.AppendLine(string.Format("    ON  {0}.{1} ", trigger.SourceTable.SchemaName, trigger.SourceTable.TableName));
                        sb.AppendLine(string.Format(" FOR EACH ROW "));
                        sb.AppendLine(string.Format(" EXECUTE PROCEDURE {0}.{1}(); ", trigger.SourceTable.SchemaName, fName));
                        break;
                }
                script.Add(sb.ToString());
            }
        }

        /// <summary>
        /// Drops the index by schema and name, then recreates it with its key columns in order and
        /// their sort directions. A non-unique index leaves an empty word, giving "CREATE  INDEX",
        /// which PostgreSQL accepts.
        /// </summary>
        private static string GetCreateIndexText(DDLIndex index)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("drop index if exists {0}.{1};",index.Table.SchemaName, index.Name));
            sb.AppendLine();
            sb.AppendLine(string.Format("CREATE {0} INDEX IF NOT EXISTS {1} ON {2}.{3} ", index.Unique ? "UNIQUE" : "", index.Name, index.Table.SchemaName, index.Table.TableName));
            sb.AppendLine("(");
            bool first = true;
            // Included columns are left out, so only key columns appear in the column list.
            foreach (ColumnIndex column in index.Columns.Where(c => c.Included == false))
            {
                // The separator is written before each column except the first, so no trailing
                // comma is left before ");".
                sb.AppendLine(string.Format("        {2}{0} {1}",
                    MiscHelpers.GetLastNameSegment(column.Column.ColumnName),
                    column.SortOrder == SortOrder.Ascending ? "ASC" : "DESC",
                    first ? "" : ", "));
                first = false;
            }
            sb.AppendLine(");");

            return sb.ToString();
        }

        /// <summary>
        /// Builds a DDLSchema from five catalogue queries run in sequence: columns, primary keys,
        /// foreign keys, triggers and indexes. It ends with one query per index for its columns.
        /// Tables come from the column query only, so the later queries need every table they
        /// mention to exist already.
        /// </summary>
        private static DDLSchema IntrospectDatabaseSchema(IDbConnection connection)
        {

            DDLSchema schema = new DDLSchema();

            using (IDbCommand cmd = (IDbCommand)PostgresSchemaCommands.GetColumnsCommand(connection, schema.Name))
            using (IDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    string tableName = DBHelperBase.GetColumnValueOrDefault<string>(reader, "TABLE_NAME");
                    string columnName = DBHelperBase.GetColumnValueOrDefault<string>(reader, "COLUMN_NAME");
                    string dataType = DBHelperBase.GetColumnValueOrDefault<string>(reader, "DATA_TYPE");
                    // This local is true when IS_NULLABLE is "YES", so it actually means
                    // "nullable"; it is negated below.
                    bool notNull = "YES".Equals((DBHelperBase.GetColumnValueOrDefault<string>(reader, "IS_NULLABLE")), StringComparison.CurrentCultureIgnoreCase);
                    string defaultText = DBHelperBase.GetColumnValueOrDefault<string>(reader, "COLUMN_DEFAULT");
                    string schemaName = DBHelperBase.GetColumnValueOrDefault<string>(reader, "TABLE_SCHEMA");
                    int maxLength = DBHelperBase.GetColumnValueOrDefault<int>(reader, "CHARACTER_MAXIMUM_LENGTH");
                    int numericPrecision = DBHelperBase.GetColumnValueOrDefault<int>(reader, "numeric_precision");
                    int numericScale = DBHelperBase.GetColumnValueOrDefault<int>(reader, "NUMERIC_SCALE");
                    string tableType = DBHelperBase.GetColumnValueOrDefault<string>(reader, "TABLE_TYPE");
                    bool isIdentity = DBHelperBase.GetColumnValueOrDefault<bool>(reader, "IsIdentity");
                    bool isPartition = DBHelperBase.GetColumnValueOrDefault<bool>(reader, "IsPartition");
                    string udt_name = DBHelperBase.GetColumnValueOrDefault<string>(reader, "udt_name");

                    // Partition rows are skipped, so partitions never become tables of their own
                    // and are never reported as unknown.
                    if (isPartition)
                    {
                        continue;
                    }

                    DDLTable table;
                    // A table is created on its first column row. Its view flag comes from that
                    // row's TABLE_TYPE.
                    if (!schema.TryFindTable(tableName, out table))
                    {
                        table = new DDLTable(tableName, schema);
                        // The match is exact and case-sensitive, so only "VIEW" marks a view.
                        if (tableType.Equals("VIEW"))
                        {
                            table.IsView = true;
                        }
                        schema.AddTable(table);
                    }

                    //Add the column
                    DDLColumn column;
                    if (!table.TryGetColumn(columnName, out column))
                    {
                        // For user-defined types the data type column holds only a generic marker,
                        // so the concrete name is taken from udt_name. This is how rowversion_type
                        // is recognised.
                        if (dataType.Equals("user-defined", StringComparison.OrdinalIgnoreCase))
                        {
                            column = new DDLColumn(columnName, ConvertToDbType(udt_name, maxLength, numericPrecision, numericScale), true);
                        }
                        else
                        {
                            column = new DDLColumn(columnName, ConvertToDbType(dataType, maxLength, numericPrecision, numericScale), true);
                        }
                        // Inverts the nullable flag: IS_NULLABLE "YES" gives NotNull false.
                        column.NotNull = !notNull;
                        column.IsIdentity = isIdentity;
                        table.AddColumn(column);
                    }
                }
            }


            //Now add primary keys
            using (IDbCommand cmd = (IDbCommand)PostgresSchemaCommands.GetPrimaryKeysCommand(connection, schema.Name))
            using (IDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    string pkName = DBHelperBase.GetColumnValueOrDefault<string>(reader, "CONSTRAINT_NAME");
                    string tableName = DBHelperBase.GetColumnValueOrDefault<string>(reader, "TABLE_NAME");
                    string columnName = DBHelperBase.GetColumnValueOrDefault<string>(reader, "COLUMN_NAME");

                    DDLTable table = schema.GetTable(tableName);
                    // One row is read per key column. For a composite key, each row overwrites
                    // PrimaryKey, leaving the last column read.
                    table.PrimaryKey = new DDLPrimaryKey(table.GetColumn(columnName), IdentityGeneratorType.Default);
                }
            }


            //Now add foreign keys
            using (IDbCommand cmd = (IDbCommand)PostgresSchemaCommands.GetForeignKeysCommand(connection, schema.Name))
            using (IDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    string fkName = reader.GetString(reader.GetOrdinal("CONSTRAINT_NAME"));
                    string sourceTable = reader.GetString(reader.GetOrdinal("SOURCE_TABLE"));
                    string sourceCol = reader.GetString(reader.GetOrdinal("SOURCE_COLUMN"));
                    string targetTable = reader.GetString(reader.GetOrdinal("TARGET_TABLE"));
                    string targetCol = reader.GetString(reader.GetOrdinal("TARGET_COLUMN"));
                    DDLForeignKey.CascadeType deleteRule = PostgresSchemaCommands.ParseCascadeRule(reader.GetString(reader.GetOrdinal("DELETE_RULE")));
                    DDLForeignKey.CascadeType updateRule = PostgresSchemaCommands.ParseCascadeRule(reader.GetString(reader.GetOrdinal("UPDATE_RULE")));

                    DDLTable sourceTableModel = schema.GetTable(sourceTable);
                    DDLTable targetTableModel = schema.GetTable(targetTable);
                    // Source and target tables are both looked up in this schema, so keys can only
                    // be resolved against tables the column query returned.
                    DDLForeignKey foreignKey = new DDLForeignKey(sourceTableModel, sourceTableModel.GetColumn(sourceCol), targetTableModel, targetTableModel.GetColumn(targetCol), deleteRule, updateRule);

                    sourceTableModel.AddForeignKey(foreignKey);
                }
            }

            //Now Triggers
            using (IDbCommand cmd = (IDbCommand)PostgresSchemaCommands.GetTriggersCommand(connection, schema.Name))
            using (IDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    string triggerName = reader.GetString(reader.GetOrdinal("TriggerName"));
                    string tableName = reader.GetString(reader.GetOrdinal("TableName"));

                    DDLTable tableModel = schema.GetTable(tableName);

                    // The type is inferred from the trigger name. The related table and column are
                    // left null, and ShortName is set to the full name so comparisons by short
                    // name work.
                    DDLTrigger trigger = new DDLTrigger(DDLTrigger.GetTriggerType(triggerName), tableModel, null, null);
                    trigger.Name = triggerName;
                    trigger.ShortName = triggerName;
                    tableModel.AddTrigger(trigger);
                }
            }

            // Indexes are collected first and their columns fetched after this reader is disposed,
            // so only one reader is open on the connection at a time.
            List<DDLIndex> indexes = new List<DDLIndex>();

            //Now indexes
            using (IDbCommand cmd = (IDbCommand)PostgresSchemaCommands.GetSchemaIndexesCommand(connection, schema.Name))
            using (IDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    string tableName = reader.GetString(reader.GetOrdinal("TableName"));
                    string indexName = reader.GetString(reader.GetOrdinal("IndexName"));
                    bool unique = reader.GetBoolean(reader.GetOrdinal("IsUnique"));

                    DDLIndex index = new DDLIndex(indexName, unique);

                    DDLTable tableModel = schema.GetTable(tableName);
                    indexes.Add(index);

                    tableModel.AddIndex(index);
                }
            }

            foreach (DDLIndex index in indexes)
            {
                GetIndexColumns(index, connection);
            }


            return schema;
        }

        #region Introspection Helpers

        /// <summary>
        /// Maps a PostgreSQL type name, lower-cased first, to a DDLType. Unknown names fall back to
        /// DbType.Object. Length, precision and scale are passed only for the types that carry
        /// them.
        /// </summary>
        private static DDLType ConvertToDbType(string originalText, int maxLength, int numericPrecision, int numericScale)
        {
            // Xml types are given this -1 length, the marker for unlimited length.
            const int unlimitedMaxLengthvalueLength = -1; // when length is set to "max" in a DDL (ex.: nvarchar(max))

            switch (originalText.ToLower())
            {
                case "bigintserial":
                case "bigint":
                    return new DDLType(DbType.Int64);
                case "boolean":
                case "bool":
                case "bit":
                    return new DDLType(DbType.Boolean);
                case "timestamp without time zone":
                case "timestamp":
                case "datetime":
                case "timestamp with time zone":
                    // Timestamps with and without time zone both map to DateTime2.
                    // CommonTableTests then accepts a model DateTime against them.
                    return new DDLType(DbType.DateTime2);

                case "timetz":
                case "timestamptz":
                case "datetimeoffset":
                    return new DDLType(DbType.DateTimeOffset);

                case "serial":
                case "integer":
                case "int":
                    return new DDLType(DbType.Int32);

                case "smallint":
                case "smallserial":
                    return new DDLType(DbType.Int16);
                case "sql_variant":
                    return new DDLType(DbType.Object);
                case "real":
                    return new DDLType(DbType.Single);
                case "double precision":
                    return new DDLType(DbType.Double);
                case "decimal":
                    return new DDLType(DbType.Decimal, numericPrecision, numericScale);
                case "date":
                    return new DDLType(DbType.Date);              
                 case "time":
                    return new DDLType(DbType.Time);
                case "interval":
                    // Interval is mapped to Int64.
                    return new DDLType(DbType.Int64);
                case "money":
                    return new DDLType(DbType.Currency);
                case "tinyint":
                    return new DDLType(DbType.Byte);
                case "uuid":
                    return new DDLType(DbType.Guid);
                case "xml":
                    return new DDLType(DbType.Xml, unlimitedMaxLengthvalueLength);
                case "bytea":
                    return new DDLType(DbType.Binary, maxLength);
                case "numeric":
                    return new DDLType(DbType.Decimal, numericPrecision, numericScale);
                case "string":
                case "text":
                case "nvarchar":
                    return new DDLType(DbType.String, maxLength);
                case "char":
                case "nchar":
                    return new DDLType(DbType.StringFixedLength, maxLength);

                // The user-defined rowversion_type maps to Int64 and is flagged as a row version,
                // so CommonTableTests never tries to retype it.
                case "rowversion_type":
                    return new DDLType(DbType.Int64)
                    {
                        IsRowVersion = true
                    };

                default:
                    return new DDLType(DbType.Object);
            }
        }

        /// <summary>
        /// Reads the index's columns in order and attaches them by name from the owning table, all
        /// as non-included columns. The Descending flag chooses the sort order.
        /// </summary>
        private static void GetIndexColumns(DDLIndex index, IDbConnection connection)
        {
            using (IDbCommand cmd = PostgresSchemaCommands.GetTableIndexesCommand(connection, index.Table.SchemaName, index.Table.TableName, index.Name))
            using (IDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    string columnName = reader.GetString(reader.GetOrdinal("Name"));
                    bool descending = reader.GetBoolean(reader.GetOrdinal("Descending"));

                    DDLColumn column;
                    index.Table.TryGetColumn(columnName, out column);
                    index.AddColumn(column, descending ? SortOrder.Descending : SortOrder.Ascending, false);
                }
            }
        }
        #endregion Introspection Helpers

        /// <summary>
        /// Collects the differences for one update run and renders them. Several list names
        /// describe the opposite of their use: tablesToCreate, viewsToCreate, columnsToAdd and
        /// foreignKeysToCreate hold database objects to drop. obsoleteForeignKeys and
        /// obsoleteTriggers hold model objects to create. Lists may contain duplicates; each Handle
        /// method groups them first.
        /// </summary>
        private sealed class SchemaDiffContext
        {
            internal DDLSchema databaseSchema;
            internal DDLSchema modelSchema;
            /// <summary>
            /// Database tables absent from the model; rendered as DROP TABLE.
            /// </summary>
            internal List<DDLTable> tablesToCreate = new List<DDLTable>();
            internal List<DDLTable> viewsToCreate = new List<DDLTable>();
            /// <summary>
            /// Database columns absent from the model; rendered as DROP COLUMN. It is also read
            /// while scanning, to find indexes and foreign keys that depend on those columns.
            /// </summary>
            internal List<DDLColumn> columnsToAdd = new List<DDLColumn>();
            /// <summary>
            /// Database foreign keys to drop and not re-add, unless the same name is also queued
            /// for re-adding.
            /// </summary>
            internal List<DDLForeignKey> foreignKeysToCreate = new List<DDLForeignKey>();
            /// <summary>
            /// Foreign keys dropped and then re-added from this definition. Most entries come from
            /// the model; PrepareColumnChange adds model keys as well.
            /// </summary>
            internal List<DDLForeignKey> foreignKeysToReplace = new List<DDLForeignKey>();
            /// <summary>
            /// Model foreign keys missing from the database; added after all drops and retypes.
            /// </summary>
            internal List<DDLForeignKey> obsoleteForeignKeys = new List<DDLForeignKey>();
            internal List<DDLIndex> indexesToDrop = new List<DDLIndex>();
            internal List<DDLIndex> indexesToCreate = new List<DDLIndex>();
            internal List<DDLPrimaryKey> primaryKeysToCreate = new List<DDLPrimaryKey>();
            internal List<DDLTrigger> triggersToDrop = new List<DDLTrigger>();
            /// <summary>
            /// Model triggers to create, or to recreate after PrepareColumnChange drops them.
            /// </summary>
            internal List<DDLTrigger> obsoleteTriggers = new List<DDLTrigger>();
            /// <summary>
            /// Pairs of database column (Item1) and model column (Item2) whose type or nullability
            /// differ.
            /// </summary>
            internal List<Tuple<DDLColumn, DDLColumn>> columnChanges = new List<Tuple<DDLColumn, DDLColumn>>();

            public SchemaDiffContext(DDLSchema databaseSchema, DDLSchema modelSchema)
            {
                this.databaseSchema = databaseSchema;
                this.modelSchema = modelSchema;
            }

            /// <summary>
            /// Order matters. Triggers, foreign keys and indexes are dropped before the columns,
            /// views and tables they depend on. Columns are retyped before primary keys are
            /// restored, and foreign keys, indexes and triggers are recreated last, once their
            /// columns have final types.
            /// </summary>
            internal List<string> BuildUpdateScript()
            {
                List<string> ddl = new List<string>();

                //Handle special case of modified columns
                foreach (var modifiedColumn in columnChanges)
                {
                    // Runs first, because it adds to the drop and recreate lists that the Handle
                    // calls below render.
                    PrepareColumnChange(modifiedColumn.Item1, modifiedColumn.Item2);
                }

                HandleRemovedTriggers(ddl);
                HandleRemovedFKs(ddl);
                HandleRemovedIndexes(ddl);
                HandleRemovedColumns(ddl);
                HandleRemovedViews(ddl);
                HandleRemovedTables(ddl);
                HandleModifiedColumns(ddl);
                HandlePKsAndIdentity(ddl);

                // Replacements and additions are merged, and one key per name is kept.
                // Replacements come first in the union, so for a shared name the replacement
                // definition wins.
                AddForeignKeys(ddl, foreignKeysToReplace.Union(obsoleteForeignKeys).GroupBy(c => c.ForeignKeyName).Select(c => c.First()));

                HandleAddedIndexes(ddl);
                AddTriggers(ddl, obsoleteTriggers);

                return ddl;
            }

            /// <summary>
            /// Adds a primary key block for each table whose database copy had no key. The
            /// existence check inside makes a repeat harmless.
            /// </summary>
            private void HandlePKsAndIdentity(List<string> ddl)
            {
                foreach (DDLPrimaryKey distinctRemovedPK in primaryKeysToCreate)
                {
                    ddl.Add(GenerateCreatePrimaryKeyText(distinctRemovedPK.PrimaryKeyColumn.Table.SchemaName, distinctRemovedPK.PrimaryKeyColumn.Table.TableName, distinctRemovedPK.PrimaryKeyColumn.ColumnName));
                }
            }

            /// <summary>
            /// Runs every RetypeColumn before any FinishColumnRetype. Foreign key copies read the
            /// target table's YE_OLDE_ column, so no old column may be dropped until all copies are
            /// done.
            /// </summary>
            private void HandleModifiedColumns(List<string> ddl)
            {
                //Primary key columns go first
                var orderedChanges = columnChanges.OrderBy(c => !c.Item1.PrimaryKey ? 1 : 0);

                foreach (var change in orderedChanges)
                {
                    RetypeColumn(ddl, change.Item1, change.Item2);
                }
                foreach (var change in orderedChanges)
                {
                    FinishColumnRetype(ddl, change.Item1, change.Item2);
                }
            }

            /// <summary>
            /// Second half of a retype. For rebuilt columns it drops the YE_OLDE_ copy and then
            /// applies the final type and constraints with ALTER COLUMN, guarded by a check that
            /// the column exists. Primary key columns always get their key block again, rebuilt or
            /// not.
            /// </summary>
            private void FinishColumnRetype(List<string> ddl, DDLColumn sourceColumn, DDLColumn targetColumn)
            {
                if (RequiresColumnRebuild(sourceColumn, targetColumn))
                {
                    StringBuilder dropSb = new StringBuilder();
                    dropSb.AppendLine(string.Format("--Column Re-typing:  Drop renamed old column"));
                    // The old copy is only safe to drop now, after every copy statement written by
                    // RetypeColumn.
                    dropSb.AppendLine(string.Format("ALTER TABLE IF EXISTS {0}.{1} DROP COLUMN IF EXISTS YE_OLDE_{2}",
                        targetColumn.Table.SchemaName, targetColumn.Table.TableName, targetColumn.ColumnName));
                    ddl.Add(dropSb.ToString());

                    StringBuilder alterSb = new StringBuilder();
                    alterSb.AppendLine(string.Format("DO $$"));
                    alterSb.AppendLine(string.Format("BEGIN"));
                    alterSb.AppendLine(string.Format("IF (SELECT EXISTS ( SELECT 1 FROM information_schema.columns"));
                    alterSb.AppendLine(string.Format("    WHERE table_schema = LOWER('{0}') AND table_name = LOWER('{1}') AND column_name = LOWER('{2}')))",
                        sourceColumn.Table.SchemaName, targetColumn.Table.TableName, targetColumn.ColumnName));
                    alterSb.AppendLine(string.Format("THEN"));
                    alterSb.AppendLine(string.Format("    ALTER TABLE {0}.{1}", targetColumn.Table.SchemaName, targetColumn.Table.TableName));
                    // Applies the final type, NOT NULL and default to the newly added column,
                    // which was created with a bare type.
                    alterSb.AppendLine(string.Format("        ALTER COLUMN {0};", GetDDLColumnType(targetColumn)));
                    alterSb.AppendLine(string.Format("END IF;"));
                    alterSb.AppendLine(string.Format("END;"));
                    alterSb.AppendLine(string.Format("$$;"));
                    ddl.Add(alterSb.ToString());
                }
                if (targetColumn.PrimaryKey)
                {
                    ddl.Add(GenerateCreatePrimaryKeyText(targetColumn.Table.SchemaName, targetColumn.Table.TableName, targetColumn.Table.PrimaryKeyColumn.ColumnName));
                }
            }

            /// <summary>
            /// First half of a retype. It writes a --SCHEMA_ERROR comment line into the script. For
            /// equivalent types it alters the column in place. Otherwise it renames the column to
            /// YE_OLDE_&lt;name&gt;, adds a fresh column and copies the data over.
            /// </summary>
            private void RetypeColumn(List<string> ddl, DDLColumn sourceColumn, DDLColumn targetColumn)
            {
                ddl.Add(string.Format("--SCHEMA_ERROR: Column Type Change {0}.{1} changed from {2} to {3}",
                    targetColumn.Table.TableName,
                    targetColumn.ColumnName,
                    PostgreSQLDBDriver.GetSqlTypeName(sourceColumn.ColumnType),
                    PostgreSQLDBDriver.GetSqlTypeName(targetColumn.ColumnType)));
                if (sourceColumn.PrimaryKey)
                {
                    // The key and generator constraints are dropped before the key column changes.
                    // FinishColumnRetype re-adds the key.
                    DropDefaultGenerator(ddl, sourceColumn.Table);
                }

                // RequiresColumnRebuild is false only for equivalent types, for example a
                // nullability-only change. One guarded ALTER COLUMN then suffices and the method
                // ends.
                if (!RequiresColumnRebuild(sourceColumn, targetColumn))
                {
                    StringBuilder alterSb = new StringBuilder();
                    alterSb.AppendLine(string.Format("DO $$"));
                    alterSb.AppendLine(string.Format("BEGIN"));
                    alterSb.AppendLine(string.Format("IF (SELECT EXISTS ( SELECT 1 FROM information_schema.columns"));
                    alterSb.AppendLine(string.Format("    WHERE table_schema = LOWER('{0}') AND table_name = LOWER('{1}') AND column_name = LOWER('{2}')))",
                        sourceColumn.Table.SchemaName, sourceColumn.Table.TableName, sourceColumn.ColumnName));
                    alterSb.AppendLine(string.Format("THEN"));
                    alterSb.AppendLine(string.Format("    ALTER TABLE {0}.{1}", sourceColumn.Table.SchemaName, sourceColumn.Table.TableName));
                    alterSb.AppendLine(string.Format("        ALTER COLUMN {0};", GetDDLColumnType(targetColumn)));
                    alterSb.AppendLine(string.Format("END IF;"));
                    alterSb.AppendLine(string.Format("END;"));
                    alterSb.AppendLine(string.Format("$$;"));
                    ddl.Add(alterSb.ToString());
                    return;
                }

                // The column is renamed rather than dropped, so its values stay readable under
                // YE_OLDE_<name> until FinishColumnRetype drops it.
                StringBuilder renameSb = new StringBuilder();
                renameSb.AppendLine("-- Renaming column");
                renameSb.AppendLine("DO $$");
                renameSb.AppendLine("BEGIN");
                renameSb.AppendLine(string.Format("IF (SELECT EXISTS ( SELECT 1 FROM information_schema.columns"));
                renameSb.AppendLine(string.Format("    WHERE table_schema = LOWER('{0}') AND table_name = LOWER('{1}') AND column_name = LOWER('{2}')))",
                    sourceColumn.Table.SchemaName, sourceColumn.Table.TableName, sourceColumn.ColumnName));
                renameSb.AppendLine("THEN ");
                renameSb.AppendLine(string.Format("  ALTER TABLE IF EXISTS {0}.{1} ", sourceColumn.Table.SchemaName, sourceColumn.Table.TableName, sourceColumn.ColumnName));
                renameSb.AppendLine(string.Format("     RENAME COLUMN {0} TO YE_OLDE_{0};", sourceColumn.ColumnName));
                renameSb.AppendLine("END IF;");
                renameSb.AppendLine("END;");
                renameSb.AppendLine("$$;");
                ddl.Add(renameSb.ToString());

                StringBuilder addSb = new StringBuilder();
                string nullability = "";
                // A new key column is always added as BIGSERIAL. Its nullability suffix depends on
                // the key's generator, and any other generator adds no suffix.
                if (targetColumn.PrimaryKey)
                {
                    if (targetColumn.Table.PrimaryKey.IdentityGenerator == IdentityGeneratorType.DBAutoNumber)
                    {
                        nullability = " NOT NULL";
                    }
                    else if (targetColumn.Table.PrimaryKey.IdentityGenerator == IdentityGeneratorType.DBSequentialIdentifier)
                    {
                        nullability = " NOT NULL default (md5(random()::text || clock_timestamp()::text)::uuid)";
                    }
                    addSb.AppendLine("-- Renaming column");
                    addSb.AppendLine(string.Format("ALTER TABLE IF EXISTS {0}.{1} ADD COLUMN IF NOT EXISTS {2} {3}{4}",
                        targetColumn.Table.SchemaName, targetColumn.Table.TableName, targetColumn.ColumnName, "BIGSERIAL", nullability));
                }
                else
                {
                    addSb.AppendLine("-- Renaming column");
                    addSb.AppendLine(string.Format("ALTER TABLE IF EXISTS {0}.{1} ADD COLUMN IF NOT EXISTS {2} {3}{4}",
                        targetColumn.Table.SchemaName, targetColumn.Table.TableName, targetColumn.ColumnName,
                        PostgreSQLDBDriver.GetSqlTypeName(targetColumn.ColumnType), nullability));
                }
                ddl.Add(addSb.ToString());

                databaseSchema.GetForeignKeysByTarget();

                // Auto-number keys need no copy, since BIGSERIAL fills every row. Other key types
                // are filled below, and the method ends there.
                if (targetColumn.PrimaryKey)
                {
                    if (targetColumn.Table.PrimaryKey.IdentityGenerator != IdentityGeneratorType.DBAutoNumber)
                    {
                        StringBuilder pkSb = new StringBuilder();
                        pkSb.AppendLine(string.Format("-- Update the new PK with a new PK value"));
                        if (targetColumn.IsIdentity)
                        {
                            Logging.Log.Write(Logging.LogLevel.Critical, "Converting a PK to an IDENTITY column is not supported.  Consider using a GUID instead.");
                        }
                        // Guid keys cannot be cast from the old values, so every row still null
                        // gets a fresh random uuid instead.
                        if (targetColumn.ColumnType.DbType == DbType.Guid)
                        {
                            pkSb.AppendLine(string.Format("UPDATE {0}.{1} SET {2} = md5(random()::text || clock_timestamp()::text)::uuid WHERE {2} is NULL",
                                sourceColumn.Table.SchemaName, sourceColumn.Table.TableName, targetColumn.ColumnName));
                        }
                        else
                        {
                            pkSb.AppendLine(string.Format("UPDATE {0}.{1} SET {2} = CAST(YE_OLDE_{2} AS {3})",
                                sourceColumn.Table.SchemaName, sourceColumn.Table.TableName, targetColumn.ColumnName,
                                PostgreSQLDBDriver.GetSqlTypeName(targetColumn.ColumnType)));
                        }
                        ddl.Add(pkSb.ToString());
                        return;
                    }
                }
                else
                {
                    // A foreign key column is mapped through the target table's old and new keys.
                    // For example, an Orders row whose YE_OLDE_CustomerId is 7 gets the new key of
                    // the Customers row whose YE_OLDE_Id is 7. First throws if the table has no
                    // key on this column.
                    if (targetColumn.IsForeignKey)
                    {
                        DDLForeignKey foreignKey = targetColumn.Table.ForeignKeys.First(c => c.SourceColumn.ColumnName == targetColumn.ColumnName);
                        StringBuilder fkSb = new StringBuilder();
                        fkSb.AppendLine(string.Format("-- Update the new FK with the new PK value"));
                        fkSb.AppendLine(string.Format("UPDATE {4}.{0} SET {1} = case when YE_OLDE_{1} is null then null else (select sub_select.{2} from {4}.{3} sub_select WHERE sub_select.YE_OLDE_{2} = {0}.YE_OLDE_{1}) end",
                            sourceColumn.Table.TableName, targetColumn.ColumnName, foreignKey.TargetColumn.ColumnName,
                            foreignKey.TargetTable.TableName, sourceColumn.Table.SchemaName));
                        ddl.Add(fkSb.ToString());
                        return;
                    }

                    StringBuilder updateSb = new StringBuilder();
                    switch (targetColumn.ColumnType.DbType)
                    {
                        // Non-key Guid columns get a new random uuid for each row that had a
                        // value, and null otherwise. The old values are not carried over.
                        case DbType.Guid:
                            updateSb.AppendLine(string.Format("UPDATE {0}.{1} SET {2} = case when YE_OLDE_{2} is null then null else md5(random()::text || clock_timestamp()::text)::uuid end",
                                sourceColumn.Table.SchemaName, sourceColumn.Table.TableName, targetColumn.ColumnName));
                            break;
                        // Old values before year 2 are nulled first, then the rest are converted
                        // to DateTimeOffset.
                        case DbType.DateTimeOffset:
                            updateSb.AppendLine(string.Format("UPDATE {0}.{1} SET YE_OLDE_{2} = null WHERE YE_OLDE_{2} < '0002-01-01 00:00:00.0000000';",
                                sourceColumn.Table.SchemaName, sourceColumn.Table.TableName, targetColumn.ColumnName));
                            updateSb.AppendLine(string.Format("UPDATE {0}.{1} SET {2} = case when YE_OLDE_{2} is null then null else TODATETIMEOFFSET(YE_OLDE_{2}, datepart(tz,sysdatetimeoffset())) end",
                                sourceColumn.Table.SchemaName, sourceColumn.Table.TableName, targetColumn.ColumnName));
                            break;
                        default:
                            // Any other type is copied with a CAST of the old value to the new SQL
                            // type name.
                            updateSb.AppendLine(string.Format("UPDATE {0}.{1} SET {2} = CAST(YE_OLDE_{2} AS {3})",
                                sourceColumn.Table.SchemaName, sourceColumn.Table.TableName, targetColumn.ColumnName,
                                PostgreSQLDBDriver.GetSqlTypeName(targetColumn.ColumnType)));
                            break;
                    }
                    ddl.Add(updateSb.ToString());
                }
            }

            /// <summary>
            /// The result is decided by the final comparison alone: equivalent types give false and
            /// any other pair gives true. For example, a nullability-only change is altered in
            /// place, while a type change is always rebuilt through a renamed copy.
            /// </summary>
            private static bool RequiresColumnRebuild(DDLColumn sourceColumn, DDLColumn targetColumn)
            {
                bool requiresRebuild = targetColumn.IsForeignKey || targetColumn.PrimaryKey || targetColumn.ColumnType.DbType == DbType.DateTimeOffset;
                if (sourceColumn.ColumnType.IsEquivalent(targetColumn.ColumnType))
                {
                    requiresRebuild = false;
                }
                else
                {
                    requiresRebuild = true;
                }
                return requiresRebuild;
            }

            /// <summary>
            /// Clears the way for retyping a column. Indexes that use it are dropped and recreated.
            /// All of the table's database triggers are dropped, and model triggers with matching
            /// short names are recreated. If the column is a foreign key, all of the table's
            /// database keys are dropped and all of its model keys re-added.
            /// </summary>
            private void PrepareColumnChange(DDLColumn sourceColumn, DDLColumn targetColumn)
            {
                // Indexes are matched by column name, ignoring case. The database index object is
                // queued for both drop and create, so it is recreated from its database
                // definition.
                foreach (DDLIndex index in sourceColumn.Table.Indexes.Where(c => c.Columns.FirstOrDefault(d => d.Column.ColumnName.Equals(sourceColumn.ColumnName, StringComparison.OrdinalIgnoreCase)) != null))
                {
                    indexesToDrop.Add(index);
                    indexesToCreate.Add(index);
                }

                var sourceTriggers = sourceColumn.Table.Triggers;
                triggersToDrop.AddRange(sourceTriggers);
                // Short names are compared in lower case. A dropped database trigger with no model
                // match is not recreated.
                obsoleteTriggers.AddRange(targetColumn.Table.Triggers.Where(c => sourceTriggers.Select(d => d.ShortName.ToLower()).Contains(c.ShortName.ToLower())));

                // The whole set of the table's keys is replaced, not only the key on this column.
                if (sourceColumn.IsForeignKey)
                {
                    foreignKeysToCreate.AddRange(sourceColumn.Table.ForeignKeys);
                    foreignKeysToReplace.AddRange(targetColumn.Table.ForeignKeys);
                }
            }

            /// <summary>
            /// Each database table the model lacks becomes a DROP TABLE statement, followed by SQL
            /// comments showing the rename alternative. Duplicates are removed by table name, so
            /// one name appearing in two schemas is emitted once.
            /// </summary>
            private void HandleRemovedTables(List<string> ddl)
            {
                //We're going to remove duplicates which happen some times in the table removal
                var removedTablesWithoutDuplicates = tablesToCreate.GroupBy(c => c.TableName)
                    .Select(c => c.First());

                foreach (DDLTable model in removedTablesWithoutDuplicates)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(string.Format("DROP TABLE IF EXISTS {0}.{1}",
                                    model.SchemaName,
                                    model.TableName
                                    ));
                    sb.AppendLine(string.Format("-- OTHERWISE if this was a rename, delete the above and use this syntax:"));
                    sb.AppendLine(string.Format("-- ALTER TABLE {0}.{1} RENAME TO {0}.'NEW_TABLE_NAME'",
                                    model.SchemaName,
                                    model.TableName
                                    ));
                    sb.AppendLine(string.Format("-- Note: You will have to also remove any other SQL generated in this script for this table that was not new (ie indexes / FK's / columns)"));
                    ddl.Add(sb.ToString());
                }
            }

            /// <summary>
            /// Duplicates are removed by trigger name. Drops use ShortName and the source table,
            /// which is the table the trigger was read from.
            /// </summary>
            private void HandleRemovedTriggers(List<string> ddl)
            {
                //We're going to remove duplicates which happen some times in the trigger removal
                var removedTriggersWithoutDuplicates = triggersToDrop.GroupBy(c => c.Name)
                    .Select(c => c.First());

                foreach (DDLTrigger trigger in removedTriggersWithoutDuplicates)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(string.Format("DROP TRIGGER IF EXISTS {0} ON {1}.{2}",
                            trigger.ShortName,
                            trigger.SourceTable.SchemaName,
                            trigger.SourceTable.TableName));
                    ddl.Add(sb.ToString());
                }
            }

            /// <summary>
            /// Each database view the model lacks is dropped, once per view name.
            /// </summary>
            private void HandleRemovedViews(List<string> ddl)
            {
                //We're going to remove duplicates which happen some times in the view removal
                var removedViewsWithoutDuplicates = viewsToCreate.GroupBy(c => c.TableName)
                    .Select(c => c.First());

                foreach (DDLTable model in removedViewsWithoutDuplicates)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(string.Format("DROP VIEW IF EXISTS {0}.{1}",
                                    model.SchemaName,
                                    model.TableName));
                    ddl.Add(sb.ToString());
                }
            }

            /// <summary>
            /// Indexes are grouped by table name concatenated with index name. The first entry of
            /// each group is rendered, and each one drops its old index before creating it.
            /// </summary>
            private void HandleAddedIndexes(List<string> ddl)
            {
                var distinctAddedIndexes = from c in indexesToCreate
                                           group c by c.Table.TableName
                                               + c.Name into d
                                           select d.First();

                foreach (DDLIndex addedIndex in distinctAddedIndexes)
                {
                    ddl.Add(GetCreateIndexText(addedIndex));
                }
            }

            /// <summary>
            /// Each database column the model lacks is dropped, once per full column name. A
            /// primary key column has its PK_&lt;table&gt; constraint dropped first. Comment lines
            /// follow with the rename alternative.
            /// </summary>
            private void HandleRemovedColumns(List<string> ddl)
            {
                var distinctRemovedColumns = columnsToAdd.GroupBy(c => c.FullColumnName)
                    .Select(c => c.First());

                foreach (DDLColumn modifiedColumn in distinctRemovedColumns)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(string.Format("-- Remove this column as we don't use it anymore"));
                    if (modifiedColumn.PrimaryKey)
                    {
                        sb.AppendLine(string.Format("--      It was the primary key, so drop it's pk constraint as well"));
                        sb.AppendLine(string.Format("    ALTER TABLE IF EXISTS {0}.{1} DROP CONSTRAINT IF EXISTS {2}",
                                            modifiedColumn.Table.SchemaName,
                                            modifiedColumn.Table.TableName,
                                            GeneratePrimaryKeyName(modifiedColumn.Table.TableName)));
                        sb.AppendLine("");
                    }
                    sb.AppendLine(string.Format("ALTER TABLE IF EXISTS {0}.{1} DROP COLUMN IF EXISTS {2}",
                                            modifiedColumn.Table.SchemaName,
                                            modifiedColumn.Table.TableName,
                                            modifiedColumn.ColumnName)
                                            );
                    sb.AppendLine(string.Format("--   OTHERWISE if this was a rename, delete the above, (and the create for this column higher above) and use this syntax:"));
                    sb.AppendLine(string.Format("--  ALTER TABLE IF EXISTS {0}.{1} ", modifiedColumn.Table.SchemaName, modifiedColumn.Table.TableName));
                    sb.AppendLine(string.Format("--     RENAME COLUMN {0} TO 'NEW_COLUMN_NAME';", modifiedColumn.ColumnName));
                    ddl.Add(sb.ToString());
                }
            }

            /// <summary>
            /// Indexes are grouped by table name concatenated with index name, so an index queued
            /// for several reasons is dropped once.
            /// </summary>
            private void HandleRemovedIndexes(List<string> ddl)
            {
                //We will recreate indexes, so get rid of those we no longer need or that have changed
                var distinctRemovedIndexes = from c in indexesToDrop
                                             group c by c.Table.TableName
                                                 + c.Name into d
                                             select d.First();

                foreach (DDLIndex removedIndex in distinctRemovedIndexes)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(string.Format("--SCHEMA_WARNING: An Index is different in the model compared to the database"));
                    sb.AppendLine(string.Format("--                it will be dropped and re-created so it matches the predefined schema"));
                    sb.AppendLine(string.Format("    DROP INDEX IF EXISTS {0}.{1}", removedIndex.Table.SchemaName, removedIndex.Name));
                    ddl.Add(sb.ToString());
                }
            }

            /// <summary>
            /// Keys queued for dropping and for replacing are merged and grouped by name plus
            /// source table. Each one is dropped under the possibly shortened name that
            /// AddForeignKeys would have used.
            /// </summary>
            private void HandleRemovedFKs(List<string> ddl)
            {
                //We'll recreate foreign keys, so get rid of those we no longer need or that have changed the reference type
                var distinctRemovedFKs = from c in foreignKeysToCreate.Union(foreignKeysToReplace)
                                         group c by c.ForeignKeyName
                                             + c.SourceTable.TableName into d
                                         select d.First();

                foreach (DDLForeignKey removedFK in distinctRemovedFKs)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.AppendLine(string.Format("    ALTER TABLE IF EXISTS {0}.{1} DROP CONSTRAINT IF EXISTS {2}", removedFK.SourceTable.SchemaName, removedFK.SourceTable.TableName, GetNameWithout63CharLimitation(removedFK)));
                    ddl.Add(sb.ToString());
                }
            }
        }
    }

}
