/*
 * Two small IDisposable wrappers around CryptoStream let a caller push several streams, one after
 * another, through a single transform. HmacSha512Stream builds one HMAC-SHA512 over everything fed
 * to it. EncryptingStream AES-CBC-encrypts everything fed to it into the stream passed as source.
 */
using System;
using System.Numerics;
using System.Security.Cryptography;
using System.IO;

namespace Annotations
{
	/// <summary>
	/// internal class for accumulating HMAC stream-process-hashes
	/// </summary>
	internal class HmacSha512Stream : IDisposable
	{
		HMACSHA512 hmac;
		CryptoStream crypto;
		MemoryStream outputStream;

		public HmacSha512Stream(byte[] key)
		{
			hmac = new System.Security.Cryptography.HMACSHA512(key);
			outputStream = new MemoryStream();
			// The CryptoStream hands each fed byte to the HMAC transform, and the copied bytes
			// land in outputStream; the result is read from hmac.Hash, not from outputStream.
			crypto = new CryptoStream(outputStream, hmac, CryptoStreamMode.Write);
		}

		public void Feed(Stream stream)
		{
			stream.CopyTo(crypto);
		}

		public byte[] Finish()
		{
			// FlushFinalBlock completes the HMAC so that Hash becomes available; call it once,
			// after the last Feed.
			crypto.FlushFinalBlock();
			return hmac.Hash;
		}

		public void Dispose()
		{
			outputStream.Dispose();
			crypto.Dispose();
			hmac.Dispose();
		}
	}

	/// <summary>
	/// internal class for streaming together stream-encyrption
	/// </summary>
	internal class EncryptingStream : IDisposable
	{
		// reusable CrytpoStream
		CryptoStream crypto;
		ICryptoTransform transform;

		public EncryptingStream(Stream source, byte[] key, byte[] initVector)
		{
			using (var algo = new AesManaged { Mode = CipherMode.CBC, Key = key, IV = initVector })
			{
				// The encryptor stays usable after algo is disposed at the end of the using block.
				transform = algo.CreateEncryptor();

				crypto = new CryptoStream(source, transform, CryptoStreamMode.Write);
			}
		}

		public void Dispose()
		{
			// Disposing crypto writes the final padded block into source and also closes source.
			crypto.Dispose();
			transform.Dispose();
		}

		public void Feed(Stream stream)
		{
			// process everything in the current source stream we're wrapping
			stream.CopyTo(crypto);
		}
	}
}
