/*
 * Carries no data; its only content is the Exit request type.
 */
using IXLAVO.ORM;
using System;

namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
	public class ExitIPCMessage : CCTVIPCMessage
	{
		public ExitIPCMessage()
		{
		}

        public override RequestType Type => RequestType.Exit;
	}
}
