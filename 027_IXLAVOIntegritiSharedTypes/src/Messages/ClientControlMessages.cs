using System;
using System.Collections.Generic;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.DbObjects.Messages
{
    /// <summary>Carries a control command (such as a forced logout) to the client sessions it names.</summary>
    public class ClientControlMessage : Message
    {
        public List<Guid> ToClientIds { get; set; }
        public ClientControlCommand ControlAction { get; set; }
    }

    /// <summary>Logs the named clients out once the deadline has passed.</summary>
    public class ClientControlLogoutCommand : ClientControlCommand
    {
        public DateTimeOffset LogoutActionDeadline { get; set; }

        /// <summary>The server closes the client's connection itself once the deadline has passed (SessionNotifier).</summary>
        public bool ForceLogout { get; set; }
    }
}
