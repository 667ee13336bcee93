/*
 * Builds the crypt-start handshake message. A static constructor runs once per process and
 * captures the process name and the hardware address of one active network adapter. Each instance
 * then draws a random 16-byte seed key and two distinct 32-bit nonces. ToUnencryptedPacket copies
 * these values into a SKY_CRYPT_START2_T and serializes it.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Skytunnel.Common.Messages
{
	public class CryptStart : BaseMessage
	{
		private static string _connectionDescription;
		private static byte[] _networkAddress;

		static CryptStart()
		{
			_connectionDescription = System.Diagnostics.Process.GetCurrentProcess()?.ProcessName ?? nameof(CryptStart);

			// Takes the first adapter that is Up and not loopback. If there is none,
			// FirstOrDefault leaves the address null.
			_networkAddress = NetworkInterface.GetAllNetworkInterfaces()
                ?.Where(nic => nic.OperationalStatus == OperationalStatus.Up && nic.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(nic => nic.GetPhysicalAddress().GetAddressBytes())
                .FirstOrDefault();
		}

		public CryptStart()
		{
			using (var rnd = new RNGCryptoServiceProvider())
			{
				SeedKey = new byte[16];
				rnd.GetBytes(SeedKey);
				var buf = new byte[4];
				rnd.GetBytes(buf);

				RandomRX = BitConverter.ToUInt32(buf, 0);
				var buf2 = new byte[4];
				// The loop repeats until the two 4-byte draws differ. Different bytes give
				// different uints, so RandomRX never equals RandomTX.
				do
				{
					rnd.GetBytes(buf2);
				} while (buf2.SequenceEqual(buf));


                RandomTX = BitConverter.ToUInt32(buf2, 0);
				// The cast keeps only the low byte. For example, RandomTX 0x12345678 gives the key
				// 0x78.
				var xorKeyValue = (byte)RandomTX;

				// The MAC is XORed here at construction, but the description is XORed only in
				// ToUnencryptedPacket. Bytes assigned to MacAddress later must therefore already
				// be XORed.
				MacAddress = _networkAddress?.Select(o => (byte) (o ^ xorKeyValue)).ToArray();
				this.Description = _connectionDescription;
			}
		}

		public override SkytunnelPacket ToUnencryptedPacket()
		{
            
			SKY_CRYPT_START2_T tx = new SKY_CRYPT_START2_T();

            tx.m_nonce_rx = RandomRX;
            tx.m_nonce_tx = RandomTX;

            tx.Update_m_seed_key(SeedKey);
            // A null MacAddress, which happens when no adapter was found, leaves that field
            // untouched.
            if (MacAddress != null)
            {
                tx.Update_m_local_mac_addr_xor(MacAddress);
            }

            if (!string.IsNullOrWhiteSpace(Description))
            { 
                // Encoding.ASCII turns characters outside ASCII into '?' before each byte is XORed
                // with the low byte of RandomTX. Null or whitespace descriptions are skipped
                // entirely.
                tx.Update_m_instigator_identifier_xor(Encoding.ASCII.GetBytes(Description).Select(c => (byte) (c ^ (byte) RandomTX)).ToArray());
            }

			return new SkytunnelPacket(SKY_PACKET_PAYLOAD_T.SKY_PACKET_PAYLOAD_SKY_CRYPT_START2, tx.Serialize(), false);

        }

		public override SKY_MESSAGE_TYPE PacketType() => SKY_MESSAGE_TYPE.SKY_CRYPT_START;

		public byte[] SeedKey { get; set; }
		public uint RandomRX { get; set; }
		public uint RandomTX { get; set; }
		public byte[] MacAddress { get; set; }
		public string Description { get; set; }
	}
}
