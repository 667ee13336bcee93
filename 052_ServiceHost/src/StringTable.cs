using System;
using System.IO;
using System.Security.Cryptography;
using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Text;
namespace ServiceHost
{
	sealed class StringTable
	{
		internal static readonly byte[] stringData = null;
		internal readonly int reserved;
		static StringTable()
		{
			if ( stringData == null )
			{
				// The resource name is stored Base64-encoded and turned back into UTF-8 text
				// before the lookup.
				string resourceName = "SVIuSW50ZWdyaXRpLkludGVncmF0aW9uLlNlcnZlcjY0JA==";
				byte[] nameBytes = Convert.FromBase64String(resourceName);
				resourceName = System.Text.Encoding.UTF8.GetString( nameBytes, 0, nameBytes.Length );
				 Stream resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream( resourceName );
				// This runs once, on first use of the class, so every ReadString call reads from
				// the same decoded table.
				if ( resourceStream != null )
					stringData = ResourceDecoder.DecodeResource( 97, 
						  resourceStream );
			}
		}
		/// <summary>
		/// Each entry is a big-endian length prefix followed by that many bytes of UTF-16 text. The
		/// length counts bytes, not characters.
		/// </summary>
		internal static  String ReadString( int offset )
		{
			if ( stringData == null )
				throw new MissingManifestResourceException( "Hidden string " + offset + " of " + typeof( StringTable ).Assembly.GetName().Name + " is not shipped." );
			 int length = 0;
			// If the top bit is clear, one byte holds a length of 0 to 127.
			if ( ( stringData[offset] & 128 ) == 0 )
			{
				length = stringData[offset];
				++offset;
			}
			else if ( ( stringData[offset] & 64 ) == 0 )
			{
				// A 10 prefix gives a 14-bit length over two bytes. For example, 0x81 0x04 gives
				// 260 bytes, which is 130 characters.
				length = ( ( stringData[offset] & (~128)) << 8 );
				length |= stringData[offset + 1];
				offset += 2;
			}
			else
			{
				// An 11 prefix gives a 30-bit length over four bytes.
				length = ( ( stringData[offset] &  (~192) ) << 24 );
				length |= ( stringData[offset + 1] << 16 );
				length |= ( stringData[offset + 2] << 8 );
				length |= stringData[offset + 3];
				offset += 4;
			}
			if ( length < 1)
			{
				return string.Empty;
			}
			 string text  = Encoding.Unicode.GetString( stringData, 
				offset, 
				length);
			// Interning makes repeated reads of the same offset return one shared instance.
			return string.Intern( text );
		}
	}
	sealed class ResourceDecoder
	{
		private static readonly byte reserved;
		/// <summary>
		/// These buffers are static and reused on every call, which is why
		/// DecodeResourceSynchronized takes a lock.
		/// </summary>
		static MemoryStream decryptBuffer =  null;
		static MemoryStream inflateBuffer  = null;
		private static readonly object syncRoot;
		private static readonly int decryptCapacity;
		private static readonly int inflateCapacity;
		static ResourceDecoder()
		{
			decryptCapacity = int.MaxValue;
			inflateCapacity = int.MinValue;
			decryptBuffer = new MemoryStream( 0 );
			inflateBuffer = new MemoryStream( 0 );
			syncRoot = new object();
		}
		 /// <summary>
		 /// Returns the 8-byte public key token in the order it appears in the assembly's full
		 /// name. It returns null if the assembly is unsigned or if the name cannot be parsed.
		 /// </summary>
		 static byte[] GetPublicKeyToken( Assembly assembly )
		{
			try
			{
				 string fullName = assembly.FullName;
				 int index = fullName.IndexOf( "PublicKeyToken=" );
				if ( index < 0 )
				{
					index = fullName.IndexOf( "publickeytoken=" );
				}
				if ( index < 0 )
				{
					return null;
				}
				// 15 is the length of "PublicKeyToken=".
				index += 15;
				// An unsigned assembly shows "null" here.
				if ( fullName[index] == 'n' ||
					fullName[index] == 'N' )
				{
					return null;
				}
				// The token is 16 hex digits, which is 8 bytes.
				string tokenText = fullName.Substring( 
					index, 16 );
				long tokenValue = Int64.Parse( tokenText, 
					NumberStyles.HexNumber );
				 Byte[] tokenBytes = BitConverter.GetBytes( tokenValue );
				// BitConverter uses machine byte order. Reversing it gives the text's order on
				// little-endian hardware.
				Array.Reverse( tokenBytes );
				return tokenBytes;
			}
			catch
			{
			}
			return null;
		}
		internal static byte[] DecodeResourceSynchronized( Stream stream )
		{
			byte[] result;
		
			lock ( syncRoot )
				result = DecodeStream( 97, stream );
			return result;
		}
		internal static byte[] DecodeResource( long reserved, Stream stream )
		{
			try
			{
				return DecodeResourceSynchronized(  stream );
			}
			catch
			{
				return DecodeStream( 97, stream );
			}
		}
		/// <summary>
		/// The stream layout is 3 ignored bytes, then a flag byte stored inverted, then the
		/// payload. Bit 2 of the flags means DES-encrypted and bit 8 means deflated. If neither bit
		/// is set, the rest of the stream is returned as it is.
		/// </summary>
		internal static byte[] DecodeStream( long reserved, object input )
		{
			Stream source = input as Stream;
			Stream current = source;
			MemoryStream result = null;
			for ( int i = 1; i < 4; ++i )
			{
				source.ReadByte();
			}
			ushort flags = ( ushort )source.ReadByte();
			flags = ( ushort )~flags;
			// An encrypted payload starts with an 8-byte IV followed by an 8-byte key.
			if ( ( flags & 2 ) != 0 )
			{
				DESCryptoServiceProvider des  = new DESCryptoServiceProvider();
				Byte[] iv = new byte[8];
				int ivRead = source.Read( iv, 
					0, 
					8 ) ;
				des.IV = iv;
				Byte[] key = new byte[8];
				 int keyRead = source.Read( key, 
					0, 
					8 );
				bool keyEmpty = true;
				foreach (var keyByte in key)
				{
					if ( keyByte != 0 )
					{
						keyEmpty = false;
						break;
					}
				}
				// An all-zero key stands for the assembly's own public key token.
				if ( keyEmpty)
				{
					key = GetPublicKeyToken( Assembly.GetExecutingAssembly() );
				}
				des.Key = key;
				if ( decryptBuffer == null )
				{
					if ( decryptCapacity == int.MaxValue )
					{
						decryptBuffer.Capacity = ( int )source.Length;
					}
					else
					{
						decryptBuffer.Capacity = decryptCapacity;
					}
				}
				decryptBuffer.Position = 0;
				ICryptoTransform transform = des.CreateDecryptor();
				
				 int inputBlockSize = transform.InputBlockSize;
				int outputBlockSize = transform.OutputBlockSize;
				Byte[] outputBlock = new Byte[transform.OutputBlockSize];
				byte[] inputBlock = new byte[transform.InputBlockSize];
				int position = ( int )source.Position;
				// Only whole blocks go through the loop while more than one block remains. The
				// last 1 to 8 bytes must go through TransformFinalBlock so the padding is removed.
				for ( ; position + inputBlockSize < source.Length; position += inputBlockSize )
				{
					int bytesDone = source.Read( inputBlock, 
						0, 
						inputBlockSize );
					bytesDone = transform.TransformBlock( 
						inputBlock, 
						0, 
						inputBlockSize, 
						outputBlock, 
						0 );
					decryptBuffer.Write( outputBlock, 
						0, 
						bytesDone );
				}
				int finalRead = source.Read( inputBlock, 
					0, 
					( int )( source.Length - position) );
				Byte[] finalBlock = transform.TransformFinalBlock( 
					inputBlock, 
					0, 
					( int )( source.Length - position ) );
				decryptBuffer.Write( finalBlock, 
					0, 
					finalBlock.Length );
				// If the payload is also deflated, decompression then reads from the decrypted
				// data.
				current = decryptBuffer;
				current.Position = 0;
				result = decryptBuffer;
			}
			if ( ( flags & 8 ) != 0 )
			{
				if ( inflateBuffer == null )
				{
					if ( inflateCapacity == int.MinValue )
					{
						inflateBuffer.Capacity = ( (int)current.Length ) * 2;
					}
					else
					{
						inflateBuffer.Capacity = inflateCapacity;
					}
				}
				inflateBuffer.Position = 0;
				 System.IO.Compression.DeflateStream deflate =
					new System.IO.Compression.DeflateStream( 
						current, 
						System.IO.Compression.CompressionMode.Decompress);
				int chunkSize = 1000;
				Byte[] chunk = new byte[chunkSize];
				int bytesRead;
				do
				{
					bytesRead = deflate.Read( chunk, 
						0, 
						chunkSize );
					if ( bytesRead > 0 )
					{
						inflateBuffer.Write( chunk, 
							0, 
							bytesRead );
					}
				} while ( bytesRead >= chunkSize );
				result = inflateBuffer;
			}
			if ( result != null )
			{
				return result.ToArray();
			}
			Byte[] remaining = new byte[source.Length - source.Position];
			int remainingRead = source.Read( remaining, 
				0, 
				remaining.Length );
			return remaining;
		}
	}
}
