using System;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using IXLAVO.ORM.DBHelper;
using IXLAVO.ORM.Driver;
using IXLAVO.SchemaManager;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// A PostgreSQL server of its own on 127.0.0.1, laid out as the tool expects a local install: the
    /// client tools in a "bin" folder beside the data directory, under the names the ORM runs.
    /// </summary>
    public sealed class RestoreServer : IDisposable
    {
        private const string Port = "55461";
        private readonly string m_root = Path.Combine(Path.GetTempPath(), "security-restore-pg-" + Guid.NewGuid().ToString("N").Substring(0, 8));

        public string DataDir => Path.Combine(m_root, "data");
        public DriverConfiguration Config { get; }

        public RestoreServer()
        {
            string tools = Path.GetDirectoryName(Directory.GetFiles("/usr/lib/postgresql", "pg_ctl", SearchOption.AllDirectories).OrderBy(f => f).Last());
            Directory.CreateDirectory(Path.Combine(m_root, "bin"));
            foreach (string tool in new[] { "pg_dump", "pg_restore" })
                Run("ln", "-s " + Path.Combine(tools, tool) + " " + Path.Combine(m_root, "bin", tool + ".exe"));
            Run("sh", "\"" + Path.Combine(SourceDir(), "..", "ORM", "start-postgres.sh") + "\"", ("ORM_PG_DATA", DataDir), ("ORM_PG_PORT", Port));
            Config = new DriverConfiguration(DriverConfiguration.POSTGRESQL_str, "Host=127.0.0.1;Port=" + Port + ";Username=postgres;Password=postgres;Timeout=15;Database=restored");
        }

        private static void Run(string file, string args, params (string, string)[] env)
        {
            ProcessStartInfo info = new ProcessStartInfo(file, args) { UseShellExecute = false };
            foreach ((string name, string value) in env)
                info.EnvironmentVariables[name] = value;
            using (Process p = Process.Start(info))
            {
                p.WaitForExit();
                Assert.True(p.ExitCode == 0, file + " " + args + " failed");
            }
        }

        private static string SourceDir([System.Runtime.CompilerServices.CallerFilePath] string path = null)
        {
            return Path.GetDirectoryName(path);
        }

        public void Dispose()
        {
            Config.ReleaseDriver();
            string pgctl = "\"$(ls -d /usr/lib/postgresql/*/bin | sort -V | tail -n 1)/pg_ctl\" -D \"" + DataDir + "\" -m immediate stop";
            Run("sh", "-c '" + (Environment.UserName == "root" ? "runuser -u postgres -- " : "") + pgctl.Replace("'", "'\\''") + "'");
            Directory.Delete(m_root, true);
        }
    }

    public class DatabaseRestoreTests : IClassFixture<RestoreServer>
    {
        private readonly RestoreServer _server;

        public DatabaseRestoreTests(RestoreServer server)
        {
            _server = server;
        }

        private object Query(string sql)
        {
            using (DbConnection connection = _server.Config.Helper.GetConnection())
            {
                connection.Open();
                using (DbCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandText = sql;
                    return cmd.ExecuteScalar();
                }
            }
        }

        /// <summary>
        /// The dialog's Backup writes the database to a file in the server's data directory; after
        /// Delete Database, its Restore lists that file and brings the data back.
        /// </summary>
        [Fact]
        public void Backup_ThenRestore_BringsBackDroppedDatabase()
        {
            DriverConfiguration config = _server.Config;
            config.Helper.EnsureDBExists();
            Query("CREATE TABLE kept (a int); INSERT INTO kept VALUES (42)");
            config.Helper.BackupDatabase(Path.Combine(_server.DataDir, "restored.bak"), true, false);
            config.ReleaseDriver();
            config.Helper.DropDatabase(config.GetInitialCatalog());

            using (frmRestoreDatabase form = frmRestoreDatabase.Worker.GetForm(config))
            {
                ListBox backups = form.Controls.OfType<ListBox>().Single();
                backups.SelectedIndex = backups.Items.Cast<BackupData>().ToList().FindIndex(b => b.BackupName == "restored.bak");
                frmRestoreDatabase.Worker.Restore(form);
            }

            Assert.Equal(42, Query("SELECT a FROM kept"));
        }
    }
}
