/*
 * Reports the mouse entering a viewer; only the inherited viewer id travels with it.
 */
using IXLAVO.ORM;
using System;

namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
	public class NotifyMouseEnterIPCMessage : NotificationIPCMessage
	{
		public NotifyMouseEnterIPCMessage()
		{
		}
        
        public override RequestType Type => RequestType.NotifyMouseEnter;
	}
}
