/*
 * Reports the mouse leaving a viewer; only the inherited viewer id travels with it.
 */
using IXLAVO.ORM;
using System;

namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
	public class NotifyMouseLeaveIPCMessage : NotificationIPCMessage
	{
		public NotifyMouseLeaveIPCMessage()
		{
		}

        public override RequestType Type => RequestType.NotifyMouseLeave;
	}
}
