/*
 * Base class for proxies that stand in for a remote object identified by a Guid handle. Each
 * method call, event subscription or release is wrapped in a protocol message that carries this
 * handle and is passed to the IObjectHost session.
 */
using System;
using App.Networking;

namespace IXLAVO.RPC.DynamicProxy
{
	public abstract class BaseProxyType
	{
		private IObjectHost m_connection;
		private Guid m_remoteObjectHandle;

		public BaseProxyType(IObjectHost session, Guid remoteObjectHandle)
		{
			m_connection = session;
			m_remoteObjectHandle = remoteObjectHandle;
		}

		protected ReturnType OnMethodCall<ReturnType>(string strMethodName, object[] args, Type[] argTypes, Type[] genericArgs)
		{
			// Only InvokeRemote yields a typed result; the void and async variants build the same
			// message and differ only in passing it to Notify or Send.
			Protocol.NetMethodInvoke invoke = new Protocol.NetMethodInvoke(m_remoteObjectHandle, strMethodName, argTypes, args, genericArgs);

			return m_connection.InvokeRemote<ReturnType>(invoke);
		}

		protected void OnVoidMethodCall(string strMethodName, object[] args, Type[] argTypes, Type[] genericArgs)
		{
			Protocol.NetMethodInvoke invoke = new Protocol.NetMethodInvoke(m_remoteObjectHandle, strMethodName, argTypes, args, genericArgs);

			m_connection.Notify(invoke);
		}
		
		protected void OnAsyncVoidMethodCall(string strMethodName, object[] args, Type[] argTypes, Type[] genericArgs)
		{
			Protocol.NetMethodInvoke invoke = new Protocol.NetMethodInvoke(m_remoteObjectHandle, strMethodName, argTypes, args, genericArgs);

			m_connection.Send(invoke);
		}

		protected void OnFirstSubscribeEvent(string strEventName)
		{
			// Subscribe and unsubscribe messages carry only the handle and the event name, with no
			// arguments.
			Protocol.NetEventSubscribe sub = new Protocol.NetEventSubscribe(m_remoteObjectHandle, strEventName);

			m_connection.Send(sub);
		}

		protected void OnLastUnsubscribeEvent(string strEventName)
		{
			Protocol.NetEventUnsubscribe unsub = new Protocol.NetEventUnsubscribe(m_remoteObjectHandle, strEventName);

			m_connection.Send(unsub);
		}

		public void Release()
		{
			// Asks the session to drop the remote handle; the proxy keeps its Guid field
			// afterwards.
			m_connection.ReleaseObject(m_remoteObjectHandle);
		}
	} 
}
