/*
 * Reply to the PTZ request; it holds nothing beyond its RequestType, which matches the request's.
 */
namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
	public class SendPtzCommandIPCMessageReply : CCTVIPCMessage
	{
		public SendPtzCommandIPCMessageReply()
		{ }

		public override RequestType Type
		{
			get { return RequestType.SendPtzCommand; }
		}
	}
}
