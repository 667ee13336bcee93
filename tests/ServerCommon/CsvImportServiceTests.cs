using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;
using Singletons;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The CSV import service (the DUIM handler): its start check makes the watch and archive
    /// folders, and once started, a file written into the watch folder wakes its scan, which
    /// hands the file's full path to the configured pre-import action.
    /// </summary>
    public class CsvImportServiceTests : IClassFixture<EntityModelPostgreSqlFixture>
    {
        private readonly EntityModelPostgreSqlFixture _db;

        public CsvImportServiceTests(EntityModelPostgreSqlFixture db)
        {
            _db = db;
        }

        static object Invoke(CsvImportService service, string method)
        {
            return typeof(CsvImportService).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, null);
        }

        [Fact]
        public void FileWrittenIntoTheWatchFolderIsTakenUpByTheScan()
        {
            string root = Path.Combine(Path.GetTempPath(), "csvimport_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string marker = Path.Combine(root, "pre-action.txt");
            string script = Path.Combine(root, "pre-action.sh");
            File.WriteAllText(script, "#!/bin/sh\necho \"$1\" > \"" + marker + "\"\n");
            using (var chmod = Process.Start(new ProcessStartInfo("chmod", "+x \"" + script + "\"") { UseShellExecute = false }))
                chmod.WaitForExit();

            var settings = new DUIMServiceSettings
            {
                ID = Guid.NewGuid(),
                Name = "Staff import",
                WatchFolder = Path.Combine(root, "in"),
                FailedImportTargetFolder = Path.Combine(root, "failed"),
                PreDuimTaskAction = script,
                CSVImportSettings = new ImportSettingsCSV { Name = "Staff", XmlSettings = "<CSVImportSettings />" }
            };
            var manager = new DatabaseManager(ORMConfigFactory.Create(_db.Driver));
            var service = new CsvImportService();
            service.Start(settings, manager);
            try
            {
                Assert.True((bool)Invoke(service, "IsStartAllowed"));
                Assert.True(Directory.Exists(settings.WatchFolder));
                Assert.True(Directory.Exists(settings.FailedImportTargetFolder));

                // The service's own start (IsConnected) cannot run here: every state change it
                // reports is recorded as a review whose text is a hidden string (10844), which is
                // not shipped. TryStart sets the service On, arms the folder watcher and the scan
                // timer, then throws on reporting Started and marks the start failed (Maximum),
                // which makes every scan return at once. The On it set before the report is put
                // back, so the watcher, the timer and the scan run as after a good start. The
                // import of the file itself stops at the same hidden string ("Importing ...").
                Assert.Throws<TargetInvocationException>(() => Invoke(service, "TryStart"));
                typeof(CommunicationServiceBase).GetField("currentState2", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(service, Level2.On);

                string file = Path.Combine(settings.WatchFolder, "staff.csv");
                File.WriteAllText(file, "First Name\nAnn\n");

                var deadline = DateTime.UtcNow.AddSeconds(20);
                while (!File.Exists(marker) && DateTime.UtcNow < deadline)
                    Thread.Sleep(100);
                Assert.True(File.Exists(marker), "the scan did not take up the file");
                Thread.Sleep(200);
                Assert.Equal(Path.GetFullPath(file), File.ReadAllText(marker).Trim());
            }
            finally
            {
                // Dispose stops the timer and the watcher, then its Reset reports Stopping, which
                // throws on the same hidden string.
                Assert.ThrowsAny<Exception>(() => service.Dispose());
                Directory.Delete(root, true);
            }
        }
    }
}
