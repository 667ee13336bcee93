/*
 * Wraps a reader control status record whose only exposed field is a mode. A received frame is
 * rebuilt as header plus payload and decoded into the struct, and Validate then checks the mode.
 * ToPayload reverses the decode by cutting the header off again.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using System;
using System.Text;

namespace IXLAVO.Integriti.WELLEVIO
{
    public sealed class ControlStatusMessage : ProtocolMessage
	{
		private WELLEVIO_CONTROL_STATUS_T status;
		public ControlStatusMessage(WELLEVIO_CHANNEL_TYPES_T c)
			: base(c)
		{
		}

		internal ControlStatusMessage(Frame c)
			: base(c)
		{
			Parse(c);
		}

		public WELLEVIO_STATUS_MODE_T Mode
		{
			get { return status.m_mode; }
			set { status.m_mode = value; }
		}

		public override WELLEVIO_COMMAND_T Command
		{
			get
			{
				return WELLEVIO_COMMAND_T.READER_CONTROL_STATUS;
			}
		}
		private bool Parse(Frame c)
		{
			byte[] array;
			array = new byte[SubPacket.HeaderSize + c.Payload.Length];
			int num;
			num = 0;
			// WriteTo advances num past the header, so the payload copy starts right behind it,
			// matching a struct layout that begins with the header.
			c.Header.WriteTo(array, ref num);
			Array.Copy(c.Payload, 0, array, num, c.Payload.Length);
			status = CommonCodebase.FromBytes<WELLEVIO_CONTROL_STATUS_T>(array, 0);
			return Validate();
		}
		public override bool Validate()
		{
			// Rejects any mode outside the enum's defined values before the base checks run, and
			// records the offending value in InconsistencyError.
			if (!Enum.IsDefined(typeof(WELLEVIO_STATUS_MODE_T), Mode))
			{
				InconsistencyError = (string.Format(StringTable.GetString(10800), Mode));
				return false;
			}
			return base.Validate();
		}
		/// <summary>
		/// Serialises the struct and drops the SubPacket.HeaderSize header bytes so only the payload is
		/// sent.
		/// </summary>
		public override byte[] ToPayload()
		{
			byte[] array;
			byte[] array2;
			array = CommonCodebase.ToBytes<WELLEVIO_CONTROL_STATUS_T>(status);
			array2 = new byte[array.Length - SubPacket.HeaderSize];
			Array.Copy(array, SubPacket.HeaderSize, array2, 0, array2.Length);
			return array2;
		}
		public override string ToString()
		{
			return base.ToString() + string.Format(StringTable.GetString(10853), Mode);
		}
		public override string Description
		{
			get
			{
				return base.ToString() + string.Format(StringTable.GetString(10866), Mode);
			}
		}
	}
}
