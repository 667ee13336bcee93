/*
 * Builds ADO.NET commands that read SQL Server catalog metadata: tables, columns, primary and
 * foreign keys, triggers, indexes with their columns, and user-defined types. It also converts
 * referential-action text to and from DDLForeignKey.CascadeType. Each factory only creates a
 * command on the given connection and sets its text and any parameters; it never runs it, so the
 * caller executes and disposes it. The SQL mixes INFORMATION_SCHEMA views with SQL Server's sys
 * catalog views, so it relies on SQL Server. The class keeps no state, so the methods can be
 * called in any order.
 */
using System;
using IXLAVO.ORM.DDL;

namespace App.Persistence
{
    internal static class SchemaQueries
    {
        public static System.Data.IDbCommand GetTablesCommand(System.Data.IDbConnection connection)
        {
            var cmd = connection.CreateCommand();
            // The query has no filter, so it returns every table and view the connection can see,
            // across all schemas. TABLE_TYPE tells base tables apart from views.
            cmd.CommandText = "SELECT * FROM INFORMATION_SCHEMA.TABLES";

            return cmd;
        }
        public static System.Data.IDbCommand GetColumnsCommand(System.Data.IDbConnection connection)
        {
            var cmd = connection.CreateCommand();
            // The join to TABLES adds TABLE_TYPE to each column row. The left joins to sys.tables
            // and sys.columns supply the identity flag and the default definition. A view's
            // columns have no sys.tables match, so isnull turns the missing flag into 0 and
            // DefaultValue comes back NULL. Rows are ordered by table and then by column position,
            // so all of one table's columns arrive together and in declared order.
            cmd.CommandText = "SELECT t.TABLE_TYPE, c.*, isnull(sc.is_identity, 0) as IsIdentity, object_definition(default_object_id) as DefaultValue\r\n"
                + "                            FROM INFORMATION_SCHEMA.COLUMNS c \r\n" 
				+ "                            join INFORMATION_SCHEMA.TABLES t on t.TABLE_NAME = c.TABLE_NAME \r\n" 
				+ "                            left join sys.tables st ON c.TABLE_NAME = st.name\r\n"
				+ "                            left join sys.columns sc ON c.COLUMN_NAME = sc.name and sc.object_id = st.object_id\r\n"
                + "                            ORDER BY TABLE_NAME, ORDINAL_POSITION\r\n"
                + "                            ";

            return cmd;
        }

        public static System.Data.IDbCommand GetColumnsForTableCommand(System.Data.IDbConnection connection, string tableName)
        {
            var cmd = connection.CreateCommand();
            // This returns the same base columns as GetColumnsCommand for one table, without
            // IsIdentity or DefaultValue. The name is bound through @tableName, so it is sent as a
            // value and never spliced into the SQL text.
            cmd.CommandText = "SELECT t.TABLE_TYPE, c.* FROM INFORMATION_SCHEMA.COLUMNS c join INFORMATION_SCHEMA.TABLES t on t.TABLE_NAME = c.TABLE_NAME WHERE t.TABLE_NAME = @tableName ORDER BY TABLE_NAME, ORDINAL_POSITION";

            // The provider-neutral CreateParameter is used so the method works through IDbCommand
            // alone. The "@tableName" name must match the placeholder in the SQL text.
            var param = cmd.CreateParameter();
            param.ParameterName = "@tableName";
            param.Value = tableName;
            cmd.Parameters.Add(param);

            return cmd;
        }

        public static System.Data.IDbCommand GetPrimaryKeysCommand(System.Data.IDbConnection connection)
        {
            var cmd = connection.CreateCommand();
            // The query returns one row per key column, so a composite primary key gives several
            // rows with the same CONSTRAINT_NAME. For example, a key on (OrderId, LineNo) yields
            // two rows. Ordering by TABLE_NAME keeps each table's rows next to each other.
            cmd.CommandText = "SELECT TableConstraints.CONSTRAINT_NAME, TableConstraints.TABLE_NAME, KeyColumnUsage.COLUMN_NAME, TableConstraints.CONSTRAINT_SCHEMA\r\n"
                            + "                                    FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS as TableConstraints\r\n"
                            + "                                    JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE as KeyColumnUsage\r\n"
                            + "                                    ON KeyColumnUsage.CONSTRAINT_NAME = TableConstraints.CONSTRAINT_NAME\r\n"
                            + "                              WHERE TableConstraints.CONSTRAINT_TYPE = 'PRIMARY KEY'\r\n"
                            + "                              ORDER BY TABLE_NAME";

            return cmd;
        }

        public static System.Data.IDbCommand GetForeignKeysCommand(System.Data.IDbConnection connection)
        {
            var cmd = connection.CreateCommand();

            // The query returns one row per column pair. KeyUsageTarget is reached through
            // UNIQUE_CONSTRAINT_NAME, which names the referenced key. The ORDINAL_POSITION match
            // pairs the n-th source column with the n-th target column. For example, a key (A,B)
            // referencing (X,Y) yields exactly A→X and B→Y, not all four combinations. DELETE_RULE
            // and UPDATE_RULE come back as text that ParseCascadeType can read.
            cmd.CommandText = "SELECT KeyUsageFK.CONSTRAINT_NAME, TC.CONSTRAINT_SCHEMA,\r\n" +

                              "                   TC.TABLE_SCHEMA AS SRC_SCHEMA,\r\n" +

                              "                   KeyUsageTarget.TABLE_SCHEMA AS TARGET_SCHEMA,\r\n" +

                              "                   KeyUsageFK.TABLE_NAME AS SOURCE_TABLE,\r\n" +

                              "                   KeyUsageFK.COLUMN_NAME AS SOURCE_COLUMN,\r\n" +

                              "                   KeyUsageTarget.TABLE_NAME AS TARGET_TABLE,\r\n" +

                              "                   KeyUsageTarget.COLUMN_NAME AS TARGET_COLUMN,\r\n" +

                              "                   RefConstraints.DELETE_RULE AS DELETE_RULE,\r\n" +

                              "                   RefConstraints.UPDATE_RULE AS UPDATE_RULE\r\n" +

                              "            FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS TC\r\n\r\n" +

                              "            JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS KeyUsageFK\r\n" +

                              "            ON KeyUsageFK.CONSTRAINT_NAME = TC.CONSTRAINT_NAME\r\n\r\n" +

                              "            JOIN INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS AS RefConstraints\r\n" +

                              "            ON RefConstraints.CONSTRAINT_NAME = TC.CONSTRAINT_NAME\r\n\r\n" +

                              "            JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS KeyUsageTarget\r\n" +

                              "            ON KeyUsageTarget.CONSTRAINT_NAME = RefConstraints.UNIQUE_CONSTRAINT_NAME\r\n" +

                              "            AND KeyUsageTarget.ORDINAL_POSITION = KeyUsageFK.ORDINAL_POSITION\r\n\r\n" +

                              "            WHERE TC.CONSTRAINT_TYPE = 'FOREIGN KEY'";

            return cmd;
        }

        public static System.Data.IDbCommand GetTriggersCommand(System.Data.IDbConnection connection)
        {
            var cmd = connection.CreateCommand();
            // The INNER JOIN to sys.tables limits results to triggers whose parent is a table, so
            // triggers on views are left out. isInsteadOf marks INSTEAD OF triggers; the rest are
            // AFTER triggers.
            cmd.CommandText = "SELECT TableSchema = SCHEMA_NAME(t.schema_id), TableName = t.Name, TriggerName = tr.name, isInsteadOf = tr.is_instead_of_trigger FROM sys.triggers tr INNER JOIN sys.tables t ON tr.parent_id = t.object_id";
            return cmd;
        }

        /// <summary>
        /// Null input and any unrecognised text map to None, so this method never throws on bad
        /// input. ToUpperInvariant makes the match case-insensitive: "set null" becomes "SET NULL"
        /// and returns NullValue.
        /// </summary>
        internal static DDLForeignKey.CascadeType ParseCascadeType(string deleteType)
        {
            if (deleteType == null)
                return DDLForeignKey.CascadeType.None;

            switch (deleteType.ToUpperInvariant())
            {
                case "NO ACTION":
                    return DDLForeignKey.CascadeType.None;
                case "CASCADE":
                    return DDLForeignKey.CascadeType.Cascade;
                case "SET NULL":
                    return DDLForeignKey.CascadeType.NullValue;
                case "SET DEFAULT":
                    return DDLForeignKey.CascadeType.SetDefault;
                default:
                    return DDLForeignKey.CascadeType.None;
            }
        }

        /// <summary>
        /// This is the inverse of ParseCascadeType and returns the rule text as a string typed as
        /// object. For each of the four named members, parsing the formatted text gives back the
        /// same member. Any other value falls back to "NO ACTION".
        /// </summary>
        internal static object FormatCascadeType(DDLForeignKey.CascadeType cascade)
        {
            switch (cascade)
            {
                case DDLForeignKey.CascadeType.None:
                    return "NO ACTION";
                case DDLForeignKey.CascadeType.Cascade:
                    return "CASCADE";
                case DDLForeignKey.CascadeType.NullValue:
                    return "SET NULL";
                case DDLForeignKey.CascadeType.SetDefault:
                    return "SET DEFAULT";
                default:
                    return "NO ACTION";
            }
        }

        public static System.Data.IDbCommand GetIndexColumnsCommand(System.Data.IDbConnection connection, string schemaName, string tableName, string indexName)
        {
            var cmd = connection.CreateCommand();
            // The query returns the columns of one named index. ID is key_ordinal for key columns
            // and index_column_id for included columns. For example, an index on (B, A) that
            // includes C gives B=1, A=2, C=3. Rows are sorted by ID in that order. index_id > 0
            // drops heaps, and is_hypothetical = 0 drops hypothetical indexes. The index_columns
            // filter drops rows that are only partitioning columns. IsComputed is cast to bit so
            // it reads as a boolean.
            cmd.CommandText = "SELECT\r\n                            (case ic.is_included_column when 1 then ic.index_column_id else ic.key_ordinal end) AS [ID],\r\n                            clmns.name AS [Name],\r\n                            CAST(COLUMNPROPERTY(ic.object_id, clmns.name, 'IsComputed') AS bit) AS [IsComputed],\r\n                            ic.is_descending_key AS [Descending],\r\n                            ic.is_included_column AS [IsIncluded]\r\n                            FROM\r\n                            sys.tables AS tbl\r\n                            INNER JOIN sys.indexes AS i ON (i.index_id > 0 and i.is_hypothetical = 0) AND (i.object_id=tbl.object_id)\r\n                            INNER JOIN sys.index_columns AS ic ON (ic.column_id > 0 and (ic.key_ordinal > 0 or ic.partition_ordinal = 0 or ic.is_included_column != 0)) AND (ic.index_id=CAST(i.index_id AS int) AND ic.object_id=i.object_id)\r\n                            INNER JOIN sys.columns AS clmns ON clmns.object_id = ic.object_id and clmns.column_id = ic.column_id\r\n                            WHERE\r\n                            (i.name=@IX_NAME)and((tbl.name=@TBL_NAME and SCHEMA_NAME(tbl.schema_id)=@SCHEMA_NAME))\r\n                            ORDER BY\r\n                            [ID] ASC\r\n                            ";
            // The single param variable is reused after each Add. Each CreateParameter call makes
            // a new object, so the three parameters stay separate. Their names must match
            // @IX_NAME, @TBL_NAME and @SCHEMA_NAME in the SQL.
            var param = cmd.CreateParameter();
            param.ParameterName = "@IX_NAME";
            param.Value = indexName;
            cmd.Parameters.Add(param);
            param = cmd.CreateParameter();
            param.ParameterName = "@TBL_NAME";
            param.Value = tableName;
            cmd.Parameters.Add(param);
            param = cmd.CreateParameter();
            param.ParameterName = "@SCHEMA_NAME";
            param.Value = schemaName;
            cmd.Parameters.Add(param);

            return cmd;
        }

        public static System.Data.IDbCommand GetIndexesCommand(System.Data.IDbConnection connection)
        {
            var cmd = connection.CreateCommand();
            // type = 2 keeps only nonclustered indexes, and sysobjects.type 'U' keeps only user
            // tables, so clustered indexes and heaps are not listed. Each row carries the schema,
            // table and index names that GetIndexColumnsCommand takes as arguments.
            cmd.CommandText = "SELECT OBJECT_SCHEMA_NAME(sys.indexes.object_id) as TABLE_SCHEMA, sysobjects.name TableName, sys.indexes.name as IndexName, sys.indexes.type as IndexType, sys.indexes.is_unique as IsUnique\r\n" +
                              "              FROM sys.indexes join sysobjects on sysobjects.id = sys.indexes.object_id where sys.indexes.type = 2 AND sysobjects.type = 'U'";

            return cmd;
        }

        public static System.Data.IDbCommand GetForeignKeysForTableCommand(System.Data.IDbConnection connection, string tableName)
        {
            var cmd = connection.CreateCommand();

            // The filter is on TABLE_CONSTRAINTS.TABLE_NAME, so the given table is the referencing
            // side of each key. Unlike GetForeignKeysCommand, this query returns only constraint,
            // table and column names, with no schemas and no delete or update rules.
            cmd.CommandText = "SELECT KeyUsageFK.CONSTRAINT_NAME,\r\n" +

                              "\t               KeyUsageFK.TABLE_NAME AS SOURCE_TABLE,\r\n" +

                              "\t               KeyUsageFK.COLUMN_NAME AS SOURCE_COLUMN,\r\n" +

                              "\t               KeyUsageTarget.TABLE_NAME AS TARGET_TABLE,\r\n" +

                              "\t               KeyUsageTarget.COLUMN_NAME AS TARGET_COLUMN\r\n" +

                              "            FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS \r\n\r\n" +

                              "            JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS KeyUsageFK\r\n" +

                              "            ON KeyUsageFK.CONSTRAINT_NAME = INFORMATION_SCHEMA.TABLE_CONSTRAINTS.CONSTRAINT_NAME\r\n\r\n" +

                              "            JOIN INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS \r\n" +

                              "            ON INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS.CONSTRAINT_NAME = INFORMATION_SCHEMA.TABLE_CONSTRAINTS.CONSTRAINT_NAME\r\n\r\n" +

                              "            JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE AS KeyUsageTarget\r\n" +

                              "            ON KeyUsageTarget.CONSTRAINT_NAME = INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS.UNIQUE_CONSTRAINT_NAME\r\n\r\n" +

                              "            WHERE INFORMATION_SCHEMA.TABLE_CONSTRAINTS.CONSTRAINT_TYPE = 'FOREIGN KEY' \r\n" +

                              "            AND INFORMATION_SCHEMA.TABLE_CONSTRAINTS.TABLE_NAME = @tableName";

            // The table name is bound as a parameter value, the same way as in
            // GetColumnsForTableCommand.
            var param = cmd.CreateParameter();
            param.ParameterName = "@tableName";
            param.Value = tableName;
            cmd.Parameters.Add(param);

            return cmd;
        }

        public static System.Data.IDbCommand GetUserTypesCommand(System.Data.IDbConnection connection)
        {
            var cmd = connection.CreateCommand();
            // The query returns all columns of sys.types, but only for types created in the
            // database, not the built-in system types.
            cmd.CommandText = "SELECT * FROM sys.types WHERE is_user_defined = 1";

            return cmd;
        }
    }
}
