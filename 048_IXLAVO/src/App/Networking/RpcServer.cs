/*
 * Declares the messaging contracts used by the RPC code: stream serialization, a one-way message
 * sender, and an object host that adds remote invocation, notification and object release on top
 * of sending. It also declares a handler interface with one method per protocol message type, and
 * per-connection timing and traffic counters.
 */
using IXLAVO.RPC.Protocol;
using System;
using System.IO;
using System.Net.Sockets;
using IXLAVO.Logging;
using IXLAVO.Util;

namespace App.Networking {
    internal interface IStreamSerializer {
        object Deserialize(Stream stream);

        void Serialize(Stream stream, object value);
    }

    public interface IMessageSender {
        void Send(object message);
    }

    /// <summary>
    /// Because IObjectHost extends IMessageSender, a host can be passed wherever a reply waiter or
    /// RpcCaller expects a sender.
    /// </summary>
    public interface IObjectHost : IMessageSender {
        TResult InvokeRemote<TResult>(NetObject message);

        void Notify(NetObject message);

        void ReleaseObject(System.Guid objectId);
    }

    internal interface IMessageHandler {
        void HandleMethodInvoke(NetMethodInvoke message);

        void HandleMethodReturn(NetMethodReturn message);

        void HandleEventSubscribe(NetEventSubscribe subscribe);

        void HandleEventUnsubscribe(NetEventUnsubscribe unsubscribe);

        void HandleEventRaise(NetEventRaise raise);

        void HandleDefaultHandlerRequest(NetDefaultHandlerRequest message);

        void HandleReleaseSharedObject(NetReleaseSharedObject message);
    }

    public interface IConnectionStatistics {
        DateTimeOffset TimeStarted { get; }
        DateTimeOffset TimeLastReceived { get; }

        long TxCount { get; }

        long RxCount { get; }
    }
}
