using System;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using IXLAVO.ORM;
using IXLAVO.ORM.Driver;
using IXLAVO.ORM.Mapping;
using IXLAVO.SchemaManager;
using Xunit;

namespace Security.Tests
{
    [Table(Name = "SchemaInfo")]
    public class MaintenanceSchemaInfo : SchemaInfoBase
    {
        public MaintenanceSchemaInfo() { }
        public MaintenanceSchemaInfo(int version) : base(version, "maintenance test", new Version(1, 0)) { }
    }

    /// <summary>
    /// The schema manager's connection test, create and upgrade against the throw-away PostgreSQL
    /// server of tests/ORM/start-postgres.sh; the model is the mapped types of this assembly.
    /// </summary>
    public class SchemaManagerTests
    {
        private sealed class TestScriptUpdater : ScriptUpdater
        {
            public TestScriptUpdater(DriverConfiguration config) : base(config, config.GetInitialCatalog()) { }
            public override System.Reflection.Assembly GetDomainAssembley() { return typeof(MaintenanceSchemaInfo).Assembly; }
        }

        private sealed class TestSchemaManager : AbstractSchemaManager
        {
            private readonly int _version;
            public TestSchemaManager(DriverConfiguration config, int version) : base(config) { _version = version; }
            public override SchemaInfoBase GetCurrentSchemaInfo() { return new MaintenanceSchemaInfo(_version); }
            public override BaseDBManager GetDBManager() { return null; }
            protected override ScriptUpdater GetScriptUpdater() { return new TestScriptUpdater(DriverConfig); }
        }

        private static DriverConfiguration NewDatabase(string port)
        {
            string script = Path.Combine(SourceDir(), "..", "ORM", "start-postgres.sh");
            using (var p = Process.Start(new ProcessStartInfo("sh", "\"" + script + "\"") { UseShellExecute = false }))
            {
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, "start-postgres.sh failed");
            }
            return new DriverConfiguration(DriverConfiguration.POSTGRESQL_str,
                "Host=127.0.0.1;Port=" + port + ";Username=postgres;Password=postgres;Timeout=5;Database=maint_" + Guid.NewGuid().ToString("N").Substring(0, 12));
        }

        private static string SourceDir([System.Runtime.CompilerServices.CallerFilePath] string path = null)
        {
            return Path.GetDirectoryName(path);
        }

        private static ServerConnectionTestResult RunTest(DriverConfiguration config, AbstractSchemaManager manager)
        {
            var test = new DBConnectionTest(config, manager);
            test.Start();
            Assert.True(test.WaitForCompletion(60000));
            return test.Result;
        }

        [Fact]
        public void ConnectionTest_FindsEmptyServer_AndOkAfterCreate()
        {
            DriverConfiguration config = NewDatabase(Environment.GetEnvironmentVariable("ORM_PG_PORT") ?? "55432");
            var manager = new TestSchemaManager(config, 3);
            try
            {
                Assert.Equal(ServerConnectionTestResult.Empty, RunTest(config, manager));

                manager.CreateDatabase(AbstractSchemaManager.DBAuthoringMethod.Create);

                Assert.Equal(3, config.Helper.GetDatabaseVersion());
                Assert.Equal(ServerConnectionTestResult.OK, RunTest(config, manager));
            }
            finally
            {
                config.Helper.DropDatabase(config.GetInitialCatalog());
            }
        }

        [Fact]
        public void ConnectionTest_FailsOnClosedPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var config = new DriverConfiguration(DriverConfiguration.POSTGRESQL_str,
                "Host=127.0.0.1;Port=" + port + ";Username=postgres;Password=postgres;Timeout=5;Database=maint_closed");

            Assert.Equal(ServerConnectionTestResult.Error, RunTest(config, new TestSchemaManager(config, 3)));
        }

        [Fact]
        public void NewerModelVersion_NeedsUpdate_AndUpdateRecordsIt()
        {
            DriverConfiguration config = NewDatabase(Environment.GetEnvironmentVariable("ORM_PG_PORT") ?? "55432");
            try
            {
                new TestSchemaManager(config, 3).CreateDatabase(AbstractSchemaManager.DBAuthoringMethod.Create);
                var newer = new TestSchemaManager(config, 4);

                Assert.Equal(ServerConnectionTestResult.UpdateRequired, RunTest(config, newer));
                newer.CreateDatabase(AbstractSchemaManager.DBAuthoringMethod.Update);

                Assert.Equal(DriverDBHelper.DBCompatibility.OK, newer.GetDatabaseCompatiblilty());
                Assert.Equal(4, config.Helper.GetDatabaseVersion());
            }
            finally
            {
                config.Helper.DropDatabase(config.GetInitialCatalog());
            }
        }

        [Fact]
        public void ExecuteScript_RunsEachGoBatch()
        {
            DriverConfiguration config = NewDatabase(Environment.GetEnvironmentVariable("ORM_PG_PORT") ?? "55432");
            try
            {
                config.Helper.EnsureDBExists();
                using (DbConnection connection = config.Helper.GetConnection())
                {
                    connection.Open();
                    new TestSchemaManager(config, 3).ExecuteScript("CREATE TABLE dbo.t (x int)\r\nGO\r\nINSERT INTO dbo.t VALUES (1)\r\ngo\r\nINSERT INTO dbo.t VALUES (2)", connection, null);
                    using (DbCommand cmd = connection.CreateCommand())
                    {
                        cmd.CommandText = "SELECT SUM(x) FROM dbo.t";
                        Assert.Equal(3L, Convert.ToInt64(cmd.ExecuteScalar()));
                    }
                }
            }
            finally
            {
                config.Helper.DropDatabase(config.GetInitialCatalog());
            }
        }
    }
}
