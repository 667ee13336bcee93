/*
 * Holds one directory record (`WELLEVIO_DIRECTORY_T`) and exposes its six fields as properties. It
 * reads and writes the record at a given offset in a byte buffer, and checks the record's version
 * and length against values looked up by its `FileType`. `LocalSize`, `LocalVersion` and
 * `DefinedSize` are separate auto-properties kept beside the struct.
 */
using System;
using System.Runtime.InteropServices;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Util;
using IXLAVO.Integriti.WELLEVIO;
using System.Collections.Concurrent;

namespace IXLAVO.Integriti.WELLEVIO
{
	public sealed class DirectoryRecord
	{
		/// <summary>
		/// All six public field properties read and write this struct directly. `Size`,
		/// `Deserialize` and `SerializeTo` use its marshalled layout.
		/// </summary>
		private WELLEVIO_DIRECTORY_T directory;

		public DirectoryRecord()
		{
			this.directory = default(WELLEVIO_DIRECTORY_T);
		}

		public uint RecordCount
		{
			get
			{
				return this.directory.m_nrecords;
			}
			set
			{
				this.directory.m_nrecords = value;
			}
		}

		public ushort Version
		{
			get
			{
				return this.directory.m_version;
			}
			set
			{
				this.directory.m_version = value;
			}
		}

		public STRUCT_TYPE_T FileType
		{
			get
			{
				return this.directory.m_file;
			}
			set
			{
				this.directory.m_file = value;
			}
		}

		public ushort Length
		{
			get
			{
				return this.directory.m_length;
			}
			set
			{
				this.directory.m_length = value;
			}
		}

		public byte EntryType
		{
			get
			{
				return this.directory.m_type;
			}
			set
			{
				this.directory.m_type = value;
			}
		}

		public byte Dirty
		{
			get
			{
				return this.directory.m_dirty;
			}
			set
			{
				this.directory.m_dirty = value;
			}
		}

		/// <summary>
		/// Size and version of this record type as this side defines it (StructRegistry).
		/// </summary>
		public ushort LocalSize { get; set; }

		/// <summary>
		/// Like `LocalSize`, these values live outside the struct, so `SerializeTo` and
		/// `Deserialize` never carry them.
		/// </summary>
		public ushort LocalVersion { get; set; }

		public uint DefinedSize { get; set; }

		/// <summary>
		/// On success `error` stays empty. An all-zero record fails with a message. If
		/// `InstanceHolder037` gives null for `FileType`, `error` is filled with a message naming
		/// that type.
		/// </summary>
		public bool TryValidate(out string error)
		{
			error = "";
			if (this.IsEmpty())
			{
				error = string.Format(StringTable.GetString(2603), Array.Empty<object>());
				return false;
			}
			Type type = InstanceHolder037.Invoke(this.FileType);
			if (type == null)
			{
				error = string.Format(StringTable.GetString(2628), this.FileType);
			}
			return true;
		}

		public bool IsEmpty()
		{
			// True only when every serialized field is zero, which is the state the constructor's
			// `default` struct leaves.
			return this.RecordCount == 0U && this.Version == 0 && this.FileType == (STRUCT_TYPE_T)0 && this.Length == 0 && this.EntryType == 0 && this.Dirty == 0;
		}

		public bool VersionMatches()
		{
			return this.Version == InstanceHolder1082.Invoke(this.FileType);
		}

		public bool LengthMatches()
		{
			return this.Length == InstanceHolder64.Invoke(this.FileType);
		}

		public string Description
		{
			get
			{
				return string.Format(StringTable.GetString(2794), this.FileType)
					+ string.Format(StringTable.GetString(2855), this.Version)
					+ string.Format(StringTable.GetString(2884), this.Length)
					+ string.Format(StringTable.GetString(2911), this.RecordCount)
					+ string.Format(StringTable.GetString(2946), this.EntryType)
					+ string.Format(StringTable.GetString(2981), this.Dirty);
			}
		}

		public override string ToString()
		{
			return string.Format(StringTable.GetString(3020), this.FileType, this.RecordCount);
		}

		public static int Size
		{
			get
			{
				// Taken from the marshalled layout of the struct, not its managed size. It bounds
				// both buffer operations below.
				return Marshal.SizeOf(typeof(WELLEVIO_DIRECTORY_T));
			}
		}

		public void Deserialize(byte[] buffer, int offset)
		{
			// A bad offset leaves the current record unchanged without any error. For example,
			// with a 100-byte buffer, a record size of 16 and offset 90, 90 + 16 = 106 > 100, so
			// nothing is read.
			if (offset < 0 || offset + DirectoryRecord.Size > buffer.Length)
			{
				return;
			}
			this.directory = CommonCodebase.FromBytes<WELLEVIO_DIRECTORY_T>(buffer, offset);
		}

		public void SerializeTo(byte[] buffer, int offset)
		{
			if (offset < 0 || offset + DirectoryRecord.Size > buffer.Length)
			{
				return;
			}
			// The same bounds rule as `Deserialize` applies: on a bad offset the buffer is left
			// untouched.
			byte[] array = CommonCodebase.ToBytes<WELLEVIO_DIRECTORY_T>(this.directory);
			Array.Copy(array, 0, buffer, offset, array.Length);
		}
	}
}
