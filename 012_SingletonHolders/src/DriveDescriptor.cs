/*
 * Holds one drive's type, status and size as plain settable values, with no checks, so any enum
 * value or uint size is stored as given.
 */
using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
	public sealed class DriveDescriptor
	{
		private DRIVES_T type;

		private WELLEVIO_DRIVE_STATUS_T status;

		private uint size;

		public DRIVES_T Type
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
			}
		}

		public WELLEVIO_DRIVE_STATUS_T Status
		{
			get
			{
				return status;
			}
			set
			{
				status = value;
			}
		}

		public uint Size
		{
			get
			{
				return size;
			}
			set
			{
				size = value;
			}
		}
	}
}
