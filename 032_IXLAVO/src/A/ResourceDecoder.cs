/*
 * Turns a stream with a short header into plain bytes. DecodeCore skips three header bytes and
 * then reads a flag byte. Depending on that byte, it DES-decrypts the rest using an IV and key
 * taken from the stream, inflates it with Deflate, or does both in that order. The decrypt and
 * inflate steps write into two static MemoryStreams that every call reuses. DecodeLocked therefore
 * takes the syncRoot lock around DecodeCore, and Decode calls DecodeLocked first, falling back to
 * an unlocked DecodeCore only if that call throws.
 */
namespace A {
    using System;
    using System.IO;
    using System.Reflection;
    using System.Globalization;
    using System.Security.Cryptography;
    using System.IO.Compression;
    
    
    internal class ResourceDecoder {
        
        private static readonly object syncRoot;
        
        private static readonly int decryptBufferSize;
        
        private static readonly int inflateBufferSize;
        
        /// <summary>
        /// Holds the DES output and is shared by all calls; each decrypt rewinds it to position 0
        /// before writing.
        /// </summary>
        private static readonly MemoryStream decryptStream;
        
        /// <summary>
        /// Holds the inflated output and is shared like decryptStream; each inflate rewinds it to
        /// position 0 before writing.
        /// </summary>
        private static readonly MemoryStream inflateStream;
        
        private static readonly byte resourceKey;
        
        static ResourceDecoder() {
            decryptStream = null;
            inflateStream = null;
            decryptBufferSize = int.MaxValue;
            inflateBufferSize = int.MinValue;
            decryptStream = new MemoryStream(0);
            inflateStream = new MemoryStream(0);
            syncRoot = new object();
        }
        
        public ResourceDecoder() {
        }
        
        private static string GetShortName(Assembly assembly) {
            // short form
            string name = assembly.FullName;
            int commaIndex = name.IndexOf(',');
            if ((commaIndex >= 0)) {
                name = name.Substring(0, commaIndex);
            }
            return name;
        }
        
        /// <summary>
        /// Finds the marker in either of the two casings and moves past it by its 15 characters. A
        /// value starting with 'n' or 'N' is "null" and gives null. Otherwise the 16 hex digits are
        /// parsed into a long and turned into 8 bytes. The array is reversed so that, on a
        /// little-endian machine, "0123456789abcdef" yields 01 23 45 67 89 ab cd ef. Any failure,
        /// such as too few characters, falls into the empty catch and returns null.
        /// </summary>
        private static byte[] GetPublicKeyToken(Assembly assembly) {
            // extract PublicKeyToken from the FullName and return as a byte[] array
            try {
                string name = assembly.FullName;
                int p = name.IndexOf("PublicKeyToken=");
                if ((p < 0)) {
                    p = name.IndexOf("publickeytoken=");
                }
                if ((p < 0)) {
                    return null;
                }
                p = p + 15;
                if (((name[p] == 'n') 
                            || (name[p] == 'N'))) {
                    return null;
                }
                string tk = name.Substring(p, 16);
                long l = long.Parse(tk, NumberStyles.HexNumber);
                byte[] ret = BitConverter.GetBytes(l);
                Array.Reverse(ret);
                return ret;
            }
            catch {
            }
            return null;
        }

        /// <summary>
        /// Serializes decodes on syncRoot because decryptStream and inflateStream are shared.
        /// Monitor.Exit sits in finally, so an exception cannot leave the lock held.
        /// </summary>
        internal static byte[] DecodeLocked(Stream stream) {
            byte[] result;
            object obj;
            global::System.Threading.Monitor.Enter(obj=syncRoot);
            try {
                result = DecodeCore(97L, stream);
            }
            finally {
                global::System.Threading.Monitor.Exit(obj);
            }
            return result;
        }

        /// <summary>
        /// Returns the locked decode when it succeeds; if it throws, the exception is swallowed and
        /// DecodeCore is run again on the same stream without the lock.
        /// </summary>
        internal static byte[] Decode(long key, Stream stream) {
            try {
                return DecodeLocked(stream);
            }
            catch {
            }
            return DecodeCore(97L, stream);
        }
        
        internal static byte[] DecodeCore(long key, object sourceObject) {
            Stream source = (sourceObject as Stream);
            Stream current = source;
            MemoryStream placeholder = null;
            {
                // Runs for i = 1, 2 and 3, so exactly three header bytes are read and discarded
                // before the flag byte.
                for (int i = 1; (i < 4); i = (i + 1)) {
                    int skipped = source.ReadByte();
                }
                ushort flags = ((ushort)(source.ReadByte()));
                // The flag byte is stored inverted, so a bit clear in the stream means the step is
                // on. For example, a stored 0xF5 becomes 0xFF0A, which has both bit 2 and bit 8
                // set, so the data is decrypted and then inflated.
                flags = ((ushort)(~flags));
                if (((flags & 2) 
                            != 0)) {
                    DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                    byte[] iv = new byte[8];
                    // Right after the flag byte come 8 IV bytes and then 8 key bytes; the
                    // ciphertext starts after them.
                    int ivRead = source.Read(iv, 0, 8);
                    des.IV = iv;
                    byte[] rgbKey = new byte[8];
                    int crypto = source.Read(rgbKey, 0, 8);
                    bool keyIsEmpty = true;
                    foreach(byte keyByte in rgbKey) {
                        if ((keyByte != 0)) {
                            keyIsEmpty = false;
                            break;
                        }
                    }
                    // When all eight key bytes read are zero, the key comes from the executing
                    // assembly's public key token instead.
                    if (keyIsEmpty) {
                        rgbKey = GetPublicKeyToken(Assembly.GetExecutingAssembly());
                    }
                    des.Key = rgbKey;
                    if (((decryptStream == null) 
                                && (decryptBufferSize == int.MaxValue))) {
                        decryptStream.Capacity = ((int)(source.Length));
                    }
                    else {
                        if ((decryptStream == null)) {
                            decryptStream.Capacity = decryptBufferSize;
                        }
                    }
                    decryptStream.Position = 0;
                    ICryptoTransform decryptor = des.CreateDecryptor();
                    int blksiz = decryptor.InputBlockSize;
                    int outBlkLen = decryptor.OutputBlockSize;
                    byte[] outBuf = new byte[decryptor.OutputBlockSize];
                    byte[] inBuf = new byte[decryptor.InputBlockSize];
                    int n;
                    // Full blocks are decrypted while more than one block remains, which leaves
                    // the last block for TransformFinalBlock so it can strip padding. For example,
                    // with 8-byte blocks, an offset of 20 and a length of 44, the loop runs twice,
                    // reaching offset 36, and the final call gets the last 8 bytes.
                    int offset = ((int)(source.Position));
                    while (((offset + blksiz) 
                                < source.Length)) {
                        n = source.Read(inBuf, 0, blksiz);
                        int written = decryptor.TransformBlock(inBuf, 0, blksiz, outBuf, 0);
                        // written should equal outBlkLen
                        decryptStream.Write(outBuf, 0, written);
                        offset += blksiz;
                    }
                    int inRd = source.Read(inBuf, 0, ((int)((source.Length - offset))));
                    byte[] arrOut = decryptor.TransformFinalBlock(inBuf, 0, ((int)((source.Length - offset))));
                    decryptStream.Write(arrOut, 0, arrOut.Length);
                    // The decrypted buffer is rewound and becomes the input of the inflate step;
                    // placeholder marks it as the result if no inflate follows.
                    current = decryptStream;
                    current.Position = 0;
                    placeholder = decryptStream;
                }
                if (((flags & 8) 
                            != 0)) {
                    if (((inflateStream == null) 
                                && (inflateBufferSize == int.MinValue))) {
                        inflateStream.Capacity = ((int)((current.Length * 2)));
                    }
                    else {
                        if ((inflateStream == null)) {
                            inflateStream.Capacity = inflateBufferSize;
                        }
                    }
                    inflateStream.Position = 0;
                    // current is either the decrypted buffer or, when no decrypt happened, the
                    // source right after the flag byte.
                    DeflateStream unzip = new DeflateStream(current, CompressionMode.Decompress);
                    int buflen = 1000;
                    byte[] buf = new byte[buflen];
                    int n;
                    do {
                        n = unzip.Read(buf, 0, buflen);
                        if ((n > 0)) {
                            inflateStream.Write(buf, 0, n);
                        }
                    }
                    while ((n >= buflen));
                    placeholder = inflateStream;
                }
                // placeholder is set only when at least one step ran, so its contents are the
                // result.
                if ((placeholder != null)) {
                    return placeholder.ToArray();
                }
                // With neither step on, the bytes after the flag byte are returned as they are; a
                // 104-byte stream gives 100 bytes.
                byte[] ret = new byte[(source.Length - source.Position)];
                int lastbread = source.Read(ret, 0, ret.Length);
                return ret;
            }
        }
    }
}
