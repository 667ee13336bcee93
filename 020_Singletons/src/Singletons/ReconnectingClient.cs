/*
 * Keeps one outgoing TCP session to the configured server from a dedicated thread, redialing
 * whenever no socket exists or the socket reports it is disconnected. Start sets _protected and
 * launches the thread. Stop clears the flag, stops the current session and closes the socket, and
 * the worker leaves its loop at its next check. Failed attempts are reported through OnError and
 * retried after RetryTimeMS.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.Common.Communication;

namespace Singletons
{
    internal class ReconnectingClient<TClientSessionManager> : ConnectionListenerBase<TClientSessionManager>
        where TClientSessionManager : SecureConnectionBase, new()
    {
        private TcpClient _tcpClient;
        private TClientSessionManager _manager;
        // The communication thread
        private readonly Thread _thread;

        /// <summary>
        /// Keeps TcpClientWorker looping; only Start sets it and only Stop clears it.
        /// </summary>
        private bool _protected;

        public ReconnectingClient()
        {
        }

        public ReconnectingClient(CommunicationServiceConnectionSettings settings) : base(settings)
        {
            _thread = new Thread(TcpClientWorker);
        }

        public override string ServiceName
        {
            // Reports connecting only when a session exists and has stopped; before the first
            // session it reports connected.
            get { return _manager == null || !_manager.IsStopped ? Strings.Connected : Strings.Connecting; }
        }

        /// <summary>
        /// A Thread cannot be restarted, so Start can succeed only once per instance.
        /// </summary>
        public override void Start()
        {
            _protected = true;
            _thread.Start();
        }

        public override void Stop()
        {
            _protected = false;
            SecureConnectionBase manager = _manager;
            manager?.Stop();

            TcpClient client = _tcpClient;
            if (client != null)
                client.Close();
            _tcpClient = null;
            OnConnectionChanged(_manager);
        }

        public override System.Collections.Generic.IEnumerable<TClientSessionManager> GetConnections()
        {
            // Always one element, which is null until the worker creates its first session.
            return new System.Collections.Generic.List<TClientSessionManager> { _manager };
        }

        private void TcpClientWorker()
        {
            IPAddress localAddress;
            while (_protected)
            {
                if (_tcpClient == null || !_tcpClient.Connected)
                {
                    try
                    {
                        TcpClient client = _tcpClient;
                        if (client != null)
                            client.Close();
                        _tcpClient = new TcpClient();
                        // A literal IP address is dialed directly; any other text goes to the
                        // host-name overload of Connect, which resolves it.
                        var settingLocalAddress = IPAddress.TryParse(Settings.RemoteServerIP, out localAddress);

                        if (settingLocalAddress)
                        {
                            _tcpClient.Connect(localAddress, Settings.Port);
                        }
                        else
                        {
                            _tcpClient.Connect(Settings.RemoteServerIP, Settings.Port);
                        }

                        _manager = new TClientSessionManager();
                        _manager.Closed += OnConnectionClosed;
                        _manager.RemoteEndName = _tcpClient.Client.RemoteEndPoint.ToString();
                        OnConnected(_tcpClient.GetStream(), _manager);
                        _manager.Start();
                        OnDisconnected(_tcpClient.GetStream(), _manager);
                    }
                    catch (Exception ex)
                    {
                        // Stops any session from this or an earlier attempt, drops the socket so
                        // the next pass dials again, and reports the server, port and error text.
                        _manager?.Stop();

                        TcpClient client = _tcpClient;
                        if (client != null)
                            client.Close();
                        _tcpClient = null;

                        OnError(String.Format(Strings.TcpClientConnectFailedFormat, Settings.RemoteServerIP, Settings.Port, ex.Message), ex);
                    }
                }

                if (!_protected)
                    break;

                // A RetryTimeMS of zero or less ends the worker after one pass, so a dropped
                // connection is not redialed; 5000 rechecks every five seconds.
                if (Settings.RetryTimeMS <= 0)
                    break;

                Thread.Sleep(Settings.RetryTimeMS);
            }
        }

        /// <summary>
        /// Handles Closed for the current session; once it reports IsStopped it is stopped,
        /// unsubscribed and announced, and the worker redials when the socket shows disconnected.
        /// </summary>
        public void OnConnectionClosed(object sender, EventArgs e)
        {
            var manager = sender as TClientSessionManager;
            if (manager == null)
                return;

            if (manager.IsStopped)
            {
                manager.Stop();
                manager.Closed -= OnConnectionClosed;
                OnConnectionChanged(manager);
            }
        }
    }
}
