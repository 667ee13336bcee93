/*
 * Serializable message asking to stop a named event on a remote instance; when accepted, it passes
 * itself to HandleEventUnsubscribe.
 */
using System;
using App.Networking;

namespace IXLAVO.RPC.Protocol
{
	[Serializable]
	public class NetEventUnsubscribe : NetReflectEventBase
	{
		public NetEventUnsubscribe(Guid instanceId, string eventName)
			: base(instanceId, eventName)
		{
		}
		internal override void Accept(IMessageHandler invoker)
		{
			invoker.HandleEventUnsubscribe(this);
		}
	}
}
