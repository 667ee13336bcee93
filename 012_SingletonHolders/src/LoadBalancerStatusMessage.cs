/*
 * Represents a load-balancer connection-status message (command `LB_CS`) built on a
 * `WELLEVIO_LB_CS_T` struct. The properties read and write the struct's target server, status,
 * flags and remaining cooldown minutes. Received frames are rejoined with their header and parsed,
 * and `ToPayload` strips that header again for sending. `Description` builds readable text, adding
 * the cooldown only while in cooldown and text for each flag that is set.
 */
using System;
using System.Net;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Util;
using IXLAVO.Integriti.WELLEVIO;
using System.Collections.Concurrent;

namespace IXLAVO.Integriti.WELLEVIO
{
	public sealed class LoadBalancerStatusMessage : ProtocolMessage
	{
		private WELLEVIO_LB_CS_T status;

		public LoadBalancerStatusMessage(WELLEVIO_CHANNEL_TYPES_T channel) : base(channel)
		{
			this.status = default(WELLEVIO_LB_CS_T);
		}

		internal LoadBalancerStatusMessage(Frame frame)
		{
			bool flag = this.Load(frame);
		}

		public IPEndPoint TargetEndPoint
		{
			get
			{
				// The endpoint is rebuilt on every read from the stored address and port through
				// `SelfHolder33` and `SelfHolder7`. Changing the returned object does not change
				// the message.
				return SelfHolder7.Invoke(SelfHolder33.Invoke(this.status.m_target_server.m_target_address), this.status.m_target_server.m_target_port);
			}
			set
			{
				// The address bytes go to `SelfHolder77` starting at index 0. `IPEndPoint` keeps
				// `Port` within 0–65535, so the cast to `ushort` keeps the full value.
				byte[] bytes = value.Address.GetAddressBytes();
				this.status.m_target_server.m_target_address = SelfHolder77.Invoke(bytes, 0);
				this.status.m_target_server.m_target_port = (ushort)value.Port;
			}
		}

		public WELLEVIO_LB_CS_STATUS_T Status
		{
			get
			{
				return this.status.m_cs_status;
			}
			set
			{
				this.status.m_cs_status = value;
			}
		}

		public WELLEVIO_LB_CS_FLAGS_T Flags
		{
			get
			{
				return this.status.m_lbcsf;
			}
			set
			{
				this.status.m_lbcsf = value;
			}
		}

		public byte CooldownMinutes
		{
			get
			{
				return this.status.m_remaining_cooldown_min;
			}
			set
			{
				this.status.m_remaining_cooldown_min = value;
			}
		}

		public bool HasSecondFlag
		{
			get
			{
				return KeypadLayout.Invoke(ref this.status.m_lbcsf);
			}
		}

		public bool HasFirstFlag
		{
			get
			{
				return FlagStateHolder.Invoke(ref this.status.m_lbcsf);
			}
		}

		/// <summary>
		/// Each of these four checks compares `m_cs_status` with one enum value, so at most one of
		/// them is true at a time.
		/// </summary>
		public bool IsDisconnected
		{
			get
			{
				return this.status.m_cs_status == WELLEVIO_LB_CS_STATUS_T.DISCONNECTED;
			}
		}

		public bool IsInCooldown
		{
			get
			{
				return this.status.m_cs_status == WELLEVIO_LB_CS_STATUS_T.COOLDOWN;
			}
		}

		public bool IsRejected
		{
			get
			{
				return this.status.m_cs_status == WELLEVIO_LB_CS_STATUS_T.REJECTED;
			}
		}

		public bool IsConnected
		{
			get
			{
				return this.status.m_cs_status == WELLEVIO_LB_CS_STATUS_T.CONNECTED;
			}
		}

		public override WELLEVIO_COMMAND_T Command
		{
			get
			{
				return WELLEVIO_COMMAND_T.LB_CS;
			}
		}

		private bool Load(Frame frame)
		{
			// The struct layout starts with the sub-packet header, so the header is written at
			// offset 0 and the payload copied just after it before parsing the whole image.
			byte[] array = new byte[SubPacket.HeaderSize + frame.Payload.Length];
			int num = 0;
			frame.Header.WriteTo(array, ref num);
			Array.Copy(frame.Payload, 0, array, num, frame.Payload.Length);
			this.status = CommonCodebase.FromBytes<WELLEVIO_LB_CS_T>(array, 0);
			return this.Validate();
		}

		public override byte[] ToPayload()
		{
			byte[] array = CommonCodebase.ToBytes<WELLEVIO_LB_CS_T>(this.status);
			// This mirrors `Load`: the first `SubPacket.HeaderSize` bytes of the serialized struct
			// are the header and are not part of the payload.
			byte[] array2 = new byte[array.Length - SubPacket.HeaderSize];
			Array.Copy(array, SubPacket.HeaderSize, array2, 0, array2.Length);
			return array2;
		}

		public override bool Validate()
		{
			return base.Validate();
		}

		public override string Description
		{
			get
			{
				string text = string.Format(StringTable.GetString(3113), base.ToString());
				text += string.Format(StringTable.GetString(3164), this.TargetEndPoint.ToString());
				text += string.Format(StringTable.GetString(3227), this.Status.ToString());
				// The remaining minutes are shown only when the status is `COOLDOWN`. In other
				// states the field may still hold a value, but it is not printed.
				if (this.IsInCooldown)
				{
					text += string.Format(StringTable.GetString(3276), this.CooldownMinutes);
				}
				if (this.HasFirstFlag)
				{
					text += StringTable.GetString(3325);
				}
				if (this.HasSecondFlag)
				{
					text += StringTable.GetString(3360);
				}
				return text;
			}
		}
	}
}
