using System;
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration.Interface.InterfaceTypes;
using IXLAVO.Integriti.SharedTypes;

namespace Singletons
{
    /// <summary>Call proxy: the device a queue-changed message is about (IntercomQueueChangedMsg.DeviceId).</summary>
    internal static partial class Sentinel108
    {
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(IntercomQueueChangedMsg message, Guid deviceId) => message.DeviceId = deviceId;
    }

    /// <summary>Call proxy: the serialized queue a queue-changed message carries (IntercomQueueChangedMsg.QueueChangesSerialized).</summary>
    internal static partial class SentinelMink
    {
        internal static void cb0e0a2ef5edde80d05008e5d2bce0aad(IntercomQueueChangedMsg message, string queue) => message.QueueChangesSerialized = queue;
    }

    /// <summary>
    /// Call proxy: one queue entry as a plug-in reports it, turned into the queue entry the
    /// clients read (IntercomQueueData). The callers don't pin down the field mapping: the id,
    /// the queue type, the station as origin and the first message line are carried over.
    /// </summary>
    internal static partial class SharedHolder0222
    {
        internal static IntercomQueueData c6d42727a81d8ac7743b18d76d716f596(IntercomQueueElement element) => new IntercomQueueData
        {
            ElementId = element.ElementIdentifer,
            QueueType = (IntercomQueueType)(int)element.ElementQueueType,
            OriginName = element.ElementStationName,
            MessageText = element.ElementMessage1
        };
    }
}
