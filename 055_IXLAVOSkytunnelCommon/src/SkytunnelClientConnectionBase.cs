using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Logging;
using IXLAVO.Skytunnel.Common.SkyStruct;

namespace IXLAVO.Skytunnel.Common
{
    /// <summary>
    /// A blocking tunnel client over a list of relay endpoints: Start connects to the first that
    /// answers on its own thread, runs the secure handshake, sends heartbeats and reads packets until
    /// the connection drops; with auto-connect it then starts over.
    /// </summary>
    public abstract class SkytunnelClientConnectionBase : SecureSkytunnelClientSocket
    {
        private List<SkytunnelEndpoint> m_endpoints;
        private readonly bool m_autoConnectWhenDisconnected;
        private readonly Timer m_heartbeatTimer;
        private TimeSpan m_heartBeatTime = TimeSpan.FromSeconds(30.0);
        private volatile bool m_stopped;
        private readonly ManualResetEventSlim m_firstAttemptDone = new ManualResetEventSlim();

        protected SkytunnelClientConnectionBase(IEnumerable<SkytunnelEndpoint> endpoints, bool autoConnectWhenDisconnected)
        {
            m_endpoints = endpoints.ToList();
            m_autoConnectWhenDisconnected = autoConnectWhenDisconnected;
            m_heartbeatTimer = new Timer(OnHeartbeatTimer, null, -1, -1);
        }

        public bool IsConnected { get; private set; }

        public TimeSpan HeartBeatTime
        {
            get { return m_heartBeatTime; }
            set
            {
                m_heartBeatTime = value;
                if (IsConnected)
                    m_heartbeatTimer.Change((int)value.TotalMilliseconds, (int)value.TotalMilliseconds);
            }
        }

        /// <summary>
        /// Returns once the first connect is made or has failed on every endpoint, so a caller can
        /// read IsConnected (038's StartSkytunnel does); reconnects go on in the background.
        /// </summary>
        public void Start()
        {
            m_stopped = false;
            m_firstAttemptDone.Reset();
            new Thread(Run) { IsBackground = true, Name = "Skytunnel " + this }.Start();
            m_firstAttemptDone.Wait();
        }

        public void Disconnect()
        {
            m_stopped = true;
            CloseConnection();
        }

        public void SendMessage(SKY_MESSAGE_TYPE messageType, byte[] data)
        {
            // Same layout as BaseMessage.ToPacket: type, length, then the message bytes.
            byte[] payload = new byte[4 + data.Length];
            BitConverter.GetBytes((ushort)messageType).CopyTo(payload, 0);
            BitConverter.GetBytes((ushort)data.Length).CopyTo(payload, 2);
            data.CopyTo(payload, 4);
            Send(new SkytunnelPacket(SKY_PACKET_PAYLOAD_T.SKY_MESSAGE, payload, true));
        }

        protected abstract void OnHandshakeComplete();

        protected abstract void OnSkyMessage(Messages.BaseMessage message);

        protected abstract void OnSkyTunnelPacket(SkytunnelPacket skyPacket);

        protected virtual void OnConnected()
        {
        }

        protected virtual void OnDisconnected()
        {
        }

        protected virtual void HeartBeatSendFailure()
        {
            CloseConnection();
        }

        /// <summary>
        /// The relay's change-server command names the endpoints used from the next connect on.
        /// </summary>
        protected virtual void OnChangeServerCommandRecieved(ChangeServerCmd cmd)
        {
            if (cmd.Paths.Count > 0)
                m_endpoints = cmd.Paths.Select(p => new SkytunnelEndpoint(p.Address, p.Port)).ToList();
        }

        /// <summary>
        /// Reads one packet; a closed connection ends the read loop.
        /// </summary>
        protected virtual void ReceivePacket()
        {
            var packet = SkytunnelPacket.ReceiveFromSocket(m_socket, m_rxCrypto);
            if (packet == null)
            {
                CloseConnection();
                return;
            }

            OnSkyTunnelPacket(packet);
            if (packet.Header.m_type == SKY_PACKET_PAYLOAD_T.SKY_MESSAGE)
                OnSkyMessage(SkyUtil.MessageFromPacket<Messages.BaseMessage>(packet));
        }

        private void Run()
        {
            do
            {
                foreach (var endpoint in m_endpoints)
                {
                    if (m_stopped) break;
                    try
                    {
                        m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                        m_socket.Connect(endpoint.Address, endpoint.Port);
                        DoSkytunnelSecureHandshake();
                        IsConnected = true;
                        OnHandshakeComplete();
                        m_heartbeatTimer.Change((int)HeartBeatTime.TotalMilliseconds, (int)HeartBeatTime.TotalMilliseconds);
                        OnConnected();
                        m_firstAttemptDone.Set();
                        while (IsConnected && m_socket != null && m_socket.Connected)
                            ReceivePacket();
                    }
                    catch (Exception ex)
                    {
                        Log.WriteException(LogLevel.ERROR, ex, "skytunnel communication error with {0}", endpoint);
                    }
                    CloseConnection();
                }
                m_firstAttemptDone.Set();

                if (m_autoConnectWhenDisconnected && !m_stopped)
                    Thread.Sleep(5000);
            }
            while (m_autoConnectWhenDisconnected && !m_stopped);
        }

        private void OnHeartbeatTimer(object state)
        {
            SKY_CONTROL_HEARTBEAT_T heartbeat = new SKY_CONTROL_HEARTBEAT_T();
            heartbeat.m_type = SKY_CONTROL_TYPE_T.SKY_CONTROL_HEARTBEAT;
            try
            {
                Send(new SkytunnelPacket(SKY_PACKET_PAYLOAD_T.SKY_CONTROL, IXLAVO.Util.StructConverter.ToBytes(heartbeat), true));
            }
            catch (Exception ex)
            {
                Log.WriteException(LogLevel.WARNING, ex, "heartbeat to {0} failed", this);
                HeartBeatSendFailure();
            }
        }

        private void CloseConnection()
        {
            m_heartbeatTimer.Change(-1, -1);
            Socket socket = Interlocked.Exchange(ref m_socket, null);
            if (socket == null) return;

            socket.Close();
            if (IsConnected)
            {
                IsConnected = false;
                OnDisconnected();
            }
        }
    }
}
