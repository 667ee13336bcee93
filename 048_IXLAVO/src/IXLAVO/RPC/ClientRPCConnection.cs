/*
 * Client end of an RPC link: it opens a TCP socket, hands it to a framed connection, and builds a
 * serializer, proxy cache, crypto provider and request dispatcher for the session. Outgoing
 * objects are serialized through an AES encrypting stream and sent as one frame. Incoming frames
 * are decrypted, deserialized and passed back to this class through the NetObject Accept call.
 * Only method returns and event raises are accepted from the server; any other message type closes
 * the connection. A Connect overload must run before any request, because the dispatcher,
 * serializer and crypto provider are created there.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using IXLAVO.RPC.Protocol;
using IXLAVO.RPC.Sockets;
using IXLAVO.RPC.Client;
using Support;

namespace IXLAVO.RPC
{
	public class ClientRPCConnection : IProtocolMessageHandler, IClientConnection, IObjectSender, IDisposable
	{
		#region Members

		/// <summary>
		/// Raised after pending calls are aborted; RemoteDisconnect is false once Close has been
		/// called on this instance.
		/// </summary>
		public event EventHandler<RPCDisconnectedEventArgs>	Disconnected;

		/// <summary>
		/// Created with the instance so the constructor can attach its event handlers before any
		/// socket exists.
		/// </summary>
		private ThreadFramedConnection	m_framedConnection = new ThreadFramedConnection();
		private IObjectSerializer		m_serializer;
		private ProxyCache				m_objectManager;
		private RequestDispatcher		m_requestDispatcher;
		/// <summary>
		/// Null until InitialiseSession runs; SendObject and OnDataReceived both use it, so they
		/// need a connected session.
		/// </summary>
		private RPCCryptoServicesProvider m_cryptoServer		= null;
		/// <summary>
		/// Serialises SendObject so that frames from concurrent callers are encrypted and sent one
		/// at a time rather than interleaved.
		/// </summary>
		private object					m_syncRoot				= new object();
		/// <summary>
		/// Set only by Close; OnConnectionDisconnected inverts it, so a disconnect after a local
		/// Close reports RemoteDisconnect false and any other disconnect reports true.
		/// </summary>
		private bool					m_connectionRemoteClosed = false;
		/// <summary>
		/// Timeout handed to the dispatcher for requests sent through IClientConnection;
		/// GetDefaultHandler passes its own fixed value instead.
		/// </summary>
		private int						m_synchronousRequestTimeoutMS; // milliseconds

		#endregion

		#region Constructor
		
		public ClientRPCConnection()
		{
			m_framedConnection.DataReceived += new EventHandler<DataReceivedEventArgs>(OnDataReceived);
			m_framedConnection.Disconnected += new EventHandler(OnConnectionDisconnected);

			// The default of 500000 ms is about 8.3 minutes.
			SynchronousRequestTimeoutMS = 500000;
		}

		#endregion

		#region Properties

		public int					SynchronousRequestTimeoutMS
		{
			get { return m_synchronousRequestTimeoutMS; }
			set	{ m_synchronousRequestTimeoutMS = value; }
		}

		/// <summary>
		/// A unique identifier for the remote EndPoint.
		/// </summary>
		public EndPoint RemoteEndPoint
		{
			get { return m_framedConnection.RemoteEndPoint; }
		}

		/// <summary>
		/// Whether the ClientRPCConnection is currently connected to the server end point.
		/// </summary>
		public	bool		IsConnected
		{
			get { return m_framedConnection.IsConnected; }
		}

		#endregion

		#region Connect

		/// <summary>
		/// Builds a fresh set of session objects on each Connect; the serializer shares the proxy
		/// cache, and receiving starts last so OnDataReceived finds the serializer and crypto
		/// provider in place.
		/// </summary>
		private void InitialiseSession()
		{
			m_objectManager = new ProxyCache(this);
			m_serializer = new PlaceholderSerializer(m_objectManager);
			m_cryptoServer = new RPCCryptoServicesProvider();
			m_requestDispatcher = new RequestDispatcher(this);
			m_framedConnection.StartReceiving();
		}

		//
		// Summary:
		//     Connects to the remote endpoint.
		//
		// Parameters:
		//   remoteEndPoint:
		//     An System.Net.EndPoint that represents the remote device.
		public	void		Connect(EndPoint remoteEndPoint)
		{
			// Always an IPv4 TCP socket; Connect blocks until the connection is made or throws, in
			// which case nothing is attached and no session starts.
			Socket connection = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp); 
			connection.Connect(remoteEndPoint);

			// Attaching first means the framed connection holds the socket when StartReceiving
			// runs in InitialiseSession.
			m_framedConnection.AttachSocket(connection);
			InitialiseSession();
		}

		public	void		Connect(IPAddress[] addresses, int port)
		{
			Socket connection = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp); 
			connection.Connect(addresses, port);

			m_framedConnection.AttachSocket(connection);
			InitialiseSession();
		}

		public	void		Connect(string host, int port)
		{
			Socket connection= new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp); 
			connection.Connect(host, port);

			m_framedConnection.AttachSocket(connection);
			InitialiseSession();
		}

		/// <summary>
		/// Sends instructions to the server to create an instance of type InterfaceType.
		/// </summary>
		/// <typeparam name="InterfaceType">The type to instantiate.</typeparam>
		public	InterfaceType GetDefaultHandler<InterfaceType>() where InterfaceType : class
        {
            var typeofInterfaceType = typeof(InterfaceType);

            // Sends the interface's assembly-qualified name and waits up to 500000 ms for the
            // dispatcher to deliver the returned object, regardless of
            // SynchronousRequestTimeoutMS.
            InterfaceType returnedObject = m_requestDispatcher.SendRequest<InterfaceType>(new NetDefaultHandlerRequest(typeofInterfaceType.AssemblyQualifiedName), 500000);
            return returnedObject;
        }

        /// <summary>
        /// Sends instructions to the server to create an instance of type InterfaceType.
        /// </summary>
        /// <typeparam name="InterfaceType">The type to instantiate.</typeparam>
        /// <param name="createParams">The array of object to use as the parameters for the construction call.</param>
        public InterfaceType GetDefaultHandler<InterfaceType>(object[] createParams) where InterfaceType : class
        {
            var typeofInterfaceType = typeof(InterfaceType);

            // Same request as the parameterless overload, with createParams sent alongside the
            // type name.
            InterfaceType returnedObject = m_requestDispatcher.SendRequest<InterfaceType>(new NetDefaultHandlerRequest(typeofInterfaceType.AssemblyQualifiedName, createParams), 500000);
            return returnedObject;
        }
		#endregion

		#region Invoke processing

		/// <summary>
		/// Any protocol error ends the session by closing the connection.
		/// </summary>
		private void HandleMethodInvokeProcessingException(string errorMessage)
		{
			Close();
		}

		private void HandleUnrecognisedObject(NetObject graph)
		{
			HandleMethodInvokeProcessingException(string.Format(Resources.ERR_UNRECOGNISED_NETOBJECT_ARRIVED, graph.GetType().Name));
		}

		#endregion

		#region Close/Dispose

		/// <summary>
		/// Closes the System.Net.Sockets.Socket and releases all associated resources.
		/// </summary>
		public void Close()
		{
            // Set before closing so the Disconnected event that follows reports a local close.
            m_connectionRemoteClosed = true;

			m_framedConnection.Close();
		}

		private void OnConnectionDisconnected(object sender, EventArgs e)
		{
			// Aborts outstanding requests so callers waiting on replies are released when the link
			// drops.
			m_requestDispatcher.AbortAllCalls();

			Disconnected?.Invoke(this, new RPCDisconnectedEventArgs(!m_connectionRemoteClosed));
		}

		#endregion

		#region Send processing

		protected void SendObject(Object graph)
		{
			lock (m_syncRoot)
			{
				// A new encrypter per message, so each frame is encrypted from the configured IV,
				// independent of earlier frames.
				var cryptoTransform = m_cryptoServer.CreateEncrypter();
				using (var bufferStream = new MemoryStream())
				using (var cryptoStream = new CryptoStream(bufferStream, cryptoTransform, CryptoStreamMode.Write))
				{
					m_serializer.Serialize(cryptoStream, graph);
					// Writes the final padded cipher block into the buffer; without it the last
					// partial block would be missing from the frame.
					cryptoStream.FlushFinalBlock();

					// GetBuffer returns the underlying array, which can be longer than the data,
					// so the length is taken from Length.
					m_framedConnection.Send(bufferStream.GetBuffer(), 0, (int)bufferStream.Length);
				}
			}
		}

		#endregion

		#region Receive processing

		/// <summary>
		/// Runs for each received frame; the whole buffer is decrypted with a fresh decrypter and
		/// deserialized as one object graph.
		/// </summary>
		private void OnDataReceived(object sender, DataReceivedEventArgs e)
		{
			var cryptoTransform = m_cryptoServer.CreateDecrypter();
			object graph;
			using (var bufferStream = new MemoryStream(e.Buffer))
			using (var cryptoStream = new CryptoStream(bufferStream, cryptoTransform, CryptoStreamMode.Read))
			{
				graph = m_serializer.Deserialize(cryptoStream);
			}

			// A null graph or one that is not a NetObject is treated as a protocol error and
			// closes the connection.
			var netObject = graph as NetObject;
			if (netObject == null)
			{
				HandleMethodInvokeProcessingException(string.Format(Resources.ERR_UNRECOGNISED_NETOBJECT_ARRIVED, graph != null ? graph.GetType().Name : "<null>", typeof(NetObject).Name));
				return;
			}

			// call the process action on the RPC protocol object
            netObject.Accept(this);
		}

		#endregion

		#region Implementation of IClientConnection

		void IObjectSender.SendObject(Object graph)
		{
			SendObject(graph);
		}

		/// <summary>
		/// Waits up to SynchronousRequestTimeoutMS for the dispatcher to deliver the typed reply.
		/// </summary>
		TInterface IClientConnection.SendSynchronousRequest<TInterface>(NetObject graph)
		{
			return m_requestDispatcher.SendRequest<TInterface>(graph, m_synchronousRequestTimeoutMS);
		}

		/// <summary>
		/// Handler to send an instruction to the server to invoke a void synchronous method (mainly for calls to asynchronous methods).
		/// </summary>
		/// <param name="message">The message to send.</param>
		void IClientConnection.SendVoidSynchronousRequest(NetObject message)
		{
			m_requestDispatcher.SendVoidRequest(message, m_synchronousRequestTimeoutMS);
		}

        /// <summary>
        /// Tells the server to release the shared object and waits for the reply, then drops the
        /// local proxy; if the request throws, the proxy stays cached.
        /// </summary>
        void IClientConnection.ReleaseProxyObjectInstance(Guid targetId)
        {
            ((IClientConnection)this).SendVoidSynchronousRequest(new NetReleaseSharedObject(targetId));

            m_objectManager.RemoveProxy(targetId);
        }

        #endregion

        #region Implementation of IProtocolMessageHandler
        /// <summary>
        /// The dispatcher matches the return to the request that is waiting for it.
        /// </summary>
        void IProtocolMessageHandler.HandleMethodReturn(NetMethodReturn netObject)
        {
            m_requestDispatcher.TryDeliverReturn(netObject);
        }

		/// <summary>
		/// Forwards a server-raised event to the proxy registered under that instance id.
		/// </summary>
		void IProtocolMessageHandler.HandleEventRaise(NetEventRaise netEvent)
		{
			m_objectManager.FireEvent(netEvent.InstanceId, netEvent.EventName, netEvent.Args);
		}

        /// <summary>
        /// The client does not serve invocations, subscriptions, handler requests or releases;
        /// receiving any of these closes the connection.
        /// </summary>
        void IProtocolMessageHandler.HandleMethodInvoke(NetMethodInvoke netObject)
        {
            HandleUnrecognisedObject(netObject);
        }

		void IProtocolMessageHandler.HandleEventSubscribe(NetEventSubscribe netObject)
		{
			HandleUnrecognisedObject(netObject);
		}

		void IProtocolMessageHandler.HandleEventUnsubscribe(NetEventUnsubscribe netObject)
		{
			HandleUnrecognisedObject(netObject);
		}

		void IProtocolMessageHandler.HandleDefaultHandlerRequest(NetDefaultHandlerRequest netObject)
        {
			HandleUnrecognisedObject(netObject);
        }

		void IProtocolMessageHandler.HandleReleaseSharedObject(NetReleaseSharedObject netObject)
		{
			HandleUnrecognisedObject(netObject);
		}

		#endregion

		/// <summary>
		/// Disposes the instance of the connection. This also performs a Close() of the connection.
		/// </summary>
		public void Dispose()
		{
			// Same as Close, so the Disconnected event that follows reports a local disconnect.
			Close();
		}
	}
}
