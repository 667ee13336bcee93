/*
 * Carries the session part of a WELLEVIO header and converts it to and from the 8 bytes that
 * follow the outer header. Both directions go through the full WELLEVIO_PKT_HDR_T struct. Writing
 * serialises a struct with only the session fields set and copies out its second half. Reading
 * places the input at byte 8 of a 16-byte scratch array so the struct layout lines up. WriteTo
 * advances a ref offset; ReadFrom leaves its offset alone and reports a short buffer by returning
 * false, where PacketHeader throws.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
	/// <summary>
	/// Session header, the 8 bytes that follow the outer header in the same WELLEVIO_PKT_HDR_T struct.
	/// </summary>
	public sealed class SessionHeader
	{
		public static int HeaderSize
		{
			get
			{
				return 8;
			}
		}

		public void WriteTo(byte[] buffer, ref int offset)
		{
			// With a null buffer, the bytes go into a fresh 8-byte array that is local to this
			// call, and offset restarts at 0 and ends at 8.
			if (buffer == null)
			{
				buffer = new byte[SessionHeader.HeaderSize];
				offset = 0;
			}
			if (buffer.Length - offset < SessionHeader.HeaderSize)
			{
				throw InstanceHolder12.Invoke();
			}
			// The outer-header fields stay at their defaults; only the second 8 bytes of the
			// serialised struct are copied out.
			WELLEVIO_PKT_HDR_T header = default(WELLEVIO_PKT_HDR_T);
			header.m_nonce = InstanceHolder1092.Invoke(this);
			header.m_version = InstanceHolder004.Invoke(this);
			header.m_path = InstanceHolder62.Invoke(this);
			header.m_num_subpkts = SelfHolder64.Invoke(this);
			StrikeOutput.Invoke(ref header.m_ihf, InstanceHolder115.Invoke(this));
			InstanceHolder072.Invoke(CommonCodebase.ToBytes<WELLEVIO_PKT_HDR_T>(header), PacketHeader.HeaderSize, buffer, offset, SessionHeader.HeaderSize);
			offset += SessionHeader.HeaderSize;
		}

		public bool ReadFrom(byte[] buffer, int offset)
		{
			if (buffer.Length - offset < SessionHeader.HeaderSize)
			{
				return false;
			}
			byte[] headerBytes = new byte[SessionHeader.HeaderSize + PacketHeader.HeaderSize];
			InstanceHolder072.Invoke(buffer, offset, headerBytes, PacketHeader.HeaderSize, SessionHeader.HeaderSize);
			WELLEVIO_PKT_HDR_T header = CommonCodebase.FromBytes<WELLEVIO_PKT_HDR_T>(headerBytes, 0);
			ZoneStatus.Invoke(this, header.m_nonce);
			InstanceHolderFive.Invoke(this, header.m_version);
			InstanceHolder096.Invoke(this, header.m_path);
			InstanceHolder1132.Invoke(this, header.m_num_subpkts);
			// m_ihf is passed by reference to InstanceHolderEight and the result goes to
			// InstanceHolder26, mirroring StrikeOutput and InstanceHolder115 in WriteTo.
			InstanceHolder26.Invoke(this, InstanceHolderEight.Invoke(ref header.m_ihf));
			return true;
		}

		public override string ToString()
		{
			string format = StringTable.GetString(16796);
			object sequence = InstanceHolder1092.Invoke(this);
			object subPacketCount = SelfHolder64.Invoke(this);
			string plural;
			// Any count other than 1, including 0, gets the suffix string; exactly 1 gets an empty
			// suffix.
			if (SelfHolder64.Invoke(this) != 1)
			{
				plural = StringTable.GetString(8014);
			}
			else
			{
				plural = "";
			}
			return InstanceHolderNineteen.Invoke(format, sequence, subPacketCount, plural);
		}

		public bool Validate(ref string error)
		{
			// Only WELLEVIO version 16 is accepted; the constructor sets 0, so a fresh header fails
			// until a version is set.
			if (16 != InstanceHolder004.Invoke(this))
			{
				error = InstanceHolderEleven.Invoke(StringTable.GetString(16851), InstanceHolder004.Invoke(this));
				return false;
			}
			// The path must be a defined WELLEVIO_PATH_TYPES_T value.
			if (!InstanceHolder088.Invoke(PartitionTable.Invoke(typeof(WELLEVIO_PATH_TYPES_T).TypeHandle), InstanceHolder62.Invoke(this)))
			{
				error = InstanceHolderEleven.Invoke(StringTable.GetString(16902), InstanceHolder62.Invoke(this));
				return false;
			}
			return true;
		}

		public SessionHeader()
		{
			// Passes 0, 0, WELLEVIO_NORMAL_NETWORK and 0 to the same helpers that ReadFrom feeds
			// from m_nonce, m_version, m_path and m_num_subpkts.
			ZoneStatus.Invoke(this, 0u);
			InstanceHolderFive.Invoke(this, 0);
			InstanceHolder096.Invoke(this, WELLEVIO_PATH_TYPES_T.WELLEVIO_NORMAL_NETWORK);
			InstanceHolder1132.Invoke(this, 0);
		}

		public uint SequenceNumber
		{
			get
			{
				return this.sequenceNumber;
			}
			set
			{
				this.sequenceNumber = value;
			}
		}

		public byte WellevioVersion
		{
			get
			{
				return this.wellevioVersion;
			}
			set
			{
				this.wellevioVersion = value;
			}
		}

		public WELLEVIO_PATH_TYPES_T CommunicationPath
		{
			get
			{
				return this.communicationPath;
			}
			set
			{
				this.communicationPath = value;
			}
		}

		public byte SubPacketCount
		{
			get
			{
				return this.subPacketCount;
			}
			set
			{
				this.subPacketCount = value;
			}
		}

		public bool UseNewMac
		{
			get
			{
				return this.useNewMac;
			}
			set
			{
				this.useNewMac = value;
			}
		}

		private uint sequenceNumber;

		private byte wellevioVersion;

		private WELLEVIO_PATH_TYPES_T communicationPath;

		private byte subPacketCount;

		private bool useNewMac;
	}
}
