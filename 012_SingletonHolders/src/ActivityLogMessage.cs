/*
 * Wraps an activity-log stream record (`WELLEVIO_STREAM_ALOG_T`) as a protocol message with
 * command `STREAM_ALOG`. A received `Frame` is rebuilt into one byte image and parsed into the
 * struct. `ToPayload` reverses this by dropping the header bytes. Entries are read by index from
 * the struct, and `Description` turns the non-empty ones into text.
 */
using System;
using System.Collections.Generic;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Util;
using IXLAVO.Integriti.WELLEVIO;
using System.Collections.Concurrent;

namespace IXLAVO.Integriti.WELLEVIO
{
	public sealed class ActivityLogMessage : ProtocolMessage
	{
		private WELLEVIO_STREAM_ALOG_T stream;

		public ActivityLogMessage(WELLEVIO_CHANNEL_TYPES_T channel) : base(channel)
		{
		}

		internal ActivityLogMessage(Frame frame)
		{
			this.Load(frame);
		}

		public DateTimeOffset Timestamp
		{
			get
			{
				return PacketCodec.ReadTimestamp(this.stream.m_tstamp);
			}
			set
			{
				PacketCodec.WriteTimestampStruct(value, ref this.stream.m_tstamp);
			}
		}

		public override WELLEVIO_COMMAND_T Command
		{
			get
			{
				return WELLEVIO_COMMAND_T.STREAM_ALOG;
			}
		}

		/// <summary>
		/// The struct's layout begins with the sub-packet header, so the header is written first
		/// and the payload copied after it. For example, with a header size of 8 and a 20-byte
		/// payload, the header fills bytes 0–7 and the payload bytes 8–27. The struct is then read
		/// from offset 0.
		/// </summary>
		private bool Load(Frame frame)
		{
			byte[] array = new byte[SubPacket.HeaderSize + frame.Payload.Length];
			int num = 0;
			frame.Header.WriteTo(array, ref num);
			Array.Copy(frame.Payload, 0, array, num, frame.Payload.Length);
			this.stream = CommonCodebase.FromBytes<WELLEVIO_STREAM_ALOG_T>(array, 0);
			return this.Validate();
		}

		public List<WELLEVIO_ALOG_ENTRY_T> GetEntries()
		{
			List<WELLEVIO_ALOG_ENTRY_T> result = new List<WELLEVIO_ALOG_ENTRY_T>();
			// `m_number` sets how many entries are read, so a count of zero gives an empty list.
			// Each entry is fetched by index through `InstanceHolder080` from `m_item`.
			for (int i = 0; i < this.stream.m_number; i++)
			{
				WELLEVIO_ALOG_ENTRY_T entry = InstanceHolder080.Invoke(ref this.stream.m_item, i);
				result.Add(entry);
			}
			return result;
		}

		public override byte[] ToPayload()
		{
			byte[] array = CommonCodebase.ToBytes<WELLEVIO_STREAM_ALOG_T>(this.stream);
			// This is the inverse of `Load`: the whole struct is serialized and the leading
			// `SubPacket.HeaderSize` bytes are cut off, leaving only the payload.
			byte[] array2 = new byte[array.Length - SubPacket.HeaderSize];
			Array.Copy(array, SubPacket.HeaderSize, array2, 0, array2.Length);
			return array2;
		}

		public override string Description
		{
			get
			{
				string text = base.ToString();
				foreach (WELLEVIO_ALOG_ENTRY_T item in this.GetEntries())
				{
					WELLEVIO_ALOG_ENTRY_T entry = item;
					ENTITY_T entity = entry.m_entity;
					// Only entries whose entity, checked through `SelfHolder138`, is not `NONE`
					// add a line to the text that `base.ToString()` starts.
					if (SelfHolder138.Invoke(ref entity) != ENTITY_ENUM_T.NONE)
					{
						text += string.Format(StringTable.GetString(1953), new EntityKey(entry.m_entity), InstanceHolder69.Invoke(ref entry));
					}
				}
				return text;
			}
		}
	}
}
