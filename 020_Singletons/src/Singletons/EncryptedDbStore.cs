/*
 * Stores string values in a database as encrypted, authenticated blobs under a key, and reads them
 * back with sequence checks. Save reads a nullable number through the provider dialect and builds
 * "sequence\nkey\nvalue" text. It puts an HMAC-SHA512 tag in front and encrypts the result with
 * AES in CBC mode before handing it to the provider with the key. TryLoad reverses each step, then
 * checks the tag, the embedded key and three sequence numbers. Every command comes from
 * CreateCommand, so all of them join the optional transaction.
 */
using System;
using System.Data;
using System.IO;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Text;

namespace Singletons
{
	public class EncryptedDbStore
	{
		private IDbConnection connection;
		private IDbTransaction transaction;

		public EncryptedDbStore(IDbConnection connection, IDbTransaction transaction = null)
		{
			this.connection = connection;
			this.transaction = transaction;
		}

		public void Save(string key, string value)
		{
			// TryLoad applies the same replacement, because it compares the key embedded in the
			// payload with this changed key.
			key = key.Replace(ResourceStrings.FromMilliseconds(16168), ResourceStrings.FromMilliseconds(44219));
			long? sequence = null;
			using (var command = CreateCommand())
			{
				sequence = ProviderExtensions.ToDialect(connection).ExecuteNullableLong(command);
			}

			var builder = new StringBuilder();
			builder.Append(sequence.ToString());
			// TryLoad splits on the first two newlines, so the value may contain newlines, but a
			// newline in the key would shift the split and fail the key check.
			builder.Append('\n');
			builder.Append(key);
			builder.Append('\n');
			builder.Append(value);

			var data = Encoding.UTF8.GetBytes(builder.ToString());

			using (var hmac = new HMACSHA512(new Guid(ResourceStrings.FromMilliseconds(44222)).ToByteArray()))
			{
				var hash = hmac.ComputeHash(data);
				var combined = new byte[data.Length + hash.Length];
				// The layout is the 64-byte tag followed by the text bytes, so a 100-byte text
				// becomes 164 bytes.
				Buffer.BlockCopy(hash, 0, combined, 0, hash.Length);
				Buffer.BlockCopy(data, 0, combined, hash.Length, data.Length);
				data = combined;
			}

			using (var aes = new AesManaged())
			{
				aes.Mode = CipherMode.CBC;
				// A Guid gives 16 bytes, so this is a 128-bit key, and the 16-byte IV matches the
				// AES block size; TryLoad must use the same two values.
				aes.Key = new Guid(ResourceStrings.FromMilliseconds(44295)).ToByteArray();
				aes.IV = new Guid(ResourceStrings.FromMilliseconds(44368)).ToByteArray();

				using (var encryptor = aes.CreateEncryptor())
				using (var memoryStream = new MemoryStream())
				using (var cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
				{
					cryptoStream.Write(data, 0, data.Length);
					// This writes the padded final block before the buffer is read, so 164 bytes
					// of input become 176 bytes of ciphertext.
					cryptoStream.FlushFinalBlock();
					data = memoryStream.ToArray();
					memoryStream.Close();
					cryptoStream.Close();
				}
			}

			using (var command = CreateCommand())
			{
				ProviderExtensions.ToDialect(connection).AddBinaryParameter(command, key, data);
			}
		}

		public bool TryLoad(string key, out string value)
		{
			key = key.Replace(ResourceStrings.FromMilliseconds(16168), ResourceStrings.FromMilliseconds(44219));
			long? storedSequence = null;
			long? currentSequence = null;
			long? rowSequence = null;
			var lookupKey = key;
			byte[] encrypted = null;

			using (var command = CreateCommand())
			{
				// This number is read before the row, so the checks further down can require that
				// it is not below the row's sequence.
				currentSequence = ProviderExtensions.ToDialect(connection).ExecuteNullableLong(command);
			}

			using (var command = CreateCommand())
			{
				// The key goes in through a copy passed by ref, so key keeps its value for the
				// embedded-key comparison. A missing or zero row sequence means nothing is stored,
				// and the method returns false without throwing.
				rowSequence = new long?(ProviderExtensions.ToDialect(connection).ReadBlobWithName(command, ref lookupKey, out encrypted));

				if (!rowSequence.HasValue || rowSequence.Value == 0)
				{
					value = null;
					return false;
				}
			}

			byte[] decrypted = null;

			using (var aes = new AesManaged())
			{
				aes.Mode = CipherMode.CBC;

				aes.Key = new Guid(ResourceStrings.FromMilliseconds(44295)).ToByteArray();
				aes.IV = new Guid(ResourceStrings.FromMilliseconds(44368)).ToByteArray();

				using (var decryptor = aes.CreateDecryptor())
				using (var memoryStream = new MemoryStream(encrypted))
				using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
				{
					// Ciphertext is never shorter than the plaintext it holds, so this buffer
					// fits; the bytes read are then copied into an array of exact size.
					decrypted = new byte[encrypted.Length];
					int count = cryptoStream.Read(decrypted, 0, decrypted.Length);
					var trimmed = new byte[count];

					for (int index = 0; index < count; index++)
					{
						trimmed[index] = decrypted[index];
					}

					decrypted = trimmed;
					memoryStream.Close();
					cryptoStream.Close();
				}
			}

			string text;

			using (var hmac = new HMACSHA512(new Guid(ResourceStrings.FromMilliseconds(44222)).ToByteArray()))
			{
				// HashSize is 512 bits, so the first 64 bytes are the tag: 164 decrypted bytes
				// leave a 100-byte payload.
				var payload = new byte[decrypted.Length - hmac.HashSize / 8];
				var hash = hmac.ComputeHash(decrypted, hmac.HashSize / 8, payload.Length);

				for (int index = 0; index < hash.Length; index++)
				{
					if (hash[index] != decrypted[index])
					{
						throw new AuthenticationException();
					}
				}

				for (int index = 0; index < payload.Length; index++)
				{
					payload[index] = decrypted[index + hash.Length];
				}

				text = Encoding.UTF8.GetString(payload, 0, payload.Length);
			}

			var keyStart = text.IndexOf('\n');
			var valueStart = text.IndexOf('\n', keyStart + 1);
			storedSequence = long.Parse(text.Substring(0, keyStart));

			if (!text.Substring(keyStart + 1, valueStart - (keyStart + 1)).Equals(key))
			{
				throw new AuthenticationException(ResourceStrings.FromMilliseconds(44441));
			}

			if (!storedSequence.HasValue || !currentSequence.HasValue || !rowSequence.HasValue)
			{
				throw new AuthenticationException(ResourceStrings.FromMilliseconds(44452));
			}

			// With a stored value of 500, a row value of 600 and a current value of 650, every
			// check passes; a row value of 10501 fails the last check.
			if (rowSequence <= storedSequence)
			{
				throw new AuthenticationException(ResourceStrings.FromMilliseconds(44463));
			}

			if (currentSequence < storedSequence)
			{
				throw new AuthenticationException(ResourceStrings.FromMilliseconds(44474));
			}

			if (currentSequence < rowSequence)
			{
				throw new AuthenticationException(ResourceStrings.FromMilliseconds(44485));
			}

			if (rowSequence > storedSequence + 10000)
			{
				throw new AuthenticationException(ResourceStrings.FromMilliseconds(44496));
			}

			value = text.Substring(valueStart + 1);
			return true;
		}

		IDbCommand CreateCommand()
		{
			var command = connection.CreateCommand();

			if (transaction != null)
			{
				command.Transaction = transaction;
			}

			return command;
		}
	}
}
