/*
 * Holds three parts: a static reader that turns a resource stream into bytes, optionally running
 * them through DES decryption and then Deflate decompression; a routine that builds LINQ filters
 * over doors; and a queryable and provider pair for the ORM. The reader keeps its output buffers
 * in static fields reused by every call, so DecryptResource brackets ReadPayload with calls on the
 * shared syncRoot object. OrmQuery and OrmQueryProvider refer to each other: the query's default
 * provider is an OrmQueryProvider, and the provider wraps each new expression in another OrmQuery,
 * so chained operators stay on these types.
 */
namespace Singletons
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.IO;
	using System.IO.Compression;
	using System.Linq;
	using System.Linq.Expressions;
	using System.Reflection;
	using System.Resources;
	using System.Runtime.CompilerServices;
	using System.Security.Cryptography;
	using System.Windows.Markup;
	using IXLAVO.Integriti.DbObjects;
	using IXLAVO.ORM;
	using IXLAVO.ORM.Criteria;
	using IXLAVO.ORM.LinqProvider;

	internal class ResourceDecryptor
	{
		private static readonly object syncRoot;
		private static readonly int decryptBufferCapacity;
		private static readonly int inflateBufferCapacity;
		private static readonly MemoryStream decryptBuffer;
		private static readonly MemoryStream inflateBuffer;
		private static readonly byte seed;
		static ResourceDecryptor()
		{
			// Class constructor
			decryptBuffer = null;
			inflateBuffer = null;
			// These sentinels pick the buffer sizing in ReadPayload: MaxValue means size the
			// decrypt buffer from the input stream's length, and MinValue means size the inflate
			// buffer at twice its input's length.
			decryptBufferCapacity = int.MaxValue;
			inflateBufferCapacity = int.MinValue;
			decryptBuffer = Holder132.Invoke(0);
			inflateBuffer = Holder132.Invoke(0);
			syncRoot = SingletonHolder125.Invoke();
		}

		public ResourceDecryptor()
		{
		}

		private static string GetAssemblyShortName(Assembly assembly)
		{
			string result;
			result = SingletonHolder312.InvokeOn(assembly);
			int num;
			num = InstanceHolder048.InvokeOn(result, ',');
			if (num >= 0)
			{
				result = InstanceHolder037.InvokeOn(result, 0, num);
			}
			return result;
		}

		/// <summary>
		/// Locates the token by searching first for the mixed-case marker and then for the
		/// lower-case one, and returns null when neither is present.
		/// </summary>
		private static byte[] GetPublicKeyToken(Assembly assembly)
		{
			// GetPublicKeyToken
			try
			{
				string text = SingletonHolder312.InvokeOn(assembly);
				int i = ProgressMarker031.InvokeOn(text, "PublicKeyToken=");
				if (i < 0)
				{
					i = ProgressMarker031.InvokeOn(text, "publickeytoken=");
				}

				if (i < 0)
				{
					return null;
				}

				// Fifteen is the marker's length, so i now points at the token's first character;
				// a value starting with n or N, as in null, means there is no token.
				i += 15;
				if (SingletonHolder004.InvokeOn(text, i) == 'n' || SingletonHolder004.InvokeOn(text, i) == 'N')
				{
					return null;
				}

				string tokenText;
				// Sixteen hex digits give one 64-bit value, which becomes an 8-byte array; text
				// too short or not hex falls into the empty catch and yields null.
				tokenText = InstanceHolder037.InvokeOn(text, i, 16);
				long tokenValue;
				tokenValue = Holder0062.Invoke(tokenText, System.Globalization.NumberStyles.HexNumber);
				byte[] tokenBytes;
				tokenBytes = Holder0202.Invoke(tokenValue);
				Holder0252.Invoke(tokenBytes);
				return tokenBytes;
			}
			catch
			{
			}

			return null;
		}

		/// <summary>
		/// The call after ReadPayload sits in a finally block, so it runs on syncRoot even when
		/// ReadPayload throws.
		/// </summary>
		internal static byte[] DecryptResource(Stream stream)
		{
			// ReadStream
			byte[] result;
			object obj = syncRoot;
			Holder0492.Invoke(obj);
			try
			{
				result = ReadPayload(97L, stream);
			}
			finally
			{
				ProgressMarker116.Invoke(obj);
			}

			return result;
		}

		/// <summary>
		/// The seed argument is not read; on an exception the same stream is passed straight to
		/// ReadPayload, without the syncRoot calls.
		/// </summary>
		internal static byte[] DecryptResourceSafe(long seed, Stream stream)
		{
			try
			{
				return DecryptResource(stream);
			}
			catch
			{
				return ReadPayload(97L, stream);
			}
		}

		internal static byte[] ReadPayload(long seed, object source)
		{
			// ReadStream
			Stream stream = source as Stream;
			Stream stream2 = stream;
			MemoryStream memoryStream = null;
			int num;
			// Three leading header values are read and discarded; the fourth, bitwise
			// complemented, becomes the flag word tested below.
			for (num = 1; num < 4; num++)
			{
				InstanceHolder0362.InvokeOn(stream);
			}

			ushort num2;
			num2 = (ushort)InstanceHolder0362.InvokeOn(stream);
			num2 = (ushort)~num2;
			// Bit 0x02 selects the DES path.
			if ((num2 & 0x02) != 0)
			{
				DESCryptoServiceProvider isvcProvider;
				isvcProvider = InstanceHolder082.Invoke();
				byte[] array3;
				// Two 8-byte blocks follow the flags, and each is handed to the provider in turn;
				// an all-zero second block is replaced by the public key token of the assembly
				// returned by SingletonHolder1112.
				array3 = new byte[8];
				SingletonHolder37.InvokeOn(stream, array3, 0, 8);
				Holder117.InvokeOn(isvcProvider, array3);
				byte[] array;
				array = new byte[8];
				SingletonHolder37.InvokeOn(stream, array, 0, 8);
				bool flag;
				flag = true;
				foreach (byte b in array)
				{
					if (b != 0)
					{
						flag = false;
						break;
					}
				}

				if (flag)
				{
					array = GetPublicKeyToken(SingletonHolder1112.Invoke());
				}

				InstanceHolder0872.InvokeOn(isvcProvider, array);
				if (decryptBuffer == null)
				{
					if (decryptBufferCapacity == int.MaxValue)
					{
						ProgressMarker042.InvokeOn(decryptBuffer, (int)InstanceHolder0632.InvokeOn(stream));
					}
					else
					{
						ProgressMarker042.InvokeOn(decryptBuffer, decryptBufferCapacity);
					}
				}

				// The static buffer is rewound to position 0 before writing, because it is reused
				// across calls.
				Holder109.InvokeOn(decryptBuffer, 0L);
				{
					ICryptoTransform decryptor;
					decryptor = SingletonHolder026.InvokeOn(isvcProvider);
					{
						int num3;
						// num3 is the chunk size read from the stream per step, and array4 is
						// sized to match it.
						num3 = IvoryCache.InvokeOn(decryptor);
						InstanceHolder1112.InvokeOn(decryptor);
						{
							byte[] array2;
							array2 = new byte[InstanceHolder1112.InvokeOn(decryptor)];
							{
								byte[] array4;
								array4 = new byte[IvoryCache.InvokeOn(decryptor)];
								{
									int num4;
									num4 = (int)OnyxCatalog.InvokeOn(stream);
									{
										// Full chunks are transformed only while one more still
										// leaves bytes behind; with 8-byte chunks and 16 bytes
										// left, one chunk goes through this loop and the last 8 go
										// to the final transform below.
										for (; num4 + num3 < InstanceHolder0632.InvokeOn(stream); num4 += num3)
										{
											int num5;
											SingletonHolder37.InvokeOn(stream, array4, 0, num3);
											num5 = Holder0622.InvokeOn(decryptor, array4, 0, num3, array2, 0);
											Holder0752.InvokeOn(decryptBuffer, array2, 0, num5);
										}

										SingletonHolder37.InvokeOn(stream, array4, 0, (int)(InstanceHolder0632.InvokeOn(stream) - num4));
										{
											byte[] array5;
											array5 = ProgressMarker025.InvokeOn(decryptor, array4, 0, (int)(InstanceHolder0632.InvokeOn(stream) - num4));
											Holder0752.InvokeOn(decryptBuffer, array5, 0, array5.Length);
											// Pointing stream2 at the rewound decrypted buffer
											// makes the inflate step read the decrypted bytes
											// rather than the raw stream when both flags are set.
											stream2 = decryptBuffer;
											Holder109.InvokeOn(stream2, 0L);
											memoryStream = decryptBuffer;
										}
									}
								}
							}
						}
					}
				}
			}

			{
				{
					{
						{
							{
								// Bit 0x08 selects Deflate decompression of whatever stream2 now
								// holds.
								if ((num2 & 0x08) != 0)
								{
									if (inflateBuffer == null)
									{
										if (inflateBufferCapacity == int.MinValue)
										{
											ProgressMarker042.InvokeOn(inflateBuffer, (int)InstanceHolder0632.InvokeOn(stream2) * 2);
										}
										else
										{
											ProgressMarker042.InvokeOn(inflateBuffer, inflateBufferCapacity);
										}
									}

									Holder109.InvokeOn(inflateBuffer, 0L);
									DeflateStream inflater;
									inflater = Holder1152.Invoke(stream2, System.IO.Compression.CompressionMode.Decompress);
									int num6;
									// Output is read in 1000-byte chunks, and the loop ends at the
									// first read that returns fewer than 1000 bytes.
									num6 = 1000;
									byte[] array6;
									array6 = new byte[num6];
									int num7;
									do
									{
										num7 = SingletonHolder37.InvokeOn(inflater, array6, 0, num6);
										if (num7 > 0)
										{
											Holder0752.InvokeOn(inflateBuffer, array6, 0, num7);
										}
									}
									while (num7 >= num6);
									memoryStream = inflateBuffer;
								}

								// memoryStream is set only when a decrypt or inflate step ran, and
								// it holds the result of the last step that ran.
								if (memoryStream != null)
								{
									return Holder031.InvokeOn(memoryStream);
								}

								{
									// With neither flag set, the remaining bytes are copied out
									// unchanged; a 40-byte stream positioned at 10 yields 30
									// bytes.
									byte[] array7;
									array7 = new byte[InstanceHolder0632.InvokeOn(stream) - OnyxCatalog.InvokeOn(stream)];
									SingletonHolder37.InvokeOn(stream, array7, 0, array7.Length);
									return array7;
								}
							}
						}
					}
				}
			}
		}
	}

	public class DoorQueries
	{
		public DoorQueries()
		{
		}

		/// <summary>
		/// Builds expression trees by hand against a parameter of type Door, named by a resource
		/// string, and uses OrmQuery&lt;Door&gt; as the query source.
		/// </summary>
		private static void QueryDoors()
		{
			OrmQuery<Door> doorsByAddress;
			doorsByAddress = new OrmQuery<Door>();
			ParameterExpression parameter;
			parameter = SingletonHolder1082.Invoke(SingletonHolder009.Invoke(typeof(Door).TypeHandle), ResourceStrings.ReadString(6605));
			// Compares the Address getter declared on Entity with a string constant read from
			// ResourceStrings.
			Queryable.Where(doorsByAddress, Expression.Lambda<Func<Door, bool>>((Expression)SingletonHolder202.Invoke(SingletonHolder522.Invoke(parameter, (MethodInfo)(object)SingletonHolder1162.Invoke(typeof(Entity).GetMethod("get_Address", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[0], null).MethodHandle)), SingletonHolder76.Invoke(ResourceStrings.ReadString(6608), SingletonHolder009.Invoke(typeof(string).TypeHandle))), parameter));
			OrmQuery<Door> doorsByName;
			doorsByName = new OrmQuery<Door>();
			parameter = SingletonHolder1082.Invoke(SingletonHolder009.Invoke(typeof(Door).TypeHandle), ResourceStrings.ReadString(6613));
			IEnumerator<Door> enumerator;
			// Combines a comparison of the door's Name with a call to string.Contains on the name
			// of its Controller, each taking a resource string as the constant.
			enumerator = Holder106.InvokeOn(Queryable.Where(doorsByName, Expression.Lambda<Func<Door, bool>>((Expression)Holder1292.Invoke(SingletonHolder202.Invoke(SingletonHolder522.Invoke(parameter, (MethodInfo)(object)SingletonHolder1162.Invoke(typeof(AbstractIntegritiObject).GetMethod("get_Name", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[0], null).MethodHandle)), SingletonHolder76.Invoke(ResourceStrings.ReadString(6626), SingletonHolder009.Invoke(typeof(string).TypeHandle))), SingletonHolder018.Invoke(SingletonHolder522.Invoke(SingletonHolder522.Invoke(parameter, (MethodInfo)(object)SingletonHolder1162.Invoke(typeof(ControllerEntity).GetMethod("get_Controller", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[0], null).MethodHandle)), (MethodInfo)(object)SingletonHolder1162.Invoke(typeof(AbstractIntegritiObject).GetMethod("get_Name", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[0], null).MethodHandle)), (MethodInfo)(object)SingletonHolder1162.Invoke(typeof(string).GetMethod("Contains", new Type[] { typeof(string) }).MethodHandle), new Expression[] { SingletonHolder76.Invoke(ResourceStrings.ReadString(6631), SingletonHolder009.Invoke(typeof(string).TypeHandle)) })), parameter)));
			try
			{
				// For each door the enumerator yields, a value derived from it is passed on to
				// InstanceHolder138.
				while (YarrowDepot.InvokeOn(enumerator))
				{
					InstanceHolder138.Invoke(InstanceHolder057.InvokeOn(InstanceHolder0222.InvokeOn(GarnetVault.InvokeOn(enumerator))));
				}
			}
			finally
			{
				// The enumerator is disposed in the finally block even if enumeration throws.
				if (enumerator != null)
				{
					InstanceHolder044.InvokeOn(enumerator);
				}
			}
		}
	}

	public class OrmQuery<T> : QueryableORMData<T>
	{
		public OrmQuery()
		{
		}

		public OrmQuery(ORMQueryProvider provider, Expression expression) : base(provider, expression)
		{
		}

		/// <summary>
		/// Creates the provider that this query uses when none is passed in.
		/// </summary>
		public override IQueryProvider MakeDefaultProvider()
		{
			// MakeDefaultProvider
			return new OrmQueryProvider();
		}
	}

	public class OrmQueryProvider : ORMQueryProvider
	{
		public OrmQueryProvider()
		{
		}

		/// <summary>
		/// Wrapping the expression in OrmQuery keeps this provider attached to every composed
		/// query.
		/// </summary>
		public override IQueryable<TResult> CreateQuery<TResult>(Expression expression)
		{
			// CreateQuery
			return new OrmQuery<TResult>(this, expression);
		}

		/// <summary>
		/// Asks the current ClientSession for a query of the given type, then applies two values
		/// taken from parameters to it before returning it.
		/// </summary>
		protected override IQuery FabricateORMQueryInterface(Type queryType, QParams parameters)
		{
			// FabricateORMQueryInterface
			return ProgressMarker106.InvokeOn(SingletonHolder652.InvokeOn(InstanceHolder0202.InvokeOn(ClientSession.Current).CreateQuery(queryType), InstanceHolder1072.InvokeOn(parameters)), Holder119.InvokeOn(parameters));
		}
	}
}
