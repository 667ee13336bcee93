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
    /// The emulator's (006) connect request, read off the socket, is decoded by 012 (PacketDecoder,
    /// ProtocolMessage.Create) into the ConnectionRequest the controller server handles.
    /// </summary>
    public class EmulatorConnectDecodeTests
    {
        private static byte[] Read(TcpClient link, int count)
        {
            var bytes = new byte[count];
            int read = 0;
            while (read < count)
            {
                int n = link.GetStream().Read(bytes, read, count - read);
                Assert.NotEqual(0, n);
                read += n;
            }
            return bytes;
        }

        [Fact]
        public void EmulatorConnectRequestDecodesToConnectionRequest()
        {
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            var manager = new ControllerManager();
            try
            {
                ControllerBase controller = manager.AddController("EMU00002", false);
                controller.ServerAddress = IPAddress.Loopback;
                controller.Port = ((IPEndPoint)server.LocalEndpoint).Port;
                controller.NumberOfDoors = 2;
                controller.RefreshState();
                manager.QueueConnect("EMU00002", false);

                DateTime deadline = DateTime.Now.AddSeconds(20);
                while (!server.Pending() && DateTime.Now < deadline)
                    Thread.Sleep(100);
                Assert.True(server.Pending());
                using (TcpClient link = server.AcceptTcpClient())
                {
                    link.ReceiveTimeout = 10000;
                    var header = new PacketHeader();
                    header.ReadFrom(Read(link, PacketHeader.HeaderSize), 0);
                    var envelope = new SkytunnelEnvelope(header, Read(link, header.PacketSize - PacketHeader.HeaderSize));

                    Assert.Equal("EMU00002", PacketDecoder.ExtractSerialNumber(envelope).ToString());
                    var decoder = new PacketDecoder("emulator", new PanelCipher(header.CryptType));
                    Assert.True(decoder.TryDecodeResponse(envelope), decoder.ErrorMessage);
                    Assert.Single(decoder.ObjectsInDataStore);

                    var request = Assert.IsType<ConnectionRequest>(ProtocolMessage.Create(decoder.ObjectsInDataStore[0]));
                    Assert.Equal(WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_STATUS, request.Channel);
                    Assert.Equal(WELLEVIO_PATH_TYPES_T.WELLEVIO_PATH_TLS_TCP, request.Path);
                    Assert.Equal((ushort)controller.Port, request.Request.m_insight_server_port);
                }
            }
            finally
            {
                manager.Stop();
                manager.Disconnect("EMU00002");
                server.Stop();
            }
        }
    }
}
