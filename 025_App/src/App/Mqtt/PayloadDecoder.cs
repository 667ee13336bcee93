/*
 * Unpacks a framed byte stream: after skipping three bytes it reads a flag byte, optionally
 * DES-decrypts the rest with an IV and key stored in the stream, optionally inflates the result
 * with Deflate, and returns the final bytes. Decryption and inflation write into two static
 * MemoryStreams shared by all calls and reset at the start of each use, which is why UnpackStream
 * takes a lock on syncRoot around the work.
 */
namespace App.Mqtt
{
    using System;
    using System.IO;
    using System.Text;
    using System.IO.Compression;
    using System.Security.Cryptography;
    using System.Reflection;

    internal class PayloadDecoder
    {
        private static readonly object syncRoot;
        private static readonly Int32 decryptCapacity;
        private static readonly Int32 inflateCapacity;
        private static readonly MemoryStream decryptBuffer;
        private static readonly MemoryStream inflateBuffer;
        private static readonly Byte marker;

        /// <summary>
        /// The capacity fields get sentinel values that UnpackCore compares against when sizing
        /// buffers; both buffers start empty.
        /// </summary>
        static PayloadDecoder()
        {
            decryptBuffer = null;
            inflateBuffer = null;
            decryptCapacity = Int32.MaxValue;
            inflateCapacity = Int32.MinValue;
            decryptBuffer = new MemoryStream(0);
            inflateBuffer = new MemoryStream(0);
            syncRoot = new object();
        }

        public PayloadDecoder()
        {
        }

        /// <summary>
        /// Returns the text before the first comma of the assembly's full name, or the whole name
        /// when there is no comma.
        /// </summary>
        static string GetAssemblyShortName(Assembly assembly)
        {
            var label = assembly.FullName;

            var commaIndex = label.IndexOf(',');
            if (commaIndex >= 0)
            {
                label = label.Substring(0, commaIndex);
            }

            return label;
        }

        /// <summary>
        /// Parses the 16 hex digits after PublicKeyToken= into 8 bytes in the order they are
        /// written; on a little-endian machine "0011223344556677" gives 00 11 22 33 44 55 66 77
        /// after the reverse. Returns null when there is no token, when it is null, or when parsing
        /// fails.
        /// </summary>
        static byte[] GetPublicKeyToken(Assembly assembly)
        {
            try
            {
                var fullName = assembly.FullName;
                var index = fullName.IndexOf("PublicKeyToken=");

                if (index < 0)
                {
                    index = fullName.IndexOf("publickeytoken=");
                }

                if (index < 0)
                {
                    return null;
                }

                // 15 is the length of the PublicKeyToken= prefix.
                index += 15;
                if (fullName[index] == 'n' ||
                    fullName[index] == 'N')
                {
                    return null;
                }

                var tokenText = fullName.Substring(index, 16);
                var token = Int64.Parse(tokenText, System.Globalization.NumberStyles.HexNumber);
                var tokenBytes = BitConverter.GetBytes(token);
                Array.Reverse(tokenBytes);
                return tokenBytes;
            }
            catch
            {
            }

            return null;
        }

        internal static Byte[] UnpackStream(Stream stream)
        {
            lock (syncRoot)
            {
                return UnpackCore(97, stream);
            }
        }

        /// <summary>
        /// When the locked call throws, UnpackCore is retried outside the lock on the same stream,
        /// which is not rewound first.
        /// </summary>
        internal static Byte[] UnpackSafe(Int64 seed, Stream stream)
        {
            try
            {
                return UnpackStream(stream);
            }
            catch
            {
                return UnpackCore(97, stream);
            }
        }

        /// <summary>
        /// Expected layout: three ignored bytes, one flag byte, then for encrypted data an 8-byte
        /// IV and an 8-byte key, then the body; source must be a Stream with a known Length.
        /// </summary>
        internal static Byte[] UnpackCore(Int64 seed, Object source)
        {
            var input = source as Stream;
            var current = input;
            MemoryStream result = null;

            for (var i = 1; i < 4; i++)
            {
                var skipped = input.ReadByte();
            }

            // The flag byte is inverted before testing: value 2 selects decryption and value 8
            // selects inflation, so a stored 0xF5 becomes 0xFF0A and enables both.
            var head = (UInt16) input.ReadByte();
            head = (UInt16) ~head;
            if (0 != (head & 2))
            {
                var des = new DESCryptoServiceProvider();
                var iv = new Byte[8];
                var ivRead = input.Read(iv, 0, 8);
                des.IV = iv;
                var key = new Byte[8];
                var keyRead = input.Read(key, 0, 8);
                var keyIsEmpty = true;
                foreach (var keyByte in key)
                {
                    if (0 != keyByte)
                    {
                        keyIsEmpty = false;
                        break;
                    }
                }

                // An all-zero stored key is replaced by the executing assembly's public key token.
                if (keyIsEmpty)
                {
                    /* we were encrypted with a legacy key */
                    key = GetPublicKeyToken(Assembly.GetExecutingAssembly());
                }

                des.Key = key;
                if (null == decryptBuffer)
                {
                    if (Int32.MaxValue == decryptCapacity)
                    {
                        decryptBuffer.Capacity = (Int32) input.Length;
                    }
                    else
                    {
                        decryptBuffer.Capacity = decryptCapacity;
                    }
                }

                // Resetting position and length discards the previous call's output while keeping
                // the allocated capacity.
                decryptBuffer.Position = 0;
                decryptBuffer.SetLength(0);
                {
                    var decryptor = des.CreateDecryptor();
                    {
                        var inputBlockSize = decryptor.InputBlockSize;
                        var outputBlockSize = decryptor.OutputBlockSize;
                        {
                            var outputBlock = new Byte[decryptor.OutputBlockSize];
                            {
                                var inputBlock = new Byte[decryptor.InputBlockSize];
                                {
                                    var position = (Int32) input.Position;
                                    {
                                        int index;

                                        // Whole blocks are transformed while more than one block
                                        // remains, leaving the last block for TransformFinalBlock,
                                        // which strips padding. With position 20 and length 44 the
                                        // loop handles 20 and 28 and stops at 36, because 36 + 8
                                        // is not below 44, so the final call gets 8 bytes.
                                        while (position + inputBlockSize < input.Length)
                                        {
                                            input.Read(inputBlock, 0, inputBlockSize);
                                            index = decryptor.TransformBlock(inputBlock, 0, inputBlockSize, outputBlock, 0);
                                            decryptBuffer.Write(outputBlock, 0, index);
                                            position += inputBlockSize;
                                        }

                                        var tailRead = input.Read(
                                                inputBlock,
                                                0,
                                                (Int32) (input.Length - position)
                                            );

                                        var finalBlock =
                                            decryptor.TransformFinalBlock(
                                                inputBlock,
                                                0,
                                                (Int32) (input.Length -
                                                         position)
                                            );

                                        decryptBuffer.Write(finalBlock, 0, finalBlock.Length);
                                        // The decrypted buffer is rewound so it can serve as the
                                        // inflation source.
                                        current = decryptBuffer;
                                        current.Position = 0;
                                        result = decryptBuffer;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            {
                {
                    if (0 != (head & 8))
                    {
                        if (null == inflateBuffer)
                        {
                            if (Int32.MinValue == inflateCapacity)
                            {
                                inflateBuffer.Capacity = (Int32) current.Length * 2;
                            }
                            else
                            {
                                inflateBuffer.Capacity = inflateCapacity;
                            }
                        }

                        inflateBuffer.Position = 0;
                        inflateBuffer.SetLength(0);

                        // current is either the input stream, positioned just after the flag byte,
                        // or the rewound decrypted buffer.
                        var inflater = new DeflateStream(current, CompressionMode.Decompress);
                        var bufferSize = 1000;
                        var buffer = new Byte[bufferSize];
                        Int32 read;
                        do
                        {
                            /* need to read the whole stream */
                            read = inflater.Read(buffer, 0, bufferSize);
                            if (read > 0)
                            {
                                inflateBuffer.Write(buffer, 0, read);
                            }
                        } while (read >= bufferSize);

                        result = inflateBuffer;
                    }

                    // result is set whenever either step ran; ToArray copies only the written
                    // length.
                    if (null != result)
                    {
                        return result.ToArray();
                    }

                    {

                        // With neither flag set, the bytes after the flag byte are returned
                        // unchanged.
                        var raw = new Byte[input.Length - input.Position];
                        input.Read(raw, 0, raw.Length);
                        return raw;
                    }
                }
            }
        }
    }
}
