/*
 * Wraps an IPv4 UDP socket on one local endpoint, raising DataReceived per datagram and
 * SocketError on receive or reset failures. The constructor creates the socket, Open binds it and
 * AsyncReceive starts a receive loop on the thread pool. ReceiveLoop finishes receives that
 * complete synchronously, and ReceiveCallback finishes the rest and re-enters the loop. When the
 * loop fails on the current socket and ResetConnectionOnError is set, ResetConnection replaces the
 * socket with a newly bound one that has its own loop.
 */
using IXLAVO.Logging;
using Annotations;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;


namespace IXLAVO.Util
{
	public class UdpSocketErrorEventArgs : EventArgs
	{
		private string message;
		private Exception exception;
		private bool handled;

		public UdpSocketErrorEventArgs()
		{
		}

		public string Message
		{
			get
			{
				return message;
			}
			set
			{
				message = value;
			}
		}

		public Exception Exception
		{
			get
			{
				return exception;
			}
			set
			{
				exception = value;
			}
		}

		public bool Handled
		{
			get
			{
				return handled;
			}
			set
			{
				handled = value;
			}
		}
	}

	public class UDPSocket
	{
		private UDPReceiveDataHandler dataReceived;
		private EventHandler<UdpSocketErrorEventArgs> socketError;

		private IPEndPoint localEndPoint;
		private Socket socket;
		private bool closed;
		private bool resetConnectionOnError;
		private object syncRoot = new object();

		public UDPSocket(IPEndPoint ipEndpoint)
		{
			localEndPoint = ipEndpoint;
			socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
			ResetConnectionOnError = true;
		}

		/// <summary>
		/// Subscribes without a lock: each pass combines the value with a snapshot and publishes it
		/// with CompareExchange. It retries if another thread changed the field in between, so no
		/// concurrent subscription is lost. SocketError uses the same pattern.
		/// </summary>
		public event UDPReceiveDataHandler DataReceived
		{
			add
			{
				UDPReceiveDataHandler handler = dataReceived;
                UDPReceiveDataHandler handler2;
				do
				{
					handler2 = handler;
                    UDPReceiveDataHandler value2 = (UDPReceiveDataHandler)System.Delegate.Combine(handler2, value);
					handler = System.Threading.Interlocked.CompareExchange<UDPReceiveDataHandler>(ref dataReceived, value2, handler2);
				}
				while (handler != handler2);
			}
			remove
			{
				UDPReceiveDataHandler handler = dataReceived;
                UDPReceiveDataHandler handler2;
				do
				{
					handler2 = handler;
                    UDPReceiveDataHandler value2 = (UDPReceiveDataHandler)System.Delegate.Remove(handler2, value);
					handler = System.Threading.Interlocked.CompareExchange<UDPReceiveDataHandler>(ref dataReceived, value2, handler2);
				}
				while (handler != handler2);
			}
		}

		/// <summary>
		/// Reads the field once so a concurrent unsubscribe cannot null it between check and call.
		/// The next receive into the same buffer starts only after handlers return, so a handler
		/// that keeps the bytes must copy the first c of them.
		/// </summary>
		private void OnDataReceived(EndPoint a, byte[] b, int c)
		{
			UDPReceiveDataHandler handler = dataReceived;
			if (handler == null)
			{
				return;
			}
			handler(this, a, b, c);
		}

		public event EventHandler<UdpSocketErrorEventArgs> SocketError
		{
			add
			{
				EventHandler<UdpSocketErrorEventArgs> handler = socketError;
                EventHandler<UdpSocketErrorEventArgs> handler2;
				do
				{
					handler2 = handler;
                    EventHandler<UdpSocketErrorEventArgs> value2 = (EventHandler<UdpSocketErrorEventArgs>)System.Delegate.Combine(handler2, value);
					handler = System.Threading.Interlocked.CompareExchange<EventHandler<UdpSocketErrorEventArgs>>(ref socketError, value2, handler2);
				}
				while (handler != handler2);
			}
			remove
			{
				EventHandler<UdpSocketErrorEventArgs> handler = socketError;
                EventHandler<UdpSocketErrorEventArgs> handler2;
				do
				{
					handler2 = handler;
                    EventHandler<UdpSocketErrorEventArgs> value2 = (EventHandler<UdpSocketErrorEventArgs>)System.Delegate.Remove(handler2, value);
					handler = System.Threading.Interlocked.CompareExchange<EventHandler<UdpSocketErrorEventArgs>>(ref socketError, value2, handler2);
				}
				while (handler != handler2);
			}
		}

		private void OnSocketError(string a, Exception b)
		{
			EventHandler<UdpSocketErrorEventArgs> handler = socketError;
			if (handler == null)
			{
				return;
			}
			handler(this, new UdpSocketErrorEventArgs
			{
				Message = a,
				Exception = b,
				Handled = false
			});
		}

		public bool ResetConnectionOnError
		{
			get
			{
				return resetConnectionOnError;
			}
			set
			{
				resetConnectionOnError = value;
			}
		}

        /// <summary>
        /// Goes to whichever socket is held now, so options set here do not carry over to a socket
        /// made by ResetConnection.
        /// </summary>
        public int IOControl(int ioControlCode, byte[] optionInValue, byte[] optionOutValue)
        {
            return socket.IOControl(ioControlCode, optionInValue, optionOutValue);
        }

        /// <summary>
        /// Runs with a ReceiveState as its argument. It keeps posting receives while they complete
        /// synchronously, and returns once one is pending so ReceiveCallback continues; this keeps
        /// one receive outstanding per state.
        /// </summary>
        private void ReceiveLoop(object a)
		{
			try
			{
				while (true)
				{
					UDPSocket.ReceiveState state = (UDPSocket.ReceiveState)a;
					IAsyncResult asyncResult = state.socket.BeginReceiveFrom(state.buffer, 0, state.bufferSize, SocketFlags.None, ref state.remoteEndPoint, new AsyncCallback(ReceiveCallback), state);
					if (!asyncResult.CompletedSynchronously)
					{
						break;
					}
					CompleteReceive(asyncResult);
				}
			}
			catch (Exception ex)
			{
				// Close sets closed before closing the socket, so the failure that Close causes is
				// neither reported nor reset.
				if (!closed)
				{
                    Log.WriteException(LogLevel.Trace, ex, Annotations.Strings.ca7f3216086fd53adf449d2210b6e94f5(17079), new object[]
					{
						ex.GetType().Name,
						Thread.CurrentThread.ManagedThreadId
					});
					OnSocketError(Annotations.Strings.ca7f3216086fd53adf449d2210b6e94f5(17150), ex);
					// Only the loop on the current socket resets; a loop left on a replaced socket
					// just ends.
					if (ResetConnectionOnError && ((UDPSocket.ReceiveState)a).socket == socket)
					{
						Log.Write(LogLevel.Trace, Annotations.Strings.ca7f3216086fd53adf449d2210b6e94f5(17191), new object[0]);
						ResetConnection();
					}
				}
			}
		}

		/// <summary>
		/// Handler exceptions land in the same catch as receive errors.
		/// </summary>
		private void CompleteReceive(IAsyncResult a)
		{
			UDPSocket.ReceiveState state = (UDPSocket.ReceiveState)a.AsyncState;
			Socket socket = state.socket;
			try
			{
				state.bytesReceived = socket.EndReceiveFrom(a, ref state.remoteEndPoint);
				OnDataReceived(state.remoteEndPoint, state.buffer, state.bytesReceived);
			}
			catch (Exception ex)
			{
				Log.WriteException(LogLevel.Trace, ex, Annotations.Strings.ca7f3216086fd53adf449d2210b6e94f5(17240), new object[]
				{
					ex.GetType().Name,
					Thread.CurrentThread.Name
				});
				// Closing makes the loop's next BeginReceiveFrom throw, which routes the failure
				// into ReceiveLoop's report and reset path.
				socket.Close();
			}
		}

		/// <summary>
		/// ReceiveLoop has already ended synchronous completions, so ending them here would end the
		/// same receive twice.
		/// </summary>
		private void ReceiveCallback(IAsyncResult a)
		{
			if (a.CompletedSynchronously)
			{
				return;
			}
			CompleteReceive(a);
			ReceiveLoop(a.AsyncState);
		}

		public void AsyncReceive()
		{
			UDPSocket.ReceiveState receiveState = new UDPSocket.ReceiveState(socket);
			ThreadPool.QueueUserWorkItem(new WaitCallback(ReceiveLoop), receiveState);
		}

		/// <summary>
		/// Only closing the old socket happens under syncRoot, so it cannot overlap a Send.
		/// </summary>
		public void ResetConnection()
		{
			object obj = syncRoot;
			bool flag = false;
			try
			{
				Monitor.Enter(obj, ref flag);
				socket.Close();
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
			try
			{
				Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
				socket.Bind(localEndPoint);
				UDPSocket.ReceiveState receiveState = new UDPSocket.ReceiveState(socket);
				ThreadPool.QueueUserWorkItem(new WaitCallback(ReceiveLoop), receiveState);
				// The field changes only after bind and queuing succeed; if either throws, the
				// closed socket stays and SocketError is raised.
				this.socket = socket;
			}
			catch (Exception ex)
			{
				Log.WriteException(LogLevel.Trace, ex, Annotations.Strings.ca7f3216086fd53adf449d2210b6e94f5(17261), new object[0]);
				OnSocketError(Annotations.Strings.ca7f3216086fd53adf449d2210b6e94f5(17322), ex);
			}
		}

		/// <summary>
		/// Holds syncRoot so that a send does not run while ResetConnection closes the socket.
		/// SendTo errors reach the caller.
		/// </summary>
		public void Send(EndPoint remoteEndPoint, byte[] toSend)
		{
			object obj = syncRoot;
			bool flag = false;
			try
			{
				Monitor.Enter(obj, ref flag);
				socket.SendTo(toSend, remoteEndPoint);
			}
			finally
			{
				if (flag)
				{
					Monitor.Exit(obj);
				}
			}
		}

		public void Open()
		{
			socket.Bind(localEndPoint);
		}

		/// <summary>
		/// Sets closed first so that the loop ignores the failure this close causes.
		/// </summary>
		public void Close()
		{
			closed = true;
			socket.Close();
		}

		/// <summary>
		/// Per-loop context: the socket read from, a buffer reused by every receive, the sender
		/// endpoint filled in by each receive, and the last byte count.
		/// </summary>
		private class ReceiveState
		{
            public ReceiveState(Socket a, int b) : this()
            {
                socket = a;
                bufferSize = b;
                buffer = new byte[bufferSize];
            }
            /// <summary>
            /// The bufferSize initializer runs before this body, so this buffer is 2048 bytes.
            /// </summary>
            public ReceiveState(Socket a) : this()
            {
                socket = a;
                buffer = new byte[bufferSize];
            }

            public int bufferSize = 2048;
            /// <summary>
            /// Gives BeginReceiveFrom's ref argument a starting any-address, port-zero endpoint.
            /// Both public constructors chain here.
            /// </summary>
            private ReceiveState()
			{
				remoteEndPoint = new IPEndPoint(IPAddress.Any, 0);
			}

			public Socket socket;

			public EndPoint remoteEndPoint;

			public byte[] buffer;

			public int bytesReceived;
		}
	}
}
