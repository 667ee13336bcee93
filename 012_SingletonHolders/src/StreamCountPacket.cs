/*
 * Wraps one WELLEVIO_STREAM_COUNT_T record, which carries a timestamp and a counted array of count
 * entries. Like the other packets, it is created for a channel through MessageFormatter or decoded
 * from a Frame by joining header and payload into one buffer. GetCountEntries copies out the
 * entries the record declares, and Description turns each entry with a nonzero SelfHolder138
 * result into a line of text. ToPayload serializes the struct and drops the header-sized prefix,
 * matching how LoadFrom rebuilt it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
    public sealed class StreamCountPacket : ProtocolMessage
    {
        public StreamCountPacket(IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_CHANNEL_TYPES_T channelType)
        {
            MessageFormatter.Invoke(this, channelType);
        }

        internal StreamCountPacket(Frame frame)
        {
            bool valid = LoadFrom(frame);
        }

        /// <summary>
        /// The timestamp lives inside the struct as m_tstamp and is converted on each get and set
        /// through PacketCodec. The setter ignores the result of WriteTimestampStruct.
        /// </summary>
        public DateTimeOffset Timestamp
        {
            get
            {
                return PacketCodec.ReadTimestamp(streamCount.m_tstamp);
            }
            set
            {
                bool written = PacketCodec.WriteTimestampStruct(value, ref streamCount.m_tstamp);
            }
        }
        public override IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T Command
        {
            get
            {
                return IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.IR_IP_COMMAND_CONTROL_STREAM_COUNT;
            }
        }
        /// <summary>
        /// This is the decoded record, whose first SubPacket.HeaderSize bytes correspond to the
        /// sub-packet header. It is filled by LoadFrom and read by the timestamp, entry and payload
        /// members.
        /// </summary>
        private IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_STREAM_COUNT_T streamCount;
        /// <summary>
        /// The header is written first so offset moves past it, and the payload is then placed
        /// after it through InstanceHolder072. FromBytes decodes the combined buffer from position
        /// 0.
        /// </summary>
        private bool LoadFrom(Frame frame)
        {
            byte[] buffer = new byte[SubPacket.HeaderSize + frame.Payload.Length];
            int offset = 0;
            frame.Header.WriteTo(buffer, ref offset);
            InstanceHolder072.Invoke(frame.Payload, 0, buffer, offset, frame.Payload.Length);
            streamCount = IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase.FromBytes<IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_STREAM_COUNT_T>(buffer, 0);
            return Validate();
        }
        public List<IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COUNT_ENTRY_T> GetCountEntries()
        {
            List<IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COUNT_ENTRY_T> entries = new List<IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COUNT_ENTRY_T>();
            // The loop stops at whichever limit comes first: the declared m_number or the real
            // array length, and a null array yields nothing. For example, m_number 5 with a
            // 3-element array gives 3 entries, and m_number 0 gives an empty list.
            for
            (
                int index = 0;
                index < streamCount.m_number && streamCount.m_item != null && index < streamCount.m_item.Length;
                index++
            )
            {
                IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COUNT_ENTRY_T entry = streamCount.m_item[index];
                entries.Add(entry);
            }
            return entries;
        }
        /// <summary>
        /// The struct bytes are copied from offset SubPacket.HeaderSize onward, so the returned
        /// body excludes the header that Frame carries separately.
        /// </summary>
        public override byte[] ToPayload()
        {
            byte[] bytes, body;
            bytes = IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase.ToBytes<IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_STREAM_COUNT_T>(streamCount);
            body = new byte[bytes.Length - SubPacket.HeaderSize];
            InstanceHolder072.Invoke(bytes, SubPacket.HeaderSize, body, 0, body.Length);
            return body;
        }
        /// <summary>
        /// The text starts from the PanelVersion2 string and adds one formatted segment per entry.
        /// Each segment shows the entity key and the InputMapper value, with no separator other
        /// than what the format itself holds.
        /// </summary>
        public override string Description
        {
            get
            {
                string text = PanelVersion2.Invoke(this);
                foreach
                (
                    IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COUNT_ENTRY_T entry in GetCountEntries()
                )
                {
                    IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COUNT_ENTRY_T current = entry;
                    IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_T entity = current.m_entity;
                    // Entries whose entity gives 0 from SelfHolder138 are skipped, so an empty
                    // list or all-zero results leave only the version text.
                    if (SelfHolder138.Invoke(ref entity) != 0)
                    {
                        text += InstanceHolder108.Invoke(StringTable.GetString(1953), new EntityKey(current.m_entity), InputMapper.Invoke(ref current));
                    }
                }
                return text;
            }
        }
    }
}
