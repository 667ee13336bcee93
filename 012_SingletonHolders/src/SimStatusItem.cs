/*
 * Exposes one SIM status record as properties over the Raw field. Scalar properties map straight
 * onto its fields, while Key and Tag are read and written through helper calls that receive Raw by
 * reference along with offset and count arguments.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
	public sealed class SimStatusItem
	{
		internal WELLEVIO_SIM_BIG_STATUS_T Raw;
		public SimStatusItem()
		{
		}

		public SimStatusItem(WELLEVIO_SIM_BIG_STATUS_T c)
		{
			Raw = c;
		}

		public uint LicenseNumber
		{
			get { return Raw.m_license_num; }
			set { Raw.m_license_num = value; }
		}

		public byte LicenseIndex
		{
			get { return Raw.m_license_index; }
			set { Raw.m_license_index = value; }
		}

		public byte SimType
		{
			get { return Raw.m_type; }
			set { Raw.m_type = value; }
		}

		public ushort TimeRemaining
		{
			get { return Raw.m_time_remaining; }
			set { Raw.m_time_remaining = value; }
		}

		public byte[] Key
		{
			get { return InstanceHolder49.Invoke(ref Raw, 0, 16); }
			set { KeyBytesWriter.Invoke(ref Raw, value); }
		}

		public byte[] Tag
		{
			get { return InstanceHolder30.Invoke(ref Raw, 0, 5); }
			set { InstanceHolder051.Invoke(ref Raw, value); }
		}
	}
}
