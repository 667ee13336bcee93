/*
 * Concrete message with no request kind; its type is always RequestType.None.
 */
using IXLAVO.ORM;
using System;

namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
	public class BasicIPCMessage : CCTVIPCMessage
	{
		public BasicIPCMessage()
		{
		}

        public override RequestType Type => RequestType.None;
    }
}
