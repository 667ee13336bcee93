/*
 * Encrypts strings to Base64 and back with AES-CBC, guarding each message with an HMACSHA512 tag
 * and, depending on the version, a random header or a random-plus-timestamp header. Encrypt and
 * TryDecrypt derive the key, IV and HMAC key the same way, so both sides need the same key string,
 * iv string and secret GUID. The version set through the two Use... properties decides which
 * header Encrypt writes and which headers TryDecrypt strips. MaximumAge makes TryDecrypt reject
 * timecoded messages that are too old or too far ahead, and Decrypt is the throwing form of
 * TryDecrypt.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Security;
using System.Security.Principal;
using System.Runtime.InteropServices;

namespace IXLAVO.Integration.Common
{
    public class EasyCrypto
    {
        /// <summary>
        /// Zero means no age limit, because TryDecrypt compares TotalMilliseconds against 0.
        /// </summary>
        TimeSpan _maximumAge = new TimeSpan();
        /// <summary>
        /// 1 means plain text, 2 a randomized header and 3 a timecoded header; both constructors
        /// replace the initial 0 with 3.
        /// </summary>
        int _version = 0;
        /// <summary>
        /// Guid.Empty makes getSecret substitute its built-in GUID.
        /// </summary>
        Guid _secret = new Guid();

        public EasyCrypto()
        {
            this.UseTimecodedHeader = true;
        }

        public EasyCrypto(Guid secret)
        {


            this.Secret = secret;
            this.UseTimecodedHeader = true;

        }

        static string headerPattern = "IXLAVO{0}{1}";
        static string timecodedHeaderPattern = "IRT{0}{1}";

        /// <summary>
        /// This property and UseTimecodedHeader share _version, so the last setter called wins;
        /// setting either one to false drops to plain version 1, even if the other mode had been
        /// chosen.
        /// </summary>
        public bool UseRandomizingHeader
        {
            get
            {
                return _version == 2;
            }
            set
            {
                this._version = (value) ? 2 : 1;
            }
        }
        public bool UseTimecodedHeader
        {
            get
            {
                return _version == 3;
            }
            set
            {
                this._version = (value) ? 3 : 1;
            }
        }
        public System.TimeSpan MaximumAge
        {
            get
            {
                return _maximumAge;
            }
            set
            {
                this._maximumAge = value;
            }
        }
        private int Version
        {
            get
            {
                return _version;
            }
            set
            {
                this._version = value;
            }
        }
        /// <summary>
        /// Builds the plaintext for the current version, puts an HMAC tag in front, encrypts with
        /// AES-CBC and returns Base64. Example for version 3 and src "hello": the 9-character
        /// pattern plus 4 letters plus 20 digits plus 5 characters gives 38 bytes, 102 with the
        /// tag, padded to 112 by the default PKCS7 padding, giving 152 Base64 characters.
        /// </summary>
        public string Encrypt(string src, string key = "IDontCare", string iv = null)
        {

            string toEncrypt;

            var r = new Random((int)DateTime.Now.Ticks);
            // Each letter is Math.Floor(26 * [0,1) + 65), a code from 65 to 90 ('A' to 'Z'), so
            // encrypting the same text twice gives different output.
            var header = string.Format("{0}{1}{2}{3}",
                Convert.ToChar(Convert.ToInt32(Math.Floor(26 * r.NextDouble() + 65))),
                Convert.ToChar(Convert.ToInt32(Math.Floor(26 * r.NextDouble() + 65))),
                Convert.ToChar(Convert.ToInt32(Math.Floor(26 * r.NextDouble() + 65))),
                Convert.ToChar(Convert.ToInt32(Math.Floor(26 * r.NextDouble() + 65)))
                );

            if (this._version == 2)
            {
                // headerPattern is passed as an argument, not as the format, so its text goes in
                // exactly as written, braces included; TryDecrypt strips that length plus the four
                // letters.
                toEncrypt = string.Format("{0}{1}{2}", headerPattern, header, src);
            }
            else if (this._version == 3)
            {
                // Padding the ticks to 20 digits gives the header a fixed width, which TryDecrypt
                // relies on when it reads them back at the pattern length plus 4.
                toEncrypt = string.Format("{0}{1}{2}{3}", timecodedHeaderPattern, header, DateTime.UtcNow.Ticks.ToString("D20"), src);
            }
            else
            {
                toEncrypt = src;
            }


            byte[] srcBytes = UTF8Encoding.UTF8.GetBytes(toEncrypt.ToString());

            // The 64-byte tag, keyed by the secret GUID's 16 bytes, goes in front of the text, and
            // TryDecrypt checks it before anything else.
            using (HMACSHA512 shaM = new HMACSHA512(this.getSecret().ToByteArray()))
            {
                //tag source bytes with SHA
                byte[] computedSHA = shaM.ComputeHash(srcBytes);
                //make new source array with SHA + srcBytes
                byte[] computedSHAbytes = new byte[srcBytes.Length + computedSHA.Length];
                computedSHA.CopyTo(computedSHAbytes, 0);
                srcBytes.CopyTo(computedSHAbytes, computedSHA.Length);
                srcBytes = computedSHAbytes;
            }




            AesManaged aes = new AesManaged();
            SHA256Managed sha256M = new SHA256Managed();
            try
            {
                aes.Mode = CipherMode.CBC;
                // SHA-256 of the key string gives 32 bytes, so AES runs with a 256-bit key
                // whatever the length of the key string; the IV is the secret GUID's 16 bytes
                // unless iv is given.
                aes.Key = sha256M.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
                aes.IV = iv == null ? this.getSecret().ToByteArray() : sha256M.ComputeHash(UTF8Encoding.UTF8.GetBytes(iv));
            }
            finally
            {
                sha256M.Dispose();
            }

            using (ICryptoTransform crypto = aes.CreateEncryptor())
            {
                using (var ms = new MemoryStream())
                {
                    using (var ctx = new CryptoStream(ms, crypto, CryptoStreamMode.Write))
                    {
                        ctx.Write(srcBytes, 0, srcBytes.Length);
                        ctx.FlushFinalBlock();

                        byte[] encryptedSrc = ms.ToArray();
                        ms.Close();
                        ctx.Close();

                        return Convert.ToBase64String(encryptedSrc);
                    }
                }
            }

        }

        /// <summary>
        /// Reverses Encrypt step by step: decode the Base64, decrypt with the same key and IV
        /// derivation, check and strip the tag, then strip whichever header this instance's version
        /// recognizes. Every failure returns false with a message in result rather than throwing.
        /// </summary>
        public bool TryDecrypt(string src, out string result, string key = "IDontCare", string iv = null)
        {

            try
            {

                AesManaged aes = new AesManaged();
                aes.Mode = CipherMode.CBC;

                using (SHA256Managed sha256M = new SHA256Managed())
                {
                    aes.Key = sha256M.ComputeHash(UTF8Encoding.UTF8.GetBytes(key));
                    aes.IV = iv == null ? this.getSecret().ToByteArray() : sha256M.ComputeHash(UTF8Encoding.UTF8.GetBytes(iv));
                }
                using (ICryptoTransform crypto = aes.CreateDecryptor())
                {
                    byte[] encryptedSrc = Convert.FromBase64String(src);

                    using (var ms = new MemoryStream(encryptedSrc))
                    {
                        using (var ctx = new CryptoStream(ms, crypto, CryptoStreamMode.Read))
                        {
                            // CBC with padding never yields more plaintext than ciphertext, so a
                            // buffer the size of the ciphertext holds it all; Read is looped
                            // because one call may return fewer bytes.
                            byte[] src2 = new byte[encryptedSrc.Length];

                            int a = 0;
                            int n;
                            while ((n = ctx.Read(src2, a, src2.Length - a)) > 0)
                            {
                                a += n;
                            }

                            byte[] src3 = new byte[a];

                            for (int i = 0; i < a; i++)
                            {
                                src3[i] = src2[i];
                            }

                            src2 = src3;

                            // From here src2 holds the tag followed by the text; if it is shorter
                            // than the 64-byte tag, the testBytes length below is negative and the
                            // allocation throws, which the catch turns into a false result.
                            ms.Close();
                            ctx.Close();

                            //validate sha vs bytes
                            using (HMACSHA512 shaM = new HMACSHA512(this.getSecret().ToByteArray()))
                            {
                                //make test byte with SHA removed
                                byte[] testBytes = new byte[src2.Length - shaM.HashSize / 8];

                                //test whether the message is WE DON'T CARE because of a bad secret
                                byte[] computedSha = shaM.ComputeHash(src2, shaM.HashSize / 8, testBytes.Length);

                                // OR-ing the XOR of every byte pair visits all 64 bytes instead of
                                // stopping at the first mismatch; any differing bit leaves
                                // difference non-zero.
                                int difference = 0;
                                for (int i = 0; i < computedSha.Length; i++)
                                {
                                    difference |= computedSha[i] ^ src2[i];
                                }
                                if (difference != 0)
                                {
                                    result = "SHA Hash did not match, are your secrets the same? HmacSHA512";
                                    return false;
                                }
                                //SHA checks out, lets strip it off

                                for (int i = 0; i < testBytes.Length; i++)
                                {
                                    testBytes[i] = src2[i + computedSha.Length];
                                }

                                var toDecrypt = System.Text.Encoding.UTF8.GetString(testBytes, 0, testBytes.Length);

                                // With a MaximumAge set, only timecoded text decrypted by a
                                // version-3 instance is accepted.
                                if (this.MaximumAge.TotalMilliseconds != 0.0)
                                {
                                    //time coded headers are required if a max age is required
                                    if (!toDecrypt.StartsWith(timecodedHeaderPattern) || this._version < 3)
                                    {
                                        result = "Timecoded Header Required";
                                        return false;

                                    }
                                }

                                //look for timecoded header
                                if (this._version >= 3)
                                {
                                    // Without the timecoded prefix, version 3 falls through to the
                                    // randomized and plain checks, so it accepts all three
                                    // formats; the timestamp is only checked when MaximumAge is
                                    // non-zero.
                                    if (toDecrypt.StartsWith(timecodedHeaderPattern))
                                    {
                                        //grab header and time
                                        var ticks = long.Parse(toDecrypt.Substring(timecodedHeaderPattern.Length + 4, 20));
                                        // Example: a stamp 5 minutes old checked against a
                                        // MaximumAge of 2 minutes fails; a stamp 30 seconds ahead
                                        // gives -30 s and fails the future check.
                                        var maxTime = DateTime.UtcNow - new DateTime(ticks, DateTimeKind.Utc);

                                        if (this.MaximumAge.TotalMilliseconds != 0.0)
                                        {
                                            if (maxTime > this.MaximumAge)
                                            {
                                                result = "Decrypted data has exceeded MaximumAge";
                                                return false;
                                            }

                                            if (maxTime.TotalSeconds < -10)
                                            {
                                                result = "Decrypted data has timecode greater than 10 seconds in the future, do the servers have matching time settings?";
                                                return false;
                                            }
                                        }

                                        result = toDecrypt.Substring(timecodedHeaderPattern.Length + 4 + 20);
                                        return true;

                                    }
                                }

                                //look for randomized header
                                if (this._version >= 2)
                                {
                                    if (toDecrypt.StartsWith(headerPattern))
                                    {
                                        result = toDecrypt.Substring(4 + headerPattern.Length);
                                        return true;

                                    }
                                }

                                // Version 1 text, or text without a recognized prefix, is returned
                                // whole.
                                result = toDecrypt;

                            }

                            return true;

                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Bad Base64, a wrong key or IV that breaks the padding, or a stamp that won't
                // parse all end here.
                result = e.Message;
                return false;
            }
        }

        /// <summary>
        /// Throws a SecurityException carrying TryDecrypt's failure message instead of returning
        /// false.
        /// </summary>
        public string Decrypt(string src, string key = "IDontCare", string iv = null)
        {
            string ret;
            if (!this.TryDecrypt(src, out ret, key, iv))
            {
                throw new SecurityException(ret.ToString());
            }
            return ret;
        }

        public Guid Secret
        {
            get
            {
                return _secret;
            }
            set
            {
                this._secret = value;
            }
        }

        /// <summary>
        /// Guid.Empty is replaced by a fixed built-in GUID, so instances with no secret set still
        /// work with each other.
        /// </summary>
        Guid getSecret()
        {
            if (this._secret == Guid.Empty)
            {
                return new Guid("{71A8FCB7-1E1C-4f96-905A-258D5E60B37B}");
            }
            return this._secret;

        }

    }
}
