using IXLAVO.Integriti.Common.Communication;
using System;
using System.Collections.Generic;
using IXLAVO.Util;

namespace Singletons
{
    /// <summary>
    /// Defines a communication service connection listener
    /// </summary>
    /// <typeparam name="TCommunicationServiceConnectionHandler">The connection handler type</typeparam>
    public abstract class ConnectionListenerBase<TCommunicationServiceConnectionHandler>
        where TCommunicationServiceConnectionHandler : SecureConnectionBase, new()
    {
        #region Properties and Threads
        /// <summary>
        /// The name of the service
        /// </summary>
        public abstract string ServiceName { get; }


        /// <summary>
        /// Settings and configuration for the connection
        /// </summary>
        public CommunicationServiceConnectionSettings Settings { get; protected set; }

        /// <summary>
        /// A client has connected
        /// </summary>
        public EventHandler<ConnectionEventArgs> Connected;

        /// <summary>
        /// A client has disconnected
        /// </summary>
        public EventHandler<ConnectionEventArgs> Disconnected;

        /// <summary>
        /// Something has gone wrong in handling the connections
        /// </summary>
        public EventHandler<ErrorEventArgs> Error;

        /// <summary>
        /// A connection has changed
        /// </summary>
        public EventHandler<EventArgs<TCommunicationServiceConnectionHandler>> ConnectionChanged;
        #endregion

        #region Constructor
        /// <summary>
        /// These are public delegate fields, not events. Outside code can therefore invoke them or
        /// replace all subscribers by plain assignment.
        /// </summary>
        public abstract void Start();
        public abstract void Stop();

        /// <summary>
        /// Gets the current connections
        /// </summary>
        public abstract IEnumerable<TCommunicationServiceConnectionHandler> GetConnections();

        /// <summary>
        /// Constructor
        /// </summary>
        public ConnectionListenerBase()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ConnectionListenerBase(CommunicationServiceConnectionSettings settings)
        {
            Settings = settings;
        }
        #endregion


        #region Methods

        /// <summary>
        /// Invokes the connected event
        /// </summary>
        protected virtual void OnConnected(System.IO.Stream dataStream, TCommunicationServiceConnectionHandler connectionHandler)
        {
            // The delegate is copied to a local first, so a subscriber removed on another thread
            // between the check and the call cannot cause a NullReferenceException. The same
            // pattern is used in each raiser below.
            var handler = Connected;
            if (handler != null)
            {
                handler(this, new ConnectionEventArgs(dataStream, connectionHandler));
            }
        }

        /// <summary>
        /// Invokes the disconnected event
        /// </summary>
        protected virtual void OnDisconnected(System.IO.Stream dataStream, TCommunicationServiceConnectionHandler connectionHandler)
        {
            var handler = Disconnected;
            if (handler != null)
            {
                handler(this, new ConnectionEventArgs(dataStream, connectionHandler));
            }
        }

        /// <summary>
        /// Invokes the error event
        /// </summary>
        protected virtual void OnError(string message, Exception exception)
        {
            var handler = Error;
            if (handler != null)
            {
                handler(this, new ErrorEventArgs(message, exception));
            }
        }

        /// <summary>
        /// Invokes the error event
        /// </summary>
        protected virtual void OnError(string message)
        {
            var handler = Error;
            if (handler != null)
            {
                handler(this, new ErrorEventArgs(message, null));
            }
        }

        /// <summary>
        /// Invokes the connection changed event
        /// </summary>
        protected virtual void OnConnectionChanged(TCommunicationServiceConnectionHandler connectionHandler)
        {
            var handler = ConnectionChanged;
            if (handler == null) return;

            // The handler is wrapped as given, and null is passed through unchanged.
            handler(this, new EventArgs<TCommunicationServiceConnectionHandler>(connectionHandler));
        }
        #endregion
    }
}
