/*
 * Event data carrying a received message, fixed at construction.
 */
using System;

namespace IXLAVO.ORM
{
	public class MessageReceivedEventArgs : EventArgs
	{
		public MessageReceivedEventArgs(Message msg)
		{
			this.Message = msg;
		}

		public Message Message { get; private set; }
	}
}
