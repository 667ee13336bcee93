/*
 * Builds unexecuted, parameterized IDbCommand objects that read PostgreSQL catalog metadata for
 * one schema: tables, columns, primary keys, foreign keys, triggers, indexes and user-defined
 * types. It also converts foreign-key rule text to and from DDLForeignKey.CascadeType. Each
 * Get...Command creates a command on the supplied connection, sets the SQL text and binds each
 * name through AddParameter, so the caller must open the connection, execute the command and
 * dispose it. Schema, table and index names pass through LOWER() on the server, so "Sales" and
 * "sales" both match a catalog name stored as "sales". No state is kept between calls.
 */
namespace App.Persistence
{
    using System;
    using System.Data;
    using System.Linq;
    using IXLAVO.ORM.DDL;
    using System.Text;

	internal static class PostgresSchemaCommands
	{
		/// <summary>
		/// The GetTablesCommand PostgreSQL
		/// </summary>
		/// <param name="dbConnection">The dbConnection<see cref="IDbConnection"/></param>
		/// <param name="schemaName">The schemaName<see cref="String"/></param>
		/// <returns>The <see cref="IDbCommand"/></returns>
		public static IDbCommand GetTablesCommand(IDbConnection dbConnection, String schemaName)
		{
			// Selects every column of INFORMATION_SCHEMA.TABLES for the schema, so views appear
			// alongside base tables and callers tell them apart by TABLE_TYPE.
			string sqlCommand = "SELECT * FROM INFORMATION_SCHEMA.TABLES WHERE table_schema = LOWER(@schemaName)";
			var cmd = dbConnection.CreateCommand();
			cmd.CommandText = sqlCommand;
			// The name bound here must match the placeholder in the SQL text exactly, including
			// the @ prefix, or the command runs with an unbound parameter.
			AddParameter(cmd, "@schemaName", schemaName);
			return cmd;
		}

		/// <summary>
		/// The GetColumnsCommand PostgreSQL
		/// </summary>
		/// <param name="dbConnection">The dbConnection<see cref="IDbConnection"/></param>
		/// <param name="schemaName">The schemaName<see cref="String"/></param>
		/// <returns>The <see cref="IDbCommand"/></returns>
		public static IDbCommand GetColumnsCommand(IDbConnection dbConnection, String schemaName)
		{
			// IsIdentity is "(CONSTRAINT_TYPE = 'PRIMARY KEY') IS FALSE". This makes it true only
			// for a column in some non-primary-key constraint. It is false for a primary-key
			// column, and also false for a column with no constraint, because NULL = 'PRIMARY KEY'
			// yields NULL and NULL IS FALSE is false. A column in two constraints yields two rows,
			// ordered by constraint name after table and ordinal position. IsPartition is NULL
			// when no pg_class row has the same table name.
			string sqlCommand = @"SELECT t.TABLE_TYPE, c.*, (sc.CONSTRAINT_TYPE = 'PRIMARY KEY') IS FALSE as IsIdentity, cc.relispartition as IsPartition
                            FROM INFORMATION_SCHEMA.COLUMNS c 
                            join INFORMATION_SCHEMA.TABLES t on t.TABLE_NAME = c.TABLE_NAME  AND c.TABLE_SCHEMA = LOWER(@schemaName)
                            left join INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE st ON c.COLUMN_NAME = st.COLUMN_NAME AND c.TABLE_NAME = st.TABLE_NAME
                            left join INFORMATION_SCHEMA.TABLE_CONSTRAINTS sc ON c.TABLE_NAME = sc.TABLE_NAME and sc.CONSTRAINT_NAME = st.CONSTRAINT_NAME
                            left join PG_CATALOG.PG_CLASS cc ON c.TABLE_NAME = cc.RELNAME 
                            ORDER BY t.TABLE_NAME, c.ORDINAL_POSITION, sc.CONSTRAINT_NAME";
			var cmd = dbConnection.CreateCommand();
			cmd.CommandText = sqlCommand;
			AddParameter(cmd, "@schemaName", schemaName);
			return cmd;
		}

		/// <summary>
		/// The GetTableColumnsCommand PostgreSQL
		/// </summary>
		/// <param name="dbConnection">The dbConnection<see cref="IDbConnection"/></param>
		/// <param name="schemaName">The schemaName<see cref="String"/></param>
		/// <param name="tableName">The tableName<see cref="String"/></param>
		/// <returns>The <see cref="IDbCommand"/></returns>
		public static IDbCommand GetTableColumnsCommand(IDbConnection dbConnection, String schemaName, String tableName)
		{
			// Produces TABLE_TYPE plus all INFORMATION_SCHEMA.COLUMNS fields for a single table,
			// ordered by ORDINAL_POSITION so columns come back in declaration order.
			StringBuilder stringCmd = new StringBuilder();
			stringCmd.AppendLine("SELECT t.TABLE_TYPE, c.* FROM INFORMATION_SCHEMA.COLUMNS c join INFORMATION_SCHEMA.TABLES t on t.TABLE_NAME = c.TABLE_NAME");
			// Append followed by AppendLine("") ends the WHERE line, keeping ORDER BY on its own
			// line and separated from the condition by whitespace.
			stringCmd.Append("    WHERE t.TABLE_NAME = LOWER(@tableName) AND t.table_schema = LOWER(@schemaName)");
			stringCmd.AppendLine("");
			stringCmd.AppendLine("    ORDER BY TABLE_NAME, ORDINAL_POSITION");
			string sqlCommand = stringCmd.ToString();
			var cmd = dbConnection.CreateCommand();
			cmd.CommandText = sqlCommand;
			AddParameter(cmd, "@tableName", tableName);
			AddParameter(cmd, "@schemaName", schemaName);
			return cmd;
		}

		/// <summary>
		/// The GetPrimaryKeysCommand PostgreSQL
		/// </summary>
		/// <param name="dbConnection">The dbConnection<see cref="IDbConnection"/></param>
		/// <param name="schemaName">The schemaName<see cref="String"/></param>
		/// <returns>The <see cref="IDbCommand"/></returns>
		public static IDbCommand GetPrimaryKeysCommand(IDbConnection dbConnection, String schemaName)
		{
			// Returns one row per key column of each primary-key constraint, so a composite key on
			// (a, b) yields two rows with the same CONSTRAINT_NAME. Ordering is by table name
			// only, so the order of key columns within one constraint is not set by this query.
			string sqlCommand = @"SELECT TableConstraints.CONSTRAINT_NAME, TableConstraints.TABLE_NAME, KeyColumnUsage.COLUMN_NAME
                                    FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS as TableConstraints
                                    JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE as KeyColumnUsage
                                    ON KeyColumnUsage.CONSTRAINT_NAME = TableConstraints.CONSTRAINT_NAME
                              WHERE TableConstraints.CONSTRAINT_TYPE = 'PRIMARY KEY' AND TableConstraints.CONSTRAINT_SCHEMA = LOWER(@schemaName)
                              ORDER BY TABLE_NAME";
			var cmd = dbConnection.CreateCommand();
			cmd.CommandText = sqlCommand;
			AddParameter(cmd, "@schemaName", schemaName);
			return cmd;
		}

		/// <summary>
		/// The GetForeignKeysCommand
		/// </summary>
		/// <param name="dbConnection">The dbConnection<see cref="IDbConnection"/></param>
		/// <param name="tableSchema">The tableSchema<see cref="String"/></param>
		/// <returns>The <see cref="IDbCommand"/></returns>
		public static IDbCommand GetForeignKeysCommand(IDbConnection dbConnection, String tableSchema)
		{
			// Pairs each referencing column with its referenced column by matching
			// KeyUsageTarget.ORDINAL_POSITION to KeyUsageFK.POSITION_IN_UNIQUE_CONSTRAINT. For
			// example, a foreign key (x, y) referencing (a, b) yields the two rows x→a and y→b.
			// DELETE_RULE and UPDATE_RULE come back as text such as "CASCADE" and are meant for
			// ParseCascadeRule.
			StringBuilder stringCmd = new StringBuilder();
			stringCmd.AppendLine("SELECT KeyUsageFK.CONSTRAINT_NAME, KeyUsageFK.TABLE_NAME AS SOURCE_TABLE, KeyUsageFK.COLUMN_NAME AS SOURCE_COLUMN, KeyUsageTarget.TABLE_NAME AS TARGET_TABLE,");
			stringCmd.AppendLine("       KeyUsageTarget.COLUMN_NAME AS TARGET_COLUMN, RefConstraints.DELETE_RULE AS DELETE_RULE, RefConstraints.UPDATE_RULE AS UPDATE_RULE");
			stringCmd.AppendLine("FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS  as COL_CONSTRAINTS");
			stringCmd.AppendLine("JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS KeyUsageFK");
			stringCmd.AppendLine("      ON KeyUsageFK.CONSTRAINT_NAME = COL_CONSTRAINTS.CONSTRAINT_NAME");
			stringCmd.AppendLine("JOIN INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS AS RefConstraints");
			stringCmd.AppendLine("      ON RefConstraints.CONSTRAINT_NAME = COL_CONSTRAINTS.CONSTRAINT_NAME");
			stringCmd.AppendLine("JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS KeyUsageTarget");
			stringCmd.AppendLine("   ON KeyUsageTarget.CONSTRAINT_NAME = RefConstraints.UNIQUE_CONSTRAINT_NAME");
			stringCmd.AppendLine("   AND KeyUsageTarget.ORDINAL_POSITION = KeyUsageFK.POSITION_IN_UNIQUE_CONSTRAINT");
			// The schema filter applies to the constraint's schema; TARGET_TABLE may still name a
			// table in another schema.
			stringCmd.Append("WHERE COL_CONSTRAINTS.CONSTRAINT_TYPE = 'FOREIGN KEY' AND COL_CONSTRAINTS.constraint_schema = LOWER(@tableSchema)");
			stringCmd.AppendLine("");
			string sqlCommand = stringCmd.ToString();
			var cmd = dbConnection.CreateCommand();
			cmd.CommandText = sqlCommand;
			AddParameter(cmd, "@tableSchema", tableSchema);
			return cmd;
		}

		/// <summary>
		/// The GetTriggersCommand
		/// </summary>
		/// <param name="dbConnection">The dbConnection<see cref="IDbConnection"/></param>
		/// <param name="tableSchema">The tableSchema<see cref="String"/></param>
		/// <returns>The <see cref="IDbCommand"/></returns>
		public static IDbCommand GetTriggersCommand(IDbConnection dbConnection, String tableSchema)
		{
			// Lists trigger names with the table they are attached to. INFORMATION_SCHEMA.TRIGGERS
			// holds one row per triggering event, so a trigger fired on INSERT and UPDATE appears
			// twice.
			StringBuilder stringCmd = new StringBuilder();
			stringCmd.AppendLine("SELECT t.TABLE_NAME as TableName, tr.trigger_name as TriggerName ");
			stringCmd.AppendLine("FROM information_schema.triggers tr INNER JOIN information_schema.tables t ");
			stringCmd.AppendLine("    ON tr.event_object_table = t.table_name");
			stringCmd.Append("WHERE t.table_schema = LOWER(@tableSchema)");
			stringCmd.AppendLine("");
			string sqlCommand = stringCmd.ToString();
			var cmd = dbConnection.CreateCommand();
			cmd.CommandText = sqlCommand;
			AddParameter(cmd, "@tableSchema", tableSchema);
			return cmd;
		}

		/// <summary>
		/// Defines the NO_ACTION
		/// </summary>
		internal const String NO_ACTION = "NO ACTION";

		/// <summary>
		/// Defines the CASCADE
		/// </summary>
		internal const String CASCADE = "CASCADE";

		/// <summary>
		/// Defines the SET_NULL
		/// </summary>
		internal const String SET_NULL = "SET NULL";

		/// <summary>
		/// Defines the SET_DEFAULT
		/// </summary>
		internal const String SET_DEFAULT = "SET DEFAULT";

		/// <summary>
		/// The ParseCascadeRule
		/// </summary>
		/// <param name="value">The value<see cref="String"/></param>
		/// <returns>The <see cref="DDLForeignKey.CascadeType"/></returns>
		internal static DDLForeignKey.CascadeType ParseCascadeRule(String value)
		{
			// A missing rule is treated the same as "NO ACTION".
			if (value == null)
				return DDLForeignKey.CascadeType.None;

			// Upper-casing lets "cascade" and "CASCADE" both match the upper-case constants; for
			// example, "set null" becomes "SET NULL" and maps to NullValue. Text not among the
			// four constants, such as "RESTRICT", falls to the default branch and becomes None.
			switch (value.ToUpperInvariant())
			{
				case NO_ACTION:
					return DDLForeignKey.CascadeType.None;

				case CASCADE:
					return DDLForeignKey.CascadeType.Cascade;

				case SET_NULL:
					return DDLForeignKey.CascadeType.NullValue;

				case SET_DEFAULT:
					return DDLForeignKey.CascadeType.SetDefault;

				default:
					return DDLForeignKey.CascadeType.None;
			}
		}

		/// <summary>
		/// The FormatCascadeRule
		/// </summary>
		/// <param name="value">The value<see cref="DDLForeignKey.CascadeType"/></param>
		/// <returns>The <see cref="Object"/></returns>
		internal static Object FormatCascadeRule(DDLForeignKey.CascadeType value)
		{
			// Inverse of ParseCascadeRule for the four known values, so
			// FormatCascadeRule(ParseCascadeRule("set default")) returns "SET DEFAULT". The return
			// type is Object, but every path returns one of the string constants.
			switch (value)
			{
				case DDLForeignKey.CascadeType.None:
					return PostgresSchemaCommands.NO_ACTION;

				case DDLForeignKey.CascadeType.Cascade:
					return PostgresSchemaCommands.CASCADE;

				case DDLForeignKey.CascadeType.NullValue:
					return PostgresSchemaCommands.SET_NULL;

				case DDLForeignKey.CascadeType.SetDefault:
					return PostgresSchemaCommands.SET_DEFAULT;
			}

			// Reached only for an enum value outside the four cases, for example an integer cast
			// to CascadeType; such values are written as "NO ACTION".
			return PostgresSchemaCommands.NO_ACTION;
		}

		/// <summary>
		/// The GetTableIndexesCommand PostgreSQL
		/// </summary>
		/// <param name="dbConnection">The dbConnection<see cref="IDbConnection"/></param>
		/// <param name="schemaName">The schemaName<see cref="String"/></param>
		/// <param name="tableName">The tableName<see cref="String"/></param>
		/// <param name="indexName">The indexName<see cref="String"/></param>
		/// <returns>The <see cref="IDbCommand"/></returns>
		public static IDbCommand GetTableIndexesCommand(IDbConnection dbConnection, String schemaName, String tableName, String indexName)
		{
			StringBuilder stringCmd = new StringBuilder();
			// The inner subquery unnests indkey, so an index on (a, b) produces one row per
			// column, with k holding the column's attribute number. _pg_index_position turns that
			// number into the column's position within the index, which becomes ID and the ORDER
			// BY key. Descending reads only indoption[0], the first index column's option bit, so
			// every row of one index carries the same value. IsIncluded is always false.
			stringCmd.AppendLine("SELECT INFORMATION_SCHEMA._pg_index_position(t.oid, k) AS ID, a.attname AS Name, c.relpersistence = 'P' AS IsComputed, ");
			stringCmd.AppendLine("CASE i.indoption[0] & 1 ");
			stringCmd.AppendLine("   WHEN 1 THEN true  ");
			stringCmd.AppendLine("   ELSE false ");
			stringCmd.AppendLine("END AS Descending,");
			stringCmd.AppendLine("false AS IsIncluded,");
			stringCmd.AppendLine("t.relname AS IndexName, c.relname AS TABLE_NAME, n.nspname AS SchemaName, i.indisunique AS IsUnique");
			stringCmd.AppendLine("FROM (SELECT i.indexrelid, i.indrelid, i.indoption, ");
			stringCmd.AppendLine("            i.indisunique, i.indisclustered, i.indpred,");
			stringCmd.AppendLine("            i.indexprs, i.indisprimary, i.indnatts,");
			stringCmd.AppendLine("            unnest(i.indkey) as k");
			stringCmd.AppendLine("        FROM pg_catalog.pg_index i) i");
			stringCmd.AppendLine("JOIN  pg_catalog.pg_class c  ON (c.oid = i.indrelid)");
			stringCmd.AppendLine("JOIN pg_catalog.pg_namespace n ON n.oid = c.relnamespace");
			stringCmd.AppendLine("JOIN pg_catalog.pg_class t ON (t.oid = i.indexrelid)");
			stringCmd.AppendLine("JOIN pg_catalog.pg_attribute a on (a.attrelid = c.oid AND a.attnum = i.k)");
			// Clustered and primary-key indexes are excluded; the schema, table and index names
			// are all compared in lower case.
			stringCmd.Append("WHERE n.nspname = lower(@schemaName) AND NOT i.indisclustered AND NOT i.indisprimary AND c.relname = lower(@tableName)");
			stringCmd.AppendLine("");
			stringCmd.Append("AND t.relname = lower(@indexName)");
			stringCmd.AppendLine("");
			stringCmd.AppendLine("ORDER BY ID");
			string sqlCommand = stringCmd.ToString();
			var cmd = dbConnection.CreateCommand();
			cmd.CommandText = sqlCommand;
			// All three names are required to narrow the result to one index; a null value binds
			// as DBNull, so LOWER(NULL) matches nothing and the query returns no rows.
			AddParameter(cmd, "@schemaName", schemaName);
			AddParameter(cmd, "@tableName", tableName);
			AddParameter(cmd, "@indexName", indexName);
			return cmd;
		}

		/// <summary>
		/// The GetSchemaIndexesCommand
		/// </summary>
		/// <param name="dbConnection">The dbConnection<see cref="IDbConnection"/></param>
		/// <param name="schemaName">The schemaName<see cref="String"/></param>
		/// <returns>The <see cref="IDbCommand"/></returns>
		public static IDbCommand GetSchemaIndexesCommand(IDbConnection dbConnection, String schemaName)
		{
			StringBuilder stringCmd = new StringBuilder();
			// Returns one row per index in the schema with its table name and uniqueness flag.
			// Clustered and primary-key indexes are skipped, and so are indexes whose table is a
			// partition (relispartition), which leaves the indexes declared on partitioned
			// parents.
			stringCmd.AppendLine("SELECT t.relname as TableName, c.relname AS IndexName, i.indisunique AS IsUnique ");
			stringCmd.AppendLine("FROM pg_catalog.pg_class c ");
			stringCmd.AppendLine("    JOIN pg_catalog.pg_index i ON c.oid = i.indexrelid");
			stringCmd.AppendLine("    JOIN pg_catalog.pg_namespace n ON n.oid = c.relnamespace ");
			stringCmd.AppendLine("    JOIN pg_catalog.pg_class t ON t.oid = i.indrelid");
			stringCmd.Append("WHERE n.nspname = LOWER(@schemaName) AND NOT i.indisclustered AND NOT i.indisprimary and t.relispartition = false ");
			stringCmd.AppendLine("");
			string sqlCommand = stringCmd.ToString();
			var cmd = dbConnection.CreateCommand();
			cmd.CommandText = sqlCommand;
			AddParameter(cmd, "@schemaName", schemaName);
			return cmd;
		}

		/// <summary>
		/// The GetTableForeignKeysCommand
		/// </summary>
		/// <param name="dbConnection">The dbConnection<see cref="IDbConnection"/></param>
		/// <param name="tableSchema">The tableSchema<see cref="String"/></param>
		/// <param name="tableName">The tableName<see cref="String"/></param>
		/// <returns>The <see cref="IDbCommand"/></returns>
		public static IDbCommand GetTableForeignKeysCommand(IDbConnection dbConnection, String tableSchema, String tableName)
		{
			StringBuilder stringCmd = new StringBuilder();
			// Unlike GetForeignKeysCommand, this query has no position match between source and
			// target columns and no rule columns. For a single-column key it yields one row. For a
			// two-column key it yields every source/target combination, four rows in all.
			stringCmd.AppendLine("SELECT KeyUsageFK.CONSTRAINT_NAME, KeyUsageFK.TABLE_NAME AS SOURCE_TABLE, KeyUsageFK.COLUMN_NAME AS SOURCE_COLUMN, KeyUsageTarget.TABLE_NAME AS TARGET_TABLE,");
			stringCmd.AppendLine("       KeyUsageTarget.COLUMN_NAME AS TARGET_COLUMN");
			stringCmd.AppendLine("FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS  as COL_CONSTRAINTS");
			stringCmd.AppendLine("JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS KeyUsageFK");
			stringCmd.AppendLine("      ON KeyUsageFK.CONSTRAINT_NAME = COL_CONSTRAINTS.CONSTRAINT_NAME");
			stringCmd.AppendLine("JOIN INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS AS RefConstraints");
			stringCmd.AppendLine("      ON RefConstraints.CONSTRAINT_NAME = COL_CONSTRAINTS.CONSTRAINT_NAME");
			stringCmd.AppendLine("JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS KeyUsageTarget");
			stringCmd.AppendLine("   ON KeyUsageTarget.CONSTRAINT_NAME = RefConstraints.UNIQUE_CONSTRAINT_NAME");
			// Both the schema and the table name of the referencing side are filtered in lower
			// case.
			stringCmd.Append("WHERE COL_CONSTRAINTS.CONSTRAINT_TYPE = 'FOREIGN KEY' AND COL_CONSTRAINTS.constraint_schema = LOWER(@tableSchema) AND COL_CONSTRAINTS.TABLE_NAME = LOWER(@tableName)");
			stringCmd.AppendLine("");
			string sqlCommand = stringCmd.ToString();
			var cmd = dbConnection.CreateCommand();
			cmd.CommandText = sqlCommand;
			AddParameter(cmd, "@tableSchema", tableSchema);
			AddParameter(cmd, "@tableName", tableName);
			return cmd;
		}

		/// <summary>
		/// The GetUserDefinedTypesCommand PostgreSQL
		/// </summary>
		/// <param name="dbConnection">The dbConnection<see cref="IDbConnection"/></param>
		/// <param name="schemaName">The schemaName<see cref="String"/></param>
		/// <returns>The <see cref="IDbCommand"/></returns>
		public static IDbCommand GetUserDefinedTypesCommand(IDbConnection dbConnection, string schemaName)
		{
			// Returns every INFORMATION_SCHEMA.USER_DEFINED_TYPES field for types defined in the
			// schema.
			string sqlCommand = "SELECT * FROM information_schema.user_defined_types where user_defined_type_schema = lower(@schemaName)";
			var cmd = dbConnection.CreateCommand();
			cmd.CommandText = sqlCommand;
			AddParameter(cmd, "@schemaName", schemaName);
			return cmd;
		}

		/// <summary>
		/// Adds a text parameter to the command
		/// </summary>
		/// <param name="cmd">The cmd<see cref="IDbCommand"/></param>
		/// <param name="name">The name<see cref="String"/></param>
		/// <param name="value">The value<see cref="String"/></param>
		private static void AddParameter(IDbCommand cmd, String name, String value)
		{
			// Every value is bound as DbType.String. A null value is replaced with DBNull.Value
			// before it is added, so the server receives SQL NULL. For example, with a null
			// schemaName, LOWER(NULL) compares as unknown and the command returns an empty result
			// instead of failing.
			IDbDataParameter parameter = cmd.CreateParameter();
			parameter.ParameterName = name;
			parameter.DbType = DbType.String;
			parameter.Value = (Object)value ?? DBNull.Value;
			cmd.Parameters.Add(parameter);
		}
	}
}
