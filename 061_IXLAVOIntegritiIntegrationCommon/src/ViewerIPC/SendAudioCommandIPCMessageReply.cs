/*
 * Reply to the audio command request; it has no data beyond its RequestType and derives from
 * CCTVIPCMessage rather than ViewerIPCMessage.
 */
namespace IXLAVO.Integriti.Integration.Common.ViewerIPC
{
	public class SendAudioCommandIPCMessageReply : CCTVIPCMessage
	{
		public SendAudioCommandIPCMessageReply()
		{ }

		public override RequestType Type
		{
			get { return RequestType.SendAudioCommand; }
		}
	}
}
