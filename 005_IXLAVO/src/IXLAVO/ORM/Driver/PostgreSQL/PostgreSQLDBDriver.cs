/*
 * Turns the ORM's schema definitions, select queries and change statements into PostgreSQL SQL
 * text and Npgsql commands. A static constructor fills one type map and one table-valued parameter
 * manager, which every instance shares: first the DbType-to-SQL-name entries, then the array types
 * built from those names. The select, insert, upsert, update and delete builders append SQL to a
 * StringBuilder. Meanwhile the parameter manager they are given adds each value to the command, so
 * the SQL text and its parameters are built together and must stay on one command. Updates and
 * deletes along foreign keys with the ReplaceReferenced rule become WITH chains that also delete
 * the rows the changed or removed rows pointed to.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text;
using App.Persistence;
using IXLAVO.ORM.DDL;
using IXLAVO.ORM.Entity.Changes;
using IXLAVO.ORM.Query;
using Npgsql;
using NpgsqlTypes;

namespace IXLAVO.ORM.Driver.PostgreSQL
{
#pragma warning disable SA1649 // File name should match first type name
    /// <summary>
    /// Registers the driver with the resolver as an IDBDriver under the name "PostgreSQL", with a
    /// priority 200 below the standard sources priority.
    /// </summary>
    [Resolver.RegisterComponent(typeof(IDBDriver), Priority = Resolver.StandardSourcesPriority - 200, Name = "PostgreSQL")]
    public class PostgreSQLDBDriver : DBDriverBase, IDBDriver
#pragma warning restore SA1649 // File name should match first type name
    {
        /// <summary>
        /// Name of the common table expression that holds the row returned by the first insert of a
        /// multi-table insert that has an identity column.
        /// </summary>
        private const string NewRowValue = "insertresultdata";
        /// <summary>
        /// Closing query of a multi-table insert; it returns the identity value that the first
        /// insert's RETURNING clause gave back.
        /// </summary>
        private const string SelectLastInsert = "select * from insertresultdata";
        /// <summary>
        /// Scalar subquery put in place of a parameter for surrogate identity columns in later
        /// inserts, so they take the identity value of the row inserted first.
        /// </summary>
        private const string SurrogateIdTable = "(select * from insertresultdata)";
        /// <summary>
        /// Marker text written into the WITH chains built for cascaded deletes and later replaced
        /// by the actual UPDATE or DELETE. Replace swaps every occurrence, so the marker must not
        /// appear in generated SQL anywhere else.
        /// </summary>
        private const string DependentDeletePlaceholder = "myReplacementStatementHolder";

        /// <summary>
        /// Static, so all driver instances read and write one map; it is filled once by the static
        /// constructor.
        /// </summary>
        private static readonly DDLTypeMap SharedTypeMap = new DDLTypeMap();
        private static readonly TableValuedParametersManager SharedParametersManager = new TableValuedParametersManager();

        /// <summary>
        /// Runs once per application domain, before the first use of the class. DbTypesMap must run
        /// before SqlDbTypesMap, because each array registration reads its SQL type name from
        /// SharedTypeMap.
        /// </summary>
        static PostgreSQLDBDriver()
        {
            DbTypesMap();

            SqlDbTypesMap();

            SharedParametersManager.AddRowVersion();

            SharedParametersManager.AddComposites();

            // Npgsql drops the connections already pooled, so no connection opened before these
            // mappings existed is reused.
            NpgsqlConnection.ClearAllPools();
        }

        /// <summary>
        /// Instance view of the static map; every driver returns the same object.
        /// </summary>
        internal DDLTypeMap TypeMap { get => SharedTypeMap; }

        internal TableValuedParametersManager TableValuedParameters { get => SharedParametersManager; }

        /// <summary>
        /// With no field length, the plain per-DbType name is used. Otherwise, length and precision
        /// go to the length-aware lookup whose templates carry the $l and $p markers, such as
        /// "DECIMAL($l,$p)" for Decimal.
        /// </summary>
        internal static string GetSqlTypeName(DDLType t)
        {
            if (t.FieldLength == 0)
            {
                return SharedTypeMap.Get(t.DbType);
            }

            return SharedTypeMap.Get(t.DbType, t.FieldLength, t.FieldPrecission, 0);
        }

        internal static string GetSqlTypeName(DbType t)
        {
            return SharedTypeMap.Get(t);
        }
#pragma warning disable SA1201 // Elements should appear in the correct order
        /// <summary>
        /// Several DbTypes are registered more than once with a length bound. AnsiString has a
        /// default "VARCHAR(4000)", an 8000 entry with "VARCHAR($l)" and an int.MaxValue entry with
        /// "TEXT"; these extra entries serve the length-aware Get overload. Unsigned types map to
        /// NUMERIC with enough digits for their full range, for example 20 for UInt64.
        /// </summary>
        private static void DbTypesMap()
#pragma warning restore SA1201 // Elements should appear in the correct order
        {
            SharedTypeMap.Put(DbType.Int64, "BIGINT");
            SharedTypeMap.Put(DbType.Int32, "INTEGER");
            SharedTypeMap.Put(DbType.Int16, "SMALLINT");
            SharedTypeMap.Put(DbType.Byte, "SMALLINT");
            SharedTypeMap.Put(DbType.Boolean, "BOOLEAN");
            SharedTypeMap.Put(DbType.UInt64, "NUMERIC(20)");
            SharedTypeMap.Put(DbType.UInt32, "NUMERIC(10)");
            SharedTypeMap.Put(DbType.UInt16, "NUMERIC(5)");
            SharedTypeMap.Put(DbType.Double, "DOUBLE PRECISION");
            SharedTypeMap.Put(DbType.Single, "REAL");
            SharedTypeMap.Put(DbType.Decimal, "DECIMAL($l,$p)");
            SharedTypeMap.Put(DbType.Currency, "MONEY");
            SharedTypeMap.Put(DbType.DateTime, "TIMESTAMP");
            SharedTypeMap.Put(DbType.Date, "DATE");
            SharedTypeMap.Put(DbType.Time, "TIME");
            SharedTypeMap.Put(DbType.DateTime2, "TIMESTAMP");
            SharedTypeMap.Put(DbType.DateTimeOffset, "TIMESTAMPTZ");
            SharedTypeMap.Put(DbType.Guid, "UUID");
            SharedTypeMap.Put(DbType.String, "TEXT");
            SharedTypeMap.Put(DbType.AnsiString, "VARCHAR(4000)");
            SharedTypeMap.Put(DbType.AnsiString, 8000, "VARCHAR($l)");
            SharedTypeMap.Put(DbType.AnsiString, int.MaxValue, "TEXT");
            SharedTypeMap.Put(DbType.StringFixedLength, "TEXT");
            SharedTypeMap.Put(DbType.AnsiStringFixedLength, "CHAR(255)");
            SharedTypeMap.Put(DbType.AnsiStringFixedLength, 8000, "CHAR($l)");
            SharedTypeMap.Put(DbType.Binary, "BYTEA");
            // Object maps to the custom composite type name that the table-valued parameter
            // manager defines, rather than to a built-in PostgreSQL type.
            SharedTypeMap.Put(DbType.Object, new TableValuedParametersManager.ObjectDefinition().CustomTypeName);
            SharedTypeMap.Put(DbType.Xml, "XML");
        }

        /// <summary>
        /// Each CLR element type is paired with a DbType and a SqlDbType. CreateCommandParameter
        /// later switches on that SqlDbType to choose the Npgsql array type, so a pairing added
        /// here without a case there throws when used.
        /// </summary>
        private static void SqlDbTypesMap()
        {
            SqlDbTypesCast(typeof(long), DbType.Int64, SqlDbType.BigInt);
            SqlDbTypesCast(typeof(int), DbType.Int32, SqlDbType.Int);
            SqlDbTypesCast(typeof(short), DbType.Int16, SqlDbType.SmallInt);
            SqlDbTypesCast(typeof(byte), DbType.Byte, SqlDbType.SmallInt);
            SqlDbTypesCast(typeof(ulong), DbType.UInt64, SqlDbType.Decimal);
            SqlDbTypesCast(typeof(uint), DbType.UInt32, SqlDbType.Decimal);
            SqlDbTypesCast(typeof(ushort), DbType.UInt16, SqlDbType.Decimal);
            SqlDbTypesCast(typeof(Guid), DbType.Guid, SqlDbType.UniqueIdentifier);
            SqlDbTypesCast(typeof(string), DbType.String, SqlDbType.Text);
            SqlDbTypesCast(typeof(string), DbType.AnsiString, SqlDbType.Text);
            SqlDbTypesCast(typeof(object), DbType.Object, SqlDbType.Udt);
        }

        /// <summary>
        /// The SQL type name comes from SharedTypeMap, so the DbType must already be registered in
        /// DbTypesMap.
        /// </summary>
        private static void SqlDbTypesCast(Type t, DbType dbType, SqlDbType sqlDbType)
        {
            SharedParametersManager.AddArrayType(t, dbType, sqlDbType, SharedTypeMap.Get(dbType));
        }

        IDbConnection IDBDriver.CreateConnection(string connectionstring)
        {
            // The catalog name is lowered because PostgreSQL folds unquoted identifiers to lower
            // case.
            IRConnectionStringBuilder b = new IRConnectionStringBuilder(connectionstring);

            b.InitialCatalog = b.InitialCatalog.ToLower();

            var connection = new NpgsqlConnection(b.ConnectionString);

            // The connection is opened only to reload type information, so Npgsql knows the
            // composite and custom types created by the DDL scripts. It is closed again, so
            // callers receive a closed connection and must open it themselves.
            connection.Open();

            connection.ReloadTypes();

            connection.Close();

            return connection;
        }

        /// <summary>
        /// Builds the scripts for the custom types of the table-valued parameter manager first,
        /// then the schema's create scripts, and returns them in that order.
        /// </summary>
        List<string> IDBDriver.DDLCreateDatabase(DDLSchema schema)
        {
            List<string> r = new List<string>();

            var genSchema = new SchemaGeneration(schema);
            r.AddRange(SharedParametersManager.GenerateCreateScript(schema.Name));
            r.AddRange(genSchema.GenerateCreateScript());
            return r;
        }

        /// <summary>
        /// Same order as DDLCreateDatabase. Both generators compare against the live database
        /// through dbConnection to produce only the needed changes.
        /// </summary>
        List<string> IDBDriver.DDLUpdateDatabase(DDLSchema schema, IDbConnection dbConnection)
        {
            List<string> r = new List<string>();
            var genSchema = new SchemaGeneration(schema);
            r.AddRange(SharedParametersManager.GenerateUpdateScript(dbConnection, schema.Name));
            r.AddRange(genSchema.GenerateUpdateScript(dbConnection));
            return r;
        }

        /// <summary>
        /// Every query is appended to one command, each closed with a semicolon. All of them share
        /// one ParameterManager, so all parameters land on that single command. An empty sequence
        /// gives an empty CommandText.
        /// </summary>
        IDbCommand IDBDriver.CreateSelectCommand(DDLSchema schema, IDbConnection dbConnection, IEnumerable<SelectQuery> selectExpressions)
        {
            IDbCommand command = dbConnection.CreateCommand();
            var paras = new ParameterManager(schema, this, dbConnection);

            StringBuilder finalCommandText = new StringBuilder();
            foreach (var exp in selectExpressions)
            {
                finalCommandText.Append(BuildSelectQuery(schema, exp, command, paras));
                finalCommandText.Append(";");
            }

            command.CommandText = finalCommandText.ToString();

            return command;
        }

        IDbCommand IDBDriver.CreateSelectCommand(DDLSchema schema, IDbConnection dbConnection, SelectQuery selectExpression)
        {
            IDbCommand command = dbConnection.CreateCommand();
            var paras = new ParameterManager(schema, this, dbConnection);

            string finalCommandText = BuildSelectQuery(schema, selectExpression, command, paras);

            command.CommandText = finalCommandText;

            return command;
        }

        IDbCommand IDBDriver.CreateCommand(IDbConnection dbConnection)
        {
            return dbConnection.CreateCommand();
        }

        /// <summary>
        /// The element type is read from the first generic argument, so value must be a generic
        /// list such as List&lt;long&gt;; a plain array has no generic arguments and fails at the
        /// indexer. For example, List&lt;uint&gt; is registered with SqlDbType.Decimal, which gives
        /// Array | Numeric. List&lt;object&gt; is registered as Udt, which reaches the default case
        /// and throws.
        /// </summary>
        IDbDataParameter IDBDriver.CreateCommandParameter(IList value, string paramName)
        {
            var elementType = value.GetType().GetGenericArguments()[0];
            var typeDef = TableValuedParameters.Get(elementType);

            NpgsqlDbType npgsqlType;
            // Only element types mapped to BigInt, Int, SmallInt, Text, UniqueIdentifier or Decimal
            // have a PostgreSQL array type here; any other type ends in the exception.
            switch (typeDef.SQLDbType)
            {
                case SqlDbType.BigInt:
                    npgsqlType = NpgsqlDbType.Array | NpgsqlDbType.Bigint;
                    break;
                case SqlDbType.Int:
                    npgsqlType = NpgsqlDbType.Array | NpgsqlDbType.Integer;
                    break;
                case SqlDbType.SmallInt:
                    npgsqlType = NpgsqlDbType.Array | NpgsqlDbType.Smallint;
                    break;
                case SqlDbType.Text:
                    npgsqlType = NpgsqlDbType.Array | NpgsqlDbType.Text;
                    break;
                case SqlDbType.UniqueIdentifier:
                    npgsqlType = NpgsqlDbType.Array | NpgsqlDbType.Uuid;
                    break;

                case SqlDbType.Decimal:
                    npgsqlType = NpgsqlDbType.Array | NpgsqlDbType.Numeric;
                    break;

                default:
                    throw new Exception("Array type not implemented in AddTableValuedParameter");
            }

            // The NpgsqlDbType set in the initializer is assigned after the constructor runs and
            // decides the array type sent to the server. The list is turned into an array through
            // the registered type definition.
            var command = new NpgsqlParameter(paramName, typeDef.SQLDbType)
            {
                NpgsqlDbType = npgsqlType,
                Value = typeDef.ToParameterArray(value),
            };
            return command;
        }

        IMessagingServices IDBDriver.CreateMessagingServices(string connStr)
        {
            return new Messaging.ServiceBrokerMessaging(connStr);
        }

        /// <summary>
        /// With an identity column, the output is one WITH chain. For tables A then B it reads WITH
        /// insertresultdata AS (INSERT INTO s.A ... RETURNING Id), insertresultdata1 AS (INSERT
        /// INTO s.B ... RETURNING *), then select * from insertresultdata; and the new identity is
        /// read from that final select. Without an identity column, each table gets its own INSERT
        /// closed by a semicolon.
        /// </summary>
        protected override string BuildInsertStatement(DDLSchema schema, IDbCommand dbCommand, IParameterManager parameters, UpdateStatement statement)
        {
            StringBuilder b = new StringBuilder();
            string p = schema.Name;

            int tableIndex = 0;
            foreach (var item in statement.Tables)
            {
                /* En el caso de que insert sea sustituido por upsert habria que revisar "IdParameterName".*/
                var columns = new StringBuilder();
                var values = new StringBuilder();
                foreach (var columnValue in statement.GetInsertColumns(item))
                {
                    // A surrogate identity with no actual ID has no value of its own. In the first
                    // table (b still empty) the column is left out of the insert. In every later
                    // table it is filled from the first insert's RETURNING value through
                    // SurrogateIdTable.
                    if (columnValue.Value is SurrogateIdentity surrogateIdentity1 && !surrogateIdentity1.HasActualID)
                    {
                        if (b.Length != 0)
                        {
                            if (columns.Length > 0)
                            {
                                columns.Append(", ");
                            }

                            if (values.Length > 0)
                            {
                                values.Append(", ");
                            }

                            columns.Append(MiscHelpers.GetLastNameSegment(columnValue.ColumnName));
                            values.Append(SurrogateIdTable);
                        }
                    }
                    else
                    {
                        // Every other column is sent as a parameter; the parameter manager adds it
                        // to dbCommand and returns the name written into VALUES.
                        string paramName = parameters.AddParameter(dbCommand, columnValue);
                        if (columns.Length > 0)
                        {
                            columns.Append(", ");
                        }

                        if (values.Length > 0)
                        {
                            values.Append(", ");
                        }

                        columns.Append(MiscHelpers.GetLastNameSegment(columnValue.ColumnName));
                        values.Append(paramName);
                    }
                }

                if (!string.IsNullOrWhiteSpace(statement.IdentityColumn))
                {
                    // b being empty means this is the first table, which opens the WITH chain and
                    // returns only the identity column. Later tables are named by their loop
                    // index, such as insertresultdata1, and return all columns.
                    if (b.Length == 0)
                    {
                        var columnInfo = schema.GetColumnDefinition2(statement.IdentityColumn);
                        b.AppendFormat("WITH {0} AS (", NewRowValue);
                        b.AppendLine();
                        b.AppendFormat(BuildSqlInsert(p, item, columns.ToString(), values.ToString()));
                        b.AppendLine();
                        b.AppendFormat("RETURNING  {0} ", MiscHelpers.GetLastNameSegment(columnInfo.ColumnName));
                        b.Append(")");
                    }
                    else
                    {
                        string withTableName = $"{NewRowValue}{tableIndex}";
                        b.AppendFormat(", {0} AS (", withTableName);
                        b.AppendLine();
                        b.Append(BuildSqlInsert(p, item, columns.ToString(), values.ToString()));
                        b.AppendLine();
                        b.Append($"RETURNING  * ");
                        b.Append(")");
                    }
                }
                else
                {
                    b.AppendLine();
                    b.Append(BuildSqlInsert(p, item, columns.ToString(), values.ToString()));
                    b.AppendLine(";");
                }

                // Counts every table, including the first, so the second table is named
                // insertresultdata1.
                tableIndex++;
            }

            b.AppendLine();
            // The final select is added only when a WITH chain was built, since insertresultdata
            // exists only then.
            if (!string.IsNullOrWhiteSpace(statement.IdentityColumn))
            {
                b.AppendFormat("{0};", SelectLastInsert);
            }

            return b.ToString();
        }

        /// <summary>
        /// With no columns and no values, the row is inserted with DEFAULT VALUES. For example,
        /// table T in schema s gives INSERT INTO s.T DEFAULT VALUES.
        /// </summary>
        private static string BuildSqlInsert(string schemaName, string table, string columns, string values)
        {
            if (columns.Length == 0 && values.Length == 0)
            {
                return string.Format("INSERT INTO {0}.{1} DEFAULT VALUES", schemaName, table);
            }
            else
            {
                return string.Format("INSERT INTO {0}.{1} ({2}) VALUES ({3})", schemaName, table, columns.ToString(), values.ToString());
            }
        }

        /// <summary>
        /// Gives one INSERT per updated table, followed by an ON CONFLICT clause. The conflict
        /// target is the table's identity columns. The update set comes from the table's non-key
        /// update columns, so a key value that already exists updates the row rather than failing.
        /// </summary>
        protected override string BuildInsertOrUpdateStatement(DDLSchema schema, IDbCommand dbCommand, IParameterManager parameters, UpdateStatement statement)
        {
            StringBuilder b = new StringBuilder();

            foreach (var table in statement.GetUpdatedTables())
            {
                var updateColumns = GetTableUpdateColumns(schema, table, statement);

                // When there is nothing to update, the insert ends with ON CONFLICT DO NOTHING and
                // a semicolon.
                string conflictSql = null;
                if (updateColumns.Count > 0)
                {
                    conflictSql = BuildConflictClause(schema, table, updateColumns, statement.GetIdentityColumns(table), dbCommand, parameters);
                }
                else if (b.Length != 0)
                {
                    // Both branches give the same text, so a table with no non-key update columns
                    // always ignores a conflicting insert.
                    conflictSql = "ON CONFLICT DO NOTHING;";
                }
                else
                {
                    conflictSql = "ON CONFLICT DO NOTHING;";
                }

                // The insert is built after the conflict clause, so the parameters of the SET list
                // are added to the command before those of VALUES.
                string insertPart = BuildInsert(schema, dbCommand, table, parameters, statement.GetInsertColumns(table));

                b.AppendFormat("{0}", insertPart);
                b.AppendLine();
                b.AppendFormat("{0}", conflictSql);
                b.AppendLine();
            }

            return b.ToString();
        }

        /// <summary>
        /// Each table gets an UPDATE built first, then checked for ReplaceReferenced foreign keys
        /// among its changed columns. If any exist, the UPDATE is put into the WITH chain in place
        /// of the marker; otherwise it stands alone with a semicolon.
        /// </summary>
        protected override string BuildUpdateStatement(DDLSchema schema, IDbCommand dbCommand, IParameterManager parameters, UpdateStatement statement)
        {
            StringBuilder b = new StringBuilder();

            foreach (var table in statement.GetUpdatedTables())
            {
                string baseSql = BuildUpdate(
                    schema,
                    table,
                    GetTableUpdateColumns(schema, table, statement),
                    statement.GetIdentityColumns(table),
                    dbCommand,
                    parameters);

                // The base UPDATE is built before the chain, so its parameters are added to the
                // command before those of the chain.
                if (BuildDeleteDependenceContent(schema, dbCommand, parameters, table, statement, out var dependentStatements))
                {
                    b.Append(dependentStatements.Replace(DependentDeletePlaceholder, baseSql));
                }
                else
                {
                    b.Append(baseSql);
                    b.Append(';');
                }
            }

            return b.ToString();
        }

        /// <summary>
        /// Key columns are never assigned; BuildAsignations skips them. The WHERE clause ANDs one
        /// equality per identity column.
        /// </summary>
        private string BuildUpdate(
            DDLSchema schema,
            string tableName,
            ColumnValueCollection columns,
            ColumnValueCollection whereColumns,
            IDbCommand dbCommand,
            IParameterManager parameters)
        {
            return string.Format(
                    "UPDATE {3}.{0} SET {1} WHERE {2}",
                    tableName,
                    BuildAsignations(schema, dbCommand, parameters, columns),
                    BuildLogicalExpression(schema, dbCommand, parameters, whereColumns),
                    schema.Name);
        }

        private string BuildConflictClause(
            DDLSchema schema,
            string tableName,
            ColumnValueCollection columns,
            ColumnValueCollection conflictColumns,
            IDbCommand dbCommand,
            IParameterManager parameters)
        {
            // ON CONFLICT { DO NOTHING | DO UPDATE SET column_name = { expression | DEFAULT } [, …] ::= ON CONFLICT { (column_name ) | (conflictColumns) index_name } [ WHERE expression ]
            string st = "";

            foreach (var child in conflictColumns)
            {
                if (st.Length != 0)
                {
                    st += ", ";
                }

                st += MiscHelpers.GetLastNameSegment(child.ColumnName);
            }

            return string.Format("ON CONFLICT ({0}) DO UPDATE SET {1};", st, BuildAsignations(schema, dbCommand, parameters, columns));
        }

        /// <summary>
        /// Collects the foreign keys whose source column is being updated and whose update rule is
        /// ReplaceReferenced, and returns false without SQL if there are none. Otherwise it builds
        /// a chain: one CTE holds the row before the update, the marker's CTE holds the UPDATE, and
        /// a DELETE follows per collected key.
        /// </summary>
        private bool BuildDeleteDependenceContent(DDLSchema schema, IDbCommand dbCommand, IParameterManager paramCounter, string table, UpdateStatement statement, out string r)
        {
            string schemaName = schema.Name;
            r = string.Empty;

            // Se bifurca si a la tabla le hay una RFI que prescribe eliminación en cascada hacia arriba
            var alp = new List<Tuple<DDLForeignKey, ColumnValue>>();

            // Indexes the foreign keys by source table; the table must have an entry in that
            // lookup.
            var depsTo = schema.GetForeignKeysBySource()[table];

            var columnValues = GetTableUpdateColumns(schema, table, statement);

            foreach (var columnValue in columnValues)
            {
                var dep = depsTo.Find((def) => def.SourceColumn.FullColumnName.Equals(columnValue.ColumnName) && def.UpdateRule.Equals(DDLForeignKey.CascadeType.ReplaceReferenced));

                if (dep != null)
                {
                    alp.Add(new Tuple<DDLForeignKey, ColumnValue>(dep, columnValue));
                }
            }

            if (alp.Count == 0)
            {
                return false;
            }

            var sb = new StringBuilder();

            string cteBase = "orm_Update_data";
            string updateDataCTE = paramCounter.BuildtUniqueName(cteBase);
            sb.AppendFormat("WITH {0} AS (", updateDataCTE);
            sb.AppendLine();
            // All parts of one PostgreSQL WITH statement see the same snapshot, so this SELECT
            // gives the row's values from before the UPDATE in the marker's CTE.
            sb.AppendFormat("SELECT * FROM {0}.{1} WHERE {2}", schemaName, table, BuildLogicalExpression(schema, dbCommand, paramCounter, statement.GetIdentityColumns(table)));
            sb.AppendLine();
            sb.Append("),");

            sb.Append(" u AS (");
            sb.AppendLine();
            sb.Append(DependentDeletePlaceholder);
            sb.AppendLine();
            sb.Append(")");
            foreach (var tuple in alp)
            {
                var fkDef = tuple.Item1;
                var columnVal = tuple.Item2;
                string deleteCTE = paramCounter.BuildtUniqueName(cteBase);
                string parameterName = paramCounter.AddParameter(dbCommand, "newId", columnVal.Value);
                sb.AppendFormat(", {0} AS (", deleteCTE);
                sb.AppendLine();
                // Deletes the target row the old value pointed to, unless it is the new value. If
                // the column changes from 5 to 7, the CTE yields 5, and the DELETE removes target
                // row 5 because 5 differs from 7. Setting it to 5 again deletes nothing.
                sb.AppendFormat("DELETE FROM {0}.{1} WHERE {2} in (SELECT {3} from {4}) AND {2} <> {5} ", schemaName, fkDef.TargetTable.TableName, fkDef.TargetColumn.FullColumnName, fkDef.SourceColumn.ColumnName, updateDataCTE, parameterName);
                sb.AppendLine();
                sb.Append(")");
            }

            sb.AppendLine();
            // The statement returns the row as it was before the update.
            sb.AppendFormat(" SELECT * FROM {0};", updateDataCTE);
            r = sb.ToString();

            return true;
        }

        /// <summary>
        /// Uses the foreign keys of the table with delete rule ReplaceReferenced. The DELETE placed
        /// at the marker returns the deleted rows, and every target row they referenced is deleted
        /// in the same statement. The statement ends by returning the deleted rows.
        /// </summary>
        private bool DeleteDependentRows(DDLSchema schema, IDbCommand dbCommand, IParameterManager paramCounter, string table, UpdateStatement statement, out string r)
        {
            string schemaName = schema.Name;
            r = string.Empty;

            // Se bifurca si a la tabla le hay una RFI que prescribe eliminación en cascada hacia arriba
            var alp = new List<DDLForeignKey>();

            foreach (var fk in schema.GetForeignKeysBySource()[table])
            {
                if (fk.DeleteRule == DDLForeignKey.CascadeType.ReplaceReferenced)
                {
                    alp.Add(fk);
                }
            }

            if (alp.Count == 0)
            {
                return false;
            }

            var sb = new StringBuilder();

            string cteBase = "orm_delete_data";
            string deleteDataCTE = paramCounter.BuildtUniqueName(cteBase);
            sb.AppendFormat("WITH {0} AS (", deleteDataCTE);
            sb.AppendLine();
            sb.Append(DependentDeletePlaceholder);
            sb.AppendLine();
            sb.Append("RETURNING *");
            sb.AppendLine();
            sb.Append(")");

            foreach (var fkDef in alp)
            {
                string deleteCTE = paramCounter.BuildtUniqueName(cteBase);
                sb.AppendFormat(", {0} AS (", deleteCTE);
                sb.AppendLine();
                sb.AppendFormat("DELETE FROM {0}.{1} WHERE {2} in (SELECT {3} from {4}) ", schemaName, fkDef.TargetTable.TableName, fkDef.TargetColumn.FullColumnName, fkDef.SourceColumn.ColumnName, deleteDataCTE);
                sb.AppendLine();
                sb.Append(")");
            }

            sb.AppendFormat(" SELECT * FROM {0};", deleteDataCTE);
            r = sb.ToString();

            return true;
        }

        /// <summary>
        /// Each table in the statement gets a DELETE keyed on its identity columns. The
        /// ReplaceReferenced chain is used when one applies; otherwise the DELETE stands alone with
        /// a semicolon and a line break.
        /// </summary>
        protected override string BuildDeleteStatement(DDLSchema schema, IDbCommand dbCommand, IParameterManager parameters, UpdateStatement statement)
        {
            StringBuilder b = new StringBuilder();
            string schemaName = schema.Name;

            foreach (var table in statement.Tables)
            {
                string baseSql = string.Format(
                    "DELETE FROM {0}.{1} WHERE {2}",
                    schemaName,
                    table,
                    BuildLogicalExpression(schema, dbCommand, parameters, statement.GetIdentityColumns(table)));

                if (DeleteDependentRows(schema, dbCommand, parameters, table, statement, out var dependentStatements))
                {
                    b.Append(dependentStatements.Replace(DependentDeletePlaceholder, baseSql));
                }
                else
                {
                    b.Append(baseSql);
                    b.Append(';');
                    b.AppendLine();
                }
            }

            return b.ToString();
        }

        private string BuildAsignations(DDLSchema schema, IDbCommand dbCommand, IParameterManager paramCounter, ColumnValueCollection columnValues)
        {
            StringBuilder assignments = new StringBuilder();

            foreach (var columnValue in columnValues)
            {
                if (schema.GetColumnDefinition2(columnValue.ColumnName).PrimaryKey)
                {
                    continue;
                }

                if (assignments.Length > 0)
                {
                    assignments.Append(", ");
                }

                string paramName = paramCounter.AddParameter(dbCommand, columnValue);
                assignments.Append(MiscHelpers.GetLastNameSegment(columnValue.ColumnName));
                assignments.Append(" = ");
                assignments.Append(paramName);
            }

            return assignments.ToString();
        }

        /// <summary>
        /// Unlike the other overload, every column is kept, primary keys included. Columns and
        /// parameter names go into two parallel comma-separated lists in the same order.
        /// </summary>
        private void BuildAsignations(DDLSchema schema, IDbCommand dbCommand, IParameterManager paramCounter, string tableName, ColumnValueCollection columnValues, out string columnsSQL, out string valuesSQL)
        {
            StringBuilder columns = new StringBuilder();
            StringBuilder values = new StringBuilder();
            foreach (var columnValue in columnValues)
            {
                string paramName = paramCounter.AddParameter(dbCommand, columnValue);

                if (columns.Length > 0)
                {
                    columns.Append(", ");
                }

                if (values.Length > 0)
                {
                    values.Append(", ");
                }

                columns.Append(MiscHelpers.GetLastNameSegment(columnValue.ColumnName));
                values.Append(paramName);
            }

            columnsSQL = columns.ToString();
            valuesSQL = values.ToString();
        }

        /// <summary>
        /// An empty column collection gives empty lists, and so an INSERT with DEFAULT VALUES.
        /// </summary>
        private string BuildInsert(DDLSchema schema, IDbCommand dbCommand, string tableName, IParameterManager paramCounter, ColumnValueCollection columnValues)
        {
            BuildAsignations(schema, dbCommand, paramCounter, tableName, columnValues, out var columnsSql, out var valuesSql);

            return BuildSqlInsert(schema.Name, tableName, columnsSql, valuesSql);
        }

        private string BuildLogicalExpression(DDLSchema schema, IDbCommand dbCommand, IParameterManager paramCounter, ColumnValueCollection identityColumns)
        {
            StringBuilder resultExpression = new StringBuilder();

            foreach (var item in identityColumns)
            {
                string paramName = paramCounter.AddParameter(dbCommand, item);

                if (resultExpression.Length > 0)
                {
                    resultExpression.Append(" AND ");
                }

                resultExpression.Append(MiscHelpers.GetLastNameSegment(item.ColumnName));
                resultExpression.Append(" = ");
                resultExpression.Append(paramName);
            }

            return resultExpression.ToString();
        }

        /// <summary>
        /// Keeps only the update columns whose table name equals tableName by string Equals, and
        /// drops primary key columns, so keys are never part of a SET list.
        /// </summary>
        private static ColumnValueCollection GetTableUpdateColumns(DDLSchema schema, string tableName, UpdateStatement statement)
        {
            ColumnValueCollection r = new ColumnValueCollection();
            var updateCols = statement.UpdateColumns;

            foreach (var columnValue in updateCols)
            {
                bool isTable = columnValue.TableName.Equals(tableName);
                if (!isTable || schema.GetColumnDefinition2(columnValue.ColumnName).PrimaryKey)
                {
                    continue;
                }

                r.AddColumnValue(columnValue);
            }

            return r;
        }

        /// <summary>
        /// The clauses come in a fixed order: SELECT list, FROM list, joins, WHERE, GROUP BY, ORDER
        /// BY, LIMIT. Several tables in Tables are joined by commas. For one column t.Id with alias
        /// c0, table T, schema s and MaxResults 10, the text is SELECT t.Id AS c0 FROM s.T  LIMIT
        /// 10.
        /// </summary>
        internal static string BuildSelectQuery(DDLSchema schema, SelectQuery selectExpression, IDbCommand dbCommand, IParameterManager paramCounter)
        {
            StringBuilder columnList = new StringBuilder();
            foreach (var column in selectExpression.Columns)
            {
                if (columnList.Length > 0)
                {
                    columnList.Append(", ");
                }

                var colInfo = schema.GetColumnDefinition2(column.Name);
                // A row-version column is read as field n of its composite value and cast to the
                // SQL type of the column, so readers get a plain value.
                if (colInfo != null && colInfo.ColumnType.IsRowVersion)
                {
                    columnList.AppendFormat("CAST(({0}).n AS {1})", column.Name, GetSqlTypeName(colInfo.ColumnType));
                }
                else
                {
                    columnList.Append(column.Name);
                }

                columnList.Append(" AS ");
                columnList.Append(column.Alias);
            }

            StringBuilder tableList = new StringBuilder();
            foreach (string table in selectExpression.Tables)
            {
                if (tableList.Length > 0)
                {
                    tableList.Append(", ");
                }

                tableList.AppendFormat("{0}.{1}", schema.Name, table);
            }

            StringBuilder completeCommand = new StringBuilder();
            completeCommand.Append("SELECT ");
            completeCommand.Append(columnList);
            completeCommand.Append(" FROM ");
            // Every table in the list already carries the schema prefix.
            completeCommand.AppendFormat("{0} ", tableList);

            foreach (JoinParameters join in selectExpression.Joins)
            {
                // A join type with no case here appends no keyword at all.
                switch (join.JoinType)
                {
                    case JoinType.Inner:
                        completeCommand.Append(" JOIN ");
                        break;
                    case JoinType.LeftOuter:
                        completeCommand.Append(" LEFT OUTER JOIN ");
                        break;
                    case JoinType.RightOuter:
                        completeCommand.Append(" RIGHT OUTER JOIN ");
                        break;
                    case JoinType.Full:
                        completeCommand.Append(" FULL OUTER JOIN ");
                        break;
                }

                completeCommand.AppendFormat("{0}.{1} ", schema.Name, join.TableTo);
                if (join.Alias != null)
                {
                    completeCommand.AppendFormat(" AS {0}", join.Alias);
                }

                completeCommand.Append(" ON ");
                completeCommand.AppendFormat("( {0} )", GetControlExpressionForCommandText(schema, dbCommand, paramCounter, join.OnExpression));
            }

            if (selectExpression.FilterExpression != null)
            {
                completeCommand.Append(" WHERE ");
                completeCommand.Append(GetControlExpressionForCommandText(schema, dbCommand, paramCounter, selectExpression.FilterExpression));
            }

            if (selectExpression.GroupBy != null && selectExpression.GroupBy.Count > 0)
            {
                completeCommand.Append(" GROUP BY ");
                // Grouping entries are joined as given, with no schema prefix or parameters.
                completeCommand.Append(string.Join(", ", selectExpression.GroupBy));
            }

            if (selectExpression.SortExpression != null && !selectExpression.SortExpression.IsEmpty())
            {
                completeCommand.Append(" ORDER BY ");
                completeCommand.Append(GetControlExpressionForCommandText(dbCommand, paramCounter, selectExpression.SortExpression));
            }

            // Zero or a negative value adds no LIMIT, which returns all rows.
            if (selectExpression.MaxResults > 0)
            {
                completeCommand.AppendFormat(" LIMIT {0} ", selectExpression.MaxResults);
            }

            return completeCommand.ToString();
        }

        /// <summary>
        /// The filter tree is visited by a transformer that shares the schema, the parameter
        /// manager and the command. Any literal it turns into a parameter is therefore added to the
        /// same command as the rest of the query.
        /// </summary>
        private static string GetControlExpressionForCommandText(DDLSchema schema, IDbCommand dbCommand, IParameterManager paramCounter, ORM.Criteria.FilterExpression exp)
        {
            PostgreSQLWhereClauseTransformer transformer = new PostgreSQLWhereClauseTransformer(schema, paramCounter, SharedParametersManager, dbCommand);
            return (string)exp.Accept(transformer);
        }

        /// <summary>
        /// Each sort criterion is visited by the transformer and joined with commas. Results that
        /// are not strings are not appended.
        /// </summary>
        private static string GetControlExpressionForCommandText(IDbCommand dbCommand, IParameterManager paramCounter, ORM.Criteria.SortExpression exp)
        {
            PostgreSQLOrderByTransformer transformer = new PostgreSQLOrderByTransformer();

            StringBuilder orderBySentence = new StringBuilder();

            foreach (var child in exp.SortCriteria)
            {
                if (orderBySentence.Length > 0)
                {
                    orderBySentence.Append(", ");
                }

                string subExpr = child.Accept(transformer) as string;

                if (subExpr != null)
                {
                    orderBySentence.Append(subExpr);
                }
            }

            return orderBySentence.ToString();
        }

        /// <summary>
        /// Gives a new manager for each call, bound to this driver and the given connection.
        /// </summary>
        protected override IParameterManager GetParameterManager(DDLSchema schema, IDbConnection dbConnection)
        {
            return new ParameterManager(schema, this, dbConnection);
        }
    }
}
