using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Emulator;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The controller server's TCP link (015 PacketClient over SocketConnection) takes an accepted
    /// socket from the emulator (006) and hands out its connect request as one validated frame.
    /// </summary>
    public class ControllerLinkTests
    {
        [Fact]
        public void EmulatorConnectRequestArrivesThroughTheControllerLink()
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            var manager = new ControllerManager();
            var link = new Holders.PacketClient();
            try
            {
                ControllerBase controller = manager.AddController("EMU00003", false);
                controller.ServerAddress = IPAddress.Loopback;
                controller.Port = ((IPEndPoint)server.LocalEndpoint).Port;
                controller.NumberOfDoors = 2;
                controller.RefreshState();
                manager.QueueConnect("EMU00003", false);

                DateTime deadline = DateTime.Now.AddSeconds(20);
                while (!server.Pending() && DateTime.Now < deadline)
                    Thread.Sleep(100);
                Assert.True(server.Pending());
                Socket socket = server.AcceptSocket();

                // As the listener does: queueing on before the socket is attached.
                link.SetOpen(null, true);
                link.Attach(socket);
                SkytunnelEnvelope frame = link.DequeueFrame(null, 10000);

                Assert.NotNull(frame);
                string error = "";
                Assert.True(frame.Header.Validate(ref error), error);
                Assert.Equal("EMU00003", PacketDecoder.ExtractSerialNumber(frame).ToString());
                Assert.Equal(WELLEVIO_PATH_TYPES_T.TCP, link.PathType);
                Assert.Equal(((IPEndPoint)socket.RemoteEndPoint).Port.ToString(), link.DisplayName.Substring(link.DisplayName.LastIndexOf(':') + 1));

                var decoder = new PacketDecoder("EMU00003", new PanelCipher(frame.Header.CryptType));
                Assert.True(decoder.TryDecodeResponse(frame), decoder.ErrorMessage);
                var request = Assert.IsType<ConnectionRequest>(ProtocolMessage.Create(decoder.ObjectsInDataStore[0]));
                Assert.Equal(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_STATUS, request.Channel);

                // Nothing else is queued: a second read times out empty.
                Assert.Null(link.DequeueFrame(null, 200));
            }
            finally
            {
                manager.Stop();
                manager.Disconnect("EMU00003");
                link.SetOpen(null, false);
                server.Stop();
            }
        }
    }
}
