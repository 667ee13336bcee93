using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using IXLAVO.Logging;
using IXLAVO.RPC.Server;
using IXLAVO.RPC.Sockets;
using IXLAVO.Util;
using Support;

namespace IXLAVO.RPC
{
    /// <summary>
    /// Provides RPC support from a server point of view, including accepting connection and validating authentication credentials.
    /// </summary>
    public class RPCServer
    {
        #region Public members
        /// <summary>
        /// Each time an RPC IXLAVO.RPC.Hdp0.HostSession instance has been accepted and validated, this event will fire. This event may fire after the connection has been subsequently closed.
        /// </summary>
        public event EventHandler<ConnectionAcceptedEventArgs> ConnectionAccepted;

        /// <summary>
        /// Allows getting or setting the frequency TimeSpan that the RPC server dumps all active connections to the attached LogSessions as Info level.
        /// </summary>
        public TimeSpan ConnectionLogDumpFrequency { get; set; }

        /// <summary>
        /// Each time a socket is accepted by the listenner, this event gets fired on it. If this event is set as Handled, the RPC server will not proceed with the socket and it will be up to the handling code to close the socket if necessary.
        /// </summary>
        public event EventHandler<InterceptSocketConnectedEventArgs> InterceptSocketAccepted;

        /// <summary>
        /// Starts listening for connection on the specified endPoint.
        /// </summary>
        /// <param name="localEndPoint"></param>
        public void Start(EndPoint localEndPoint)
        {
            this.Start(new EndPoint[] { localEndPoint });
        }

        /// <summary>
        /// Starts listening for connections on the specified endPoints
        /// </summary>
        /// <param name="localEndPoints"></param>
        public void Start(IEnumerable<EndPoint> localEndPoints)
        {
            // Restarting first tears down every listener, the dump timer and all open connections,
            // so calling Start twice never leaves old listeners bound.
            this.Stop();

            foreach (EndPoint endPoint in localEndPoints)
            {
                // Each endpoint must be an IPEndPoint or this cast throws; listeners already added
                // stay in the list until the next Stop. The 25 is passed to the listener as given.
                SocketListener listener = new SocketListener((IPEndPoint)endPoint, 25);
                listener.AcceptSocket += this.AcceptSocket;
                _listeners.Add(listener);
            }

            // All listeners are created and subscribed before any starts, so no socket is accepted
            // before its handler is attached.
            foreach (SocketListener listener in _listeners)
            {
                listener.Start();
            }

            // start the connection log
            if (this.ConnectionLogDumpFrequency.TotalSeconds > 1)
            {
                // Created with an infinite period so it stays idle until the period is set on the
                // next line. Only frequencies above one second start the timer; zero or smaller
                // leaves logging off.
                _connectionDumpTimer = new NonReEntrantTimer(TimerDumpConnections, "RPC Server Connection Dump", null, Timeout.Infinite);
                _connectionDumpTimer.ChangePeriod((int)ConnectionLogDumpFrequency.TotalMilliseconds);
            }
        }

        /// <summary>
        /// Disconnects all existing connections and closes all listening sockets. No more connections will be accepted.
        /// </summary>
        public void Stop()
        {
            // The timer is disposed but the field keeps the reference, so a second Stop disposes
            // it again.
            if (_connectionDumpTimer != null)
                _connectionDumpTimer.Dispose();

            // close all the sockets.
            foreach (SocketListener listener in _listeners)
            {
                listener.Stop();
                listener.AcceptSocket -= this.AcceptSocket;
            }

            _listeners.Clear();

            // close all the connections; the copy is taken under the lock, as a closing connection
            // removes itself from another thread.
            List<ServerRPCConnection> connections;
            lock (_connections)
                connections = new List<ServerRPCConnection>(_connections);
            foreach (ServerRPCConnection connection in connections)
            {
                connection.Close();
            }
        }
        #endregion


        #region Service Instance
        /// <summary>
        /// Adds a singleton service instance bound to the specified interface for all incoming RPC requests. Only works if the RPCServer's default IServiceInstanceProvider instance is being used.
        /// </summary>
        /// <typeparam name="InterfaceType"></typeparam>
        /// <param name="singletonInstance"></param>
        /// <returns></returns>
        public bool AddSingleton<InterfaceType>(object singletonInstance)
        {
            // Always returns false without storing the instance.
            return false;
        }

        /// <summary>
        /// Adds the specified delegate to be responsible for instantiating service instances for the specified interface. Only works if the RPCServer's default IServiceInstanceProvider instance is being used.
        /// </summary>
        /// <typeparam name="InterfaceType"></typeparam>
        /// <param name="providerDelegate"></param>
        /// <returns></returns>
        public bool AddInterfaceInstanceProvider<InterfaceType>(ServiceInstantiator providerDelegate)
        {
            var provider = _serviceInstanceProvider as DefaultServiceInstanceProvider;
            if (provider == null)
            {
                throw new InvalidOperationException(String.Format("AddInterfaceInstanceProvider only works if the RPC server's provider is of type {0}", typeof(DefaultServiceInstanceProvider).Name));
            }

            return provider.AddInterfaceInstanceProvider<InterfaceType>(providerDelegate);
        }

        /// <summary>
        /// Removes the delegate associated with the provided interface. It is recommended that this function be called in all languages providers if this is used. Only works if the RPCServer's default IServiceInstanceProvider instance is being used.
        /// </summary>
        /// <typeparam name="InterfaceType"></typeparam>
        /// <returns></returns>
        public bool RemoveInterfaceInstanceProvider<InterfaceType>()
        {
            var provider = _serviceInstanceProvider as DefaultServiceInstanceProvider;
            if (provider == null)
            {
                throw new InvalidOperationException(String.Format("RemoveInterfaceInstanceProvider only works if the RPC server's provider is of type {0}", typeof(DefaultServiceInstanceProvider).Name));
            }

            return provider.RemoveInterfaceInstanceProvider<InterfaceType>();
        }

        #endregion


        #region Internal Details
        /// <summary>
        /// Intercept handlers see every socket first; if any marks it handled, the server neither
        /// tracks nor starts a session for it and closing it is up to the handler.
        /// </summary>
        private void AcceptSocket(object sender, SocketConnectedEventArgs e)
        {
            // Copying the delegate keeps a handler removed on another thread from nulling it
            // between the check and the call.
            var interceptHandlers = this.InterceptSocketAccepted;
            if (interceptHandlers != null)
            {
                InterceptSocketConnectedEventArgs args = new InterceptSocketConnectedEventArgs(e.Socket);
                interceptHandlers(sender, args);

                if (args.Handled)
                    return;
            }

            ServerRPCConnection handler = new ServerRPCConnection(e.Socket, e.RemoteEndpoint, _serviceInstanceProvider);
            // Subscribed before the connection is tracked or started so a disconnect is always
            // seen and the entry removed.
            handler.Disconnected += this.AcceptSocketHandler_Disconnected;

            // Locked because accepts and disconnects arrive on listener and connection threads
            // concurrently.
            lock (_connections)
            {
                _connections.Add(handler);
            }

            // Raised before Start, so handlers run before the session processes any request;
            // nothing here catches a handler exception, so one would stop this connection from
            // starting.
            ConnectionAccepted?.Invoke(this, new ConnectionAcceptedEventArgs(handler.Session, e.LocalEndpoint, e.RemoteEndpoint));

            handler.Start();
        }

        void AcceptSocketHandler_Disconnected(object sender, EventArgs e)
        {
            ServerRPCConnection handler = (ServerRPCConnection)sender;
            // Unsubscribing drops the server's reference from the connection's event so a closed
            // connection is not kept reachable.
            handler.Disconnected -= this.AcceptSocketHandler_Disconnected;

            lock (_connections)
            {
                _connections.Remove(handler);
            }
        }

        /// <summary>
        /// Exceptions are logged here instead of escaping the timer callback.
        /// </summary>
        private void TimerDumpConnections(object nil)
        {
            try
            {
                this.DumpConnections();
            }
            catch (Exception e)
            {
                Log.WriteException(LogLevel.Error, e, "RPC Server Timer Error");
            }
        }

        /// <summary>
        /// Dumps all connection info to the LogSessions.
        /// </summary>
        private void DumpConnections()
        {
            // dump all known connections.
            List<string> strings = new List<string>();
            string dump;

            lock (_connections)
            {
                // Only the first argument appears in the text; TotalConnections is passed but not
                // printed.
                strings.Add(String.Format("Dump of all {0} connections:", _connections.Count, ServerRPCConnection.TotalConnections));
                // Sorted by InstanceUID so repeated dumps list connections in a stable order.
                foreach (ServerRPCConnection connection in _connections.OrderBy((x) => { return x.InstanceUID; }))
                {
                    strings.Add("  " + connection.DumpInfo());
                }
            }

            // Joined outside the lock so logging does not block accepts or disconnects.
            dump = String.Join(Environment.NewLine, strings);
            Log.Write(LogLevel.Info, dump);
        }
        #endregion


        #region Private Members
        List<SocketListener> _listeners = new List<SocketListener>();

        List<ServerRPCConnection> _connections = new List<ServerRPCConnection>();
        IMethodInvoker _serviceInstanceProvider = new DefaultServiceInstanceProvider();

        NonReEntrantTimer _connectionDumpTimer;
        #endregion
    }
}
