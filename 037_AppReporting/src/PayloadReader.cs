/*
 * Turns a stream that starts with a four-byte header into a byte array, optionally DES-decrypting
 * and then deflate-decompressing the bytes that follow. Decode reads flags from the header's
 * fourth byte and sends the data through the decrypt stage, the decompress stage, both, or
 * neither; when both run, decompression reads the decrypt stage's output. Both stages write into
 * two static MemoryStreams that the static constructor creates once and every call reuses.
 * ReadLocked therefore runs Decode under syncRoot. ReadWithFallback tries that locked path first
 * and calls Decode directly if it throws.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;


namespace App.Reporting
{
    /// <summary>
    /// utility function for working with streams and buffers.
    /// </summary>
    internal sealed class PayloadReader
    {
        /// <summary>
        /// Guards the shared decrypt and decompress buffers, which every Decode call rewinds and
        /// overwrites.
        /// </summary>
        static readonly object syncRoot = new object();
        /// <summary>
        /// Sentinel value: int.MaxValue selects a decrypt buffer capacity taken from the input
        /// stream's length, and any other value is used as the capacity itself.
        /// </summary>
        static readonly int decryptCapacity = int.MaxValue;
        /// <summary>
        /// Sentinel value: int.MinValue selects a decompress capacity of twice the input length,
        /// and any other value is used directly.
        /// </summary>
        static readonly int decompressCapacity = int.MinValue;
        static readonly MemoryStream decryptBuffer = null;

        static readonly MemoryStream decompressBuffer = null;

        /// <summary>
        /// Passed by ReadLocked as the first argument to Decode.
        /// </summary>
        static readonly byte magicNumber = 97;    // magic number

        static PayloadReader()
        {
            // Both buffers start with zero capacity and grow as writes need it.
            decryptBuffer = new MemoryStream(0);
            decompressBuffer = new MemoryStream(0);
        }

        /// <summary>
        /// A full name that contains no comma is returned unchanged.
        /// </summary>
        private static string GetAssemblyName(Assembly assembly)
        {
            // helper function to return the name portion of the assembly fullname
            // useful to provide a default key when the attribute used to provide 
            // a key is blank

            string full = assembly.FullName; // expected format: 
            // "System.Resources.Tools, Version=1.0.3300.28438, Culture=neutral, PublicKeyToken=b77a5a561934e089"

            int i = full.IndexOf(',');

            if (i >= 0)
            {
                full = full.Substring(0, i);
            }

            return full;
        }

        /// <summary>
        /// Returns the eight-byte token in the order it is written in the full name. Returns null
        /// when the name has no token field, when the token reads "null", or when parsing fails,
        /// because every exception is swallowed.
        /// </summary>
        private static byte[] GetPublicKeyToken(Assembly assembly)
        {
            // Helper function to extract the public key token in byte code format
            // and return it for use as a default key
            try
            {
                // ignore system and unsigned assemblies
                string full = assembly.FullName;

                int start = full.IndexOf("PublicKeyToken=");

                // fix manual start giving lower case!
                if (start < 0)
                {
                    start = full.IndexOf("publickeytoken=");
                }

                if (start < 0)
                {
                    return null;
                }

                // 15 is the length of "PublicKeyToken=", so start now indexes the token's first
                // character.
                start = start + 15;

                // no public key token
                if ((full[start] == 'n') || (full[start] == 'N'))
                {
                    return null;
                }

                // Takes exactly 16 hex characters; if fewer remain, Substring throws and the
                // method returns null.
                string token = full.Substring(start, 16);
                long pktok = long.Parse(token, System.Globalization.NumberStyles.HexNumber);
                byte[] b = BitConverter.GetBytes(pktok);
                // On little-endian hosts BitConverter puts the least significant byte first, so
                // the reverse restores text order: "0011223344556677" becomes bytes 00 11 22 33 44
                // 55 66 77.
                Array.Reverse(b);
                return b;
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Holds syncRoot for the whole decode, so two callers never interleave writes into the
        /// shared static buffers.
        /// </summary>
        internal static byte[] ReadLocked(Stream s)
        {
            byte[] ret;
            lock (syncRoot)
            {
                ret = Decode(magicNumber, s);
            }
            return ret;
        }

        /// <summary>
        /// If the locked decode throws, Decode runs again without the lock and with the caller's
        /// magicNumber. It reads the same stream from wherever the failed attempt left its
        /// position.
        /// </summary>
        internal static byte[] ReadWithFallback(long magicNumber, Stream s)
        {
            try
            {
                return ReadLocked(s);
            }
            catch
            {
                return Decode(magicNumber, s);
            }
        }

        /// <summary>
        /// Consumes three ignored bytes and one flag byte, then for encrypted data an 8-byte IV and
        /// an 8-byte key, then the payload. Returns the decompressed bytes if bit 8 is set,
        /// otherwise the decrypted bytes if bit 2 is set, otherwise the raw bytes left after the
        /// header.
        /// </summary>
        internal static byte[] Decode(long magicNumber, object source)
        {
            {
                Stream compStream = source as Stream;

                Stream cs = compStream;
                MemoryStream ms = null;

                // Runs for i = 1, 2, 3, skipping the first three header bytes.
                for (int i = 1; i < 4; i++)
                {
                    compStream.ReadByte();
                }
                int version = compStream.ReadByte();

                // Flags are stored complemented: a stored 0xF5 yields low bits 0x0A here, which
                // sets both bit 2 (encrypted) and bit 8 (compressed). At end of stream ReadByte
                // returns -1, whose complement is 0, so no flag is set and the raw-copy branch
                // runs.
                version = ~version;
                if ((version & 2) == 2)
                {

                    // setup cryptographic protection for reading
                    System.Security.Cryptography.DESCryptoServiceProvider des = new System.Security.Cryptography.DESCryptoServiceProvider();
                    byte[] iv = new byte[8];
                    int z = compStream.Read(iv, 0, 8);
                    des.IV = iv;

                    byte[] key = new byte[8];
                    int a = compStream.Read(key, 0, 8);

                    // check for public key
                    bool unSigned = true;
                    // When every stored key byte is zero, the executing assembly's public key
                    // token replaces the key. For an unsigned assembly that token is null, and the
                    // Key setter then throws.
                    foreach (byte b in key)
                    {
                        if (b != 0x00)
                        {
                            unSigned = false;
                            break;
                        }
                    }

                    // default to public key token
                    if (unSigned)
                    {
                        key = GetPublicKeyToken(Assembly.GetExecutingAssembly());
                    }
                    des.Key = key;


                    if (decryptBuffer == null)
                    {
                        if (decryptCapacity == int.MaxValue)
                        {
                            decryptBuffer.Capacity = (int)compStream.Length;
                        }
                        else
                        {
                            decryptBuffer.Capacity = decryptCapacity;
                        }
                    }
                    // Decrypted output is written into the shared buffer starting from its
                    // beginning.
                    decryptBuffer.Position = 0;

                    ICryptoTransform dec = des.CreateDecryptor();
                    int inSize = (int)dec.InputBlockSize;
                    int outSize = (int)dec.OutputBlockSize;
                    byte[] inBuf = new byte[dec.InputBlockSize];
                    byte[] outBuf = new byte[dec.OutputBlockSize];
                    int cursor = (int)compStream.Position;

                    // The strict comparison keeps the last block, full or partial, out of the loop
                    // so TransformFinalBlock can strip padding. Example with 8-byte blocks: a
                    // payload starting at 20 in a 100-byte stream runs nine blocks (cursor 20 to
                    // 84) and leaves bytes 92 to 99 for the final call.
                    while ((cursor + inSize) < compStream.Length)
                    {
                        int read = compStream.Read(inBuf, 0, inSize);
                        int written = dec.TransformBlock(inBuf, 0, inSize, outBuf, 0);
                        decryptBuffer.Write(outBuf, 0, written);
                        cursor = cursor + inSize;
                    }

                    // Reads the remaining Length minus cursor bytes, which the loop condition
                    // limits to at most one block.
                    int final = compStream.Read(inBuf, 0, (int)compStream.Length - cursor);
                    byte[] finalBlock = dec.TransformFinalBlock(inBuf, 0, (int)compStream.Length - cursor);
                    decryptBuffer.Write(finalBlock, 0, finalBlock.Length);

                    // Rewinding lets the decompress stage read the decrypted bytes from the start.
                    // Setting ms makes these bytes the result when the compression flag is clear.
                    cs = decryptBuffer;
                    cs.Position = 0;

                    ms = decryptBuffer;
                }

                {
                    // Reads from cs, which is the decrypt buffer after decryption, or otherwise
                    // the source stream positioned just past the header.
                    if ((version & 8) == 8)
                    {
                        if (decompressBuffer == null)
                        {
                            if (decompressCapacity == int.MinValue)
                            {
                                decompressBuffer.Capacity = (int)cs.Length * 2;
                            }
                            else
                            {
                                decompressBuffer.Capacity = decompressCapacity;
                            }
                        }

                        decompressBuffer.Position = 0;
                        DeflateStream di = new DeflateStream(cs, System.IO.Compression.CompressionMode.Decompress);
                        int block = 1000;
                        byte[] buf = new byte[block];
                        int read;
                        // Reads in 1000-byte chunks and stops after the first read that returns
                        // fewer than 1000 bytes, including zero at the end of the data.
                        do
                        {
                            read = di.Read(buf, 0, block);
                            if (read > 0)
                            {
                                decompressBuffer.Write(buf, 0, read);
                            }
                        } while (read >= block);
                        ms = decompressBuffer;
                    }
                }

                // ms is null only when neither flag was set.
                if (ms != null)
                {
                    byte[] buffer = ms.ToArray();
                    return buffer;
                }
                else
                {
                    // Copies everything from just past the four-byte header to the end of the
                    // source stream.
                    byte[] buffer = new byte[compStream.Length - compStream.Position];
                    int a = compStream.Read(buffer, 0, buffer.Length);
                    return buffer;
                }
            }
        }
    }
}
