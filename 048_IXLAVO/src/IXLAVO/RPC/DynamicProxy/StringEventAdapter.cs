/*
 * A hand-written adapter for events whose handler takes one string, forwarding it to the common
 * callback as a one-element array.
 */
using System.Reflection;

namespace IXLAVO.RPC.DynamicProxy
{
    public class StringEventAdapter : BaseEventAdapter
    {
        public StringEventAdapter(EventInfo eventInfo, object oSender, CommonEventDelegate commonDelegate) : base(eventInfo, oSender, commonDelegate)
        {
        }

        public void HandleEvent(string str)
        {
            this.InvokeCommonEvent(new object[] { str });
        }
    }
}
