/*
 * Hand-written adapter for events with one string argument, which it forwards as a one-element
 * array to the common callback.
 */
using IXLAVO.RPC.DynamicProxy;

namespace App.Networking
{
	public class EventHandlerAdapter : BaseEventAdapter
	{
		public EventHandlerAdapter(System.Reflection.EventInfo eventInfo, object oSender, ServerEventHandler commonDelegate)
			: base(eventInfo, oSender, commonDelegate)
		{
		}
		public void OnEventRaised(string strData)
		{
			InvokeCommonEvent(new object[] { strData });
		}
	}
}
