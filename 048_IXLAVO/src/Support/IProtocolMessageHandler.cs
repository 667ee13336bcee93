/*
 * Contract with one handler for each protocol message kind: method invoke and return, event
 * subscribe, unsubscribe and raise, default-handler requests, and release of shared objects, each
 * received as its own message type.
 */
namespace Support
{
	internal interface IProtocolMessageHandler
	{
		void HandleMethodInvoke(IXLAVO.RPC.Protocol.NetMethodInvoke invoke);
		void HandleMethodReturn(IXLAVO.RPC.Protocol.NetMethodReturn methodReturn);
		void HandleEventSubscribe(IXLAVO.RPC.Protocol.NetEventSubscribe subscribe);
		void HandleEventUnsubscribe(IXLAVO.RPC.Protocol.NetEventUnsubscribe unsubscribe);
		void HandleEventRaise(IXLAVO.RPC.Protocol.NetEventRaise raise);
		void HandleDefaultHandlerRequest(IXLAVO.RPC.Protocol.NetDefaultHandlerRequest request);
		void HandleReleaseSharedObject(IXLAVO.RPC.Protocol.NetReleaseSharedObject release);
	}
}
