/*
 * Encrypts strings and streams with AES-CBC under a hash of the passphrase, and decrypts them
 * again. Encrypt and EncryptStream build the same plaintext layout: a 64-byte HMAC-SHA512 keyed by
 * the installation secret, an optional header chosen by Version, then the payload, which is
 * compressed first when Compress is set. TryDecrypt and DecryptStreamToFile check that MAC, pass
 * the header text to ValidateEasyCryptoHeader for age checks and its length, then strip it.
 * CryptoSecret is both the HMAC key and the default IV, so the encrypting and decrypting objects
 * must agree on Secret, Compress and header settings as well as key and iv. The ECB helpers and
 * DeriveKeyFromPassphrase stand apart from this message format.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using Annotations;

namespace IXLAVO.Util
{
	public class EasyCrypto
	{
		/// <summary>
		/// Construct the EasyCrypto provider with the default secret
		/// </summary>
		public EasyCrypto()
		{
			// by default, always enable the randomizing header
			this.UseRandomizingHeader = true;
		}

		/// <summary>
		/// Construct the EasyCrypto provider with the specified secret
		/// </summary>
		/// <param name="secret">The secret value to use (it is recommended that this value be constant across a single installation, but random for each installation)</param>
		public EasyCrypto(Guid secret)
		{
			// A Guid.Empty secret counts as unset, and CryptoSecret then substitutes its built-in
			// value.
			this.Secret = secret;

			// by default, always enable the randomizing header
			this.UseRandomizingHeader = true;
		}

		///<summary>A magic string that appears in the encrypted header when "RandomizingHeader" is set to true.</summary>
		private static string RandomizingHeaderID = "EC-v2-";

		/// <summary>This string is encrypted and placed into the header of any data encrypted when the "TimecodedHeader" is set to true</summary>
		private static readonly string TimecodedHeaderID = "EC-v3-tc-";

		/// <summary>
		/// A byte-frequency seed for the <see cref="DaviesMeyerHash"/> class to construct a key from a passphrase.
		/// </summary>
		public static readonly byte[] ETHERNET_LAN_PASSPHRASE_SEED = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };

		/// <summary>Gets or sets whether or not to use a header of length 64+(10-50 bytes).  This helps defeat brute force methods by changing encryption state every time.</summary>
		public bool UseRandomizingHeader
		{
			// UseRandomizingHeader and UseTimecodedHeader share Version, so they are not
			// independent flags. Setting either one true turns the other off. Setting either one
			// false resets Version to 1, even if the other was the one enabled, so set the wanted
			// flag last.
			get { return this.Version == 2; }
			set { this.Version = value ? 2 : 1; }
		}

		/// <summary>Gets or sets whether or not to use a header of length 64+(1-50)+20 bytes. Encrypted data fails validation if too old.</summary>
		public bool UseTimecodedHeader
		{
			get { return this.Version == 3; }
			set { this.Version = value ? 3 : 1; }
		}

		/// <summary>Gets or sets the maximum amount of time (relative to now) that this cyrpto object will accept for decryption. Only works with <see cref="UseTimecodedHeader"/>.</summary>
		/// <remarks>Timecode is measured from when the original plain_message was encrypted, not from when the <see cref="EasyCrypto"/> object was constructed.
		/// When changing the age parameter, all <see cref="EasyCrypto"/> objects interpret age exactly the same - there is no dependance on the MaximumAge setting at the time
		/// the messages were encrypted.</remarks>
		public TimeSpan MaximumAge { get; set; }

		/// <summary>Whether or not the <see cref="Compression"/> should be used automatically from within <see cref="EasyCrypto"/> encrypt/decrypt routines</summary>
		public bool Compress { get; set; }

		/// <summary> 1 = original production EasyCrypto (v1), 2 = "RandomHeader" or 3 = "TimecodedHeader" </summary>
		private int Version { get; set; }

		/// <summary>Performs a SHA256 hash.</summary>
		private byte[] SHA256(byte[] data)
		{
			// Turns the passphrase and the optional iv strings into the byte arrays used as AES
			// key and IV.
			return Sha256.HashToBytes(data);
		}

		/// <summary>Performs an HMAC-SHA512 hash.</summary>
		private byte[] HMAC_SHA512(byte[] data, int offset, int length, byte[] key)
		{
            // A new HMAC object is keyed for each call, and only data[offset .. offset+length) is
            // hashed, which lets TryDecrypt hash past the leading 64-byte MAC without copying.
            using (var hmac = new System.Security.Cryptography.HMACSHA512(key))
            {
                return hmac.ComputeHash(data, offset, length);
            }
		}

		/// <summary>Performs an AES CBC encryption.</summary>
		private byte[] AES_CBC_ENCRYPT(byte[] plain_bytes, byte[] key, byte[] init_vector)
		{
			// AesManaged keeps its default PKCS7 padding here, so any plaintext length is accepted
			// and the output grows to a whole number of 16-byte blocks.
			using (var alg = new AesManaged() { Mode = CipherMode.CBC })
			using (var transform = alg.CreateEncryptor(key, init_vector))
			using (MemoryStream buffers = new MemoryStream())
			{
				// The CryptoStream must be disposed before ToArray so the final padded block is
				// written into buffers; reading earlier would lose that last block.
				using (var crypt = new CryptoStream(buffers, transform, CryptoStreamMode.Write))
					crypt.Write(plain_bytes, 0, plain_bytes.Length);
				return buffers.ToArray();
			}
		}

		/// <summary>Copies input stream to output stream for as long as needed, decrypting on the way.</summary>
		private void AES_CBC_DECRYPT_STREAM(Stream input, Stream output, byte[] key, byte[] init_vector)
		{
			// Disposing crypt removes the padding and writes the last block; CryptoStream also
			// closes output at that point. A wrong key can make padding removal throw here.
			using (var alg = new AesManaged() { Mode = CipherMode.CBC })
			using (var transform = alg.CreateDecryptor(key, init_vector))
			using (var crypt = new CryptoStream(output, transform, CryptoStreamMode.Write))
			{
				input.CopyTo(crypt);
			}
		}

		/// <summary>Performs an AES CBC decryption.</summary>
		private byte[] AES_CBC_DECRYPT(byte[] encrypted_bytes, byte[] key, byte[] init_vector)
		{
			// Mirror of AES_CBC_ENCRYPT; the padding check when crypt is disposed can throw a
			// CryptographicException for a wrong key or iv, which the TryDecrypt catch turns into
			// an error result.
			using (var alg = new AesManaged() { Mode = CipherMode.CBC })
			using (var transform = alg.CreateDecryptor(key, init_vector))
			using (MemoryStream buffers = new MemoryStream())
			{
				using (var crypt = new CryptoStream(buffers, transform, CryptoStreamMode.Write))
					crypt.Write(encrypted_bytes, 0, encrypted_bytes.Length);
				return buffers.ToArray();
			}
		}

		/// <summary>Creates a CryptoStream to begin the process of encrypting an incoming stream</summary>
		private EncryptingStream AES_CBC_ENCRYPT_STREAM(Stream output, byte[] key, byte[] init_vector)
		{
			// The returned wrapper must be disposed to emit the final padded block, and disposing
			// it closes output as well.
			return new EncryptingStream(output, key, init_vector);
		}

		/// <summary>HMAC-SHA-512 hashing for checksums of the headers and content file.</summary>
		private HmacSha512Stream HMAC_SHA512_STREAM(byte[] key)
		{
			return new HmacSha512Stream(key);
		}

        /// <summary>Encrypts or decrypts 64-bytes without padding using AES ECB mode.</summary>
        public static byte[] AesEcbEncrypt(byte[] data, byte[] key)
        {
            return AesEcb(data, key, encrypt: true);
        }

        /// <summary>Encrypts or decrypts 64-bytes without padding using AES ECB mode.</summary>
        public static byte[] AesEcbDecrypt(byte[] data, byte[] key)
        {
            return AesEcb(data, key, encrypt: false);
        }

		/// <summary>A private inner function used by both the public AesEcbEncrypt and AesEcbDecrypt functions.</summary>
		private static byte[] AesEcb(byte[] src, byte[] key, bool encrypt)
		{
			// Padding is off, so src must be a whole number of 16-byte AES blocks or the final
			// transform fails. ECB uses no IV, so the random IV that Aes.Create supplies has no
			// effect on the result.
			using (var aes = Aes.Create())
			{
				aes.Key = key;
				aes.Mode = CipherMode.ECB;
				aes.Padding = PaddingMode.None;
				var function = encrypt ? aes.CreateEncryptor(aes.Key, aes.IV) : aes.CreateDecryptor(aes.Key, aes.IV);
				using (var MS = new System.IO.MemoryStream())
				{
					using (var CS = new CryptoStream(MS, function, CryptoStreamMode.Write))
					{
						CS.Write(src, 0, src.Length);
					}
					return MS.ToArray();
				}
			}
		}

		/// <summary>
		/// Generates the plaintext header that is prepended to a message: the header ID followed by four random letters and,
		/// when <see cref="UseTimecodedHeader"/> is set, the current UTC time in ticks.
		/// Decryption validates the timecode of messages when <see cref="UseTimecodedHeader"/> and <see cref="MaximumAge"/> are set.
		/// </summary>
		private string GenerateHeaderGuid()
		{
			string rando;
			using (var rng = RandomNumberGenerator.Create())
			{
				byte[] letters = new byte[4];
				rng.GetBytes(letters);
				// Each random byte maps to a capital letter by b % 26; for example, byte 30 gives
				// 30 % 26 = 4, which is 'E'. The letters change the header on every call, so the
				// HMAC in front and therefore the first cipher block differ even for the same
				// message, key and IV.
				rando = new string(letters.Select(b => (char)('A' + b % 26)).ToArray());
			}

			// The version 2 header is 6 + 4 = 10 chars. The version 3 header is 9 + 4 + 19 = 32
			// chars, because the tick count is zero-padded to 19 digits, which keeps the field at
			// a fixed width for ValidateEasyCryptoHeader to slice.
			if (Version == 2) // randomizing header
				return string.Format("{0}{1}", RandomizingHeaderID, rando);
			else if (Version == 3) // timecoded header
				return string.Format("{0}{1}{2}", TimecodedHeaderID, rando, DateTime.UtcNow.Ticks.ToString("0000000000000000000"));
			// Version 1 adds no header; on decryption ValidateEasyCryptoHeader then reports zero
			// header bytes to strip.
			return "";
		}

		#region Encrypt & EncryptStream

		/// <summary>Encrypts a string with the specified passphrase</summary>
		/// <param name="src">The plain_message to be encrypted</param>
		/// <param name="key">The passphrase used to encrypt the plain_message</param>
		/// <param name="iv">An optional value for the AES initialization vector</param>
		/// <returns>base64-encoded AES encrypted value of the src plain_message</returns>
		public string Encrypt(string src, string key = "IDontCare", string iv = null)
		{
			byte[] array_src = Encoding.UTF8.GetBytes(src);

			// Compression is applied before the header is prepended, so after decryption the
			// header is read as plain text and only the bytes after it are decompressed.
			if (Compress)
				array_src = Compression.CompressBytes(array_src);

			// prepend our EC Magic Header to the source plain_message
			string headString = GenerateHeaderGuid();
			array_src = Encoding.UTF8.GetBytes(headString).Concat(array_src).ToArray();

			// A SHA512 hash of the source plain_message (with header prepended) appended to the front of the source plain_message
			byte[] sha = HMAC_SHA512(array_src, 0, array_src.Length, CryptoSecret.ToByteArray());
			// The resulting layout is [64-byte MAC][header][payload]. TryDecrypt and
			// DecryptStreamToFile both rely on the MAC occupying exactly the first 64 bytes.
			byte[] full = new byte[array_src.Length + sha.Length];
			sha.CopyTo(full, 0);
			array_src.CopyTo(full, sha.Length);
			array_src = full;

			// output crypted version of these bytes
			byte[] init_vector = iv == null ? CryptoSecret.ToByteArray() : SHA256(Encoding.UTF8.GetBytes(iv));
			// With no iv, the 16 bytes of CryptoSecret serve as the IV; otherwise the SHA256 of iv
			// is used. The AES key is always the SHA256 of the passphrase, so decryption must
			// repeat both choices exactly.
			var result = AES_CBC_ENCRYPT(array_src, SHA256(Encoding.UTF8.GetBytes(key)), init_vector);

			return Convert.ToBase64String(result);
		}

		/// <summary>Encrypts the input stream to the output stream given a passphrase</summary>
		/// <param name="input">A stream that produces message bytes to be encrypted</param>
		/// <param name="output">The resulting stream that is encrypted</param>
		/// <param name="key">A passphrase used to encrypt the inputstream</param>
		/// <param name="iv">An optional value for the AES initialization vector</param>
		public void EncryptStream(Stream input, Stream output, string key = "IDontCare", string iv = null)
		{
			// The source stream is read twice, once for the HMAC and once for encryption, with
			// Position set to 0 before each pass, so it must support seeking.
			Stream source = input;
			if (Compress)
				source = Compression.CompressStream(input); // does not actually alter the position of the original stream

			// prepend our EC Magic Header to the source plain_message
			string header = GenerateHeaderGuid();
			MemoryStream headerStream = new MemoryStream(Encoding.UTF8.GetBytes(header));

			// A SHA512 hash of the source plain_message appended to the front of the source plain_message
			source.Position = 0;
			byte[] fullStreamHash = null;
			// The header and then the payload are fed in one streamed pass, the same order in
			// which Encrypt hashes them, and the 64-byte result is sent first in the encrypted
			// output.
			using (HmacSha512Stream hmac = HMAC_SHA512_STREAM(CryptoSecret.ToByteArray()))
			{
				hmac.Feed(headerStream);
				hmac.Feed(source);
				fullStreamHash = hmac.Finish();
			}

			MemoryStream hashStream = new MemoryStream(fullStreamHash);
			// The HMAC pass consumed both streams, so they are rewound before the encryption pass
			// reads them again.
			headerStream.Position = 0;
			source.Position = 0;

			// output crypted version of these bytes
			byte[] init_vector = iv == null ? CryptoSecret.ToByteArray() : SHA256(Encoding.UTF8.GetBytes(iv));
			// The three Feed calls write MAC, header and payload into one CBC stream, giving the
			// same layout as Encrypt. Leaving the using block flushes the final block and closes
			// output.
			using (EncryptingStream encryptor = AES_CBC_ENCRYPT_STREAM(output, SHA256(Encoding.UTF8.GetBytes(key)), init_vector))
			{
				encryptor.Feed(hashStream);
				encryptor.Feed(headerStream);
				encryptor.Feed(source);
			}
		}

		#endregion Encrypt

		#region Decrypt

		/// <summary>
		/// Given the start of the decrypted message, determine the state of the EasyCrypto header.  Returns true to continue processing the decrypted
		/// message.  returns false if <see cref="MaximumAge"/> is not zero and the age of the message is too old.
		/// </summary>
		/// <param name="resultHeader">The start of the decrypted message that holds the EasyCrypto header</param>
		/// <param name="bytesInActualHeader">THe number of bytes of the header that are actually used.</param>
		/// <param name="errors">Any generated error messages - displays the reason the message is now invalid.</param>
		/// <returns>Returns true if the header is valid.</returns>
		private bool ValidateEasyCryptoHeader(string resultHeader, out int bytesInActualHeader, out string errors)
		{
			errors = null;
			bytesInActualHeader = 0;

			// A nonzero MaximumAge requires both a timecoded header and Version 3 on this object.
			// Messages without a timestamp are rejected outright rather than passed through.
			if (MaximumAge.TotalMilliseconds != 0)
			{
				if (!resultHeader.StartsWith(TimecodedHeaderID) || Version < 3)
				{
					errors = "Message generated with missing timestamp or an old EasyCrypto version.";
					return false;
				}
			}

			if (Version >= 3 && resultHeader.StartsWith(TimecodedHeaderID)) // version 3 = TimecodedHeader
			{
				// The tick digits start after the 9-char ID and the 4 random letters, at index 13,
				// and run for 19 chars. A header string shorter than 32 chars makes Substring
				// throw, and the exception propagates to the caller.
				long ticks = long.Parse(resultHeader.Substring(TimecodedHeaderID.Length + 4, 19));
				TimeSpan age = DateTime.UtcNow - new DateTime(ticks, DateTimeKind.Utc);

				// The expiry check and the 10-second future allowance run only when MaximumAge is
				// nonzero; with zero, a timecoded header is simply measured and skipped.
				if (MaximumAge.TotalMilliseconds != 0)
				{
					// For example, with a MaximumAge of one hour, a message stamped 90 minutes ago
					// fails here. A message stamped 20 seconds ahead has an age of -20 s and fails
					// the next test instead.
					if (age > MaximumAge)
					{
						errors = "Message expired - use a larger MaximumAge in EasyCrypto object for decryption";
						return false;
					}
					else if (age.TotalSeconds < -10) // allow at most 10 seconds clock-skew
					{
						errors = "Message impossibly from more than 10 seconds in the future";
						return false;
					}
				}

				// 32 = 9 + 4 + 19 chars; the header is plain ASCII, so the char count equals the
				// byte count stripped by the callers.
				bytesInActualHeader = TimecodedHeaderID.Length + 4 + 19; // + the 4 random chars + 19 time decimal chars
			}
			else if (Version >= 2 && resultHeader.StartsWith(RandomizingHeaderID)) // version 2 = RandomizingHeader
			{
				// 10 = 6 + 4 chars.
				bytesInActualHeader = RandomizingHeaderID.Length + 4; // + the 4 random chars
			}
			else
			{
				// A decrypting object whose Version is below the message's header version also
				// ends up here, and then the header bytes stay at the front of the returned
				// payload.
				bytesInActualHeader = 0; // leaving original production version in place
			}

			return true;
		}

		/// <summary>
		/// Decrypts the given base64-encoded AES encrypted msg into the original source message.
		/// </summary>
		/// <param name="src">The base-64 encoded string message, encoded with matching settings and <paramref name="key"/>/<paramref name="iv"/></param>
		/// <param name="result">The resulting decrypted message - containing an error if the decryption failed</param>
		/// <param name="key">The passphrase to decrypt the message with</param>
		/// <param name="iv">An optional pinitialization vector to decrypt the message with</param>
		/// <returns>true if the decryption succeeded and the message is valid</returns>
		public bool TryDecrypt(string src, out string result, string key = "IDontCare", string iv = null)
		{
			// Malformed base64 throws a FormatException, and the catch below turns it into the
			// returned error text.
			result = null;
			try
			{
				// fetch message bytes from input string
				byte[] array_input = Convert.FromBase64String(src);

				// grab the output bytes from the byte-oriented TryDecrypt function below
				byte[] result_bytes; bool ok = TryDecrypt(array_input, out result_bytes, key, iv);

				// convert the output byte array into a string.  If it banged the wrong way, 
				// then the output byte array is the error message
				result = Encoding.UTF8.GetString(result_bytes);
				return ok;
			}
			catch (Exception E)
			{
				// pass any error message back to caller
				result = E.Message;
				return false;
			}
		}

		/// <summary>
		/// Decrypts the given AES encrypted array of bytes into a source array of bytes.
		/// </summary>
		/// <param name="src">An AES encrypted array of bytes that represent some source message.</param>
		/// <param name="result">Result output of the decryption (or error message if the decryption failed)</param>
		/// <param name="key">The passphrase that was used while encrypting the message</param>
		/// <param name="iv">An optional decryption initialization vector</param>
		/// <returns>true if decryption succeeded, false if there was an error.  The <paramref name="result"/> will contain the error message.</returns>
		public bool TryDecrypt(byte[] src, out byte[] result, string key = "IDontCare", string iv = null)
		{
			try
			{
				// use the inputted key or revert to using the default Secret as the init vector
                byte[] init_vector;
                // This choice of IV must match Encrypt: a null iv selects the CryptoSecret bytes,
                // and any other value selects its SHA256.
                if (iv != null)
                {
                    init_vector = SHA256(Encoding.UTF8.GetBytes(iv));
                }
                else
                {
                    init_vector = CryptoSecret.ToByteArray();
                }

				// first, decrypt the data using passphrase
				byte[] array_input = AES_CBC_DECRYPT(src, SHA256(Encoding.UTF8.GetBytes(key)), init_vector);

				// Perform an HMAC-SHA512 hash on what is left over to see if it matches what was on the front of the message
				int headerByteCount = 64;
				// For a decrypted buffer shorter than 64 bytes the length argument goes negative,
				// ComputeHash throws, and the catch turns that into the error result.
				byte[] sha2 = HMAC_SHA512(array_input, headerByteCount, array_input.Length - headerByteCount, CryptoSecret.ToByteArray());
				// The recomputed MAC is compared byte by byte with the first 64 decrypted bytes. A
				// mismatch means the key, iv or Secret differs, or the ciphertext was altered.
				for (int i = 0; i < sha2.Length; i++)
				{
					if (sha2[i] != array_input[i])
					{
						result = Encoding.UTF8.GetBytes("INVALID CHECKSUM: Decryption / encryption keys mismatched.");
						return false;
					}
				}

				// read the plaintext header that follows the 64-byte hash
				int readstart = TimecodedHeaderID.Length + 4 + DateTime.UtcNow.Ticks.ToString("0000000000000000000").Length;
				// readstart is always 9 + 4 + 19 = 32, the longest header length. For shorter
				// headers the slice also holds payload bytes, which does no harm because the check
				// only tests prefixes, and Take simply returns fewer bytes for short messages.
				var unencrypted_headerSlice = array_input.Skip(headerByteCount).Take(readstart);
				string unencrypted_headerString = Encoding.UTF8.GetString(unencrypted_headerSlice.ToArray());

				int encrypted_bytes_in_header;
				string errors;
				if (!ValidateEasyCryptoHeader(unencrypted_headerString, out encrypted_bytes_in_header, out errors))
				{
					result = Encoding.UTF8.GetBytes(errors);
					return false;
				}

				// removed unused header bytes
				array_input = array_input.Skip(headerByteCount + encrypted_bytes_in_header).ToArray();

				// possibly expand output
				if (Compress)
					array_input = Compression.DeCompressBytes(array_input);

				// The header is dropped before decompression, matching Encrypt, which compressed
				// the payload before prepending the header.
				result = array_input;
				return true;
			}
			catch (Exception E)
			{
				// Any exception, such as a padding failure or an unparsable timecode, is reported
				// as UTF-8 error text in result instead of propagating.
				result = Encoding.UTF8.GetBytes(E.Message);
				return false;
			}
		}

		/// <summary>
		/// Decrypts an input stream to an output file given a passphrase.
		/// </summary>
		/// <param name="input">A stream that provides the encrypted input</param>
		/// <param name="outputFile">A file to create (overwriting if it already exists) with the decrypted file contents</param>
		/// <param name="key">the passphrase used to encrypt the input stream</param>
		/// <param name="iv">An optional value for the AES initialization vector</param>
		public void DecryptStreamToFile(Stream input, string outputFile, string key = "IDontCare", string iv = null)
		{
			// use the inputted key or revert to using the default Secret as the init vector
			byte[] init_vector = iv == null ? CryptoSecret.ToByteArray() : SHA256(Encoding.UTF8.GetBytes(iv));

			// grab the key for AES CBC initialization as well
			byte[] seed = SHA256(Encoding.UTF8.GetBytes(key));

			// used in several places below
			int headerByteCount = 64;

			// put decrypted stream into a file first so we can move around freely without worry
			string tmpFile = outputFile + ".dec.tmp";
			// The old temp file is deleted first because File.OpenWrite overwrites in place and
			// would keep trailing bytes from a longer earlier file. File.Delete does nothing when
			// the file is absent.
			File.Delete(tmpFile);
			using (FileStream tmpFileStream = File.OpenWrite(tmpFile))
			{
				// The whole input is decrypted to disk before any check, because a CryptoStream
				// cannot seek and the MAC has to be verified before outputFile is written.
				AES_CBC_DECRYPT_STREAM(input, tmpFileStream, seed, init_vector);
			}

			// now attempt to read the tmpOut file and decode it into a final output file
			using (FileStream encryptedStream = File.OpenRead(tmpFile))
			{
				// We expect:
				// First 64 bytes = HMAC-SHA512 hash of (unencrypted_header and input file bytes)
				// Next bytes = the unencrypted_header followed by the file bytes
				int readstart = TimecodedHeaderID.Length + 4 + DateTime.UtcNow.Ticks.ToString("0000000000000000000").Length;
				// readstart is 32, the longest header length, as in TryDecrypt.
				byte[] unencrypted_header = new byte[readstart];
				byte[] chunk = new byte[headerByteCount];

				// read the 64-byte sha512 and the unencrypted_header bytes
				int bytes_read = encryptedStream.Read(chunk, 0, headerByteCount);
				bytes_read = encryptedStream.Read(unencrypted_header, 0, readstart);

				// confirm the readstart header checksum
				byte[] chunk1 = chunk.ToArray();
				// The MAC is recomputed from the temp file itself, covering header and payload,
				// and compared with the 64 bytes read first.
				using (HmacSha512Stream sha_header = HMAC_SHA512_STREAM(CryptoSecret.ToByteArray()))
				{
					// The two reads moved Position past the candidate header, so it goes back to
					// 64 for the HMAC to start at the header.
					encryptedStream.Position = headerByteCount; // AES Transform & stream position are separate
					sha_header.Feed(encryptedStream);
					byte[] chunk2 = sha_header.Finish();

					bool second = chunk1.SequenceEqual(chunk2);
					if (!second)
					{
						// The read handle is closed before the delete so that the open file does
						// not block it.
						encryptedStream.Close();
						File.Delete(tmpFile);
						throw new InvalidDataException("INVALID CHECKSUM: Decryption / encryption keys mismatched.");
					}
				}

				// decode and confirm unecrypted_header string
				string unencrypted_headerString = Encoding.UTF8.GetString(unencrypted_header.ToArray());

				// validate the EasyCrypto header
				int encrypted_bytes_in_header;
				string errors;
				// This check and the MAC check both throw before File.Create runs, so an existing
				// outputFile is untouched when validation fails.
				if (!ValidateEasyCryptoHeader(unencrypted_headerString, out encrypted_bytes_in_header, out errors))
				{
					encryptedStream.Close();
					File.Delete(tmpFile);
					throw new InvalidDataException(errors);
				}

				// skip any EasyCrypto header content
				encryptedStream.Position = headerByteCount + encrypted_bytes_in_header;

				// save remaining decrypted file
				using (FileStream decryptedFileStream = File.Create(outputFile))
				{
					// With Compress set, the whole remaining payload is buffered in memory and
					// expanded with DeCompressBytes; otherwise it is copied straight into the
					// output file.
					if (Compress)
					{
						using (MemoryStream compressed = new MemoryStream())
						{
							encryptedStream.CopyTo(compressed);
							byte[] expanded = Compression.DeCompressBytes(compressed.ToArray());
							decryptedFileStream.Write(expanded, 0, expanded.Length);
						}
					}
					else
						encryptedStream.CopyTo(decryptedFileStream);
				}
			}

			// remove the file stream after we're done
			File.Delete(tmpFile);
		}

		/// <summary>
		/// Decrypts the given AES bytes message and de-base-64's it into a string representation with the specified passphrase. Throws an exception if the message is no good.
		/// </summary>
		/// <param name="src">The AES encrypted bytes to decrypt and encode into a string</param>
		/// <param name="key">The passphrase to use to decrypt the message</param>
		/// <param name="iv">An optional initialization vector to provide for the decryption</param>
		/// <returns>Result string is the original string cleartext</returns>
		public string Decrypt(string src, string key = "IDontCare", string iv = null)
		{
			// Wraps the string TryDecrypt and turns its error text into the message of a
			// SecurityException.
			string result; bool ok = TryDecrypt(src, out result, key, iv);
			if (!ok)
				throw new System.Security.SecurityException(result);
			return result;
		}

		#endregion Encrypt

		/// <summary>
		/// This variable is combined to almost all passphrase provided to <see cref="EasyCrypto"/> class functions to obscure the key.
		/// This value MUST NOT CHANGE within a single installation / deployment, or messages produced by the new value will not be able to be decrypted by the old
		/// value, and vice versa.
		/// </summary>
		public Guid Secret { get; set; }

		/// <summary>Returns the crypto secret or the default crypto secret if none provided</summary>
		private Guid CryptoSecret
		{
			get
			{
				// Guid.Empty, which the parameterless constructor leaves in place, selects a fixed
				// built-in Guid. Every object without a Secret therefore shares that value, and
				// messages decrypt only between objects that resolve to the same Guid.
				if (Secret == Guid.Empty)
					return new Guid("b422a98b-db60-4233-afba-c31e63dd1fe8");
				return Secret;
			}
		}

		/// <summary>
		/// Uses <see cref="DaviesMeyerHash"/> to hash a unicode passphrase, normalized to form C, into a byte-array.
		/// </summary>
		/// <param name="key">The unformatted passphrase to use as the hash substitution bytes</param>
		/// <param name="seed">The seed for the perimeter state of the hash</param>
		/// <returns>Custom byte-array hash of the passphrase for encryption/decryption purposes only. Not for message authentication or hashing.</returns>
		public static byte[] DeriveKeyFromPassphrase(string key, byte[] seed)
		{
			// Normalize all unicode strings before  hashing them
			key = key.Normalize(NormalizationForm.FormC);
			// FormC normalization makes different spellings of the same text hash alike, such as é
			// as one code point or as e plus a combining accent, before the key and seed are
			// passed to DaviesMeyerHash.PerformHash.
			return DaviesMeyerHash.PerformHash(key, seed);
		}

	}
}
