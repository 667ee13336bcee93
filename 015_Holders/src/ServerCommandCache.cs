using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using IXLAVO.Skytunnel.Common;
using Logging = IXLAVO.Logging;
using Util = IXLAVO.Util;

namespace Holders
{
	#region ChangeServerCommand

	internal static class ServerCommandCache
	{
		private static readonly Dictionary<string, SkyStruct.ChangeServerCmd> m_changeCmdDictionary = new Dictionary<string, SkyStruct.ChangeServerCmd>();
		private static readonly ReaderWriterLockSlim m_rwLock = new ReaderWriterLockSlim();
		private static readonly List<SkytunnelClient> m_clients = new List<SkytunnelClient>();

		/// <summary>
		/// Maps an address to its last call time; a call within five seconds of that time is
		/// rejected with an exception.
		/// </summary>
		public static ConcurrentDictionary<string, DateTime> m_tunnelBindBlockDictionary = new ConcurrentDictionary<string, DateTime>();

		public static SkytunnelClient TryExternalRequest(string externalAddress)
		{
			// Has the client tried to call this in the last five seconds, stop listing it -> possible DDoS attack to throttle new connections
			if (m_tunnelBindBlockDictionary.TryGetValue(externalAddress, out var lastCallTime))
			{
				// Five seconds                                                                                        
				if (DateTime.Now.Subtract(lastCallTime).TotalSeconds < 5)
				{
					// Spam detected not listing the port.
					throw new ApplicationException("Skytunnel port request blocked for external request as they have sent more than one request within 5 seconds");
				}
			}

			SkytunnelClient client;
			using (new Util.ReadLock(m_rwLock))
			{
				// Do not allow the same remote controller to request more than once until the requested port is closed
				if (m_clients.Any(c => c.IsConnected && c.GetSession(externalAddress) != null))
				{
					Logging.Log.Write(Logging.LogLevel.Warning, "Changeserver controller already hit successfully for {0}", new object[] { externalAddress });
					return null;
				}

				// Take a client that accepts the server change requested for this address
				SkyStruct.ChangeServerCmd changeCmd;
				bool hasChangeCmd;
				lock (m_changeCmdDictionary)
				{
					hasChangeCmd = m_changeCmdDictionary.TryGetValue(externalAddress, out changeCmd);
				}
				if (hasChangeCmd)
				{
					// If no connected client accepts the change, a new client is created below.
					client = m_clients.FirstOrDefault(c => c.IsConnected && c.ApplyServerChange(changeCmd));
				}
				else
				{
					// Take any connected client
					client = m_clients.FirstOrDefault(c => c.IsConnected);
				}
			}

			// The read lock is released before the write lock is taken, so two callers can each
			// add a new client.
			if (client == null)
			{
				client = new SkytunnelClient();
				using (new Util.WriteLock(m_rwLock))
				{
					m_clients.Add(client);
				}
			}

			return client;
		}

		public static void RemoveClient(SkytunnelClient client)
		{
			using (new Util.WriteLock(m_rwLock))
			{
				m_clients.Remove(client);
			}
		}

		public static void DeactivateAddressRequest(string key)
		{
			SkytunnelClient client;
			using (new Util.ReadLock(m_rwLock))
			{
				// Also matches clients that are not connected, unlike the lookup in
				// TryExternalRequest.
				client = m_clients.FirstOrDefault(c => c.GetSession(key) != null);
			}

			client?.CloseSessions(key);
		}

		public static void SetChangeCmd(string requestingAddress, SkyStruct.ChangeServerCmd cmd)
		{
			lock (m_changeCmdDictionary)
			{
				// Overwrites any earlier command for the same address.
				m_changeCmdDictionary[requestingAddress] = cmd;
			}
		}

		public static SkyStruct.ChangeServerCmd GetCmd(string requestingAddress)
		{
			lock (m_changeCmdDictionary)
			{
				if (m_changeCmdDictionary.ContainsKey(requestingAddress))
					return m_changeCmdDictionary[requestingAddress];

				return null;
			}
		}
	}

	#endregion ChangeServerCommand
}
