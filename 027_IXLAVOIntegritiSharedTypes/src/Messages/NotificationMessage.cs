using IXLAVO.ORM;

namespace IXLAVO.Integriti.DbObjects.Messages
{
    /// <summary>
    /// A notice for the operators' clients that the controller server publishes (ControllerSync) and the
    /// application server's session notifier hands on as NotificationEventArgs.
    /// </summary>
    public class NotificationMessage : Message
    {
        public NotificationMessage() { }

        public NotificationMessage(NotificationTypes type, int controllerID, string message, string detail = null)
        {
            Type = type;
            ControllerID = controllerID;
            Message = message;
            Detail = detail;
        }

        public NotificationTypes Type { get; set; }

        public int ControllerID { get; set; }

        public string Message { get; set; }

        public string Detail { get; set; }
    }
}
