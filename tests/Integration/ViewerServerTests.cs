using System;
using System.Threading;
using System.Windows.Forms;
using IXLAVO.Integriti.Integration.Common.ViewerIPC;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.ViewerCommon;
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

            // The viewer process's own start: ViewerServer on the pipe, run as the message loop. It
            // runs in a domain of its own, as in its own process: Mono's WinForms ends a loop only
            // on the thread that first used WinForms in the domain.
            var domain = AppDomain.CreateDomain("viewer", null, AppDomain.CurrentDomain.SetupInformation);
            domain.SetData("pipe", pipe);
            var viewer = new Thread(() => domain.DoCallBack(RunViewer)) { IsBackground = true };
            viewer.SetApartmentState(ApartmentState.STA);
            viewer.Start();

            try
            {
                // An unknown viewer id still gets an empty reply.
                var reply = sync.Transact<DestroyViewerIPCMessageReply>(
                    new DestroyViewerIPCMessage(ProcessorType.x86 | ProcessorType.x64) { ViewerId = 42 }, 30000);
                Assert.NotNull(reply);

                client.BroadcastMessage(new ExitIPCMessage { TargetProcessorType = ProcessorType.x86 | ProcessorType.x64 });
                Assert.True(viewer.Join(20000));
            }
            finally
            {
                client.Stop();
            }
        }

        private static void RunViewer()
        {
            ViewerServer.Initialize((string)AppDomain.CurrentDomain.GetData("pipe"));
            Application.Run(ViewerServer.Instance);
        }
    }
}
