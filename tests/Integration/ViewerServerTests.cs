using System;
using System.Diagnostics;
using System.IO;
using IXLAVO.Integriti.Integration.Common.ViewerIPC;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.ORM;
using Xunit;

namespace Security.Tests
{
    public class ViewerServerTests
    {
        [Fact]
        public void ViewerServerAnswersAClientOnItsPipeAndExitsOnRequest()
        {
            var pipe = Guid.NewGuid().ToString();
            var client = new ViewerIPCServices(pipe, true);
            var sync = new SynchronousRequestManager(client);
            client.Initialize();
            client.Start();

            // The viewer process as 057 starts it: "<client pid> <pipe>".
            var exe = Path.Combine(SourceDir(), "..", "..", "out", "IXLAVO.Integriti.Integration.Viewer32.exe");
            var viewer = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + Process.GetCurrentProcess().Id + " \"" + pipe + "\"") { UseShellExecute = false });
            try
            {
                // An unknown viewer id still gets an empty reply.
                var reply = sync.Transact<DestroyViewerIPCMessageReply>(
                    new DestroyViewerIPCMessage(ProcessorType.x86 | ProcessorType.x64) { ViewerId = 42 }, 30000);
                Assert.NotNull(reply);

                client.BroadcastMessage(new ExitIPCMessage { TargetProcessorType = ProcessorType.x86 | ProcessorType.x64 });
                Assert.True(viewer.WaitForExit(20000));
            }
            finally
            {
                if (!viewer.HasExited) viewer.Kill();
                client.Stop();
            }
        }

        private static string SourceDir([System.Runtime.CompilerServices.CallerFilePath] string path = null)
        {
            return Path.GetDirectoryName(path);
        }
    }
}
