/*
 * Compresses and decompresses data with raw Deflate, either whole byte arrays or streams; the
 * stream variants rewind the source and return a new MemoryStream.
 */
using System;
using System.IO;
using System.IO.Compression;

namespace Utilities
{
	public static class DeflateHelper
	{
		//压缩流
		public static Stream CompressStream(Stream source)
		{
			source.Seek(0, SeekOrigin.Begin);
			MemoryStream ms = new MemoryStream();
			// leaveOpen keeps ms alive when disposing the DeflateStream flushes the final block;
			// ms is returned positioned at its end, so seek to 0 before reading.
			using (DeflateStream deflate = new DeflateStream(ms, CompressionMode.Compress, true))
			{
				source.CopyTo(deflate);
			}
			return ms;
		}
		//压缩字节数组
		public static byte[] CompressBytes(byte[] data)
		{
			using (MemoryStream ms = new MemoryStream())
			{
				using (DeflateStream deflate = new DeflateStream(ms, CompressionMode.Compress))
				{
					deflate.Write(data, 0, data.Length);
				}
				// ToArray comes after disposal so the compressed output is complete.
				return ms.ToArray();
			}
		}

		//解压缩流
		public static Stream DecompressStream(Stream source)
		{
			source.Seek(0, SeekOrigin.Begin);
			MemoryStream ms = new MemoryStream();
			using (DeflateStream deflate = new DeflateStream(source, CompressionMode.Decompress, true))
			{
				deflate.CopyTo(ms);
			}
			return ms;
		}

		//解压缩字节数组
		public static byte[] DecompressBytes(byte[] data)
		{
			using (MemoryStream output = new MemoryStream())
			{
				using (MemoryStream ms = new MemoryStream(data))
				{
					using (DeflateStream deflate = new DeflateStream(ms, CompressionMode.Decompress))
					{
						deflate.CopyTo(output);
					}
				}
				return output.ToArray();
			}
		}
	}
}
