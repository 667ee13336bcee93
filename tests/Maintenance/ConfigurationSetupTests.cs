using System;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using App.Maintenance;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.ORM.Driver;
using IXLAVO.SchemaManager;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// An empty database on the throw-away PostgreSQL server of tests/ORM/start-postgres.sh, created
    /// and upgraded by ConfigurationSetup's own DatabaseSchemaManager as its dialog does.
    /// </summary>
    public sealed class ConfigurationSetupDatabase : IDisposable
    {
        public DriverConfiguration Config { get; }
        public DatabaseSchemaManager Manager { get; }
        public ServerConnectionTestResult ResultBeforeCreate { get; }

        public ConfigurationSetupDatabase()
        {
            string script = Path.Combine(SourceDir(), "..", "ORM", "start-postgres.sh");
            using (var p = Process.Start(new ProcessStartInfo("sh", "\"" + script + "\"") { UseShellExecute = false }))
            {
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, "start-postgres.sh failed");
            }
            Config = new DriverConfiguration(DriverConfiguration.POSTGRESQL_str, "Host=127.0.0.1;Port="
                + (Environment.GetEnvironmentVariable("ORM_PG_PORT") ?? "55432")
                + ";Username=postgres;Password=postgres;Timeout=15;Database=setup_" + Guid.NewGuid().ToString("N").Substring(0, 12));
            Config.Helper.EnsureDBExists();
            Manager = new DatabaseSchemaManager(Config);

            ResultBeforeCreate = Test();
            Manager.CreateDatabase(AbstractSchemaManager.DBAuthoringMethod.Update);
        }

        /// <summary>The dialog's connection test of this tool.</summary>
        public ServerConnectionTestResult Test()
        {
            var test = new ReviewStoreConnectionTest(Config, Manager);
            test.Start();
            Assert.True(test.WaitForCompletion(120000));
            Assert.True(test.Result != ServerConnectionTestResult.Error, test.ConnectionStatus);
            return test.Result;
        }

        private static string SourceDir([System.Runtime.CompilerServices.CallerFilePath] string path = null)
        {
            return Path.GetDirectoryName(path);
        }

        public void Dispose()
        {
            Config.ReleaseDriver();
            Config.Helper.DropDatabase(Config.GetInitialCatalog());
        }
    }

    public class ConfigurationSetupTests : IClassFixture<ConfigurationSetupDatabase>
    {
        private readonly ConfigurationSetupDatabase _db;

        public ConfigurationSetupTests(ConfigurationSetupDatabase db)
        {
            _db = db;
        }

        [Fact]
        public void EmptyDatabase_IsCreated_AndThenUpToDate()
        {
            Assert.Equal(ServerConnectionTestResult.Empty, _db.ResultBeforeCreate);
            Assert.Equal(SchemaInfo.Current.DatabaseVersion, _db.Config.Helper.GetDatabaseVersion());
            Assert.Equal(ServerConnectionTestResult.OK, _db.Test());
        }

        [Fact]
        public void RepairCheck_FindsMissingIndex_AndRepairRestoresIt()
        {
            using (DbConnection connection = _db.Config.Helper.GetConnection())
            {
                connection.Open();
                using (DbCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandText = "DROP INDEX dbo.ix_audit_rowversion";
                    cmd.ExecuteNonQuery();
                }
            }

            Assert.Equal(DriverDBHelper.DBCompatibility.Incompatible, _db.Manager.GetDatabaseCompatiblilty());
            Assert.Contains("IX_Audit_RowVersion", _db.Manager.LastDatabaseRepairScript);

            _db.Manager.CreateDatabase(AbstractSchemaManager.DBAuthoringMethod.Repair);

            Assert.Equal(ServerConnectionTestResult.OK, _db.Test());
        }
    }
}
