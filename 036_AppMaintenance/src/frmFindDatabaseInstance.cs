/*
 * Provides database-specific histogram writing for SQL Server and PostgreSQL, and hooks a
 * review-store check into the instance search form's connection test. GetHistogramWriter picks a
 * shared writer by the runtime type of the connection. The writer's WriteHistogram builds a script
 * through HistogramScripts and runs it with ExecuteNonQuery on the caller's connection. For the
 * entity-type histogram it first queries the connection for the item list.
 * DatabaseInstanceSearchForm makes its connection tests ReviewStoreConnectionTest instances, which
 * record the state of the reviews store once ConnectionOK runs.
 */
using ReviewAnalysis;
using System;
using System.Collections.Generic;
using System.Data;
using IXLAVO.ORM.Driver;
using IXLAVO.SchemaManager;
using IXLAVO.SchemaManager.UI;

namespace App.Maintenance
{
    /// <summary>
    /// Differs from its base form only in which connection test object it creates.
    /// </summary>
    internal sealed class DatabaseInstanceSearchForm : IXLAVO.SchemaManager.frmFindDatabaseInstance
    {
        public DatabaseInstanceSearchForm(AbstractSchemaManager schemaManager) : base(schemaManager)
        {
        }

        /// <summary>
        /// Every test gets its own DatabaseSchemaManager built on the same driver configuration.
        /// </summary>
        protected override DBConnectionTest createConnectionTest(IXLAVO.ORM.Driver.DriverConfiguration driver)
        {
            return new ReviewStoreConnectionTest(driver, new DatabaseSchemaManager(driver));
        }
    }

    /// <summary>
    /// One implementation per database dialect. The implementations keep no instance state, so one
    /// shared instance per dialect serves all callers.
    /// </summary>
    public abstract class HistogramWriterBase
    {
        public abstract string BuildDurationMessage(string dataBase, int countByDays, int countByMonths, DateTime minPeriodDate, DateTime maxPeriodDate);
        public abstract void WriteHistogram(System.Data.Common.DbConnection dbConnection, HistogramType histogramType, string database);
        public abstract IDbDataAdapter CreateDataAdapter(System.Data.Common.DbCommand dbCommand, string commandText);
    }

    public sealed class SqlServerHistogramWriter : HistogramWriterBase
    {

        public override void WriteHistogram(System.Data.Common.DbConnection dbConnection, HistogramType histogramType, string database)
        {
            // The nine fixed name/test pairs are shared by both review histogram types; the audit
            // types build their own lists.
            List<CleanedItem> histogramItems = new List<CleanedItem>
            {
                new CleanedItem(ResourceStrings.ReadString(13211), ResourceStrings.ReadString(13250)),
                new CleanedItem(ResourceStrings.ReadString(13305), ResourceStrings.ReadString(13344)),
                new CleanedItem(ResourceStrings.ReadString(13399), ResourceStrings.ReadString(13438)),
                new CleanedItem(ResourceStrings.ReadString(13493), ResourceStrings.ReadString(13532)),
                new CleanedItem(ResourceStrings.ReadString(13587), ResourceStrings.ReadString(13626)),
                new CleanedItem(ResourceStrings.ReadString(13681), ResourceStrings.ReadString(13720)),
                new CleanedItem(ResourceStrings.ReadString(13775), ResourceStrings.ReadString(13814)),
                new CleanedItem(ResourceStrings.ReadString(13869), ResourceStrings.ReadString(13908)),
                new CleanedItem(ResourceStrings.ReadString(13963), ResourceStrings.ReadString(14002))
            };
            string script;
            // Only the four listed histogram types produce a script. Any other value returns
            // before a command is created, so nothing is executed.
            switch (histogramType)
            {
                case HistogramType.ReviewHistogram_Generated:
                    script = HistogramScripts.BuildHistogramScript(database, ResourceStrings.ReadString(14057), ResourceStrings.ReadString(14080), ResourceStrings.ReadString(14113), histogramItems);
                    break;
                case HistogramType.ReviewHistogram_Inserted:
                    script = HistogramScripts.BuildHistogramScript(database, ResourceStrings.ReadString(14057), ResourceStrings.ReadString(14134), ResourceStrings.ReadString(14113), histogramItems);
                    break;
                case HistogramType.AuditHistogram_byChangeType:
                    // The change-type histogram uses three fixed pairs, with the same source table
                    // and column as the entity-type histogram but a different target.
                    List<CleanedItem> changeTypes = new List<CleanedItem>
                    {
                        new CleanedItem(ResourceStrings.ReadString(14165), ResourceStrings.ReadString(14180)),
                        new CleanedItem(ResourceStrings.ReadString(14191), ResourceStrings.ReadString(14206)),
                        new CleanedItem(ResourceStrings.ReadString(14217), ResourceStrings.ReadString(14232))
                    };
                    script = HistogramScripts.BuildHistogramScript(database, ResourceStrings.ReadString(14243), ResourceStrings.ReadString(14262), ResourceStrings.ReadString(14289), changeTypes);
                    break;
                case HistogramType.AuditHistogram_byEntityType:
                    List<CleanedItem> entityTypes = new List<CleanedItem>();
                    // The entity-type list is read from the database at call time, so the script
                    // covers whatever rows the query returns. The connection must already be open.
                    System.Data.Common.DbCommand queryCommand = dbConnection.CreateCommand();
                    queryCommand.CommandText = string.Format(ResourceStrings.ReadString(14310));
                    using (System.Data.Common.DbDataReader reader = queryCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Column 0 becomes the item name and column 1 the test. GetString
                            // throws on a DBNull value.
                            entityTypes.Add(new CleanedItem(reader.GetString(0), reader.GetString(1)));
                        }
                    }
                    script = HistogramScripts.BuildHistogramScript(database, ResourceStrings.ReadString(14243), ResourceStrings.ReadString(14262), ResourceStrings.ReadString(14530), entityTypes);
                    break;
                default:
                    return;
            }
            // The header batch is sent as its own command and must finish before the histogram
            // script runs. The counts returned by ExecuteNonQuery are not used.
            using (System.Data.Common.DbCommand command = dbConnection.CreateCommand())
            {
                command.CommandText = HistogramScripts.BuildHeader(database);
                int result = command.ExecuteNonQuery();

            }
            using (System.Data.Common.DbCommand command = dbConnection.CreateCommand())
            {
                command.CommandText = script;
                int result = command.ExecuteNonQuery();

            }
        }

        public override string BuildDurationMessage(string dataBase, int countByDays, int countByMonths, DateTime minPeriodDate, DateTime maxPeriodDate)
        {
            // The format takes the database name as {0}, the day count as {1} and the month count
            // as {2}.
            string strSQL = string.Format(ResourceStrings.ReadString(14551), dataBase, countByDays, countByMonths);

            // The period range is appended only when the dates are more than one second apart.
            // Equal dates, or maxPeriodDate earlier than minPeriodDate, give a negative or zero
            // span, so the range is left out. A two-day span adds both dates, formatted with the
            // same format string.
            if ((maxPeriodDate - minPeriodDate).TotalSeconds > 1d)
            {
                strSQL += string.Format(ResourceStrings.ReadString(14586), minPeriodDate.ToString(ResourceStrings.ReadString(14615)), maxPeriodDate.ToString(ResourceStrings.ReadString(14615)));
            }
            return strSQL;
        }

        public override IDbDataAdapter CreateDataAdapter(System.Data.Common.DbCommand dbCommand, string commandText)
        {
            // The direct cast throws InvalidCastException unless the command came from a SQL
            // Server connection. The passed command's CommandText is overwritten and the adapter
            // wraps that same command object.
            System.Data.SqlClient.SqlCommand sqlCommand = (System.Data.SqlClient.SqlCommand)dbCommand;
            sqlCommand.CommandText = commandText;
            return new System.Data.SqlClient.SqlDataAdapter(sqlCommand);
        }
    }

    public sealed class PostgresHistogramWriter : HistogramWriterBase
    {


        /// <summary>
        /// Uses the extended templates and sends the script as a single command, with no separate
        /// header batch.
        /// </summary>
        public override void WriteHistogram(System.Data.Common.DbConnection dbConnection, HistogramType histogramType, string database)
        {
            List<CleanedItem> histogramItems = new List<CleanedItem>
            {
                new CleanedItem(ResourceStrings.ReadString(13211), ResourceStrings.ReadString(13250)),
                new CleanedItem(ResourceStrings.ReadString(13305), ResourceStrings.ReadString(13344)),
                new CleanedItem(ResourceStrings.ReadString(13399), ResourceStrings.ReadString(13438)),
                new CleanedItem(ResourceStrings.ReadString(13493), ResourceStrings.ReadString(13532)),
                new CleanedItem(ResourceStrings.ReadString(13587), ResourceStrings.ReadString(13626)),
                new CleanedItem(ResourceStrings.ReadString(13681), ResourceStrings.ReadString(13720)),
                new CleanedItem(ResourceStrings.ReadString(13775), ResourceStrings.ReadString(13814)),
                new CleanedItem(ResourceStrings.ReadString(13869), ResourceStrings.ReadString(13908)),
                new CleanedItem(ResourceStrings.ReadString(13963), ResourceStrings.ReadString(14002))
            };
            database = histogramType.ToString();
            string script;
            switch (histogramType)
            {
                case HistogramType.ReviewHistogram_Generated:
                    script = HistogramScripts.BuildExtendedHistogramScript(database, ResourceStrings.ReadString(14654), ResourceStrings.ReadString(14080), ResourceStrings.ReadString(14113), histogramItems);
                    break;
                case HistogramType.ReviewHistogram_Inserted:
                    script = HistogramScripts.BuildExtendedHistogramScript(database, ResourceStrings.ReadString(14654), ResourceStrings.ReadString(14134), ResourceStrings.ReadString(14113), histogramItems);
                    break;
                case HistogramType.AuditHistogram_byChangeType:
                    List<CleanedItem> changeTypes = new List<CleanedItem>
                    {
                        new CleanedItem(ResourceStrings.ReadString(14165), ResourceStrings.ReadString(14180)),
                        new CleanedItem(ResourceStrings.ReadString(14191), ResourceStrings.ReadString(14206)),
                        new CleanedItem(ResourceStrings.ReadString(14217), ResourceStrings.ReadString(14232))
                    };
                    script = HistogramScripts.BuildExtendedHistogramScript(database, ResourceStrings.ReadString(14243), ResourceStrings.ReadString(14262), ResourceStrings.ReadString(14289), changeTypes);
                    break;
                case HistogramType.AuditHistogram_byEntityType:
                    List<CleanedItem> entityTypes = new List<CleanedItem>();
                    System.Data.Common.DbCommand queryCommand = dbConnection.CreateCommand();
                    // The entity-type query differs from the SQL Server one, but rows are read the
                    // same way: name from column 0, test from column 1.
                    queryCommand.CommandText = string.Format(ResourceStrings.ReadString(14675));
                    using (System.Data.Common.DbDataReader reader = queryCommand.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            entityTypes.Add(new CleanedItem(reader.GetString(0), reader.GetString(1)));
                        }
                    }
                    script = HistogramScripts.BuildExtendedHistogramScript(database, ResourceStrings.ReadString(14243), ResourceStrings.ReadString(14262), ResourceStrings.ReadString(14530), entityTypes);
                    break;
                default:
                    return;
            }
            using (System.Data.Common.DbCommand command = dbConnection.CreateCommand())
            {
                command.CommandText = script;
                int result = command.ExecuteNonQuery();
            }
        }

        public override string BuildDurationMessage(string dataBase, int countByDays, int countByMonths, DateTime minPeriodDate, DateTime maxPeriodDate)
        {
            // Uses its own opening format with the same three arguments and the same date-range
            // rule as the SQL Server writer.
            string strSQL = string.Format(ResourceStrings.ReadString(14903), dataBase, countByDays, countByMonths);
            if ((maxPeriodDate - minPeriodDate).TotalSeconds > 1d)
            {
                strSQL += string.Format(ResourceStrings.ReadString(14586), minPeriodDate.ToString(ResourceStrings.ReadString(14615)), maxPeriodDate.ToString(ResourceStrings.ReadString(14615)));
            }
            // This closing fragment is appended in every case, whether or not the range was added.
            strSQL += ResourceStrings.ReadString(14964);
            return strSQL;
        }

        public override IDbDataAdapter CreateDataAdapter(System.Data.Common.DbCommand dbCommand, string commandText)
        {
            // Requires an Npgsql command. A command from another provider throws
            // InvalidCastException at this cast.
            Npgsql.NpgsqlCommand sqlCommand = (Npgsql.NpgsqlCommand)dbCommand;
            sqlCommand.CommandText = commandText;
            return new Npgsql.NpgsqlDataAdapter(sqlCommand);
        }
    }

    public static class DbProviderExtensions
    {
        /// <summary>
        /// Both writers are created once per AppDomain and returned to every caller.
        /// </summary>
        private static HistogramWriterBase _SQLServerDialect = new SqlServerHistogramWriter();
        private static HistogramWriterBase _PostGresSQLDialect = new PostgresHistogramWriter();
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static HistogramWriterBase GetHistogramWriter(this IDbConnection connection)
        {
            if (connection is System.Data.SqlClient.SqlConnection)
            {
                return _SQLServerDialect;
            }
            if (connection is Npgsql.NpgsqlConnection)
            {
                return _PostGresSQLDialect;
            }

            throw new Exception("Not recognized driver for Histogram");
        }
    }

    /// <summary>
    /// Records which review-store database type was found once the base test reports a working
    /// connection.
    /// </summary>
    public sealed class ReviewStoreConnectionTest : IXLAVO.SchemaManager.DBConnectionTest
    {

        public ReviewStoreConnectionTest(DriverConfiguration driver, AbstractSchemaManager schema) : base(driver, schema)
        {
            // Both constructors start the result at None, so a connection test that never reaches
            // ConnectionOK leaves it there.
            ReviewStoreStrategy = DatabaseTypes.DatabaseType.None;
        }
        public ReviewStoreConnectionTest(DriverConfiguration driver, AbstractSchemaManager schema, string DbName) : base(driver, schema, DbName)
        {
            ReviewStoreStrategy = DatabaseTypes.DatabaseType.None;
        }

        public DatabaseTypes.DatabaseType ReviewStoreStrategy { get; private set; }


        protected override void ConnectionOK()
        {
            // The cast requires the schema's database manager to be an ApplicationDbManager,
            // otherwise it throws InvalidCastException. Whatever the store check returns replaces
            // the None set in the constructor.
            this.ReviewStoreStrategy = ((ApplicationDbManager)m_schema.GetDBManager()).RealizedReviewsStore.CheckIfStoreExixtsOk();
        }
    }
}
