/*
 * Abstract base for notifications; it adds a settable viewer id to the shared message fields.
 */
using IXLAVO.ORM;

namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
	public abstract class NotificationIPCMessage : CCTVIPCMessage
	{
        public int ViewerId { get; set; }
		protected NotificationIPCMessage()
		{
		}
	}
}
