using System;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.DbObjects.Messages
{
    /// <summary>
    /// Asks the integration server for the current call queue of an intercom device (037's
    /// IntercomQueueMonitor sends it, 030's IntercomRequestListener answers).
    /// </summary>
    [Serializable]
    public class IntercomQueueRequestMsg : Message
    {
        public Guid DeviceId { get; set; }
    }

    /// <summary>
    /// The whole call queue of an intercom device, serialized as a list of IntercomQueueData
    /// (030's IntercomQueueNotifier sends it, 037's IntercomQueueMonitor reads it).
    /// </summary>
    [Serializable]
    public class IntercomQueueChangedMsg : Message
    {
        public Guid DeviceId { get; set; }

        public string QueueChangesSerialized { get; set; }
    }
}
