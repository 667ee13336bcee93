/*
 * Mirrors the challenge's shape, but RandomData stays null until a caller assigns it.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Skytunnel.Common.Messages
{
	public class CryptConfirm : BaseMessage
	{
		public override SKY_MESSAGE_TYPE PacketType() => SKY_MESSAGE_TYPE.SKY_CRYPT_CONFIRM;

		public byte[] RandomData { get; set; }
		public int ProtocolVersion { get; set; }
	}
}
