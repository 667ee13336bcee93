/*
 * Carries a challenge message whose constructor fills 16 fresh bytes from a cryptographic random
 * generator.
 */
using System.Security.Cryptography;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Skytunnel.Common.Messages
{
	public class CryptChallenge : BaseMessage
	{
		public CryptChallenge()
		{
			using (var cryptoProvider = new RNGCryptoServiceProvider())
			{
				// The provider is disposed once the buffer is filled. Replacing RandomData
				// afterwards through the setter discards these bytes.
				this.RandomData = new byte[16];
				cryptoProvider.GetBytes(this.RandomData);
			}
		}

		public override SKY_MESSAGE_TYPE PacketType() => SKY_MESSAGE_TYPE.SKY_CRYPT_CHALLENGE;

		public byte[] RandomData { get; set; }
		/// <summary>
		/// Defaults to 0 unless a caller sets it.
		/// </summary>
		public int ProtocolVersion { get; set; }
	}
}
