/*
 * Turns a stream into a byte array. The stream holds a short header followed by a payload, and a
 * flag byte in the header says whether that payload is DES-decrypted and then
 * Deflate-decompressed. Decode does the work and writes into two static MemoryStream buffers that
 * every call shares. DecodeLocked runs Decode under a static lock, and DecodeWithFallback retries
 * Decode directly if the locked call throws. GetPublicKeyToken supplies the DES key when the
 * header's key bytes are all zero.
 */
using System;
using System.Reflection;
using System.Security.Cryptography;
using System.IO;
using System.IO.Compression;
namespace IXLAVO.Skytunnel.Common
{
    internal class ResourceStreamDecoder{
        //fields
        private static readonly object s_lock;
        private static readonly int s_decryptBufferCapacity;
        private static readonly int s_inflateBufferCapacity;
        /// <summary>
        /// Every call to Decode reuses these buffers, so their contents hold only until the next
        /// call.
        /// </summary>
        private static readonly MemoryStream s_decryptBuffer=null;
        private static readonly MemoryStream s_inflateBuffer=null;
        private static readonly byte s_reserved;
        //static initializer
        static ResourceStreamDecoder() {
            s_decryptBuffer = null;
            s_inflateBuffer = null;
            s_decryptBufferCapacity = int.MaxValue;
            s_inflateBufferCapacity = int.MinValue;
            s_decryptBuffer = new MemoryStream(0);
            s_inflateBuffer = new MemoryStream(0);
            s_lock = new object();
        }

        /// <summary>
        /// Utility method to get an assembly name without any extra version etc
        /// </summary>
        private static string GetAssemblyShortName(Assembly assembly){
            string name;
            int commaIndex;
            name = assembly.FullName;
            // A full name has the form "Name, Version=..., Culture=..., PublicKeyToken=...", so
            // the text before the first comma is the simple name.
            commaIndex = name.IndexOf(',');
            if (commaIndex >= 0) name = name.Substring(0, commaIndex);
            return name;
        }

        /// <summary>
        /// Load an assemblies public key token as a byte array
        /// Return null if the token doesn't exist
        /// </summary>
        private static byte[] GetPublicKeyToken(Assembly assembly){
            try{
                byte[] token;
                string fullName;
                int tokenIndex;
                int byteIndex;
                ulong tokenValue;
                fullName = assembly.FullName;
                tokenIndex = fullName.IndexOf("PublicKeyToken=");
                // Tries both capitalisations before giving up and returning null.
                if (tokenIndex < 0) tokenIndex = fullName.IndexOf("publickeytoken=");
                if (tokenIndex < 0) return null;
                // 15 is the length of "PublicKeyToken=", which moves the index onto the first hex
                // digit.
                tokenIndex += 15;
                // A token written as "null" gives no key.
                if (fullName[tokenIndex] == 'n' || fullName[tokenIndex] == 'N') return null;
                // The token is 16 hex digits, or 64 bits; for example, "0123456789abcdef" parses
                // to 0x0123456789ABCDEF.
                string tokenText = fullName.Substring(tokenIndex, 16);
                tokenValue = ulong.Parse(tokenText, System.Globalization.NumberStyles.HexNumber);
                byteIndex = 8;
                token = new byte[byteIndex];
                // Fills from the last byte backwards, taking the low byte each time, so bytes
                // follow text order: the example gives 01 23 45 67 89 AB CD EF.
                while (--byteIndex >= 0){
                    token[byteIndex] = (byte) tokenValue;
                    tokenValue = tokenValue >> 8;
                }
                return token;
            }
            catch{
            }
            // Any failure while indexing or parsing also ends here with null, for example a name
            // cut short before 16 digits.
            return null;
        }

        internal static byte[] DecodeLocked(Stream st){
            byte[] ret;
            // Decode does not use its first argument.
            lock (s_lock) ret = Decode(97, st);
            return ret;
        }

        internal static byte[] DecodeWithFallback(long dummy, Stream st){
            try{
                return DecodeLocked(st);
            }
            catch{
                return Decode(97, st);
            }
        }

        /// <summary>
        /// The object o is expected to be a Stream; anything else leaves st null, and the first
        /// ReadByte throws.
        /// </summary>
        internal static byte[] Decode(long dummy, object o){
            Stream st, decoded;
            st= o as Stream;

            decoded = st;
            MemoryStream result = null;
            int i;
            // Skips the first three header bytes, which play no part in decoding.
            for (i = 1; i < 4; ++i)
                st.ReadByte();
            ushort flags;
            flags = (ushort) st.ReadByte();
            // The flag byte is stored inverted. For example, a stored 0xF5 becomes 0xFF0A, which
            // sets both bit 2 (DES) and bit 8 (Deflate). A stream already at its end reads -1,
            // which inverts to 0 and selects neither stage.
            flags = (ushort) ~flags;
            if ((flags & 2) != 0){
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                byte[] iv = new byte[8];
                // An 8-byte IV and then an 8-byte key follow the flag byte, so the ciphertext
                // starts at offset 20.
                st.Read(iv, 0, 8);
                des.IV = iv;
                byte[] key = new byte[8];
                st.Read(key, 0, 8);
                bool allzero = true;
                foreach (byte b in key)
                    if (b != 0){
                        allzero = false;
                        break;
                    }

                // When the key field is all zero, the key comes from the assembly's public key
                // token instead.
                if (allzero) key = GetPublicKeyToken(Assembly.GetExecutingAssembly());
                des.Key = key;
                if (s_decryptBuffer == null)
                    if (s_decryptBufferCapacity == int.MaxValue) s_decryptBuffer.Capacity = (int) st.Length;
                    else s_decryptBuffer.Capacity = s_decryptBufferCapacity;
                s_decryptBuffer.Position = 0;
                var de = des.CreateDecryptor();
                int inputLen = de.InputBlockSize;
                int outputLen = de.OutputBlockSize;
                byte[] outputBuffer = new byte[outputLen];
                byte[] inputBuffer = new byte[inputLen];
                
                int position = (int) st.Position;
                // Using < leaves the last block, even a full one, for TransformFinalBlock. For
                // example, with length 36 and a start at 20, one block is read at 20; then 28 + 8
                // is not below 36, so bytes 28 to 35 form the final block.
                while (position + inputLen < st.Length){
                    int numOutputBytes;
                    st.Read(inputBuffer, 0, inputLen);
                    numOutputBytes = de.TransformBlock(inputBuffer, 0, inputLen, outputBuffer, 0);
                    s_decryptBuffer.Write(outputBuffer, 0, numOutputBytes);

                    position += inputLen;
                }
                st.Read(inputBuffer, 0, (int) (st.Length - position));

                byte[] finalBlock = de.TransformFinalBlock(inputBuffer, 0, (int) (st.Length - position));
                s_decryptBuffer.Write(finalBlock, 0, finalBlock.Length);
                // Decompression then reads the decrypted bytes, not the original stream.
                decoded = s_decryptBuffer;
                decoded.Position = 0;
                result = s_decryptBuffer;
            }

            if ((flags & 8) != 0){
                if (s_inflateBuffer == null)
                    if (s_inflateBufferCapacity == int.MinValue) s_inflateBuffer.Capacity = (int) decoded.Length * 2;
                    else s_inflateBuffer.Capacity = s_inflateBufferCapacity;
                s_inflateBuffer.Position = 0;
                // Reads from decoded, which is the rewound decrypt buffer when DES ran, or the
                // original stream just past the flag byte otherwise.
                var inflater = new DeflateStream(decoded, CompressionMode.Decompress);

                int chunkSize = 1000;
                int bytesRead;
                byte[] chunk = new byte[chunkSize];
                do{
                    bytesRead = inflater.Read(chunk, 0, chunkSize);
                    if (bytesRead > 0) s_inflateBuffer.Write(chunk, 0, bytesRead);
                } while (bytesRead >= chunkSize);
                result = s_inflateBuffer;
            }

            // ToArray copies the buffer, so the returned array is unaffected when a later call
            // reuses the shared buffer.
            if (result != null) return result.ToArray();
            // With neither flag set, the bytes after the flag byte are returned unchanged.
            byte[] raw = new byte[st.Length - st.Position];
            st.Read(raw, 0, raw.Length);
            return raw;
        }
    }
}
