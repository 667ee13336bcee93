using IXLAVO.Integriti.WELLEVIO;
using System.Collections.Generic;
using System.Threading;

using DbObjects = IXLAVO.Integriti.DbObjects;
using Logging = IXLAVO.Logging;

namespace Holders
{
	/// <summary>
	/// When a client connects to a server (a client is a server subordinate and vice verse) and trades WELLEVIO data
	/// </summary>
	public sealed class WellevioConnectionSession
	{
		public WellevioConnectionSession()
		{
		}

		public string SerialNumber { get; set; }

		public DbObjects.Messages.MsgConnectRequest ConnectionRequest { get; set; }
		public ConnectionState ConnectionStatus { get; private set; }

		public ControllerConnection3 WELLEVIOConnection { get; set; }

		public bool PutReceivedWellevioPacketsInQueue { get; set; } = true;
		public string LatestStatusUpdate { get; set; }

		readonly object myGetReceivedWellevioLock = new object();
		readonly Queue<SkytunnelEnvelope> myReceivedWellevioPackets = new Queue<SkytunnelEnvelope>();
		internal void UpdateStatus(ConnectionState newStatus)
		{
			// Returns early without logging or waking waiters when the status is unchanged, so
			// only real transitions release threads blocked in WaitForStatusChange.
			if (ConnectionStatus == newStatus)
				return;

			lock (myGetReceivedWellevioLock)
			{
				Logging.Log.Write(Logging.LogLevel.Notice, "OUTCON", "[{0}] changed status to [{1}]", new object[] { ToString(), newStatus.ToString() });

				ConnectionStatus = newStatus;

				// Wakes every thread blocked in WaitForStatusChange so each can re-read
				// ConnectionStatus.
				Monitor.PulseAll(myGetReceivedWellevioLock);
			}
		}

		internal void StopConnection()
		{
			// Clean the slate from previous connections
			if (WELLEVIOConnection != null)
			{
				// The tunnel is stopped before waiters are pulsed, so woken threads see
				// WELLEVIOConnection as null.
				WELLEVIOConnection.Stop();
				WELLEVIOConnection = null;
			}

			// Locks on the request object itself, so ConnectionRequest must be set before this is
			// called.
			lock (ConnectionRequest)
			{
				Monitor.PulseAll(ConnectionRequest);
			}

			lock (myGetReceivedWellevioLock)
			{
				Monitor.PulseAll(myGetReceivedWellevioLock);
			}
		}

		internal void WaitForStatusChange(int timeoutMilliseconds)
		{
			lock (myGetReceivedWellevioLock)
			{
				// Returns after a pulse or after the timeout with no sign of which, so callers
				// must check ConnectionStatus again.
				Monitor.Wait(myGetReceivedWellevioLock, timeoutMilliseconds);
			}
		}

		internal void ReceiveWellevioPacket(SkytunnelEnvelope skyTunnelPacket)
		{
			// When queueing is off, packets are dropped rather than buffered.
			if (!PutReceivedWellevioPacketsInQueue)
				return;

			lock (myReceivedWellevioPackets)
			{
				myReceivedWellevioPackets.Enqueue(skyTunnelPacket);
				Monitor.PulseAll(myReceivedWellevioPackets);
			}
		}

		// Returns the next packet that has been received from the client.
		internal SkytunnelEnvelope GetNextReceivedWellevioPacket(int timeoutMilliseconds)
		{
			lock (myReceivedWellevioPackets)
			{
				while (myReceivedWellevioPackets.Count == 0)
				{
					// The count is rechecked after each wake, as PulseAll wakes every waiting
					// reader; null means nothing arrived before the timeout.
					if (!Monitor.Wait(myReceivedWellevioPackets, timeoutMilliseconds))
						return null;
				}

				return myReceivedWellevioPackets.Dequeue();
			}
		}
	}
}
