/*
 * Sends and receives length-prefixed frames over a Socket using SocketAsyncEventArgs, with each
 * frame led by an 8-byte header: a big-endian length followed by its bitwise complement. Send
 * wraps a payload in an OutgoingFrame and queues it, and whichever caller finds the queue empty
 * starts a chain of SendAsync calls that CompleteSend keeps feeding from the queue. Attach starts
 * a receive chain whose bytes pass through FrameReader, which rebuilds frames across receive
 * boundaries and raises DataReceived once per complete payload. syncRoot guards the socket, the
 * queue and teardown. Any socket error or exception in a completion path ends in Disconnect, which
 * empties the queue, raises Closed and wakes waiters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using IXLAVO;
using IXLAVO.Logging;
using IXLAVO.RPC;
using IXLAVO.Util;
using Microsoft.Win32;

namespace App.Networking
{
	public class SocketConnection
	{
		/// <summary>
		/// A queued outgoing message already encoded as header plus payload, so the send path can
		/// hand Frame straight to the socket.
		/// </summary>
		private class OutgoingFrame
		{
			internal int PayloadLength;

			internal byte[] Frame;

			internal string Name;

			/// <summary>
			/// Copies the caller's bytes, so the caller may reuse its buffer as soon as Send
			/// returns. For count 5 the frame is 13 bytes: header 00 00 00 05 FF FF FF FA, then the
			/// payload.
			/// </summary>
			internal OutgoingFrame(byte[] buffer, int offset, int count, string name)
			{
				Frame = new byte[8 + count];
				Name = name;
				WriteHeader(Frame, count);
				PayloadLength = count;
				Array.Copy(buffer, offset, Frame, 8, count);
			}

			public override string ToString()
			{
				return string.Format(StringTable.GetString(7773), Name, PayloadLength);
			}
		}

		/// <summary>
		/// Incremental decoder that keeps one partly read frame between receives. headerBytesRead
		/// counts every byte of the current frame, header included, so headerBytesRead - 8 is the
		/// payload offset once the header is done.
		/// </summary>
		private class FrameReader
		{
			internal byte[] headerBuffer = new byte[8];

			internal int headerBytesRead;

			internal int payloadLength;

			internal byte[] payload;

			/// <summary>
			/// Consumes at most one frame's worth of bytes and returns how many it took. The caller
			/// must keep calling with the remaining bytes, because a single receive may hold the
			/// tail of one frame and the start of the next.
			/// </summary>
			public int Feed(byte[] buffer, int offset, int count)
			{
				int consumed = 0;
				if (headerBytesRead < 8)
				{
					int headerCount = Math.Min(count, 8 - headerBytesRead);
					Array.Copy(buffer, offset, headerBuffer, headerBytesRead, headerCount);
					consumed += headerCount;
					headerBytesRead += headerCount;
					offset += headerCount;
					count -= headerCount;
					// Header still incomplete, so every byte offered went into it and nothing is
					// left to copy.
					if (headerBytesRead < 8)
					{
						return headerCount;
					}
					// A header whose two halves are not complements, or whose length is negative,
					// throws. On the receive path that exception reaches HandleError and the
					// connection is dropped.
					if (TryReadHeader(headerBuffer, out payloadLength) && payloadLength >= 0)
					{
						// Buffer allocation starts at most ReceiveBufferSize bytes and grows only
						// as data actually arrives. A length of 0 gives an empty array, so the
						// frame is complete right after its header.
						payload = new byte[Math.Min(payloadLength, ReceiveBufferSize)];
					}
					else
					{
						throw new InvalidFrameHeaderException();
					}
				}
				// Takes no more than the bytes the current frame still needs, so any bytes of the
				// next frame stay with the caller.
				int payloadCount = Math.Min(count, payloadLength - (headerBytesRead - 8));
				EnsurePayloadCapacity(headerBytesRead - 8 + payloadCount);
				Array.Copy(buffer, offset, payload, headerBytesRead - 8, payloadCount);
				headerBytesRead += payloadCount;
				return consumed + payloadCount;
			}

			private void EnsurePayloadCapacity(int required)
			{
				if (payload.Length >= required)
				{
					return;
				}
				// Doubles the buffer but never beyond payloadLength, so a completed payload array
				// is exactly payloadLength long. For a length of 4000: 1468, then 2936, then 4000.
				int newSize = Math.Max(required, (int)Math.Min((long)payload.Length * 2, payloadLength));
				Array.Resize(ref payload, newSize);
			}

			public bool IsFrameComplete()
			{
				return !IsAwaitingHeader() && headerBytesRead - 8 == payloadLength;
			}

			/// <summary>
			/// payload is allocated only once the header has been validated, so null means the
			/// reader is still inside a header.
			/// </summary>
			public bool IsAwaitingHeader()
			{
				return payload == null;
			}

			public void Reset()
			{
				payload = null;
				headerBytesRead = 0;
				payloadLength = 0;
			}
		}

		public const int ReceiveBufferSize = 1468;

		public const int HeaderSize = 8;

		private Socket socket;

		private SocketAsyncEventArgs receiveArgs;

		private SocketAsyncEventArgs sendArgs;

		private long txCount;

		private long rxCount;

		private DateTimeOffset timeLastReceived;

		private EventHandler<DataReceivedEventArgs> dataReceived;

		private EventHandler closed;

		private EndPoint localEndPoint;

		private EndPoint remoteEndPoint;

		private bool isClosing;

		private object syncRoot = new object();

		/// <summary>
		/// Holds frames in order, and the head is the frame currently being sent. CompleteSend
		/// removes it only after every byte has been transferred.
		/// </summary>
		private Queue<OutgoingFrame> sendQueue = new Queue<OutgoingFrame>();

		private FrameReader frameReader = new FrameReader();

		private string logName = "";

		private DateTimeOffset timeStarted = DateTimeOffset.Now;

		/// <summary>
		/// Limits the queue-length warning to one every ten seconds.
		/// </summary>
		private DateTime nextQueueWarning = DateTime.MinValue;

		public string LogName
		{
			get
			{
				return logName;
			}
			set
			{
				logName = value;
			}
		}

		internal string GetLogPrefix()
		{
			return string.Format(StringTable.GetString(1892), LogName, RemoteEndPoint);
		}

		internal string GetStatistics()
		{
			return GetLogPrefix() + StringTable.GetString(1907) + SizeFormatter.FormatBytes((ulong)TxCount) + StringTable.GetString(1916) + SizeFormatter.FormatBytes((ulong)RxCount) + StringTable.GetString(1929) + SizeFormatter.FormatDuration(DateTimeOffset.Now - TimeStarted) + StringTable.GetString(1954) + SizeFormatter.FormatDuration(DateTimeOffset.Now - TimeLastReceived) + StringTable.GetString(1977);
		}

		public long TxCount
		{
			get
			{
				return txCount;
			}
			private set
			{
				txCount = value;
			}
		}

		public long RxCount
		{
			get
			{
				return rxCount;
			}
			private set
			{
				rxCount = value;
			}
		}

		public DateTimeOffset TimeStarted
		{
			get
			{
				return timeStarted;
			}
			private set
			{
				timeStarted = value;
			}
		}

		public DateTimeOffset TimeLastReceived
		{
			get
			{
				return timeLastReceived;
			}
			private set
			{
				timeLastReceived = value;
			}
		}

		public event EventHandler<DataReceivedEventArgs> DataReceived
		{
			add
			{
				// Lock-free add: Delegate.Combine builds a new list, and CompareExchange installs
				// it only if no other thread changed the field meanwhile; otherwise the loop
				// retries with the newer value. Remove and the Closed event use the same pattern.
				EventHandler<DataReceivedEventArgs> current = dataReceived;
				EventHandler<DataReceivedEventArgs> previous;
				do
				{
					previous = current;
					EventHandler<DataReceivedEventArgs> combined = (EventHandler<DataReceivedEventArgs>)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref dataReceived, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				EventHandler<DataReceivedEventArgs> current = dataReceived;
				EventHandler<DataReceivedEventArgs> previous;
				do
				{
					previous = current;
					EventHandler<DataReceivedEventArgs> combined = (EventHandler<DataReceivedEventArgs>)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref dataReceived, combined, previous);
				}
				while (current != previous);
			}
		}

		public event EventHandler Closed
		{
			add
			{
				EventHandler current = closed;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref closed, combined, previous);
				}
				while (current != previous);
			}
			remove
			{
				EventHandler current = closed;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref closed, combined, previous);
				}
				while (current != previous);
			}
		}

		public EndPoint LocalEndPoint
		{
			get
			{
				return localEndPoint;
			}
			private set
			{
				localEndPoint = value;
			}
		}

		public EndPoint RemoteEndPoint
		{
			get
			{
				return remoteEndPoint;
			}
			private set
			{
				remoteEndPoint = value;
			}
		}

		public bool IsConnected
		{
			get
			{
				lock (syncRoot)
				{
					return socket != null && socket.Connected;
				}
			}
		}

		/// <summary>
		/// False before Attach or after Disconnect has cleared the socket; otherwise reports
		/// Socket.Connected.
		/// </summary>
		public bool IsSocketReachable
		{
			get
			{
				if (socket == null)
				{
					return false;
				}
				bool writable = socket.Poll(0, SelectMode.SelectWrite);
				return socket.Connected;
			}
		}

		public bool IsClosing
		{
			get
			{
				return isClosing;
			}
			internal set
			{
				isClosing = value;
			}
		}

		/// <summary>
		/// Tears down any earlier socket first, then creates fresh event args for this socket and
		/// starts the receive chain. The endpoints are copied here so they stay available for
		/// logging after the socket is closed.
		/// </summary>
		public void Attach(Socket newSocket)
		{
			Disconnect();
			receiveArgs = new SocketAsyncEventArgs();
			sendArgs = new SocketAsyncEventArgs();
			receiveArgs.Completed += OnReceiveCompleted;
			sendArgs.Completed += OnSendCompleted;
			socket = newSocket;
			LocalEndPoint = socket.LocalEndPoint;
			RemoteEndPoint = socket.RemoteEndPoint;
			receiveArgs.SetBuffer(new byte[ReceiveBufferSize], 0, ReceiveBufferSize);
			StartReceive(receiveArgs);
		}

		/// <summary>
		/// Does nothing when no socket is attached, so repeated calls from several error paths are
		/// harmless.
		/// </summary>
		public void Disconnect()
		{
			lock (syncRoot)
			{
				if (socket == null)
				{
					return;
				}
				socket.Close();
				IXLAVO.Logging.Log.Write(LogLevel.Info, StringTable.GetString(1980), GetLogPrefix(), LocalEndPoint);
				sendQueue.Clear();
				frameReader.Reset();
				if (receiveArgs != null)
				{
					receiveArgs.Completed -= OnReceiveCompleted;
					receiveArgs.Dispose();
					receiveArgs = null;
				}
				if (sendArgs != null)
				{
					sendArgs.Completed -= OnSendCompleted;
					sendArgs.Dispose();
					sendArgs = null;
				}
				if (socket != null)
				{
					// Closed handlers run while syncRoot is held, before socket is cleared.
					closed?.Invoke(this, null);
					socket = null;
				}
				// Wakes a thread blocked in WaitForSendQueue, which then sees the cleared queue.
				Monitor.Pulse(syncRoot);
			}
		}

		/// <summary>
		/// May be called from any thread. Only the caller whose frame made the queue length 1
		/// starts sending; other callers just enqueue, and CompleteSend later picks their frames up
		/// from the queue.
		/// </summary>
		public void Send(byte[] buffer, int offset, int count, string name)
		{
			OutgoingFrame frame = new OutgoingFrame(buffer, offset, count, name);
			bool queueWasEmpty = false;
			lock (syncRoot)
			{
				if (socket == null)
				{
					throw new NoRPCConnectionException();
				}
				sendQueue.Enqueue(frame);
				if (sendQueue.Count == 1)
				{
					queueWasEmpty = true;
				}
				CheckSendQueueLength();
			}
			if (queueWasEmpty)
			{
				sendArgs.SetBuffer(frame.Frame, 0, frame.Frame.Length);
				// SendAsync returns false when it finished synchronously, in which case Completed
				// is not raised. This loop therefore continues the chain itself until an operation
				// goes pending or the queue empties.
				bool completedSynchronously = !socket.SendAsync(sendArgs);
				while (completedSynchronously && sendArgs.BytesTransferred > 0 && sendArgs.SocketError == SocketError.Success)
				{
					if (sendArgs.BytesTransferred > sendArgs.Count)
					{
						throw new Exception();
					}
					if (!CompleteSend(sendArgs))
					{
						break;
					}
					completedSynchronously = !socket.SendAsync(sendArgs);
				}
				if (completedSynchronously && (sendArgs.BytesTransferred <= 0 || sendArgs.SocketError != SocketError.Success))
				{
					HandleError(sendArgs.SocketError);
				}
			}
		}

		private void CheckSendQueueLength()
		{
			// The threshold is read from the registry on every call, defaulting to 15 queued
			// frames. The caller holds syncRoot while this runs.
			int maxQueueLength = (int)RegistrySettings.ReadValue(Registry.LocalMachine, RegistryPaths.SettingsKey, StringTable.GetString(2065), 15);
			if (sendQueue.Count >= maxQueueLength && DateTime.UtcNow > nextQueueWarning)
			{
				string text = string.Join(StringTable.GetString(2118), from queuedFrame in sendQueue.Take(10)
					select queuedFrame.ToString());
				IXLAVO.Logging.Log.Write(LogLevel.Warning, string.Format(StringTable.GetString(2127), GetLogPrefix(), sendQueue.Count, SizeFormatter.FormatBytes((ulong)TxCount), text));
				nextQueueWarning = DateTime.UtcNow.AddSeconds(10.0);
			}
		}

		/// <summary>
		/// Waits for at most one pulse, then returns whether the queue is empty. A pulse from
		/// Disconnect also ends the wait.
		/// </summary>
		public bool WaitForSendQueue(int timeout)
		{
			lock (syncRoot)
			{
				if (sendQueue.Count > 0)
				{
					Monitor.Wait(syncRoot, timeout);
				}
				return sendQueue.Count == 0;
			}
		}

		private void OnSendCompleted(object sender, SocketAsyncEventArgs args)
		{
			try
			{
				if (args == null)
				{
					return;
				}
				if (SocketAsyncOperation.Send == args.LastOperation)
				{
					bool completedSynchronously = true;
					// Same continuation loop as in Send, for operations that completed
					// asynchronously.
					while (completedSynchronously && args.BytesTransferred > 0 && args.SocketError == SocketError.Success)
					{
						if (!CompleteSend(args))
						{
							break;
						}
						completedSynchronously = !socket.SendAsync(args);
					}
					if (args.BytesTransferred <= 0 || args.SocketError != SocketError.Success)
					{
						HandleError(args.SocketError);
					}
				}
			}
			catch (Exception ex)
			{
				HandleError(ex);
			}
		}

		/// <summary>
		/// Returns true when args has been set up for another send. A short transfer advances the
		/// buffer window over the unsent tail of the same frame. A full transfer dequeues that
		/// frame and loads the next one, if there is one.
		/// </summary>
		private bool CompleteSend(SocketAsyncEventArgs args)
		{
			TxCount += args.BytesTransferred;
			if (args.BytesTransferred < args.Count)
			{
				IXLAVO.Logging.Log.Write(LogLevel.Warning, StringTable.GetString(2323), GetLogPrefix(), args.BytesTransferred, args.Count);
				args.SetBuffer(args.Offset + args.BytesTransferred, args.Count - args.BytesTransferred);
				return true;
			}
			lock (syncRoot)
			{
				OutgoingFrame sentFrame = sendQueue.Dequeue();
				if (sendQueue.Count > 0)
				{
					OutgoingFrame nextFrame = sendQueue.Peek();
					args.SetBuffer(nextFrame.Frame, 0, nextFrame.Frame.Length);
					return true;
				}
				// Queue drained: wake a waiter and stop the chain. The next Send will find the
				// queue empty and restart it.
				Monitor.Pulse(syncRoot);
				return false;
			}
		}

		/// <summary>
		/// Starts the receive chain, draining synchronous completions inline until a receive goes
		/// pending. A zero-byte receive means the peer closed, and it ends in HandleError.
		/// </summary>
		private void StartReceive(SocketAsyncEventArgs args)
		{
			try
			{
				if (args == null)
				{
					return;
				}
				bool completedSynchronously = !socket.ReceiveAsync(args);
				while (completedSynchronously && args.BytesTransferred > 0 && args.SocketError == SocketError.Success)
				{
					ProcessReceived(args);
					completedSynchronously = !socket.ReceiveAsync(args);
				}
				if (completedSynchronously && (args.BytesTransferred <= 0 || args.SocketError != SocketError.Success))
				{
					HandleError(args.SocketError);
				}
			}
			catch (Exception ex)
			{
				HandleError(ex);
			}
		}

		private void OnReceiveCompleted(object sender, SocketAsyncEventArgs args)
		{
			try
			{
				if (args == null)
				{
					return;
				}
				if (SocketAsyncOperation.Receive == args.LastOperation)
				{
					bool completedSynchronously = true;
					while (completedSynchronously && args.BytesTransferred > 0 && args.SocketError == SocketError.Success)
					{
						ProcessReceived(args);
						completedSynchronously = !socket.ReceiveAsync(args);
					}
					if (args.BytesTransferred <= 0 || args.SocketError != SocketError.Success)
					{
						HandleError(args.SocketError);
					}
				}
			}
			catch (Exception ex)
			{
				HandleError(ex);
			}
		}

		/// <summary>
		/// One receive may complete several frames, each delivered in turn, or none at all, in
		/// which case the partial frame stays in frameReader for the next receive.
		/// </summary>
		private void ProcessReceived(SocketAsyncEventArgs args)
		{
			RxCount += args.BytesTransferred;
			TimeLastReceived = DateTimeOffset.Now;
			int position = 0;
			while (position < args.BytesTransferred)
			{
				position += frameReader.Feed(args.Buffer, position, args.BytesTransferred - position);
				if (frameReader.IsFrameComplete())
				{
					// The payload array is handed over as is; Reset drops the reader's reference,
					// so the next frame gets a new array.
					OnDataReceived(frameReader.payload);
					frameReader.Reset();
				}
			}
			// Restores the full receive buffer for the next ReceiveAsync.
			args.SetBuffer(0, args.Buffer.Length);
		}

		/// <summary>
		/// Takes a snapshot of the delegate so a concurrent unsubscribe cannot leave it null
		/// between the check and the call.
		/// </summary>
		private void OnDataReceived(byte[] data)
		{
			EventHandler<DataReceivedEventArgs> handler = dataReceived;
			if (handler == null)
			{
				return;
			}
			handler(this, new DataReceivedEventArgs(data));
		}

		/// <summary>
		/// A Success code arrives here on a zero-byte transfer, which is not logged but still
		/// disconnects. Errors during a deliberate close are logged at Verbose instead of Error.
		/// </summary>
		private void HandleError(SocketError error)
		{
			if (error != SocketError.Success)
			{
				IXLAVO.Logging.Log.Write(IsClosing ? LogLevel.Verbose : LogLevel.Error, StringTable.GetString(2475), GetLogPrefix(), error, typeof(SocketConnection).FullName);
			}
			Disconnect();
		}

		private void HandleError(Exception exception)
		{
			IXLAVO.Logging.Log.WriteException(LogLevel.Error, exception, StringTable.GetString(2534), GetLogPrefix(), exception.GetType(), typeof(SocketConnection).FullName);
			Disconnect();
		}

		/// <summary>
		/// Writes the length big-endian into bytes 0 to 3 and its complement into bytes 4 to 7. For
		/// example, length 256 gives 00 00 01 00 FF FF FE FF.
		/// </summary>
		public static void WriteHeader(byte[] buffer, int length)
		{
			int complement = ~length;
			buffer[0] = (byte)((uint)(length >> 24) & 0xFFu);
			buffer[1] = (byte)((uint)(length >> 16) & 0xFFu);
			buffer[2] = (byte)((uint)(length >> 8) & 0xFFu);
			buffer[3] = (byte)((uint)length & 0xFFu);
			buffer[4] = (byte)((uint)(complement >> 24) & 0xFFu);
			buffer[5] = (byte)((uint)(complement >> 16) & 0xFFu);
			buffer[6] = (byte)((uint)(complement >> 8) & 0xFFu);
			buffer[7] = (byte)((uint)complement & 0xFFu);
		}

		public static bool TryReadHeader(byte[] header, out int length)
		{
			int complement = 0;
			length = 0;
			length |= header[0] << 24;
			length |= header[1] << 16;
			length |= header[2] << 8;
			length |= header[3];
			complement |= header[4] << 24;
			complement |= header[5] << 16;
			complement |= header[6] << 8;
			complement |= header[7];
			// A value XORed with its complement has every bit set, which is -1, so any damaged
			// header byte makes the check fail.
			return -1 == (complement ^ length);
		}

		internal void Initialize()
		{
		}
	}
}
