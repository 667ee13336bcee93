/*
 * Disposable messaging contract: initialize, start and stop it, broadcast messages, answer filter
 * requests, and receive incoming messages through MessageReceived.
 */
using System;
using System.Collections.Generic;

namespace IXLAVO.ORM
{
    public interface IMessagingServices : IDisposable
    {
        void Initialize();
        void Start();
        void Stop();
        void BroadcastMessage(Message message);
        void BroadcastMessages(IEnumerable<Message> messages);
        void AnswerRequest(RequestFilterMessage request, Message answer);
        event EventHandler<MessageReceivedEventArgs> MessageReceived;
    }
}
