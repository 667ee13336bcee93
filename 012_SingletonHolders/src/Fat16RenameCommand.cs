/*
 * Wraps a FAT16 rename request that carries a source and a destination path in one command struct.
 * It is built from a channel, with its function set to RENAME, or parsed from received bytes and
 * validated. Its own path checks run before the base validation, and ToPayload sends the struct
 * without its sub-packet header.
 */
using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
	public sealed class Fat16RenameCommand : Fat16Command
	{
		private WELLEVIO_FAT16_RENAME_CMD_T command;

		internal Fat16RenameCommand(byte[] data)
		{
			bool flag = Deserialize(data);
		}

		public Fat16RenameCommand(WELLEVIO_CHANNEL_TYPES_T channel)
			: base(channel)
		{
			// Read the header first and restore it after the reset, so that zeroing the struct
			// keeps whatever header it already held.
			WELLEVIO_FAT16_HDR_T hdr = ControllerHeader;
			command = default(WELLEVIO_FAT16_RENAME_CMD_T);
			ControllerHeader = hdr;
			function = WELLEVIO_FAT16_FUNCTION_T.RENAME;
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

		public string SourcePath
		{
			get
			{
				return command.GetSourcePath();
			}
			set
			{
				command.SetSourcePath(Fat16Command.Identity(value));
			}
		}

		public string DestinationPath
		{
			get
			{
				return command.GetDestinationPath();
			}
			set
			{
				command.SetDestinationPath(Fat16Command.Identity(value));
			}
		}

		public override bool Validate()
		{
			// Path checks apply only while return_status is NO_ERROR. They run in order: empty
			// source, then empty destination, then equal paths, and the first failure sets
			// InconsistencyError and returns false before the base check runs.
			if (return_status == WELLEVIO_FAT16_STATUS_T.NO_ERROR)
			{
				if (SourcePath == "")
				{
					InconsistencyError = string.Format(StringTable.GetString(13590));
					return false;
				}
				if (DestinationPath == "")
				{
					InconsistencyError = string.Format(StringTable.GetString(13635));
					return false;
				}
				// The comparison is exact string equality, so two spellings of the same file are
				// not caught.
				if (DestinationPath == SourcePath)
				{
					InconsistencyError = string.Format(StringTable.GetString(13688));
					return false;
				}
			}
			return base.Validate();
		}

		private bool Deserialize(byte[] data)
		{
			command = CommonCodebase.FromBytes<WELLEVIO_FAT16_RENAME_CMD_T>(data, 0);
			return Validate();
		}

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
				return base.Description + string.Format(StringTable.GetString(13749), SourcePath, DestinationPath);
			}
		}
	}
}
