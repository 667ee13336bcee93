/*
 * Carries one chunk of a FAT16 file write: the path, total file size, offset and up to 976 data
 * bytes in a single struct. It is built from a channel, with its function set to DATA_WRITE and
 * the sizes zeroed, or parsed from bytes and validated. m_bytes_to_read_write is the shared count:
 * the Data setter sets it, Validate caps it at 976, and ToPayload and the Data getter use it to
 * trim the data area.
 */
using System;
using System.Linq;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
	public sealed class Fat16TransferCommand : Fat16Command
	{
		private WELLEVIO_FAT16_RW_CMD_T command;

		internal Fat16TransferCommand(byte[] data)
		{
			bool flag = Deserialize(data);
		}

		public Fat16TransferCommand(WELLEVIO_CHANNEL_TYPES_T channel)
			: base(channel)
		{
			WELLEVIO_FAT16_HDR_T hdr = ControllerHeader;
			command = default(WELLEVIO_FAT16_RW_CMD_T);
			ControllerHeader = hdr;
			command.m_total_file_size = 0u;
			command.m_bytes_to_read_write = 0u;
			command.m_offset = 0u;
			function = WELLEVIO_FAT16_FUNCTION_T.DATA_WRITE;
		}

		protected override WELLEVIO_FAT16_HDR_T ControllerHeader
		{
			get
			{
				return command.m_header;
			}
			set
			{
				command.m_header = value;
			}
		}

		public string Path
		{
			get
			{
				return command.GetPath();
			}
			set
			{
				command.SetPath(Fat16Command.Identity(value));
			}
		}

		public uint Offset
		{
			get
			{
				return command.m_offset;
			}
			set
			{
				command.m_offset = value;
			}
		}

		public uint TotalFileSize
		{
			get
			{
				return command.m_total_file_size;
			}
			set
			{
				command.m_total_file_size = value;
			}
		}

		public uint BytesToReadWrite
		{
			get
			{
				return command.m_bytes_to_read_write;
			}
			set
			{
				command.m_bytes_to_read_write = value;
			}
		}

		public byte[] Data
		{
			get
			{
				// Read the full 976-byte area and keep only the counted bytes. A count of 100
				// returns 100 bytes, and a count above 976 still returns at most 976.
				int num = (int)Math.Min(command.m_bytes_to_read_write, 976u);
				return command.GetData(0, 976).Take(num).ToArray();
			}
			set
			{
				// Set the count before copying the data in. A 1200-byte array records 976, and an
				// empty array records 0.
				uint num = Math.Min((uint)value.Length, 976u);
				command.m_bytes_to_read_write = num;
				command.SetData(value);
			}
		}

		public uint DataSize
		{
			get
			{
				return command.m_bytes_to_read_write;
			}
		}

		public override bool Validate()
		{
			if (command.m_bytes_to_read_write > 976)
			{
				InconsistencyError = string.Format(StringTable.GetString(13806), command.m_bytes_to_read_write, 976u);
				return false;
			}
			return base.Validate();
		}

		private bool Deserialize(byte[] data)
		{
			command = CommonCodebase.FromBytes<WELLEVIO_FAT16_RW_CMD_T>(data, 0);
			return Validate();
		}

		public override byte[] ToPayload()
		{
			byte[] array = CommonCodebase.ToBytes(command);
			// Cut the unused tail of the 976-byte area from the serialized length. For example,
			// 1100 bytes with 100 data bytes gives 1100 - 976 + 100 = 224, and the header is then
			// removed as well.
			int num = (int)(array.Length - 976L + command.m_bytes_to_read_write);
			byte[] array2 = new byte[num - SubPacket.HeaderSize];
			Array.Copy(array, SubPacket.HeaderSize, array2, 0, num - SubPacket.HeaderSize);
			return array2;
		}

		public override int GetHashCode()
		{
			return identifier.GetHashCode() + Path.GetHashCode();
		}

		public override string Description
		{
			get
			{
				string text = base.Description;
				text += string.Format(StringTable.GetString(13873), Path);
				text += string.Format(StringTable.GetString(13912), command.m_total_file_size);
				text += string.Format(StringTable.GetString(13955), Offset);
				text += string.Format(StringTable.GetString(13980), DataSize);
				if (Data != null)
				{
					text += string.Format(StringTable.GetString(14005), PacketCodec.ToSpacedHex(Data));
				}
				return text;
			}
		}
	}
}
