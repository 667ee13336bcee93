/*
 * Holds the outer packet header fields and moves them between objects and byte arrays through the
 * WELLEVIO_PKT_HDR_T struct, which spans this header and the session header after it. ReadFrom
 * fills the object from the 8 bytes at an offset without moving that offset. WriteTo serialises
 * the object and advances a ref offset by 8, so the session header can be written right after it.
 * Reading and writing check only the space left in the buffer; Validate and ValidateWithCryptType
 * check the values.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
	/// <summary>
	/// Outer packet header, 8 bytes on the wire, read and written through the shared WELLEVIO_PKT_HDR_T
	/// layout.
	/// </summary>
	public sealed class PacketHeader
	{
		public PacketHeader()
		{
			this.ResetDefaults();
		}

		public TCPIR_PKT_TYPE_T PacketType
		{
			get
			{
				return this.packetType;
			}
			set
			{
				this.packetType = value;
			}
		}

		public WELLEVIO_CRYPT_TYPES_T CryptType
		{
			get
			{
				return this.cryptType;
			}
			set
			{
				this.cryptType = value;
			}
		}

		public INTEGRITI_SOFTWARE_MODEL_T SoftwareModel
		{
			get
			{
				return this.softwareModel;
			}
			set
			{
				this.softwareModel = value;
			}
		}

		public ushort PacketSize
		{
			get
			{
				return this.packetSize;
			}
			set
			{
				this.packetSize = value;
			}
		}

		public ushort PaddingByteCount
		{
			get
			{
				return this.paddingByteCount;
			}
			set
			{
				this.paddingByteCount = value;
			}
		}

		public static int HeaderSize
		{
			get
			{
				return 8;
			}
		}

		public void ResetDefaults()
		{
			// Sets the values that ReadFrom takes from m_ibf, m_cryption and m_size to the final
			// packet type, no encryption and 0; padding and software model are not touched here.
			InstanceHolder143.Invoke(this, TCPIR_PKT_TYPE_T.TCPIR_PKT_TYPE_FINAL);
			DialerQueue.Invoke(this, WELLEVIO_CRYPT_TYPES_T.WELLEVIO_CRYPT_TYPE_NONE);
			InstanceHolderTen.Invoke(this, 0);
		}

		public void ReadFrom(byte[] buffer, int offset)
		{
			if (buffer.Length - offset < PacketHeader.HeaderSize)
			{
				throw InstanceHolder1012.Invoke();
			}
			// The scratch array is 16 bytes because the struct covers both headers. Only the first
			// 8 bytes are filled, and the zeroed session half is read and ignored.
			byte[] headerBytes = new byte[PacketHeader.HeaderSize + PacketHeader.HeaderSize];
			InstanceHolder072.Invoke(buffer, offset, headerBytes, 0, PacketHeader.HeaderSize);
			WELLEVIO_PKT_HDR_T header = CommonCodebase.FromBytes<WELLEVIO_PKT_HDR_T>(headerBytes, 0);
			InstanceHolder143.Invoke(this, header.m_ibf);
			DialerQueue.Invoke(this, header.m_cryption);
			InstanceHolderTen.Invoke(this, header.m_size);
			InstanceHolder022.Invoke(this, header.m_padding);
			this.softwareModel = header.m_integriti_model;
		}

		public void WriteTo(byte[] buffer, ref int offset)
		{
			if (buffer.Length - offset < PacketHeader.HeaderSize)
			{
				throw InstanceHolder12.Invoke();
			}
			byte[] headerBytes = CommonCodebase.ToBytes<WELLEVIO_PKT_HDR_T>(new WELLEVIO_PKT_HDR_T
			{
				m_ibf = InstanceHolder63.Invoke(this),
				m_cryption = InstanceHolder56.Invoke(this),
				m_integriti_model = InstanceHolder31.Invoke(this),
				m_size = SelfHolder15.Invoke(this),
				m_padding = (byte)ChannelState.Invoke(this)
			});
			InstanceHolder072.Invoke(headerBytes, 0, buffer, offset, PacketHeader.HeaderSize);
			offset += PacketHeader.HeaderSize;
		}

		public bool Validate(ref string error)
		{
			// The size written to m_size is checked in order: first that it is a multiple of 4,
			// then that it lies in 24 to 1048 inclusive. For example, 1050 fails the first test
			// (1050 % 4 = 2), while 1052 passes it and fails the upper bound.
			if (SelfHolder15.Invoke(this) % 4 != 0)
			{
				error = InstanceHolderEleven.Invoke(StringTable.GetString(16507), SelfHolder15.Invoke(this));
				return false;
			}
			if (24 > SelfHolder15.Invoke(this))
			{
				error = InstanceHolder108.Invoke(StringTable.GetString(16550), SelfHolder15.Invoke(this), 24u);
				return false;
			}
			if (1048 < SelfHolder15.Invoke(this))
			{
				error = InstanceHolder108.Invoke(StringTable.GetString(16611), SelfHolder15.Invoke(this), 1048u);
				return false;
			}
			if (!PacketValidator.IsCryptTypeValid(InstanceHolder56.Invoke(this)))
			{
				error = InstanceHolderEleven.Invoke(StringTable.GetString(16672), InstanceHolder56.Invoke(this));
				return false;
			}
			// Padding outside 4 to 19 fails without setting error, so a caller can get false while
			// error stays unchanged.
			if (ChannelState.Invoke(this) < 4u || ChannelState.Invoke(this) > 19u)
			{
				return false;
			}
			return true;
		}

		public bool ValidateWithCryptType(ref string error)
		{
			if (this.Validate(ref error))
			{
				// The packet-type check adds no message either; a false here leaves error as
				// Validate left it.
				return PacketValidator.IsTcpPacketTypeSupported(InstanceHolder63.Invoke(this));
			}
			return false;
		}

		public override string ToString()
		{
			return InstanceHolder108.Invoke(StringTable.GetString(16759), InstanceHolder63.Invoke(this), SelfHolder15.Invoke(this));
		}

		private TCPIR_PKT_TYPE_T packetType;

		private WELLEVIO_CRYPT_TYPES_T cryptType;

		private INTEGRITI_SOFTWARE_MODEL_T softwareModel;

		private ushort packetSize;

		private ushort paddingByteCount;
	}
}
