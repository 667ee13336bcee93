/*
 * Reports a playback change on a viewer, with no data beyond the viewer id.
 */
using IXLAVO.ORM;
using System;

namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
	public class NotifyPlaybackChangeIPCMessage : NotificationIPCMessage
	{
		public NotifyPlaybackChangeIPCMessage()
		{
		}

        public override RequestType Type => RequestType.NotifyPlaybackChange;
	}
}
