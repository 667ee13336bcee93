using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Logging;
using MatrixCommonCodebase;

namespace IXLAVO.Skytunnel.Common
{
    /// <summary>
    /// A TCP connection to a Skytunnel relay: connects, runs the secure handshake (as SecureSkytunnelClientSocket
    /// does, but asynchronously), then reads packets until the connection closes, handing each to OnSkyTunnelPacket.
    /// </summary>
    public abstract class SkytunnelSecureAsyncSocket : IDisposable
    {
        protected Socket m_socket;

        protected SkytunnelEncryptionProvider m_txCrypto = new SkytunnelEncryptionProvider(IR_Defines.SKY_DEFAULT_KEY, IR_Defines.SKY_DEFAULT_IV);
        protected SkytunnelEncryptionProvider m_rxCrypto = new SkytunnelEncryptionProvider(IR_Defines.SKY_DEFAULT_KEY, IR_Defines.SKY_DEFAULT_IV);

        private readonly SemaphoreSlim m_sendLock = new SemaphoreSlim(1, 1);
        private readonly SocketAsyncEventArgs m_sendArgs = new SocketAsyncEventArgs();
        private readonly SocketAsyncEventArgs m_receiveArgs = new SocketAsyncEventArgs();

        public int ProtocolVersion;

        // A packet's size is a ushort; a received one is read with 16 spare bytes after it.
        private const int BufferSize = ushort.MaxValue + 1 + 16;

        protected SkytunnelSecureAsyncSocket()
        {
            m_sendArgs.SetBuffer(new byte[BufferSize], 0, BufferSize);
            m_receiveArgs.SetBuffer(new byte[BufferSize], 0, BufferSize);
        }

        public EndPoint RemoteEndPoint { get; set; }

        public async Task Connect(EndPoint endPoint)
        {
            IPEndPoint target = endPoint as IPEndPoint;
            if (endPoint is DnsEndPoint dns)
            {
                IPAddress[] addresses = await Dns.GetHostAddressesAsync(dns.Host);
                IPAddress address = addresses.FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses.First();
                target = new IPEndPoint(address, dns.Port);
            }
            var socket = new Socket(target.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            await Task.Factory.FromAsync(socket.BeginConnect, socket.EndConnect, (EndPoint)target, null);
            m_socket = socket;
            await OnSocketConnectionEstablished(socket);
        }

        /// <summary>
        /// Runs the handshake on a new connection and starts reading packets.
        /// </summary>
        protected virtual async Task OnSocketConnectionEstablished(Socket socket)
        {
            var crypto_start = new Messages.CryptStart();
            await crypto_start.ToUnencryptedPacket().SendToSocketAsync(socket, m_sendArgs, null);

            m_txCrypto.Initialize(crypto_start.SeedKey, crypto_start.RandomTX);
            m_rxCrypto.Initialize(crypto_start.SeedKey, crypto_start.RandomRX);

            var responseHandshake = await SkytunnelPacket.ReceiveFromSocketAsync(socket, m_receiveArgs, m_rxCrypto);
            if (responseHandshake == null)
                throw new Exception("no handshake received from skytunnel");

            var crypto_challenge = SkyUtil.MessageFromPacket<Messages.CryptChallenge>(responseHandshake);
            ProtocolVersion = crypto_challenge.ProtocolVersion;

            var crypto_confirm = new Messages.CryptConfirm()
            {
                RandomData = crypto_challenge.RandomData,
                ProtocolVersion = SkyUtil.CurrentSkyTunnelProtocolVersion
            };
            await _SendPacket_Unsafe(crypto_confirm.ToPacket(), false);

            var receiving = ReceiveLoop(socket);
        }

        private async Task ReceiveLoop(Socket socket)
        {
            try
            {
                SkytunnelPacket packet;
                while ((packet = await SkytunnelPacket.ReceiveFromSocketAsync(socket, m_receiveArgs, m_rxCrypto)) != null)
                {
                    OnSkyTunnelPacket(packet);
                }
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.ERROR, ex, "{0}: receive failed", this);
            }
            ShutdownConnection();
        }

        protected abstract void OnSkyTunnelPacket(SkytunnelPacket skyPacket);

        /// <summary>
        /// Sends a packet, encrypted with the session's TX key when the packet is flagged encrypted.
        /// </summary>
        public void Send(SkytunnelPacket skyPacket)
        {
            m_sendLock.Wait();
            try
            {
                skyPacket.SendToSocket(m_socket, m_txCrypto);
            }
            finally
            {
                m_sendLock.Release();
            }
        }

        /// <summary>
        /// Sends a packet asynchronously; with lockSend false the caller must know no other send runs at the same time.
        /// </summary>
        protected async Task _SendPacket_Unsafe(SkytunnelPacket skyPacket, bool lockSend)
        {
            if (lockSend)
                await m_sendLock.WaitAsync();
            try
            {
                await skyPacket.SendToSocketAsync(m_socket, m_sendArgs, m_txCrypto);
            }
            finally
            {
                if (lockSend)
                    m_sendLock.Release();
            }
        }

        protected virtual void ShutdownConnection()
        {
            Socket socket = Interlocked.Exchange(ref m_socket, null);
            if (socket == null)
                return;
            try
            {
                socket.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
            }
            socket.Close();
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool bDisposing)
        {
            ShutdownConnection();
            if (bDisposing)
            {
                m_sendArgs.Dispose();
                m_receiveArgs.Dispose();
            }
        }
    }
}
