/*
 * Publishes intercom queue changes on the event bus. It creates an IntercomQueueChangedMsg and
 * passes it with the device id to a helper. Each queue element is converted to IntercomQueueData,
 * and the list is serialized into the message. The message is then sent on the bus reached through
 * the integration package.
 */
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.SharedTypes;
using System;
using System.Collections.Generic;

namespace Singletons
{
    public sealed class IntercomQueueNotifier : IIntercomInterface
    {
        public void NotifyQueueUpdate(Guid deviceId, IEnumerable<IntercomQueueElement> queueData)
        {
            var message = new IntercomQueueChangedMsg();
            Sentinel108.cb0e0a2ef5edde80d05008e5d2bce0aad(message, deviceId);
            var queueItems = new List<IntercomQueueData>();
            // queueData is enumerated once. An empty sequence still sends a message with an empty
            // serialized list, and null throws here.
            foreach (var element in queueData)
            {
                queueItems.Add(SharedHolder0222.c6d42727a81d8ac7743b18d76d716f596(element));
            }
            SentinelMink.cb0e0a2ef5edde80d05008e5d2bce0aad(message, IXLAVO.Util.SerializeHelper.SerializeItem(queueItems));
            // The bus is looked up through the SingletonToken038 chain on each call, not cached.
            MessageSender.cb0e0a2ef5edde80d05008e5d2bce0aad(EventBusProvider.cb0e0a2ef5edde80d05008e5d2bce0aad(SharedHolder0602.cb0e0a2ef5edde80d05008e5d2bce0aad(SingletonToken038.c6d42727a81d8ac7743b18d76d716f596())), message);
        }
    }
}
