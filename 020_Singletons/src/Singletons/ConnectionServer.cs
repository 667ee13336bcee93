/*
 * Accepts incoming TCP connections on every local interface at the configured port, filters each
 * caller by host address or IPv4 range, and wraps each accepted socket in a new
 * TClientSessionManager. Start opens the listener and queues one asynchronous accept, and each
 * accept callback queues the next one before handling its own client. Accepted sessions are kept
 * in connections under syncLock. They leave it through OnClientDisconnected, while Stop stops
 * every session but leaves them listed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;

using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.Common.Communication.Interfaces;

namespace Singletons
{
    internal class ConnectionServer<TClientSessionManager> : ConnectionListenerBase<TClientSessionManager>
        where TClientSessionManager : SecureConnectionBase, new()
    {
        private readonly ActiveTcpListener _tcpListener;
        /// <summary>
        /// Open sessions; code here adds, removes and enumerates the list only under syncLock.
        /// </summary>
        public readonly List<TClientSessionManager> connections = new List<TClientSessionManager>();
        public readonly object syncLock = new object();

        /// <summary>
        /// Leaves _tcpListener null, so ServiceName reports Starting and Start or Stop cannot be
        /// used on such an instance.
        /// </summary>
        public ConnectionServer()
        {
        }

        public ConnectionServer(CommunicationServiceConnectionSettings settings) : base(settings)
        {
            _tcpListener = new ActiveTcpListener(IPAddress.Any, settings.Port);
        }

        /// <summary>
        /// Shows the listening-on-port text only after Start has activated the listener; before
        /// that, or with no listener, it shows the starting text.
        /// </summary>
        public override string ServiceName { get { return _tcpListener != null && _tcpListener.IsListening ? String.Format(Strings.ListeningOnPort, Settings.Port) : Strings.Starting; } }

        public override void Start()
        {
            if (Settings.SecurityType == ESecurityType.Ssl)
            {
                var certificate = Settings.GetServerX509Certificate();
                try
                {
                }
                finally
                {
                    if (certificate != null)
                        certificate.Dispose();
                }
            }

            _tcpListener.Start();
            BeginAcceptTcpClient();
        }

        public override void Stop()
        {
            try
            {
                // Stopping the listener first ends further accepts before the sessions are torn
                // down; the sessions stay in the list afterwards.
                _tcpListener.Stop();
                lock (syncLock)
                {
                    foreach (var item in connections)
                    {
                        item.Stop();
                        item.GetBufferedStream().Dispose();
                        OnConnectionChanged(item);
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        public override IEnumerable<TClientSessionManager> GetConnections()
        {
            // Returns a snapshot copy, taken under syncLock, so callers can enumerate while
            // connections change.
            lock (syncLock)
            {
                return connections.ToList();
            }
        }

        private void BeginAcceptTcpClient()
        {
            IAsyncResult result = _tcpListener.BeginAcceptTcpClient(TcpClientReceived, _tcpListener);
        }

        private static uint ToUInt32(IPAddress address)
        {
            byte[] bytes = address.GetAddressBytes();
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
            return BitConverter.ToUInt32(bytes, 0);
        }

        private void TcpClientReceived(IAsyncResult ar)
        {
            try
            {
                // The next accept is queued before this client is handled, so a slow or failing
                // client does not stop the listener from taking new connections.
                BeginAcceptTcpClient();

                TcpClient client = _tcpListener.EndAcceptTcpClient(ar);
                try
                {
                    IPAddress remoteAddress = ((IPEndPoint)client.Client.RemoteEndPoint).Address;

                    switch (Settings.IPEndPointType)
                    {
                        case EAllowedIncomingType.NamedHost:
                            {
                                string remoteIpAddress = remoteAddress.MapToIPv4().ToString();
                                if (String.Compare(Settings.HostName, remoteIpAddress, StringComparison.InvariantCultureIgnoreCase) != 0)
                                {
                                    client.Dispose();
                                    OnError(String.Format(Strings.CommunicationServiceDidntConnect, remoteAddress));
                                    return;
                                }
                                break;
                            }
                        case EAllowedIncomingType.IPRange:
                            {
                                uint lowerRange = ToUInt32(IPAddress.Parse(Settings.StartIP));
                                uint upperRange = ToUInt32(IPAddress.Parse(Settings.EndIP));
                                uint address = ToUInt32(remoteAddress);

                                if (lowerRange > address || address > upperRange)
                                {
                                    client.Dispose();
                                    OnError(String.Format(Strings.CommunicationServiceDidntConnect, remoteAddress));
                                    return;
                                }

                                break;
                            }
                        default:
                            break;
                    }

                    // The session is set up and handed the network stream through OnConnected
                    // before it is listed and started.
                    TClientSessionManager manager = new TClientSessionManager();
                    manager.Closed += OnClientDisconnected;
                    manager.RemoteEndName = client.Client.RemoteEndPoint.ToString();
                    OnConnected(client.GetStream(), manager);
                    // Added under syncLock.
                    lock (syncLock)
                    {
                        connections.Add(manager);
                    }
                    manager.Start();
                    OnDisconnected(client.GetStream(), manager);
                }
                catch
                {
                    // A failure after accepting closes the socket and rethrows into the outer
                    // catch, which ends this callback.
                    client.Close();
                    throw;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Handles Closed from sessions created here; only a listed session that reports IsStopped
        /// is stopped, unsubscribed, removed, announced through OnConnectionChanged and disposed,
        /// all under syncLock.
        /// </summary>
        public void OnClientDisconnected(object sender, EventArgs e)
        {
            var manager = sender as TClientSessionManager;
            if (manager == null)
                return;

            if (connections.Contains(manager))
            {
                if (manager.IsStopped)
                {
                    lock (syncLock)
                    {
                        manager.Stop();
                        manager.Closed -= OnClientDisconnected;
                        connections.Remove(manager);
                        OnConnectionChanged(manager);
                        manager.Dispose();
                    }
                }
            }
        }
    }
}
