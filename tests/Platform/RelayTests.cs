using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Skytunnel.Client;
using IXLAVO.Skytunnel.Common;
using IXLAVO.Skytunnel.Common.Licensing;
using IXLAVO.Skytunnel.Common.Messages;
using IXLAVO.Util;
using Xunit;

namespace Security.Tests
{
    public class RelayTests
    {
        private static SkytunnelEncryptionProvider Session(byte[] seed, uint nonce)
        {
            var crypto = new SkytunnelEncryptionProvider(new byte[16], new byte[16]);
            crypto.Initialize(seed, nonce);
            return crypto;
        }

        [Fact]
        public void EncryptedPacketIsSentAndParsedBack()
        {
            var seed = Guid.NewGuid().ToByteArray();
            var payload = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
            var stream = new MemoryStream();

            new SkytunnelPacket(SKY_PACKET_PAYLOAD_T.SKY_PACKET_PAYLOAD_NETWORK, payload, true).SendToStream(stream, Session(seed, 7));
            stream.Position = 0;
            var received = SkytunnelPacket.ReceiveFromStream(stream, Session(seed, 7));

            Assert.Equal(20, received.Header.m_size);            // 4 header + 10 payload + 4 CRC + 2 padding
            Assert.Equal(SKY_PACKET_PAYLOAD_T.SKY_PACKET_PAYLOAD_NETWORK, received.Header.m_type);
            Assert.Equal(payload, received.PayloadData);
        }

        [Fact]
        public void ReceivedEncryptedPacketIsForwardedUnderAnotherSessionKey()
        {
            var seed = Guid.NewGuid().ToByteArray();
            var payload = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
            var inbound = new MemoryStream();
            new SkytunnelPacket(SKY_PACKET_PAYLOAD_T.SKY_PACKET_PAYLOAD_NETWORK, payload, true).SendToStream(inbound, Session(seed, 1));
            inbound.Position = 0;

            var outbound = new MemoryStream();
            SkytunnelPacket.ReceiveFromStream(inbound, Session(seed, 1)).SendToStream(outbound, Session(seed, 2));
            outbound.Position = 0;

            Assert.Equal(payload, SkytunnelPacket.ReceiveFromStream(outbound, Session(seed, 2)).PayloadData);
        }

        /// <summary>A stream that hands out at most 8 bytes a read, as a network stream may.</summary>
        private sealed class TrickleStream : MemoryStream
        {
            public override int Read(byte[] buffer, int offset, int count) => base.Read(buffer, offset, Math.Min(count, 8));
        }

        [Fact]
        public void PacketArrivingInSmallPiecesIsReadWhole()
        {
            var payload = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 };
            var stream = new TrickleStream();
            new SkytunnelPacket(SKY_PACKET_PAYLOAD_T.SKY_PACKET_PAYLOAD_NETWORK, payload, false).SendToStream(stream);
            stream.Position = 0;

            Assert.Equal(payload, SkytunnelPacket.ReceiveFromStream(stream).PayloadData);
        }

        [Fact]
        public void PacketWithAnotherSessionKeyFailsItsCrc()
        {
            var seed = Guid.NewGuid().ToByteArray();
            var stream = new MemoryStream();
            new SkytunnelPacket(SKY_PACKET_PAYLOAD_T.SKY_PACKET_PAYLOAD_NETWORK, new byte[40], true).SendToStream(stream, Session(seed, 1));
            stream.Position = 0;

            Assert.ThrowsAny<Exception>(() => SkytunnelPacket.ReceiveFromStream(stream, Session(seed, 2)));
        }

        [Fact]
        public void HeaderShorterThanItsCrcAndPaddingIsRejected()
        {
            // Encrypted flag (CRC of 4 bytes) and 15 bytes of padding, but a size of 8.
            var stream = new MemoryStream(new byte[] { (byte)SKY_PACKET_PAYLOAD_T.SKY_MESSAGE, 0x8F, 8, 0, 0, 0, 0, 0 });

            Assert.Null(SkytunnelPacket.ReceiveFromStream(stream));
        }

        [Fact]
        public void MessagePacketIsReadAsItsOwnMessageClass()
        {
            var confirm = new CryptConfirm { RandomData = new byte[] { 9, 8, 7 }, ProtocolVersion = 2 };

            var stream = new MemoryStream();
            confirm.ToUnencryptedPacket().SendToStream(stream);
            stream.Position = 0;

            var message = SkyUtil.MessageFromPacket<BaseMessage>(SkytunnelPacket.ReceiveFromStream(stream));

            var read = Assert.IsType<CryptConfirm>(message);
            Assert.Equal(confirm.RandomData, read.RandomData);
            Assert.Equal(2, read.ProtocolVersion);
        }

        [Fact]
        public void PanelKeyWithWrongChecksumIsRefused()
        {
            var data = Guid.NewGuid().ToByteArray();
            byte crc = Crc8.ComputeChecksum(data);
            string good = HexConverter.ToHex(data) + HexConverter.ToHex(new[] { crc });
            string bad = HexConverter.ToHex(data) + HexConverter.ToHex(new[] { (byte)(crc ^ 1) });

            Assert.Equal(data, KeyFormatter.GetKeyData(good));
            Assert.Equal(LicenseKeyFormatType.PanelKeyBadChecksum, KeyFormatter.GetKeyFormatType(bad));
            Assert.Throws<InvalidLicenseException>(() => KeyFormatter.GetKeyData(bad));
        }

        [Fact]
        public async Task ClientHandshakesWithRelayAndSendsItsConnectionRequest()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;

            var relay = Task.Run(() =>
            {
                using (Socket s = listener.AcceptSocket())
                {
                    // CRYPT_START2 comes in clear: it carries the session's seed key and nonces.
                    var start = SkytunnelPacket.ReceiveFromSocket(s);
                    Assert.Equal(SKY_PACKET_PAYLOAD_T.SKY_PACKET_PAYLOAD_SKY_CRYPT_START2, start.Header.m_type);
                    var cs = StructConverter.FromBytes<SKY_CRYPT_START2_T>(start.PayloadData);
                    var rx = Session(cs.m_seed_key, cs.m_nonce_tx);
                    var tx = Session(cs.m_seed_key, cs.m_nonce_rx);

                    var challenge = new CryptChallenge { ProtocolVersion = 2 };
                    challenge.ToPacket().SendToSocket(s, tx);
                    var confirm = SkyUtil.MessageFromPacket<CryptConfirm>(SkytunnelPacket.ReceiveFromSocket(s, rx));
                    var request = SkyUtil.MessageFromPacket<NewConnectionRequest>(SkytunnelPacket.ReceiveFromSocket(s, rx));
                    return Tuple.Create(challenge.RandomData, confirm.RandomData, request);
                }
            });

            using (var client = new GeneralSkytunnelClientConnection("127.0.0.1", port))
            {
                var id = Guid.NewGuid();
                await client.Start(new NewConnectionRequest { ConnectionType = NewConnectionRequest.ConnectionTypes.SkySDK, ID = id });
                var result = await relay;

                Assert.Equal(result.Item1, result.Item2);
                Assert.Equal(id, result.Item3.ID);
                Assert.Equal(NewConnectionRequest.ConnectionTypes.SkySDK, result.Item3.ConnectionType);
            }
            listener.Stop();
        }
    }
}
