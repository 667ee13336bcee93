using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Reflection;

using IXLAVO.RPC;
using IXLAVO.RPC.Client;
using IXLAVO.RPC.DynamicProxy;
using IXLAVO.Util;

using IXLAVO.Logging;

namespace Support
{
	/// <summary>
	/// This logging proxy generator class returns dynamic proxies that implement the BaseProxyType viatble.
	/// </summary>
	internal sealed class ProxyCache
	{
		/// <summary>
		/// This is the communications client interface that we can use to send and receive messages on threads.
		/// </summary>
		private readonly IClientConnection m_iClientConnection;
		private object m_oLocalLock = new object();
		private Dictionary<Guid, object> m_dictGuid2Proxy = new Dictionary<Guid, object>();

		internal ProxyCache(IClientConnection icc)
		{
			m_iClientConnection = icc;
		}

		/// <summary>
		/// This builds up a proxy class that we will use for the life of the application.
		/// </summary>
		private static ProxyTypeProvider m_proxyTypeProvider = new ProxyTypeProvider();

		/// <summary>
		/// Static, so the count covers events dispatched by every ProxyCache in the process.
		/// </summary>
		private static long m_nMessages = 0;

		internal void ClearProxies()
		{
			lock(m_oLocalLock) { m_dictGuid2Proxy.Clear(); }
		}

		/// <summary>
		/// Gets a proxy instance, given an interface type and host instance ID.
		/// </summary>
		/// <param name="strHostTypename">Host object type name</param>
		/// <param name="interfaceTypes">An array of interface types that can be handled by the proxy</param>
		/// <param name="guidHostID">GUID of the host object</param>
		/// <returns>The proxy object.</returns>
		internal object GetOrCreateProxy(string strHostTypename, Type[] interfaceTypes, Guid guidHostID)
		{
			lock (m_oLocalLock)
			{
				// There is at most one proxy per host GUID. Repeat requests return the same
				// instance, along with its event subscriptions.
				if (m_dictGuid2Proxy.TryGetValue(guidHostID, out object oProxy))
				{
					return oProxy;
				}

				Type tMyProxyType = m_proxyTypeProvider.GetProxyType(interfaceTypes, strHostTypename);
				// This matches the (IClientConnection, Guid) constructor emitted by
				// ProxyTypeBuilder.
				oProxy = Activator.CreateInstance(tMyProxyType, m_iClientConnection, guidHostID);

				m_dictGuid2Proxy.Add(guidHostID, oProxy);

				return oProxy;
			}
		}

		/// <summary>
		/// This method removes something from the client side tracking dictionary.
		/// </summary>
		/// <param name="gObjectToRemove">The GUID of the host object we wish to remove from local bookkeeping</param>
		internal void RemoveProxy(Guid gObjectToRemove)
		{
			lock (m_oLocalLock)
			{
				m_dictGuid2Proxy.Remove(gObjectToRemove);
			}
		}

		/// <summary>
		/// This forwards event calls from the user-side of the dynamic proxy classes to the 
		/// Communications layer.
		/// 
		/// It is our duty here to verify that we recieved a GUID for the host object, delegate name, and
		/// array of arguments to pass to the Fire event handler.
		/// </summary>
		/// <param name="gObjectID">The host object's GUID that fired the event.</param>
		/// <param name="strEventName">The event's name that was fired.</param>
		/// <param name="oParams">The array of arguments for the delegate in question.</param>
		internal void FireEvent(Guid gObjectID, string strEventName, object[] oParams)
		{
			object oProxy;

			if (oParams == null)
			{
				throw new ArgumentException("Null host object ID received in event handler.");
			}

			if (strEventName == null)
			{
				throw new ArgumentException("Null Event Name received in event handler.");
			}

			lock (m_oLocalLock)
			{
				if (!m_dictGuid2Proxy.TryGetValue(gObjectID, out oProxy))
				{
					throw new ArgumentException(string.Format("Request for event handling on Unknown service proxy ID {0}", gObjectID));
				}
			}

			// The delegate is read outside the lock, straight from the field the generated add and
			// remove accessors maintain. A proxy with no local handlers leaves it null, and the
			// event is then dropped.
			System.Delegate dlg = (System.Delegate)oProxy.GetType()
				.GetField("m_delegate_" + strEventName, BindingFlags.Instance | BindingFlags.NonPublic)
				.GetValue(oProxy);

			if (dlg != null)
			{
				try
				{
					long nMessages = Interlocked.Increment(ref m_nMessages);
					// With the masks 0x3fff and 0x3ff, a warning is logged every 16384th
					// dispatched event and a debug line every 1024th. For example, message 16384
					// logs WARN and message 2048 logs DEBUG.
					if ((nMessages & 0x3fff)==0)
					{
						Log.Write(LogLevel.WARN, "Client is accumulating over 1k messages ({0}) to process.", nMessages);
					}
					else if ((nMessages & 0x3ff) == 0)
					{
						Log.Write(LogLevel.DEBUG, "Client is accumulating over 1k messages ({0}) to process.", nMessages);
					}

					// The handlers run without waiting, so a slow subscriber does not hold up the
					// caller that delivers server events.
					AsyncInvoke.FireAndForget(dlg, oParams);
				}
				catch (Exception)
				{
					// failures while dispatching the event are ignored
				}
			}
		}
	}
}
