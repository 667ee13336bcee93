using System;
using IXLAVO.RPC;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    /// <summary>
    /// Tells a client when an operator message has been acknowledged.
    /// </summary>
    public interface IEventsAndAlarmsServices : IRPCInterface
    {
        event EventHandler OperatorMessageAcknowledgedHandler;
    }
}
