using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace IXLAVO.Util
{
	public static class DaviesMeyerHash
	{
		/// <summary>
		/// Computes a hash function of data using the Davies Meyer Hash.
		/// 
		/// It is critical that all parties use the same seed or they'll end up wiith different hashes.
		/// </summary>
		/// <param name="data">The data to hash</param>
		/// <param name="seed">The seed to use in the hash (that acts as a key).</param>
		/// <returns></returns>
		static public byte[] PerformHash(string data, byte[] seed)
		{
			byte[] dataBytes;

			// Null or whitespace-only data hashes as one all-zero block, so all such inputs give
			// the same hash.
			if (string.IsNullOrWhiteSpace(data))
				dataBytes = new byte[16];  // just pad with 0's
			else
				dataBytes = Encoding.UTF8.GetBytes(data.Normalize(NormalizationForm.FormC));
			return DaviesMeyerHash.PerformHash(dataBytes, seed);
		}

		private static byte[] PerformHash(byte[] data, byte[] seed)
		{
			const int BlockSizeBytes = 16;
			byte[] prevHash = new byte[BlockSizeBytes];
			// Only the first 16 bytes of seed are used. A shorter seed throws.
			Array.Copy(seed, prevHash, BlockSizeBytes);

			for (int blockStart = 0; blockStart < data.Length; blockStart += BlockSizeBytes)
			{
				byte[] block = new byte[BlockSizeBytes];
				// The last partial block is zero-padded, so data that differs only by trailing
				// zero bytes up to the block boundary hashes the same.
				Array.Copy(data, blockStart, block, 0, System.Math.Min(BlockSizeBytes, data.Length - blockStart));
				// Each block is used as the AES key to encrypt the running hash, and the result is
				// XORed back in (H = E_block(H) xor H).
				var prevHashCopy = IXLAVO.Util.BouncyCastle.FipsAESHelper.AESEncryptBlock(prevHash, block);
				// xor this encryption with prevHash and put it back into prevHash.
				for (int i = 0; i < BlockSizeBytes; i++)
					prevHash[i] = (byte)(prevHash[i] ^ prevHashCopy[i]);
			}

			return prevHash;
		}
	}
}
