/*
 * Wraps a FAT16 read request for one path in a fixed-layout command struct. A command is built
 * from a channel, with its function set to DATA_READ, or from received bytes, which are parsed
 * into the struct and then validated. ToPayload turns the struct back into bytes without the
 * sub-packet header.
 */
using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
	public sealed class Fat16ReadWriteCommand : Fat16Command
	{
		private WELLEVIO_FAT16_RW_CMD_T command;

		internal Fat16ReadWriteCommand(byte[] data)
		{
			Deserialize(data);
		}

		public Fat16ReadWriteCommand(WELLEVIO_CHANNEL_TYPES_T channel)
			: base(channel)
		{
			// Save the header before zeroing the struct and write it back, so the header survives
			// the reset.
			WELLEVIO_FAT16_HDR_T hdr = ControllerHeader;
			command = default(WELLEVIO_FAT16_RW_CMD_T);
			ControllerHeader = hdr;
			function = WELLEVIO_FAT16_FUNCTION_T.DATA_READ;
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

		public override bool Validate()
		{
			return base.Validate();
		}

		private bool Deserialize(byte[] data)
		{
			command = CommonCodebase.FromBytes<WELLEVIO_FAT16_RW_CMD_T>(data, 0);
			return Validate();
		}

		/// <summary>
		/// Serialize the whole struct, then drop its first SubPacket.HeaderSize bytes. For example,
		/// a 300-byte struct with an 8-byte header gives 292 bytes.
		/// </summary>
		public override byte[] ToPayload()
		{
			byte[] array = CommonCodebase.ToBytes(command);
			byte[] array2 = new byte[array.Length - SubPacket.HeaderSize];
			Array.Copy(array, SubPacket.HeaderSize, array2, 0, array2.Length);
			return array2;
		}

		public override string Description
		{
			get
			{
				return base.Description + string.Format(StringTable.GetString(13553), Path);
			}
		}
	}
}
