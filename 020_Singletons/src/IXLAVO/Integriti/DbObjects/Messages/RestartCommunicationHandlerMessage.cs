using System;
using IXLAVO.ORM;

namespace IXLAVO.Integriti.DbObjects.Messages
{
    /// <summary>
    /// Broadcast by the application server (037's SupportDataService.RestartCommunicationHandler) to
    /// have the CommunicationServiceManager of each server rebuild that one handler.
    /// </summary>
    [Serializable]
    public class RestartCommunicationHandlerMessage : Message
    {
        public Guid CommunicationHandlerId { get; set; }
    }
}
