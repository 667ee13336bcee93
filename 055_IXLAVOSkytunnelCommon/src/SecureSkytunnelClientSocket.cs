/*
 * Owns the socket to the SkyTunnel and two encryption providers, one per direction, and runs the
 * handshake that keys them. Both providers start with the default key and IV. The handshake sends
 * a CryptStart in the clear, then re-initialises the providers from its seed key and its separate
 * TX and RX random values. It reads the challenge through the RX provider and answers through the
 * TX provider. Send and SendDontEncrypt share one lock, so packets from different threads go out
 * one at a time.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using MatrixCommonCodebase;

namespace IXLAVO.Skytunnel.Common
{
    public class SecureSkytunnelClientSocket
    {
        //! Socket to the SkyTunnel
        protected Socket m_socket;

        private object m_lockObj = new object();

        protected SkytunnelEncryptionProvider m_txCrypto = new SkytunnelEncryptionProvider(IR_Defines.SKY_DEFAULT_KEY, IR_Defines.SKY_DEFAULT_IV);
        protected SkytunnelEncryptionProvider m_rxCrypto = new SkytunnelEncryptionProvider(IR_Defines.SKY_DEFAULT_KEY, IR_Defines.SKY_DEFAULT_IV);

        public int ProtocolVersion;

        protected void DoSkytunnelSecureHandshake()
        {
            var crypto_start = new Messages.CryptStart();

            // Sent without encryption; the providers are only re-keyed after this send.
            crypto_start.ToUnencryptedPacket().SendToSocket(m_socket);

            // Init our crypto providers now we have the keys stored in crypto_start
            m_txCrypto.Initialize(crypto_start.SeedKey, crypto_start.RandomTX);
            m_rxCrypto.Initialize(crypto_start.SeedKey, crypto_start.RandomRX);

            // Receive handshake response from skytunnel
            // Use the crypto initalized above for the rx crypto
            var responseHandshake = SkytunnelPacket.ReceiveFromSocket(m_socket, m_rxCrypto);
            // A null packet here means no reply arrived, and the handshake fails.
            if (responseHandshake == null)
                throw new Exception("no handshake received from skytunnel");

            var crypto_challenge = SkyUtil.MessageFromPacket<Messages.CryptChallenge>(responseHandshake);
            // Keeps the version the server reports, while the confirm below reports this side's
            // own version.
            ProtocolVersion = crypto_challenge.ProtocolVersion;

            var crypto_confirm = new Messages.CryptConfirm()
            {
                RandomData = crypto_challenge.RandomData,
                ProtocolVersion = SkyUtil.CurrentSkyTunnelProtocolVersion
            };

            // Echoes the challenge's random data back, encrypted with the newly keyed TX provider.
            crypto_confirm.ToPacket().SendToSocket(m_socket, m_txCrypto);
        }

        //! Encrypt and send data down the socket
        public void Send(SkytunnelPacket skyPacket)
        {
            lock (m_lockObj)
                skyPacket.SendToSocket(m_socket, m_txCrypto);
        }

        public void SendDontEncrypt(SkytunnelPacket skyPacket)
        {
            lock (m_lockObj)
                skyPacket.SendToSocket(m_socket);
        }
    }
}
