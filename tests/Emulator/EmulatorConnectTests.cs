using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Emulator;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The headless emulator's start (ControllerManager): a controller added by serial number and
    /// queued connects to the server address and port it was given.
    /// </summary>
    public class EmulatorConnectTests
    {
        [Fact]
        public void QueuedControllerConnectsToTheServerOverTcp()
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            var manager = new ControllerManager();
            try
            {
                ControllerBase controller = manager.AddController("EMU000001", false);
                controller.ServerAddress = IPAddress.Loopback;
                controller.Port = ((IPEndPoint)server.LocalEndpoint).Port;
                controller.NumberOfDoors = 2;
                controller.RefreshState();

                Assert.Null(manager.AddController("emu000001", false));
                manager.QueueConnect("EMU000001", false);

                DateTime deadline = DateTime.Now.AddSeconds(20);
                while (!server.Pending() && DateTime.Now < deadline)
                    Thread.Sleep(100);
                Assert.True(server.Pending());
                using (TcpClient link = server.AcceptTcpClient())
                    Assert.Equal(IPAddress.Loopback, ((IPEndPoint)link.Client.RemoteEndPoint).Address);
            }
            finally
            {
                manager.Stop();
                manager.Disconnect("EMU000001");
                server.Stop();
            }
        }
    }
}
