using System;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.DbObjects.Messages
{
    /// <summary>A server's periodic sign of life on the bus, with the time it was sent (020 HeartBeatMonitor logs each sender's clock offset).</summary>
    public class HeartBeatMessage : Message
    {
        public DateTime? SentTime { get; set; }
    }
}
