/*
 * Listens on a TCP port and accepts connections one after another, reusing a single
 * SocketAsyncEventArgs for every accept. Each accepted socket is wrapped in a PacketClient that
 * queues received packets, and ConnectToPanel runs on a scheduled action with a timeout read from
 * the registry and clamped to 10000–120000 ms. A connection that ConnectToPanel returns is
 * reported through RaiseStatusChanged; otherwise the client is stopped. Stop sets a closing flag
 * so that later accept completions return without starting another accept.
 */
using System.Collections.Concurrent;
using System.Net;
using System.Net.Sockets;
using System;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using IXLAVO.ORM;
using IXLAVO.Util;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Logging;

namespace Holders
{
    public sealed class TcpListenerService : ControllerConnectionBase
    {
        private int _iPort;
        private bool _bClosing;
        private Socket _sock;
        private EndPoint _ep;

        public TcpListenerService(int mPort)
        {
            _iPort = mPort;
        }

        public override void Start()
        {
            // Setup the server socket for incoming connections
            _ep = new IPEndPoint(IPAddress.Any, _iPort);
            _sock = new Socket(((IPEndPoint)_ep).AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            _sock.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            _sock.Bind(_ep);
            _sock.ReceiveBufferSize = Math.Min(1000, int.MaxValue);
            _sock.Listen((int)SocketOptionName.MaxConnections);

            // Reused for every accept operation
            SocketAsyncEventArgs e = new SocketAsyncEventArgs();
            // Handle accepts that complete asynchronously
            e.Completed += new EventHandler<SocketAsyncEventArgs>(sae_Accept);
            AcceptNext(e);

            Logger.Log(LogLevel.INFO, "Integriti Server started. Listening for connections on port {0}", _ep);
        }

        public override void Stop()
        {
            _bClosing = true;

            if (_sock != null)
                _sock.Close();
        }

        public void AcceptNext(SocketAsyncEventArgs args)
        {
            // Clears the socket from the previous accept so that a new socket is created for this
            // one.
            args.AcceptSocket = null;

            // AcceptAsync returns false when it completed synchronously, and Completed is then not
            // raised, so the result is handled here directly.
            if (!_sock.AcceptAsync(args))
                ProcessAccept(args);
        }

        void sae_Accept(object sender, SocketAsyncEventArgs e)
        {
            ProcessAccept(e);
        }

        private void ProcessAccept(SocketAsyncEventArgs e)
        {
            // After Stop, returning here without calling AcceptNext ends the accept loop.
            if (_bClosing) return;

            if (e.SocketError == SocketError.Success)
            {
                if (e.AcceptSocket != null)
                {
                    Logger.Log(LogLevel.INFO, StringResources.GetString(21024), e.AcceptSocket.RemoteEndPoint);
                    Socket client = e.AcceptSocket;
                    // The handshake runs on the scheduler so the accept loop is not blocked. The
                    // socket is copied to a local because e is reused, and its AcceptSocket is
                    // cleared on the next accept.
                    ActionScheduler.Schedule(() => AccepSocketAsync(e.RemoteEndPoint, client), StringResources.GetString(21115));
                }
            }

            // Starts the next accept even after a failed one, so a single error does not stop
            // listening.
            AcceptNext(e);
        }

        private void AccepSocketAsync(EndPoint remoteEndPoint, Socket ss)
        {
            PacketClient cdl = new PacketClient();
            // Packet collection is turned on before Attach so that packets from the socket are
            // queued from the start.
            cdl.SetOpen(null, true);
            cdl.Attach(ss);

            try
            {
                int timeout = (int)Singletons.RegistryPaths.GetValue(Registry.LocalMachine, Singletons.RegistryPaths.SettingsKey, StringResources.GetString(21150), (object)15000);
                // For example, a stored 5000 is raised to 10000, and a stored 300000 is lowered to
                // 120000.
                if (timeout < 10000)
                {
                    timeout = 10000;
                }
                else if (timeout > 120000)
                {
                    timeout = 120000;
                }

                ControllerConnection3 connection = ConnectToPanel(null, cdl, timeout);
                // Stops queueing packets once the handshake returns. This also discards any
                // packets still waiting in the queue.
                cdl.SetOpen(null, false);

                if (connection != null)
                {
                    RaiseStatusChanged(connection);
                }
                else
                {
                    // Make sure to close a connection that was not taken over
                    cdl.Stop(null);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(LogLevel.WARN, ex, "Error in AccepSocketAsync for socket - serial NO.: {0}", cdl.ComponentName);
                // Any failure during the handshake raises a health event and then closes the
                // socket.
                Singletons.HealthMonitorService.Instance.HandleHealthEvent(HealthMonitorLogEventTypes.Integriti_Server_Connection_Error);
                cdl.Stop(null);
            }
        }
    }
}
