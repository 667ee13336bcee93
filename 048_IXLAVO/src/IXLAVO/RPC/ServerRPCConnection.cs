using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Threading;
using IXLAVO.Logging;
using IXLAVO.RPC.Protocol;
using IXLAVO.RPC.Server;
using IXLAVO.RPC.Sockets;
using Support;

namespace IXLAVO.RPC
{
    /// <summary>
    /// Server end of one accepted RPC connection: decodes the client's messages, hands them to its
    /// HostSession and sends replies and raised events back.
    /// </summary>
    internal sealed class ServerRPCConnection : IProtocolMessageHandler, IConnectionDiagnostics
    {
        private static long s_totalConnections;

        private readonly FramedConnection m_framedConnection = new FramedConnection();
        private readonly Socket m_socket;
        private readonly HostSession m_session;
        private readonly IObjectSerializer m_serializer;
        private readonly RPCCryptoServicesProvider m_cryptoServer = new RPCCryptoServicesProvider();
        private readonly object m_sendLock = new object();

        public event EventHandler Disconnected;

        internal ServerRPCConnection(Socket socket, EndPoint remoteEndPoint, IMethodInvoker serviceInstanceProvider)
        {
            m_socket = socket;
            InstanceUID = Interlocked.Increment(ref s_totalConnections);
            m_session = new HostSession(remoteEndPoint, serviceInstanceProvider, this);
            m_serializer = new RemoteObjectSerializer(m_session);
            m_session.GlobalEventRaised += OnGlobalEventRaised;
            m_framedConnection.DataReceived += OnDataReceived;
            m_framedConnection.Disconnected += OnConnectionDisconnected;
        }

        /// <summary>
        /// Number of connections accepted since the process started.
        /// </summary>
        public static long TotalConnections => Interlocked.Read(ref s_totalConnections);

        public long InstanceUID { get; }

        public IHostSession Session => m_session;

        public string ConnectionName
        {
            get => m_framedConnection.LogName;
            set => m_framedConnection.LogName = value;
        }

        public bool IsClosing
        {
            get => m_framedConnection.IsClosing;
            set => m_framedConnection.IsClosing = value;
        }

        public DateTimeOffset TimeStarted => m_framedConnection.TimeStarted;
        public DateTimeOffset TimeLastReceived => m_framedConnection.TimeLastReceived;
        public long TxCount => m_framedConnection.TxCount;
        public long RxCount => m_framedConnection.RxCount;

        /// <summary>
        /// Starts receiving; called once the server has announced the session.
        /// </summary>
        public void Start()
        {
            m_framedConnection.AttachSocket(m_socket);
        }

        public void Close()
        {
            m_framedConnection.Close();
        }

        public string DumpInfo()
        {
            return InstanceUID + ": " + m_framedConnection.GetStatusReport();
        }

        private void OnConnectionDisconnected(object sender, EventArgs e)
        {
            m_session.GlobalEventRaised -= OnGlobalEventRaised;
            m_session.Close();
            Disconnected?.Invoke(this, EventArgs.Empty);
        }

        private void SendObject(object graph, string description)
        {
            lock (m_sendLock)
            {
                using (var bufferStream = new MemoryStream())
                using (var cryptoStream = new CryptoStream(bufferStream, m_cryptoServer.CreateEncrypter(), CryptoStreamMode.Write))
                {
                    m_serializer.Serialize(cryptoStream, graph);
                    cryptoStream.FlushFinalBlock();
                    m_framedConnection.Send(bufferStream.GetBuffer(), 0, (int)bufferStream.Length, description);
                }
            }
        }

        private void OnDataReceived(object sender, DataReceivedEventArgs e)
        {
            object graph;
            using (var bufferStream = new MemoryStream(e.Buffer))
            using (var cryptoStream = new CryptoStream(bufferStream, m_cryptoServer.CreateDecrypter(), CryptoStreamMode.Read))
            {
                graph = m_serializer.Deserialize(cryptoStream);
            }

            if (!(graph is NetObject netObject))
            {
                HandleUnexpected(graph);
                return;
            }

            netObject.Accept(this);
        }

        private void HandleUnexpected(object graph)
        {
            Log.Write(LogLevel.Warning, Resources.ERR_UNRECOGNISED_NETOBJECT_ARRIVED, Util.DescribeObjectType(graph));
            Close();
        }

        private void OnGlobalEventRaised(object sender, GlobalEventHandlerEventArgs e)
        {
            SendObject(new NetEventRaise(e.InstanceId, e.EventName, e.Args), e.InstanceName);
        }

        void IProtocolMessageHandler.HandleMethodInvoke(NetMethodInvoke request)
        {
            // Runs off the receive thread, with the session known to Util.GetCurrentHostSession.
            TaskSessionContext.RunWithSession(m_session, state =>
            {
                NetMethodReturn reply;
                try
                {
                    reply = m_session.InvokeMethod(request);
                }
                catch (Exception e)
                {
                    Exception thrown = e is TargetInvocationException ? e.InnerException ?? e : e;
                    reply = new NetExceptionThrow(request.ID, thrown);
                }

                try
                {
                    SendObject(reply, request.MethodName);
                }
                catch (SerializationException e)
                {
                    SendObject(new NetExceptionThrow(request.ID, e), request.MethodName);
                }
            }, null);
        }

        void IProtocolMessageHandler.HandleDefaultHandlerRequest(NetDefaultHandlerRequest request)
        {
            TaskSessionContext.RunWithSession(m_session, state =>
            {
                NetMethodReturn reply;
                try
                {
                    reply = new NetDefaultReply(request.ID, m_session.CreateInstance(request));
                }
                catch (Exception e)
                {
                    reply = new NetExceptionThrow(request.ID, e is TargetInvocationException ? e.InnerException ?? e : e);
                }
                SendObject(reply, request.InterfaceTypeName);
            }, null);
        }

        void IProtocolMessageHandler.HandleReleaseSharedObject(NetReleaseSharedObject request)
        {
            m_session.ReleaseSharedObject(request);
            SendObject(new NetDefaultReply(request.ID, 0), "NetReleaseSharedObject");
        }

        void IProtocolMessageHandler.HandleEventSubscribe(NetEventSubscribe subscribe)
        {
            m_session.SubscribeEvent(subscribe);
        }

        void IProtocolMessageHandler.HandleEventUnsubscribe(NetEventUnsubscribe unsubscribe)
        {
            m_session.UnsubscribeEvent(unsubscribe);
        }

        /// <summary>
        /// Clients never send replies or event raises; either one closes the connection.
        /// </summary>
        void IProtocolMessageHandler.HandleMethodReturn(NetMethodReturn methodReturn)
        {
            HandleUnexpected(methodReturn);
        }

        void IProtocolMessageHandler.HandleEventRaise(NetEventRaise raise)
        {
            HandleUnexpected(raise);
        }
    }
}
