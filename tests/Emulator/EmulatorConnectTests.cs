using System;
using System.Linq;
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
    /// The headless emulator's start (ControllerManager): a controller added by serial number and
    /// queued connects to the server address and port it was given and opens with its connect
    /// request (PacketProcessor.SendFirstPacket).
    /// </summary>
    public class EmulatorConnectTests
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
        public void QueuedControllerConnectsAndSendsItsConnectRequest()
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
                {
                    link.ReceiveTimeout = 10000;
                    var header = new PacketHeader();
                    header.ReadFrom(Read(link, PacketHeader.HeaderSize), 0);
                    byte[] data = Read(link, header.PacketSize - PacketHeader.HeaderSize);

                    // An out-packet, AES-CBC encrypted, with the panel serial in the 16-byte trailer.
                    Assert.Equal(TCPIR_PKT_TYPE_T.PacketTypeOutPacket, header.PacketType);
                    Assert.Equal(WELLEVIO_CRYPT_TYPES_T.Crypt_AES_CBC, header.CryptType);
                    Assert.Equal(0, (data.Length - 16) % 16);
                    byte[] serial = new PanelSerialNumber("EMU000001").SerialNumberBytes;
                    Assert.Equal(serial, data.Skip(data.Length - 16).Take(serial.Length).ToArray());
                }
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
