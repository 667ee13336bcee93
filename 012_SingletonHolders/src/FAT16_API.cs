/*
 * Wraps two FAT16 controller messages: a drive-status query and a file-details query. Each one is
 * built around a fixed struct that holds the controller header and a per-drive or per-file array.
 * A command is built either from received bytes, which CommonCodebase.FromBytes unpacks and
 * Validate then checks, or from a channel, which starts an empty struct and sets the function
 * code. Validate checks the array entries first and leaves the header to the base class. ToPayload
 * serialises the struct and drops its leading SubPacket header bytes. FileEntry is a separate
 * holder for one file's name, size, time and packet number.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
	#region FAT16 Objects 
	#region REQUEST Objects

	/// \brief Returns the status and size of every drive.
	public sealed class FatDrivesCommand : Fat16Command
	{
		/// <summary>
		/// Holds the header and the drive_info array; ControllerHeader reads and writes straight
		/// into this struct, so replacing the struct replaces the header too.
		/// </summary>
		WELLEVIO_FAT16_DRIVES_CMD_T m_data;
		public FatDrivesCommand(byte[] data)
		{
			// Unpacks from offset 0 and validates; a constructor cannot return the Validate
			// result, so a failed check shows only through InconsistencyError.
			LoadInternal(data);
		}
		public FatDrivesCommand(WELLEVIO_CHANNEL_TYPES_T channel)
		{
			Channel = channel;
			// The header as it stands after the Channel assignment is kept aside while m_data is
			// replaced, then written back into the fresh struct, so the new command keeps it.
			WELLEVIO_FAT16_HDR_T header = ControllerHeader;
			m_data = new WELLEVIO_FAT16_DRIVES_CMD_T();
			ControllerHeader = header;
			function = WELLEVIO_FAT16_FUNCTION_T.CH_FAT16_ALL_DRIVE_STATUS_GET;
		}
		override protected WELLEVIO_FAT16_HDR_T ControllerHeader
		{
			get { return m_data.m_header; }
			set { m_data.m_header = value; }
		}
		public List<DriveDescriptor> DriveList
		{
			get
			{
				var driveList = new List<DriveDescriptor>();
				// The drive type comes from the array position: entry 2 becomes (DRIVES_T)2, so
				// the order of the array decides which drive each status belongs to.
				for (int t = 0; t < m_data.m_drive_info.Length; t++)
				{
					driveList.Add(new DriveDescriptor 
						{
							Status = m_data.m_drive_info[t].m_drive_status,
							Size = m_data.m_drive_info[t].m_drive_size,
							Type = (DRIVES_T)(byte)t
						});
				}
				return driveList;
			}
		}
		public override bool Validate()
		{
			// Any status value outside WELLEVIO_DRIVE_STATUS_T fails the whole message before the
			// header is checked by the base class.
			for (int idx = 0; idx < m_data.m_drive_info.Length; idx++)
				if (!Enum.IsDefined(typeof(WELLEVIO_DRIVE_STATUS_T), m_data.m_drive_info[idx].m_drive_status))
				{
					InconsistencyError = string.Format("Internal error: logic is incorrect at: '{0}', 'm_drive_status': '{1}', type: 'WELLEVIO_DRIVE_STATUS_T'.",
							idx, m_data.m_drive_info[idx].m_drive_status);
					return false;
				}
			return base.Validate();
		}

		private bool LoadInternal(byte[] data)
		{
			m_data = CommonCodebase.FromBytes<WELLEVIO_FAT16_DRIVES_CMD_T>(data, 0);
			return Validate();
		}
		override public byte[] ToPayload()
		{
			byte[] b = CommonCodebase.ToBytes(m_data);
			// The serialised structure begins with the SubPacket bytes. These are left out, so the
			// payload is the structure size minus SubPacket.HeaderSize.
			byte[] buffer = new byte[b.Length - SubPacket.HeaderSize];
			Array.Copy(b, SubPacket.HeaderSize, buffer, 0, buffer.Length);
			return buffer;
		}
		public override string Description
		{
			get
			{
				string description = base.Description;
				// DriveList builds a new list on every read; one line per drive entry is appended
				// after the base description.
				foreach (var drive in DriveList)
				{
					description += string.Format("\nDrive number: {0}, Status: {1}, Drive size: {2}",
							drive.Type,
							drive.Status,
							drive.Size
							);
				}
				return description;
			}
		}
	}


	/// \brief Returns the details of the files on the drive.
	public sealed class FatFilesCommand : Fat16Command
	{
		WELLEVIO_FAT16_FILES_CMD_T m_data;
		public FatFilesCommand(byte[] data)
		{
			// Same flow as the drive command: unpack from offset 0, then validate, with any
			// failure recorded in InconsistencyError.
			LoadInternal(data);
		}
		public FatFilesCommand(WELLEVIO_CHANNEL_TYPES_T channel)
		{
			Channel = channel;
			WELLEVIO_FAT16_HDR_T header = ControllerHeader;
			m_data = new WELLEVIO_FAT16_FILES_CMD_T();
			ControllerHeader = header;
			function = WELLEVIO_FAT16_FUNCTION_T.CH_FAT16_FILE_DETAILS_GET;
		}
		override protected WELLEVIO_FAT16_HDR_T ControllerHeader
		{
			get { return m_data.m_header; }
			set { m_data.m_header = value; }
		}
		public override bool Validate()
		{
			for (int f = 0; f < m_data.m_file_info.Length; ++f)
			{
				// An entry with an empty name counts as unused and must have size 0. An empty name
				// with size 512 fails, while a named entry passes this check whatever its size.
				if (m_data.m_file_info[f].m_filename == "")
				{
					if (m_data.m_file_info[f].m_size != 0)
					{
						InconsistencyError = string.Format("Internal error: logic is incorrect at structure: {0} variable name: {1} is not valid with size: {2}.",
								f, m_data.m_file_info[f].m_filename, m_data.m_file_info[f].m_size);
						return false;
					}
				}
			}
			return base.Validate();
		}
		
		private bool LoadInternal(byte[] data)
		{
			m_data = CommonCodebase.FromBytes<WELLEVIO_FAT16_FILES_CMD_T>(data, 0);
			return Validate();
		}
		override public byte[] ToPayload()
		{
			byte[] b = CommonCodebase.ToBytes(m_data);
			// Same trimming as FatDrivesCommand: the first SubPacket.HeaderSize bytes of the
			// serialised struct are dropped.
			byte[] buffer = new byte[b.Length - SubPacket.HeaderSize];
			Array.Copy(b, SubPacket.HeaderSize, buffer, 0, buffer.Length);
			return buffer;
		}
		public override string Description
		{
			get
			{
				string s = base.Description;
				// Every array entry is listed, including unused ones with an empty name and size
				// 0.
				for (int o = 0; o < m_data.m_file_info.Length; o++)
					s += string.Format("\nFilename: {0}, Size: {1}", m_data.m_file_info[o].m_filename, m_data.m_file_info[o].m_size);
				return s;
			}
		}
	}
	#endregion

	#region RESPONSE Objects
	/// \brief A single file with its name, size, modified time and packet number.
	///
	/// This is a convenience class used to populate a datasource.
	///
	public sealed class FileEntry
	{
		/// <summary>
		/// ModifiedTime and PacketNumber stay at their defaults until they are set.
		/// </summary>
		public FileEntry(string name, uint size)
		{
			Name = name;
			Size = size;
		}
		public string Name { get; set; }
		public uint Size { get; set; }
		public DateTimeOffset ModifiedTime { get; set; }
		public byte PacketNumber { get; set; }
	}
	#endregion
	#endregion FAT16 Objects
}
