/*
 * Remote message bus: broadcasts one or many messages as Asynchronous calls, raises
 * MessageReceived for incoming ones, and authenticates with a request object.
 */
using System;
using System.Collections.Generic;
using IXLAVO.ORM;
using IXLAVO.RPC;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public interface IMessageBusService : IRPCInterface
    {

        [Asynchronous]
        void BroadcastMessage(Message message);

        [Asynchronous]
        void BroadcastMessages(IEnumerable<Message> messages);

        event EventHandler<RPCMessageBusReceivedEventArgs> MessageReceived;

        void Authenticate(RPCMessageBusAuthenticateRequest req);
    }
}
