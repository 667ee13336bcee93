/*
 * Keeps one TCP connection to a relay server and carries several controller connection sessions
 * over it, each keyed by its request's remote id. RegisterSession records a session and opens the
 * socket on first use, trying redirect paths first and then registry hosts. It then sends a
 * connect control packet and blocks until a response arrives or the wait ends. A background
 * receiver thread reads packets and finds the session for each one. It passes response frames to
 * that session and the PacketReceived event, and applies control codes such as activation progress
 * and server-change redirects. The request map is shared between that thread and callers and is
 * guarded by locking on the map itself; closing the last session shuts the socket down and
 * releases the client from ServerCommandCache.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.DbObjects;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Logging;
using IXLAVO.Skytunnel.Common;
using IXLAVO.Skytunnel.Common.Messages;
using IXLAVO.Skytunnel.Common.SkyStruct;
using IXLAVO.Util;
using Microsoft.Win32;
using IXLAVO.Integriti.WELLEVIO;

namespace Holders
{
    /// <summary>
    /// Implements ChannelBase through explicit members that forward to the public methods, so
    /// interface callers get the same locking and shutdown behaviour.
    /// </summary>
    public sealed class SkytunnelClient : SecureSkytunnelClientSocket, ChannelBase
    {
        /// <summary>
        /// Set in OpenSocket from ProtocolVersion and overwritten by any status text that begins
        /// with PacketExtension. When true, outgoing responses carry a request id and closing a
        /// session notifies the relay.
        /// </summary>
        public bool SkytunnelUnderstandsPacketExtension { get; private set; }
        /// <summary>
        /// Raised on the receiver thread for each PACKET_RESPONSE that maps to a session. Handlers
        /// run synchronously, so a slow handler delays reading the next packet.
        /// </summary>
        public event EventHandler<PacketReceivedEventArgs> PacketReceived;
        /// <summary>
        /// Raised with null event args after the receiver loop fails and all sessions have been
        /// closed.
        /// </summary>
        public event EventHandler<ConnectionLostEventArgs> Disconnected;
        /// <summary>
        /// Typed as the nested enum below, not the Holders.ConnectionState that sessions use. It
        /// becomes Connected in OpenSocket and Faulted when the last session is removed.
        /// </summary>
        public ConnectionState ConnectionStatus { get; private set; }

        public WELLEVIO_PATH_TYPES_T PathType => WELLEVIO_PATH_TYPES_T.DriverServer;

        public string LocalAddress
        {
            // Empty until OpenSocket records the socket's local endpoint.
            get { return (_socketLocalEndpoint?.ToString()) ?? ""; }
        }

        /// <summary>
        ///     Remote IP of Skytunnel server
        /// </summary>
        public string RemoteAddress
        {
            // Empty before OpenSocket runs; afterwards it is the endpoint string of the TCP
            // socket, which includes the port.
            get { return (_socketRemoteEndpoint?.ToString()) ?? ""; }
        }

        /// <summary>
        /// Defaults passed to the registry reads in LoadFromRegistry for Host2, Host and Port.
        /// </summary>
        private const string SkytunnelWwwHost = "www.tunnel-relay.example";
        private const string SkytunnelHost = "tunnel-relay.example";
        private const int SkytunnelPort = 40844;
        private const string LogCategory = "Skytunnel";
        /// <summary>
        /// Shared by all instances and incremented atomically in the constructor, so each client's
        /// log label gets a distinct number starting at 1.
        /// </summary>
        private static int _uniqueCounter;
        private int _connectionId;
        /// <summary>
        /// Open sessions keyed by the connect request's RemoteId; all access except GetSessionCount
        /// locks on this dictionary instance.
        /// </summary>
        private Dictionary<string, WellevioConnectionSession> _requests;
        private EndPoint _socketLocalEndpoint;
        private EndPoint _socketRemoteEndpoint;
        private Thread _receiver;
        /// <summary>
        /// Set when the last session is removed. It ends the receiver loop, makes SendToSession
        /// return early and suppresses the relay notification in CloseSession.
        /// </summary>
        private bool _shutdown;
        /// <summary>
        /// host:port key of the relay actually connected, as built by ConnectionKey; compared in
        /// ApplyServerChange.
        /// </summary>
        private string _remoteServerEndpoint;
        private byte[] _serverIdBytes;

        public SkytunnelClient()
        {
            _connectionId = -1;
            _requests = new Dictionary<string, WellevioConnectionSession>();
            _remoteServerEndpoint = "";
            var serverId = ControllerCoordinator.Instance.Database.ServerInstance.InstanceId;
            _serverIdBytes = serverId.ToByteArray();
            // Overwrites the -1 assigned above; Interlocked keeps numbers unique when clients are
            // created on several threads.
            _connectionId = Interlocked.Increment(ref _uniqueCounter);
        }

        /// <summary>
        /// Log label that combines the instance number with the connected relay endpoint.
        /// </summary>
        private string ThisString => $"SkytunnelControllerWcfClient Skytunnel#{_connectionId} {_remoteServerEndpoint}";

        public override string ToString()
        {
            return ThisString;
        }

        /// <summary>
        /// Builds the comparison key for an endpoint; for example, host h and port 40844 give
        /// h:40844.
        /// </summary>
        private static string ConnectionKey(string remoteHost, int remotePort)
        {
            return $"{remoteHost}:{remotePort}";
        }

        /// <summary>
        /// Returns true only when the command's first path names the relay this client is already
        /// connected to. An empty path list returns false, and any later paths are ignored.
        /// </summary>
        public bool ApplyServerChange(ChangeServerCmd cmd)
        {
            var p = cmd.Paths.FirstOrDefault();
            if (p == null)
            {
                return false;
            }

            var ns = ConnectionKey(p.Host, p.Port);
            return string.Equals(_remoteServerEndpoint, ns);
        }

        /// <summary>
        /// SESSION_ACTIVE maps to IN_PROGRESS and ACTIVATED maps to SUCCESS; every other response
        /// code is reported as TIMEOUT.
        /// </summary>
        private AsyncOperationState StatusConvert(SKY_CONTROL_RESPONSE_CODE_TYPE_T state)
        {
            switch (state)
            {
                case SKY_CONTROL_RESPONSE_CODE_TYPE_T.SKY_CONTROL_RESPONSE_SESSION_ACTIVE:
                    return AsyncOperationState.IN_PROGRESS;
                case SKY_CONTROL_RESPONSE_CODE_TYPE_T.SKY_CONTROL_RESPONSE_ACTIVATED:
                    return AsyncOperationState.SUCCESS;
                default:
                    return AsyncOperationState.TIMEOUT;
            }
        }

        /// <summary>
        /// Releases the client from the command cache, closes every session through
        /// CloseSessions(null), then raises Disconnected. The handler is copied to a local first,
        /// so a concurrent unsubscribe cannot clear it between the null check and the call.
        /// </summary>
        private void EndOfContinuousReceive()
        {
            ServerCommandCache.Release(this);
            CloseSessions(null);
            var rr = Disconnected;
            if (rr != null)
            {
                rr(this, null);
            }
        }

        /// <summary>
        /// Runs on a background thread until _shutdown is set. Each packet is routed to a session
        /// by its Part1 request id. Any exception ends the loop, closes every session and raises
        /// Disconnected through EndOfContinuousReceive.
        /// </summary>
        private void ReceiverThread()
        {
            try
            {
                while (!_shutdown)
                {
                    // Reads block for at most the 35000 ms receive timeout set in OpenSocket. A
                    // null result restarts the loop, so _shutdown is checked again.
                    var newpacket = ReceivePacketWithRxCrypto(m_socket, m_rxCrypto);

                    if (newpacket == null)
                    {
                        continue;
                    }

                    // Only Part1 responses carry a request id. Other packets get a null key, which
                    // GetPendingResponse resolves to whichever session the map enumerates first.
                    string requestkey = newpacket.Header.m_flags.IsPart1Response() ? newpacket.Part1Response.Extension.RequestId : null;

                    var w = GetPendingResponse(requestkey);

                    // Also reached when the map is empty, because FirstOrDefault then yields a
                    // default pair whose Value is null.
                    if (w == null)
                    {
                        Log.Write(LogLevel.Warning, "{0} Packet received but no request found {1}", new object[] { ThisString, newpacket.SourceId });
                    }
                    else
                    {
                        // TryAcquire only decides whether this debug line is written; the packet
                        // is processed either way.
                        if (ConnectRequestHandler.TryAcquire(w.RequestId))
                            Log.Write(LogLevel.Debugging, LogCategory, "{0} {1} {2} {3}", new object[] { ThisString, w.RequestId, newpacket.SourceId, w.Finished ? "Request already finished" : "Processing as response" });

                        switch (newpacket.Header.m_type)
                        {
                            case SKY_PACKET_PAYLOAD_T.PACKET_RESPONSE:

                                // Holders.ConnectionState is the session state type, separate from
                                // this class's nested ConnectionState.
                                w.SetState(Holders.ConnectionState.Connected);
                                var r = new SkytunnelEnvelope(newpacket);
                                // The envelope is handed to the session before the event is
                                // raised, and the same object is then given to subscribers.
                                w.AddRequestResolution(r);
                                var handler = PacketReceived;
                                if (handler != null)
                                {
                                    handler(this, new PacketReceivedEventArgs(r, w.RequestId));
                                }
                                else
                                {
                                    Log.Write(LogLevel.Debugging, LogCategory, "{0} Request received but no subscriber {1}", new object[] { ThisString, w.RequestId });
                                }

                                break;

                            case SKY_PACKET_PAYLOAD_T.PACKET_CONTROL:

                                var payload = newpacket.Payload;

                                // Control subtypes other than the two handled below are read and
                                // dropped.
                                switch (payload.m_control.m_generic.m_type)
                                {
                                    case SKY_CONTROL_TYPE_T.SKY_CONTROL_RESPONSE_CODE:

                                        var payloadresp = newpacket.Payload;
                                        // A change-server grant redirects the session; any other
                                        // response code is treated as activation progress.
                                        if (payloadresp.m_control.m_status_response.m_response_type == SKY_CONTROL_RESPONSE_CODE_TYPE_T.SKY_CONTROL_GRANT_CHANGE_SERVER)
                                        {
                                            SetStatusChangeServerRequired(newpacket, w);
                                        }
                                        else
                                        {
                                            SetStatusForActivation(newpacket, w);
                                        }

                                        break;

                                    case SKY_CONTROL_TYPE_T.SKY_CONTROL_DEBUG_CONNECT:
                                        var payloadext = newpacket.Payload;
                                        // Only updates the shared debug-connect flag in the
                                        // command cache; the session found above is left
                                        // unchanged.
                                        ServerCommandCache.SetDebugConnect(payloadext.m_control.m_connect_controller.IsDebug);
                                        break;
                                }

                                break;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // No new receiver is started here; a later receiver thread only comes from
                // OpenSocket.
                Log.WriteException(LogLevel.Warning, e, "{0} Receive failed", new object[] { ThisString });
                EndOfContinuousReceive();
            }
        }

        /// <summary>
        /// A status text that starts with PacketExtension lets the relay change the extension flag
        /// after connecting: text containing Supported sets it true, and any other such text sets
        /// it false. The same text becomes the session status and the message of a progress report.
        /// That report's state comes from StatusConvert; for example, SESSION_ACTIVE gives
        /// IN_PROGRESS.
        /// </summary>
        private void SetStatusForActivation(SkytunnelPacket received, WellevioConnectionSession w)
        {
            var payload = received.Payload;
            var statusText = payload.m_control.m_status_response.GetText();
            if (statusText.StartsWith("PacketExtension"))
            {
                SkytunnelUnderstandsPacketExtension = statusText.Contains("Supported");
            }

            var session = w;
            payload = received.Payload;
            session.SetStatus(payload.m_control.m_status_response.GetText());
            var connectRequest = w.ConnectRequest;
            payload = received.Payload;
            var progress = new MsgEnrolmentProgress(payload.m_control.m_status_response.GetText());
            var stateProgress = progress;
            var payload2 = received.Payload;
            stateProgress.State = StatusConvert(payload2.m_control.m_status_response.m_response_type);
            connectRequest.SetProgress(progress);
        }

        /// <summary>
        /// Stores the decoded command under the request id, which OpenSocket later uses to look up
        /// paths to try first. The session is removed from the map so later packets are no longer
        /// routed to it, but it is not closed here. Its state is set to SwitchingSkyTunnels after
        /// the lock has been released.
        /// </summary>
        private void SetStatusChangeServerRequired(SkytunnelPacket received, WellevioConnectionSession w)
        {
            var payload = received.Payload;
            var reference = ChangeServerCmd.DecodeFromString(payload.m_control.m_status_response.GetText());

            ServerCommandCache.AddRedirect(w.RequestId, reference);

            Log.Write(LogLevel.Debugging, LogCategory, "{0} Change server required {1} {2}", new object[] { ThisString, w.RequestId, reference.ToString() });

            var requests = _requests;
            var lockWasTaken = false;
            try
            {
                Monitor.Enter(requests, ref lockWasTaken);

                var removed = _requests.Remove(w.RequestId);
            }
            finally
            {
                if (lockWasTaken)
                {
                    Monitor.Exit(requests);
                }
            }
            w.SetState(Holders.ConnectionState.SwitchingSkyTunnels);
        }

        /// <summary>
        /// A null id returns the first session the dictionary enumerates, or null when the map is
        /// empty; an unknown id also returns null.
        /// </summary>
        private WellevioConnectionSession GetPendingResponse(string requestId)
        {
            {
                var requests = _requests;

                var lockWasTaken = false;
                try
                {
                    Monitor.Enter(requests, ref lockWasTaken);

                    if (requestId == null)
                    {
                        var kv = _requests.FirstOrDefault();
                        return kv.Value;
                    }

                    WellevioConnectionSession w;
                    if (_requests.TryGetValue(requestId, out w))
                    {
                        return w;
                    }
                }
                finally
                {
                    if (lockWasTaken)
                    {
                        Monitor.Exit(requests);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null for an unknown id. A null id throws from Dictionary.ContainsKey, so callers
        /// must pass a real id.
        /// </summary>
        public WellevioConnectionSession GetSession(string requestId)
        {
            var requests = _requests;

            var lockWasTaken = false;
            try
            {
                Monitor.Enter(requests, ref lockWasTaken);

                if (_requests.ContainsKey(requestId))
                {
                    return _requests[requestId];
                }

                return null;
            }
            finally
            {
                if (lockWasTaken)
                {
                    Monitor.Exit(requests);
                }
            }
        }

        /// <summary>
        /// Copies the values under the lock so callers can iterate without holding it. Returns
        /// null, not an empty list, when there are no sessions.
        /// </summary>
        public List<WellevioConnectionSession> GetAllSessions()
        {
            var list = new List<WellevioConnectionSession>();
            var requests = _requests;

            var lockWasTaken = false;
            try
            {
                Monitor.Enter(requests, ref lockWasTaken);

                foreach (var item in _requests.Values)
                {
                    list.Add(item);
                }
            }
            finally
            {
                if (lockWasTaken)
                {
                    Monitor.Exit(requests);
                }
            }

            if (list.Count != 0)
            {
                return list;
            }

            return null;
        }

        public int GetSessionCount()
        {
            return _requests.Count;
        }

        /// <summary>
        /// Each read passes one of the constants above as its default. Port is cast to int, so the
        /// stored value must be integer-typed.
        /// </summary>
        private static SkytunnelEndpoint LoadFromRegistry()
        {
            var host = (string)RegistryUtil.GetValue(Registry.LocalMachine, ServerSettings.SkytunnelRegistryPath, "Host", SkytunnelHost);
            var host2 = (string)RegistryUtil.GetValue(Registry.LocalMachine, ServerSettings.SkytunnelRegistryPath, "Host2", SkytunnelWwwHost);
            var port = (int)RegistryUtil.GetValue(Registry.LocalMachine, ServerSettings.SkytunnelRegistryPath, "Port", SkytunnelPort);
            var result = new SkytunnelEndpoint(host, port, host2);
            return result;
        }

        /// <summary>
        /// Registers the session and opens the connection if the client is still Idle. It then
        /// sends the connect control packet and blocks the caller for up to 45 seconds before
        /// returning the session.
        /// </summary>
        internal WellevioConnectionSession RegisterSession(MsgConnectRequest request)
        {
            WellevioConnectionSession result = null;

            {
                var requests = _requests;

                var lockWasTaken = false;
                try
                {
                    Monitor.Enter(requests, ref lockWasTaken);

                    var mrid = request.RemoteId;

                    // A duplicate RemoteId returns the existing session at once; no packet is sent
                    // and the caller does not wait again.
                    if (_requests.ContainsKey(mrid))
                    {
                        Log.Write(LogLevel.Debugging, LogCategory, "{0} Request already in progress, reusing existing wait {1}", new object[] { ThisString, mrid });

                        return _requests[mrid];
                    }

                    var srw = new WellevioConnectionSession { RequestId = request.RemoteId, ConnectRequest = request };
                    result = srw;
                    _requests[request.RemoteId] = result;

                    Log.Write(LogLevel.Debugging, LogCategory, "{0} New request sending {1}", new object[] { ThisString, request.RemoteId });
                }
                finally
                {
                    if (lockWasTaken)
                    {
                        Monitor.Exit(requests);
                    }
                }
            }

            // Only an Idle client opens a socket, so later registrations share the connection. The
            // hello message goes out before any connect request and advertises packet-extension
            // support.
            if (ConnectionStatus == ConnectionState.Idle)
            {
                OpenSocket(request.RemoteId);
                var nro = new NewConnectionRequest
                {
                    ConnectionType = NewConnectionRequest.ConnectionTypes.IrProtocol,
                    Version = VersionInfo_Common.GetVersionString(),
                    MachineName = Environment.MachineName,
                    ServerName = ServerSettings.ServerName,
                    Status = MessageStatus.Ready.ToString(),
                    IsStandby = new bool?(ServerRole.IsStandby()),
                    ServerSupportsPacketExtensions = true
                };
                var nr = nro;
                SendPacket(this, nr.Encode());
                Log.Write(LogLevel.Debugging, LogCategory, "{0} New request sent from skytunnel client {1}", new object[] { ThisString, request.RemoteId });
            }

            // The second argument is true exactly when the request uses no authentication.
            var remote1 = ControllerDiscovery2.BuildConnectPacket(request, request.Authentication == MsgConnectRequest.AuthenticationType.None);

            var req = new SKY_CONTROL_CONNECT_CONTROLLER_T();
            req.m_type = SKY_CONTROL_TYPE_T.SKY_CONTROL_CONNECT;
            req.GenerateName(request.RemoteId);
            // The request buffer holds up to 256 bytes. copySize receives the encoded length,
            // which is stored as a byte in m_requestSize.
            var chars = req.CreateRequestWriter(0, 256);
            var copySize = 0;
            var success = remote1.Encode(chars, ref copySize);
            req.m_requestSize = (byte)copySize;
            req.SetRequest(chars);

            var data = StructConverter.ToBytes(req);

            var packet = PacketHandler.CreateSocketBase(SKY_PACKET_PAYLOAD_T.PACKET_CONTROL, data, false);
            var sent = packet.SendPacketWithTxCrypto(m_socket, null, 0);

            Log.Write(LogLevel.Debugging, LogCategory, "{0} Connect request sent {1}", new object[] { ThisString, request.RemoteId });

            // The wait's result is ignored and the session is returned either way, so callers have
            // to check its state.
            result.WaitForResponse(45000);

            return result;
        }

        /// <summary>
        /// Builds candidate endpoints in priority order: stored redirect paths for this request id,
        /// then the registry Host, then Host2 if it is set and differs. debugWhy serves both as log
        /// text and as the redirect lookup key.
        /// </summary>
        private void OpenSocket(string debugWhy)
        {
            // Only a warning is logged here before the field is reassigned below.
            if (m_socket != null)
            {
                Log.Write(LogLevel.Warning, LogCategory, "{0} Socket being closed {1}", new object[] { ThisString, debugWhy });
            }

            m_socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            var endpoints = new List<SkytunnelEndpoint>();

            var redir = ServerCommandCache.GetRedirect(debugWhy);
            if (redir != null)
            {
                endpoints.AddRange(redir.Paths.Select(i => new SkytunnelEndpoint(i.Host, i.Port, null)));
            }

            var registry = LoadFromRegistry();

            endpoints.Add(new SkytunnelEndpoint(registry.Host, registry.Port, null));

            if (!string.IsNullOrEmpty(registry.Host2))
            {
                if (!string.Equals(registry.Host2, registry.Host))
                {
                    endpoints.Add(new SkytunnelEndpoint(registry.Host2, registry.Port, null));
                }
            }

            // maxall counts the candidates left after the current one. With three candidates, a
            // failure on the first logs remaining 2, and a failure on the third rethrows. The
            // registry entry guarantees at least one candidate.
            var maxall = endpoints.Count;
            foreach (var sep in endpoints)
            {
                maxall--;
                try
                {
                    m_socket.Connect(sep.Host, sep.Port);

                    _remoteServerEndpoint = ConnectionKey(sep.Host, sep.Port);

                    Log.Write(LogLevel.Debugging, LogCategory, "{0} Remote connected to {1} {2}", new object[] { ThisString, debugWhy, m_socket.LocalEndPoint.ToString() });
                    break;
                }
                catch (Exception e)
                {
                    Log.WriteException(LogLevel.Error, e, "{0} Skytunnel connect failed {1} {2}:{3} remaining {4}", new object[] { ThisString, debugWhy, sep.Host, sep.Port, maxall });
                    if (maxall <= 0)
                    {
                        throw;
                    }
                }
            }

            _socketLocalEndpoint = m_socket.LocalEndPoint;
            _socketRemoteEndpoint = m_socket.RemoteEndPoint;

            // Applies to every blocking synchronous read made by the receiver thread.
            m_socket.ReceiveTimeout = 35000;

            InitReceiveHandler(this);

            // Taken from the base class's ProtocolVersion after InitReceiveHandler.
            // SetStatusForActivation can later change it.
            SkytunnelUnderstandsPacketExtension = ProtocolVersion > 2;

            Log.Write(LogLevel.Debugging, LogCategory, "{0} Connect state {1} {2}", new object[] { ThisString, debugWhy, ProtocolVersion });

            ConnectionStatus = ConnectionState.Connected;

            _receiver = new Thread(ReceiverThread);

            // A background thread does not keep the process alive when the application exits.
            _receiver.IsBackground = true;
            _receiver.Start();
        }

        /// <summary>
        /// Encodes the envelope into a buffer sized by AggregatePacketLen and sends it as a
        /// PACKET_RESPONSE. The request id header is filled in only when the relay understands
        /// packet extensions. _shutdown is checked before encoding and again before sending, so a
        /// close that happens in between skips the send.
        /// </summary>
        public void SendToSession(SkytunnelEnvelope packet, string waitId)
        {
            if (_shutdown)
            {
                return;
            }

            var buffer = new byte[packet.AggregatePacketLen];

            var size = 0;
            var success = packet.Encode(buffer, ref size);

            var p2 = PacketHandler.CreateSocketBase(SKY_PACKET_PAYLOAD_T.PACKET_RESPONSE, buffer, false);

            if (SkytunnelUnderstandsPacketExtension)
            {
                p2.RequestId = IdGenerator.GenerateRequestId(waitId);
            }

            if (!_shutdown)
            {
                var sent = p2.SendPacketWithTxCrypto(m_socket, null, 0);
            }
        }

        /// <summary>
        /// With a waitId, removes and closes only that session, and returns quietly for an unknown
        /// id; with null, removes and closes all sessions. Whenever the map ends up empty, the
        /// connection is torn down: _shutdown is set, the socket is closed, the status becomes
        /// Faulted and the client is released from the cache. Sessions are closed after the lock is
        /// released.
        /// </summary>
        public void CloseSessions(string waitId)
        {
            WellevioConnectionSession w = null;
            IEnumerable<WellevioConnectionSession> wset = null;
            var count = 0;
            var requests = _requests;

            var lockWasTaken = false;
            try
            {
                Monitor.Enter(requests, ref lockWasTaken);

                // An empty map returns before any teardown happens.
                if (_requests.Count == 0)
                {
                    return;
                }

                if (waitId != null)
                {
                    if (_requests.ContainsKey(waitId))
                    {
                        w = _requests[waitId];
                        var ignored = _requests.Remove(waitId);
                    }
                    else
                    {
                        return;
                    }
                }
                else
                {
                    // Monitor is re-entrant, so GetAllSessions can take the same lock here. Its
                    // result is non-null because the map was checked to be non-empty.
                    wset = GetAllSessions();
                    _requests.Clear();
                }

                // For example, closing one of two sessions leaves 1 and keeps the socket open,
                // while closing the last one or all of them leaves 0.
                count = _requests.Count;

                if (count == 0)
                {
                    try
                    {
                        _shutdown = true;
                        if (m_socket != null) m_socket.Close();
                    }
                    catch
                    {
                        // ignored
                    }
                    ConnectionStatus = ConnectionState.Faulted;
                }
            }
            finally
            {
                if (lockWasTaken)
                {
                    Monitor.Exit(requests);
                }
            }

            if (count == 0)
            {
                ServerCommandCache.Release(this);
            }

            if (waitId != null)
            {
                // w is non-null here because an unknown id returned earlier. When this was the
                // last session, _shutdown is already set, so no relay notification is sent.
                CloseSession(w);
                return;
            }

            if (wset != null)
            {
                foreach (var w2 in wset)
                {
                    CloseSession(w2);
                }
            }
        }

        /// <summary>
        /// Looks up the session under the lock but waits outside it, so other threads can use the
        /// map while this caller blocks for up to timeout. An unknown id logs a warning and returns
        /// null.
        /// </summary>
        public SkytunnelEnvelope ReceivePacket(string requestId, int timeout)
        {
            WellevioConnectionSession w = null;

            {
                var requests = _requests;

                var lockWasTaken = false;
                try
                {
                    Monitor.Enter(requests, ref lockWasTaken);

                    if (!_requests.TryGetValue(requestId, out w))
                    {
                        Log.Write(LogLevel.Warning, "Request did not exist {0}", new object[] { requestId });
                        return null;
                    }
                }
                finally
                {
                    if (lockWasTaken)
                    {
                        Monitor.Exit(requests);
                    }
                }
            }

            return w.WaitForMessage(timeout);
        }

        public void ConfigureSession(string requestId, bool open)
        {
            // ChannelBase.SetOpen forwards here, so it always throws as well.
            throw new NotSupportedException();
        }

        public bool IsSessionOpen(string requestId)
        {
            // ChannelBase.IsOpen forwards here, so it always throws as well.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Records the close time in the shared ClosedSessions map, replacing any earlier time for
        /// the same id. While the connection is up and the relay understands extensions, a
        /// SKY_CONTROL_DEBUG_CONNECT control named after the request id is sent. Send errors are
        /// swallowed so a failed send does not stop the local close.
        /// </summary>
        private void CloseSession(WellevioConnectionSession session)
        {
            var closedSessions = ServerCommandCache.ClosedSessions;
            var requestId = session.RequestId;
            var now = DateTime.Now;
            var closedAt = closedSessions.AddOrUpdate(requestId, now, (key, previous) => DateTime.Now);

            if (!_shutdown)
            {
                if (SkytunnelUnderstandsPacketExtension)
                {
                    try
                    {
                        var payload = new SKY_CONTROL_CONNECT_CONTROLLER_T();
                        payload.m_type = SKY_CONTROL_TYPE_T.SKY_CONTROL_DEBUG_CONNECT;
                        payload.GenerateName(session.RequestId);
                        var packet = PacketHandler.CreateSocketBase(SKY_PACKET_PAYLOAD_T.PACKET_CONTROL, StructConverter.ToBytes(payload), true);
                        SendPacket(this, packet);
                    }
                    catch
                    {
                        // ignored
                    }
                }
            }

            session.Close();
        }

        /// <summary>
        /// The explicit interface members forward to the public methods, so both entry points share
        /// one implementation.
        /// </summary>
        void ChannelBase.SetOpen(string requestId, bool open)
        {
            ConfigureSession(requestId, open);
        }

        bool ChannelBase.IsOpen(string requestId)
        {
            return IsSessionOpen(requestId);
        }

        SkytunnelEnvelope ChannelBase.DequeueFrame(string requestId, int timeout)
        {
            return ReceivePacket(requestId, timeout);
        }

        void ChannelBase.WriteFrame(SkytunnelEnvelope packet, string waitId)
        {
            SendToSession(packet, waitId);
        }

        void ChannelBase.Stop(string waitId)
        {
            CloseSessions(waitId);
        }

        /// <summary>
        /// Through ChannelBase, the channel is identified by its local endpoint and displayed by
        /// the relay's endpoint.
        /// </summary>
        string ChannelBase.ComponentName => LocalAddress;

        string ChannelBase.DisplayName => RemoteAddress;

        /// <summary>
        /// Subscriptions made through the interface attach directly to the public events, so both
        /// kinds of subscriber receive the same raises.
        /// </summary>
        event EventHandler<PacketReceivedEventArgs> ChannelBase.FrameReceived
        {
            add { PacketReceived += value; }
            remove { PacketReceived -= value; }
        }

        event EventHandler<ConnectionLostEventArgs> ChannelBase.ErrorRaised
        {
            add { Disconnected += value; }
            remove { Disconnected -= value; }
        }

        /// <summary>
        /// Idle is the default value, so a new client opens its socket on the first
        /// RegisterSession; nothing in this class sets Idle again.
        /// </summary>
        public enum ConnectionState
        {
            Idle = 0,
            Connected = 1,
            Faulted = 2,
        }
    }
}
