using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using IntegritiControllerEmulator;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.WELLEVIO;
using Xunit;

namespace Security.Tests
{
    /// <summary>
    /// The emulator's direct TCP link to the server (PacketSendReceiveSocket), against a listener
    /// on 127.0.0.1 standing in for the server.
    /// </summary>
    public class EmulatorSocketTests
    {
        private static byte[] Wire(PacketHeader header, byte[] data)
        {
            var bytes = new byte[PacketHeader.HeaderSize + data.Length];
            int offset = 0;
            header.WriteTo(bytes, ref offset);
            Buffer.BlockCopy(data, 0, bytes, offset, data.Length);
            return bytes;
        }

        private static PacketHeader Header(ushort size) =>
            new PacketHeader { CryptType = WELLEVIO_CRYPT_TYPES_T.NONE, PacketSize = size, PaddingByteCount = 8 };

        [Fact]
        public void ServerPacketArrivesWholeAndEmulatorPacketGoesOutAsWritten()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var link = new PacketSendReceiveSocket(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
            var connected = new ManualResetEventSlim();
            var received = new ManualResetEventSlim();
            SkytunnelEnvelope got = null;
            link.ConnectionChanged += (s, e) => connected.Set();
            link.PacketReceived += (s, e) => { got = e.Packet; received.Set(); };
            try
            {
                link.Connect();
                using (var server = listener.AcceptTcpClient())
                {
                    Assert.True(connected.Wait(5000));
                    link.ReceivePacket();

                    // Server to emulator: the header is read first, then the rest by its size field.
                    var data = Enumerable.Range(1, 24).Select(i => (byte)i).ToArray();
                    var inbound = Wire(Header(32), data);
                    server.GetStream().Write(inbound, 0, inbound.Length);
                    Assert.True(received.Wait(5000));
                    Assert.Equal(32, got.Header.PacketSize);
                    Assert.Equal(data, got.Data);

                    // A header that arrives in two reads is gathered whole before it is parsed.
                    received.Reset();
                    link.ReceivePacket();
                    server.GetStream().Write(inbound, 0, 3);
                    Thread.Sleep(200);
                    server.GetStream().Write(inbound, 3, inbound.Length - 3);
                    Assert.True(received.Wait(5000));
                    Assert.Equal(data, got.Data);

                    // Emulator to server: the envelope goes out as header bytes then data.
                    var reply = new SkytunnelEnvelope(Header(28), Enumerable.Repeat((byte)0xA5, 20).ToArray());
                    link.Send(reply, false);
                    var outbound = new byte[28];
                    int read = 0;
                    server.ReceiveTimeout = 5000;
                    while (read < outbound.Length)
                        read += server.GetStream().Read(outbound, read, outbound.Length - read);
                    Assert.Equal(Wire(Header(28), reply.Data), outbound);
                }
            }
            finally
            {
                link.Disconnect();
                listener.Stop();
            }
        }
    }
}
