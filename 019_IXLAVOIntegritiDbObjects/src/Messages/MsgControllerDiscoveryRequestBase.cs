using IXLAVO.ORM;
using System;

namespace IXLAVO.Integriti.DbObjects.Messages
{
    /// <summary>
    /// Base of the controller discovery requests; each request names its kind through Type,
    /// like MsgControllerDiscoveryReplyBase does for the replies.
    /// </summary>
    public abstract class MsgControllerDiscoveryRequestBase : Message
    {
        public enum RequestType
        {
            None,
            Scan,
            Abort,
            Connect,
            AbortConnect,

            // names the controller server's (015) discovery uses
            RequestScan = Scan,
            RequestUnsolicitedMode = Abort,
            RequestConnect = Connect
        }

        public abstract RequestType Type { get; }
    }
}
