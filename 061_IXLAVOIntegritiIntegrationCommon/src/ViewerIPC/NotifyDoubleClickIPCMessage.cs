/*
 * Reports a double click on a viewer and adds no fields beyond the viewer id.
 */
using IXLAVO.ORM;
using System;

namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
	public class NotifyDoubleClickIPCMessage : NotificationIPCMessage
	{
		public NotifyDoubleClickIPCMessage()
		{
		}

        public override RequestType Type => RequestType.NotifyDoubleClick;
	}
}
