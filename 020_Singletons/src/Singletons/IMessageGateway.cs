/*
 * Declares a disposable communication-service contract that sends messages, raises an event on
 * received messages, and exposes its settings.
 */
using System;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.DbObjects;

namespace Singletons
{
    public interface IMessageGateway : ICommunicationService, IDisposable
    {
        event EventHandler<MessageStatusEventArgs> MessageReceived;
        void SendMessage(CommunicationMessage newMessage);
        CommonMessageServiceSettings GetSettings();
    }
}
