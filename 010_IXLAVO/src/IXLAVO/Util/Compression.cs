/*
 * Applies Deflate compression and decompression to whole byte arrays or to streams. The stream
 * versions rewind the input first, so it must be seekable, and they leave it open. They copy into
 * a new MemoryStream whose position ends up after the written data, so callers must seek to 0
 * before reading it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace IXLAVO.Util
{
	public static class Compression
	{
		public static Stream CompressStream(Stream input)
		{
			input.Seek(0, SeekOrigin.Begin);
			MemoryStream ms = new MemoryStream();
			// leaveOpen keeps ms usable after disposal flushes the final compressed block.
			using (DeflateStream compressStream = new DeflateStream(ms, CompressionMode.Compress, true))
			{
				input.CopyTo(compressStream);
			}

			return ms;
		}

		public static byte[] CompressBytes(byte[] array)
		{
			using (var stream = new MemoryStream())
			{
				using (var compressor = new DeflateStream(stream, CompressionMode.Compress))
				{
					compressor.Write(array, 0, array.Length);
				}
				// ToArray runs after the compressor is disposed so the output is complete; it
				// still works on the closed MemoryStream.
				return stream.ToArray();
			}
		}

		public static Stream DeCompressStream(Stream input)
		{
			input.Seek(0, SeekOrigin.Begin);
			MemoryStream ms = new MemoryStream();
			using (DeflateStream compressStream = new DeflateStream(input, CompressionMode.Decompress, true))
			{
				compressStream.CopyTo(ms);
			}

			return ms;
		}

		public static byte[] DeCompressBytes(byte[] array)
		{
			using (var output = new MemoryStream())
			{
				using (var stream = new MemoryStream(array))
				using (var decompressor = new DeflateStream(stream, CompressionMode.Decompress))
				{
					decompressor.CopyTo(output);
				}
				return output.ToArray();
			}
		}
	}
}
