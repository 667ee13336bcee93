/*
 * Builds and manages a list of message-bus connections to servers, then connects them, reports
 * their state and sends messages over them. The constructor checks the license for the MultiServer
 * feature. Without it, the constructor adds one connection to a fixed endpoint. With it, the
 * constructor hands StartupContext.RunRefresh to RetryRunner.Run. RunRefresh opens a session and
 * calls LoadServerConnections, which picks ServerInstance rows up to the licensed connection
 * limit. ConnectAll, DisconnectAll, SendMessage and SendMessages each walk the same connections
 * list, and each ServerConnection owns its RPC connection and the service obtained after
 * authentication.
 */
using IXLAVO.Integriti.Common.Licensing;
using System;
using System.Collections.Generic;

namespace Singletons
{
    public partial class MessageBusBroker
    {
        /// <summary>
        /// Created empty in the constructor and filled there or through LoadServerConnections.
        /// Every other member only iterates it.
        /// </summary>
        private List<ServerConnection> connections;

        /// <summary>
        /// The owner is passed to each ServerConnection, which subscribes
        /// owner.OnRpcMessageReceived after authenticating. The owner's Host is used to open
        /// database sessions.
        /// </summary>
        public MessageBusBroker(MessageBroadcaster owner)
        {
            this.connections = new List<ServerConnection>();

            // Carries owner and this broker into the Action given to RetryRunner.Run, because
            // RunRefresh takes no parameters.
            var context = new StartupContext
            {
                owner = owner,
                parent = this
            };
            // Without the feature there is exactly one connection, built from a fixed address on
            // port 44000 and carrying no ServerInstance. With the feature, RunRefresh fills the
            // list, and 5 is passed to RetryRunner.Run alongside it.
            if(!LicenseManager2.Instance.HasFeature(FeatureType.MultiServer))
                ConnectionListHolder.Add(this.connections, new ServerConnection(context.owner,
                    new System.Net.IPEndPoint(InstanceHolder12710.Parse(ResourceStrings.FromMilliseconds(42851)), 44000)));
            else
                RetryRunner.Run(ResourceStrings.FromMilliseconds(42870),
                    new Action(context.RunRefresh), 5);
        }

        /// <summary>
        /// Runs inside the session and transaction opened by RunRefresh, and appends to the
        /// connections list. The local machine's server is added first, and other servers fill the
        /// remaining licensed slots. Example: limit 3, five matching rows, one local: the local row
        /// is added, the limit drops to 2, and Take(2) adds the two freshest of the other four,
        /// giving 3 connections.
        /// </summary>
        private void LoadServerConnections(MessageBroadcaster owner, IXLAVO.ORM.ISession session)
        {
            // Read once here, then decremented for the local server below.
            var connectionLimit = InstanceHolder345.GetLicense(LicenseManager2.Instance).ServerConnectionLimit;
            var query = session.CreateLinqQuery<IXLAVO.Integriti.DbObjects.ServerInstance>();
            var parameter = Singleton037.Parameter(InstanceHolder1017.FromHandle(typeof(IXLAVO.Integriti.DbObjects.ServerInstance).TypeHandle),
                ResourceStrings.FromMilliseconds(17968));
            // Builds the expression for Where(s => (int)s.ServerType == 1) by hand, so the query
            // provider receives an expression tree rather than a delegate.
            var filtered = System.Linq.Queryable.Where<IXLAVO.Integriti.DbObjects.ServerInstance>(query, System.Linq.Expressions.Expression.Lambda<Func<IXLAVO.Integriti.DbObjects.ServerInstance, bool>>(
                InstanceHolder0735.Equal(InstanceHolder0715.Convert(SingletonHolder10715.Property(parameter,
                (System.Reflection.MethodInfo)SingletonHolder1134.FromHandle(typeof(IXLAVO.Integriti.DbObjects.ServerInstance).GetMethod("get_ServerType", System.Reflection.BindingFlags.Public |
                System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null,
                new Type[] { }, null).MethodHandle)), InstanceHolder1017.
                FromHandle(typeof(int).TypeHandle)), InstanceHolder10110.Constant(1, InstanceHolder1017.
                FromHandle(typeof(int).TypeHandle))), new System.Linq.Expressions.ParameterExpression[] { parameter }));
            // A fresh parameter is made for the second lambda, so each expression tree has its own
            // parameter.
            parameter = Singleton037.Parameter(InstanceHolder1017.FromHandle(typeof(IXLAVO.Integriti.DbObjects.ServerInstance).TypeHandle),
                ResourceStrings.FromMilliseconds(17968));
            // Orders by Heartbeat descending and runs the query with ToList, so later steps work
            // on an in-memory list whose first rows have the latest heartbeat.
            var servers = System.Linq.Enumerable.ToList<IXLAVO.Integriti.DbObjects.ServerInstance>(System.Linq.Queryable.OrderByDescending<IXLAVO.Integriti.DbObjects.ServerInstance, DateTime>(filtered,
                System.Linq.Expressions.Expression.Lambda<Func<IXLAVO.Integriti.DbObjects.ServerInstance, DateTime>>(SingletonHolder10715.Property(parameter,
                (System.Reflection.MethodInfo)SingletonHolder1134.FromHandle(typeof(IXLAVO.Integriti.DbObjects.ServerInstance).GetMethod("get_Heartbeat",
                System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null,
                new Type[] { }, null).MethodHandle)), new System.Linq.Expressions.ParameterExpression[] { parameter })));
            // The delegate is cached in a static field on first use and reused on later calls.
            Func<IXLAVO.Integriti.DbObjects.ServerInstance, bool> filter = CachedDelegates.serverTypeFilter;
            if(filter == null)
            {
                filter = new Func<IXLAVO.Integriti.DbObjects.ServerInstance, bool>(CachedDelegates.Instance.MatchesServerType);
                CachedDelegates.serverTypeFilter = filter;
            }
            // Finds the row whose key equals this machine's MachineId.
            var localServer = System.Linq.Enumerable.FirstOrDefault(servers, filter);
            if(localServer != null)
            {
                // Removed from the list so Take below cannot add the same server twice.
                SingletonHolder21.Remove(servers, localServer);
                ConnectionListHolder.Add(this.connections, new ServerConnection(owner, localServer));
                // The local server is added before the limit is tested, so it is connected even
                // when the limit starts at 0. The limit then becomes -1 and no other server is
                // added.
                connectionLimit--;
            }
            if(connectionLimit > 0)
            {
                if(System.Linq.Enumerable.Any<IXLAVO.Integriti.DbObjects.ServerInstance>(servers))
                {
                    // Take(servers, n) with n larger than the list just yields the whole list.
                    var enumerator = Sentinel63.GetEnumerator(System.Linq.Enumerable.Take(servers, connectionLimit));
                    try
                    {
                        while(SingletonHolder1179.Advance(enumerator))
                        {
                            var server = InstanceHolder1164.Current(enumerator);
                            ConnectionListHolder.Add(this.connections, new ServerConnection(owner, server));
                        }
                    }
                    finally
                    {
                        // Releases the enumerator even if creating a ServerConnection throws.
                        if(enumerator != null)
                            SingletonHolder595.ReleaseEnumerator(enumerator);
                    }
                }
            }
        }

        /// <summary>
        /// Enumerable.All returns true for an empty sequence. The Count &gt; 0 test makes an empty
        /// list report false.
        /// </summary>
        internal bool AllConnected
        {
            get
            {
                Func<ServerConnection, bool> isConnected = CachedDelegates.allConnectedFilter;
                if(isConnected == null)
                {
                    isConnected = new Func<ServerConnection, bool>(CachedDelegates.Instance.IsConnectedCheck);
                    CachedDelegates.allConnectedFilter = isConnected;
                }
                // Uses the same IsConnected test as ConnectionSummary.
                return System.Linq.Enumerable.All<ServerConnection>(connections, isConnected) && SelfInstanceHolder061.Count(this.connections) > 0;
            }
        }

        /// <summary>
        /// Formats a resource string with two arguments: the connected count, then the total. With
        /// 2 of 3 connections up, the arguments are 2 and 3.
        /// </summary>
        internal string ConnectionSummary
        {
            get
            {
                Func<ServerConnection, bool> isActive = CachedDelegates.connectedCountFilter;
                if(isActive == null)
                {
                    isActive = new Func<ServerConnection, bool>(CachedDelegates.Instance.IsActiveCheck);
                    CachedDelegates.connectedCountFilter = isActive;
                }
                return Sentinel1112.Format(ResourceStrings.FromMilliseconds(42836),
                    System.Linq.Enumerable.Count<ServerConnection>(System.Linq.Enumerable.Where<ServerConnection>(connections, isActive)),
                    SelfInstanceHolder061.Count(connections));
            }
        }

        /// <summary>
        /// Each Connect catches and logs its own failures, so one failing server does not stop the
        /// loop.
        /// </summary>
        internal void ConnectAll()
        {
            var enumerator = ConnectionEnumeratorHolder.GetEnumerator(this.connections);
            try
            {
                while(ConnectionMoveNextHolder.MoveNext(ref enumerator))
                    ConnectionCurrentHolder.Current(ref enumerator).Connect();
            }
            finally
            {
                enumerator.Dispose();
            }
        }

        /// <summary>
        /// Only disconnects each rpcConnection. Unlike ResetConnection, it leaves messageBusService
        /// set.
        /// </summary>
        internal void DisconnectAll()
        {
            var enumerator = ConnectionEnumeratorHolder.GetEnumerator(this.connections);
            try
            {
                while(ConnectionMoveNextHolder.MoveNext(ref enumerator))
                    InstanceHolder1012.Disconnect(ConnectionCurrentHolder.Current(ref enumerator).rpcConnection);
            }
            finally
            {
                enumerator.Dispose();
            }
        }

        /// <summary>
        /// Connections with a null service are skipped. The service is null before the first
        /// successful Connect and after any ResetConnection, so unconnected servers are passed over
        /// rather than throwing.
        /// </summary>
        public void SendMessage(IXLAVO.ORM.Message message)
        {
            var enumerator = ConnectionEnumeratorHolder.GetEnumerator(this.connections);
            try
            {
                while(ConnectionMoveNextHolder.MoveNext(ref enumerator))
                {
                    var connection = ConnectionCurrentHolder.Current(ref enumerator);
                    if(connection == null)
                        continue;
                    var service = connection.messageBusService;
                    if(service == null)
                        continue;
                    SharedHolder050.Send(service, message);
                }
            }
            finally
            {
                enumerator.Dispose();
            }
        }

        /// <summary>
        /// Hands the whole messages sequence to each connection's service in turn, with the same
        /// null skips as SendMessage.
        /// </summary>
        public void SendMessages(IEnumerable<IXLAVO.ORM.Message> messages)
        {
            var enumerator = ConnectionEnumeratorHolder.GetEnumerator(this.connections);
            try
            {
                while(ConnectionMoveNextHolder.MoveNext(ref enumerator))
                {
                    var connection = ConnectionCurrentHolder.Current(ref enumerator);
                    if(connection == null)
                        continue;
                    var service = connection.messageBusService;
                    if(service == null)
                        continue;
                    InstanceHolder09910.SendAll(service, messages);
                }
            }
            finally
            {
                enumerator.Dispose();
            }
        }
        /// <summary>
        /// Has either a ServerInstance or a fixed endpoint, depending on the constructor. Connect
        /// uses the endpoint when present and otherwise looks up the instance's addresses.
        /// </summary>
        private class ServerConnection
        {
            private IXLAVO.Integriti.DbObjects.ServerInstance serverInstance;
            private System.Net.IPEndPoint endPoint;
            public IXLAVO.Integriti.SharedTypes.RPCInterfaces.IMessageBusService messageBusService;
            public IXLAVO.RPC.ClientRPCConnection rpcConnection;
            private MessageBroadcaster broadcaster;

            /// <summary>
            /// The endpoint stays null, so Connect resolves addresses from the database.
            /// </summary>
            public ServerConnection(MessageBroadcaster owner, IXLAVO.Integriti.DbObjects.ServerInstance instance)
            {
                this.broadcaster = owner;
                this.serverInstance = instance;
                this.rpcConnection = new IXLAVO.RPC.ClientRPCConnection();
            }

            /// <summary>
            /// The serverInstance stays null, so the authenticate request carries Guid.Empty as the
            /// server id.
            /// </summary>
            public ServerConnection(MessageBroadcaster owner, System.Net.IPEndPoint endPoint)
            {
                this.broadcaster = owner;
                this.endPoint = endPoint;
                this.rpcConnection = new IXLAVO.RPC.ClientRPCConnection();
            }

            /// <summary>
            /// Used in log messages. It prefers the live remote endpoint, then the configured
            /// endpoint, then a fallback resource string. When a ServerInstance exists, its text is
            /// combined with that description through a format string.
            /// </summary>
            public string EndpointDescription
            {
                get
                {
                    var description = this.rpcConnection == null ||
                        SharedHolder24.GetRemoteEndPoint(rpcConnection) == null ?
                        (this.endPoint == null ? ResourceStrings.FromMilliseconds(3009) : StringBuilderText.ToText(this.endPoint))
                        : StringBuilderText.ToText(SharedHolder24.GetRemoteEndPoint(this.rpcConnection));
                    if(this.serverInstance != null)
                        description = Sentinel1112.Format(ResourceStrings.FromMilliseconds(281388),
                            StringBuilderText.ToText(this.serverInstance), description);
                    return description;
                }
            }

            /// <summary>
            /// Feeds both AllConnected and ConnectionSummary.
            /// </summary>
            internal bool IsConnected
            {
                get
                {
                    var connection = this.rpcConnection;
                    if(connection == null)
                        return false;
                    else
                        return DualHolder018.IsConnected(connection);
                }
            }

            /// <summary>
            /// If the RPC connection is already open, Connect sends one message over the existing
            /// service and returns when that send succeeds. A failed send is logged and falls
            /// through to a full reconnect.
            /// </summary>
            internal void Connect()
            {
                if(DualHolder018.IsOpen(this.rpcConnection))
                {
                    try
                    {
                        SharedHolder050.Send(this.messageBusService, ServiceHolder013.Create());
                        return;
                    }
                    catch(Exception ex)
                    {
                        SingletonHolder01312.Log(IXLAVO.Logging.LogLevel.Error, ex, ResourceStrings.FromMilliseconds(281409),
                            new object[] { this.EndpointDescription });
                    }

                }

                try
                {
                    // Clears any earlier link and service before reconnecting, so a half-open
                    // state is not reused.
                    ResetConnection();
                    IXLAVO.Integriti.SharedTypes.RPCInterfaces.RPCMessageBusAuthenticateRequest authenticateRequest;
                    if(this.endPoint != null)
                        SingletonHolder0707.Connect(this.rpcConnection, this.endPoint);
                    else
                    {
                        var addresses = GetServerAddresses();
                        // Every parsed address is offered with port 44000. GetServerAddresses
                        // throws when none parse, and that exception lands in the catch below.
                        SingletonHolder10011.Connect(this.rpcConnection, addresses, 44000);
                    }
                    // The request carries credentials, the license system-info blob, this
                    // machine's MachineId and the server id.
                    var request = SharedHolder32.Create();
                    InstanceHolder0439.SetCredentials(request, CredentialHolder.Create(InstanceHolder0649.Get(),
                        Singleton013.Get(), ResourceStrings.FromMilliseconds(29831), null));
                    SingletonHolder0146.SetSystemInfo(request, LicenseManager2.Instance.GetSystemInfoBlob());
                    MarkerEa.SetMachineId(request, MachineSettings.MachineId);
                    var pendingRequest = request;
                    var instance = this.serverInstance;
                    Guid serverId;
                    if(instance == null)
                        serverId = Guid.Empty;
                    else
                        serverId = SentinelHolder136.GetGuid(instance);
                    InstanceHolder02310.SetServerId(pendingRequest, serverId);
                    authenticateRequest = request;
                    // The service handler is obtained with MachineId as its argument, and it
                    // replaces the null left by ResetConnection.
                    this.messageBusService = this.rpcConnection.GetDefaultHandler<IXLAVO.Integriti.SharedTypes.RPCInterfaces.IMessageBusService>(
                        new Object[] { MachineSettings.MachineId });
                    DeltaToken.Authenticate(this.messageBusService, authenticateRequest);
                    // The handler is attached only after Authenticate succeeds. If authentication
                    // throws, nothing is subscribed, and the catch logs and resets the connection.
                    SingletonHolder055.AddReceivedHandler(this.messageBusService,
                        new EventHandler<IXLAVO.Integriti.SharedTypes.RPCInterfaces.RPCMessageBusReceivedEventArgs>(this.broadcaster.OnRpcMessageReceived));
                }
                catch(Exception ex)
                {
                    // Logs with EndpointDescription, then resets, so messageBusService ends up
                    // null and SendMessage skips this connection.
                    SingletonHolder01312.Log(IXLAVO.Logging.LogLevel.Error, ex, ResourceStrings.FromMilliseconds(281502), new object[] { this.EndpointDescription });
                    ResetConnection();
                }
            }

            /// <summary>
            /// Reloads the ServerInstance by key in a fresh ReadUncommitted transaction, so the
            /// address list is read from the database rather than from the stored object. Entries
            /// that fail to parse are skipped. Example: three entries with one malformed give a
            /// two-element array.
            /// </summary>
            private System.Net.IPAddress[] GetServerAddresses()
            {
                var session = InstanceHolder0618.OpenSession(this.broadcaster.Host);
                try
                {
                    var transaction = SingletonHolder04912.BeginTransaction(session, System.Data.IsolationLevel.ReadUncommitted);
                    try
                    {
                        var instance = session.GetObject<IXLAVO.Integriti.DbObjects.ServerInstance>(SentinelHolder136.GetKey(serverInstance));
                        var addresses = InstanceHolder333.Create();
                        var enumerator = InstanceHolder11913.GetEnumerator(SingletonHolder1434.GetIPAddresses(instance));
                        try
                        {
                            while(StaticHolder096.MoveNext(ref enumerator))
                            {
                                System.Net.IPAddress address = null;
                                if (!SentinelHolder079.TryParse(Holder1003.GetAddress(SingletonHolder0779.Current(ref enumerator)), ref address))
                                    continue;
                                SingletonHolder11317.Add(addresses, address);
                            }
                        }
                        finally
                        {
                            enumerator.Dispose();
                        }
                        // The transaction is committed only when at least one address parsed.
                        // Otherwise the exception is thrown and the finally blocks release the
                        // transaction and the session.
                        if(System.Linq.Enumerable.Any<System.Net.IPAddress>(addresses))
                        {
                            Holder1353.Commit(transaction);
                            return SingletonHolder1007.ToArray(addresses);
                        }
                        else
                            throw InstanceHolder1339.Create(ResourceStrings.FromMilliseconds(281603));
                    }
                    finally
                    {
                        if(transaction != null)
                            SingletonHolder595.ReleaseEnumerator(transaction);
                    }
                }
                finally
                {
                    if(session != null)
                        SingletonHolder595.ReleaseEnumerator(session);
                }
            }

            /// <summary>
            /// Leaves the rpcConnection object in place for reuse by the next Connect.
            /// </summary>
            private void ResetConnection()
            {
                InstanceHolder1012.Disconnect(this.rpcConnection);
                this.messageBusService = null;
            }
        }

        /// <summary>
        /// Closure object for the constructor. The owner and parent fields are set through the
        /// object initializer before RunRefresh runs.
        /// </summary>
        private sealed class StartupContext
        {
            public MessageBroadcaster owner;
            public MessageBusBroker parent;

            public StartupContext()
            {
            }

            /// <summary>
            /// Commit happens only if LoadServerConnections returns normally. On an exception, the
            /// finally blocks release the transaction and session, and the exception leaves
            /// RunRefresh.
            /// </summary>
            internal void RunRefresh()
            {
                var session = InstanceHolder0618.OpenSession(this.owner.Host);
                try
                {
                    var transaction = SingletonHolder04912.BeginTransaction(session, System.Data.IsolationLevel.ReadUncommitted);
                    try
                    {
                        this.parent.LoadServerConnections(this.owner, session);
                        Holder1353.Commit(transaction);
                    }
                    finally
                    {
                        if(transaction != null)
                            SingletonHolder595.ReleaseEnumerator(transaction);
                    }
                }
                finally
                {
                    if(session != null)
                        SingletonHolder595.ReleaseEnumerator(session);
                }
            }
        }

        /// <summary>
        /// Holds the lambda targets and their delegates, which are created lazily by the callers in
        /// MessageBusBroker. If two callers see a null field at once, each builds its own delegate
        /// and the last write remains. Both delegates behave the same.
        /// </summary>
        [Serializable]
        private sealed class CachedDelegates
        {
            public static readonly CachedDelegates Instance;
            public static Func<IXLAVO.Integriti.DbObjects.ServerInstance, bool> serverTypeFilter;
            public static Func<ServerConnection, bool> allConnectedFilter;
            public static Func<ServerConnection, bool> connectedCountFilter;

            static CachedDelegates()
            {
                Instance = new CachedDelegates();
            }

            /// <summary>
            /// Compares the instance's key with MachineSettings.MachineId. It does not look at
            /// ServerType.
            /// </summary>
            internal bool MatchesServerType(IXLAVO.Integriti.DbObjects.ServerInstance instance)
            {
                return Sentinel080.AreEqual(SentinelHolder136.GetKey(instance),
                    MachineSettings.MachineId);
            }
            
            internal bool IsConnectedCheck(ServerConnection connection)
            {
                return connection.IsConnected;
            }
            
            /// <summary>
            /// Same test as IsConnectedCheck, so the summary's count matches what AllConnected
            /// checks.
            /// </summary>
            internal bool IsActiveCheck(ServerConnection connection)
            {
                return connection.IsConnected;
            }
        }
    }
}
