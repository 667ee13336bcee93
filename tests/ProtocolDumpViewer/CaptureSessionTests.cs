using System;
using System.IO;
using Xunit;

namespace Security.Tests
{
    public class CaptureSessionTests
    {
        // A packet line with fields needs the viewer's hidden strings, which are not shipped, so reading one
        // stops with an exception: the two files made with such lines must be passed over by the file rules.
        [Fact]
        public void ReadsOnlyTheFilesItsRulesSelect()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dump-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(dir, "Rx"));
            Directory.CreateDirectory(Path.Combine(dir, "Tx"));
            try
            {
                string read = Path.Combine(dir, "Rx", "ctrl1.log");
                File.WriteAllText(read, "packet\npacket\n");
                string old = Path.Combine(dir, "Rx", "ctrl2.log");
                File.WriteAllText(old, "2026-12-13\t12:00:00\tRx\n");
                File.SetLastWriteTimeUtc(old, DateTime.UtcNow.AddDays(-3));
                File.WriteAllText(Path.Combine(dir, "Tx", "skipme.log"), "2026-12-13\t12:00:00\tRx\n");

                var session = new App.CaptureSession { StartUtc = DateTime.UtcNow.AddDays(-1) };
                session.ExcludeFilter.Add("SKIP");
                session.Open(dir);
                Assert.Equal(read, session.LastFile);
                Assert.Empty(session.Packets);

                // One file given on its own is read alone.
                session.StartNewSource();
                session.StartUtc = default(DateTime);
                session.Open(read);
                Assert.Equal(read, session.LastFile);
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
