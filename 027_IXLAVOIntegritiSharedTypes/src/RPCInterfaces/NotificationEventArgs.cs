/*
 * Event arguments for a notification: its type, the controller it concerns, a message and optional
 * detail text that is null when omitted.
 */
using IXLAVO.Integriti.DbObjects.Messages;
using IXLAVO.Integriti.Integration;
using IXLAVO.Util;
using System;

namespace IXLAVO.Integriti.SharedTypes.RPCInterfaces
{
    public class NotificationEventArgs : EventArgs
    {
		public NotificationEventArgs(NotificationTypes type, int controllerID, string message, string detail = null)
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
