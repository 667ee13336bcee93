/*
 * Delegate shape for a generic event callback that carries the sender, the event name and the
 * arguments.
 */
namespace IXLAVO.RPC.DynamicProxy
{
    public delegate void CommonEventDelegate(object oSender, string strEventName, object[] args);
}
