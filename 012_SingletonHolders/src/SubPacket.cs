/*
 * Keeps one sub-packet header as a WELLEVIO_SUBPKT_HDR_T value and reads, writes and validates it
 * in place. The struct is the only state that is serialised; CancelID sits beside it. Unlike the
 * outer headers, its size comes from the struct type, and ReadFrom deserialises straight from the
 * caller's buffer instead of a scratch array.
 */
using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
	/// <summary>
	/// Sub-packet header wrapping an WELLEVIO_SUBPKT_HDR_T struct; every property reads or writes that
	/// struct directly.
	/// </summary>
	public sealed class SubPacket
	{
		public ushort Sequence
		{
			get
			{
				return this.header.m_sequence;
			}
			set
			{
				this.header.m_sequence = value;
			}
		}

		public ushort Size
		{
			get
			{
				return this.header.m_size;
			}
			set
			{
				this.header.m_size = value;
			}
		}

		public WELLEVIO_COMMAND_T Command
		{
			get
			{
				return this.header.m_command;
			}
			set
			{
				this.header.m_command = value;
			}
		}

		public IC_FLAGS_T Flags
		{
			get
			{
				return this.header.m_icf;
			}
			set
			{
				this.header.m_icf = value;
			}
		}

		public WELLEVIO_CHANNEL_TYPES_T Channel
		{
			get
			{
				return this.header.m_channel;
			}
			set
			{
				this.header.m_channel = value;
			}
		}

		public static int HeaderSize
		{
			get
			{
				// Worked out from the struct type on each access rather than fixed at 8 like the
				// other two headers.
				return InstanceHolder36.Invoke(PartitionTable.Invoke(typeof(WELLEVIO_SUBPKT_HDR_T).TypeHandle));
			}
		}

		/// <summary>
		/// Tag of the request this sub-packet belongs to; not sent on the wire.
		/// </summary>
		public Guid CancelID { get; set; }

		public WELLEVIO_SUBPKT_HDR_T Header
		{
			get
			{
				return this.header;
			}
		}

		public void ResetDefaults()
		{
			// Chained assignment: Size is set to 0 first, then Sequence takes that same 0.
			this.Sequence = this.Size = 0;
			this.Command = WELLEVIO_COMMAND_T.WELLEVIO_COMMAND_NONE;
			this.Flags = default(IC_FLAGS_T);
			// Validate rejects WELLEVIO_CHANNEL_DEFAULT, so a reset sub-packet fails validation
			// until a channel is set.
			this.Channel = WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_DEFAULT;
		}

		public void WriteTo(byte[] buffer, ref int offset)
		{
			byte[] headerBytes = CommonCodebase.ToBytes<WELLEVIO_SUBPKT_HDR_T>(this.header);
			// Without a buffer, the method sets offset to HeaderSize and returns before the length
			// check or any copy.
			if (buffer == null)
			{
				buffer = headerBytes;
				offset = SubPacket.HeaderSize;
				return;
			}
			if (buffer.Length - offset < SubPacket.HeaderSize)
			{
				throw InstanceHolder12.Invoke();
			}
			InstanceHolder072.Invoke(headerBytes, 0, buffer, offset, SubPacket.HeaderSize);
			offset += SubPacket.HeaderSize;
		}

		public bool ReadFrom(byte[] buffer, int offset)
		{
			if (buffer.Length - offset < SubPacket.HeaderSize)
			{
				return false;
			}
			this.header = CommonCodebase.FromBytes<WELLEVIO_SUBPKT_HDR_T>(buffer, offset);
			return true;
		}

		public override string ToString()
		{
			return InstanceHolderNineteen.Invoke(StringTable.GetString(16975), this.Sequence, this.Command, this.Channel);
		}

		public bool Validate(ref string error)
		{
			// Size must be 8 to 1016 inclusive: 1016 passes and 1017 fails.
			if (this.Size < 8 || this.Size > 1016)
			{
				error = InstanceHolderEleven.Invoke(StringTable.GetString(17078), this.Size);
				return false;
			}
			if (!InstanceHolder088.Invoke(PartitionTable.Invoke(typeof(WELLEVIO_CHANNEL_TYPES_T).TypeHandle), this.Channel) || WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_CHANNEL_DEFAULT == this.Channel)
			{
				error = InstanceHolderEleven.Invoke(StringTable.GetString(17115), this.Channel);
				return false;
			}
			return true;
		}

		public SubPacket()
		{
			this.ResetDefaults();
		}

		public SubPacket(WELLEVIO_SUBPKT_HDR_T header)
		{
			// Takes the struct as given without calling ResetDefaults, so no field is normalised.
			this.header = header;
		}

		private WELLEVIO_SUBPKT_HDR_T header;
	}
}
