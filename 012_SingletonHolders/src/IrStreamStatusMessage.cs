using System.Collections.Generic;
using System;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
    public sealed class IrStreamStatusMessage : ProtocolMessage
    {
        WELLEVIO_STREAM_STATUS_T streamStatus;

        /// <summary>
        /// Create Stream Status Object
        /// </summary>
        public IrStreamStatusMessage(WELLEVIO_CHANNEL_TYPES_T channel) : base(channel) { }

        /// <summary>
        /// Inbound constructor
        /// </summary>
        internal IrStreamStatusMessage(Frame frame)
        {
            // The validation result is discarded, so an invalid frame still produces a message
            // with whatever fields were decoded.
            bool isValid = Deserialize(frame);
        }

        public DateTimeOffset Timestamp
        {
            get { return PacketCodec.ReadTimestamp(streamStatus.m_common.m_tstamp); }
            set { bool written = PacketCodec.WriteTimestampStruct(value, ref streamStatus.m_common.m_tstamp); }
        }

        public override WELLEVIO_COMMAND_T Command
        {
            get { return WELLEVIO_COMMAND_T.WELLEVIO_STREAM_STATUS; }
        }

        /// <summary>
        /// Deserialize provided frame into local structure
        /// </summary>
        private bool Deserialize(Frame frame)
        {
            // The header is written back in front of the payload so the buffer has the full
            // structure layout that FromBytes expects; without it every field would be read
            // SubPacket.HeaderSize bytes too early.
            var buffer = new byte[SubPacket.HeaderSize + frame.Payload.Length];
            var offset = 0;
            frame.Header.WriteTo(buffer, ref offset);
            Array.Copy(frame.Payload, 0, buffer, offset, frame.Payload.Length);
            streamStatus = CommonCodebase.FromBytes<WELLEVIO_STREAM_STATUS_T>(buffer, 0);
            return Validate();
        }

        /// <summary>
        /// Retrieve entity entries
        /// </summary>
        public List<WELLEVIO_STATUS_ENTRY_T> GetStatusEntries()
        {
            List<WELLEVIO_STATUS_ENTRY_T> entries = new List<WELLEVIO_STATUS_ENTRY_T>();
            var items = streamStatus.m_item;
            int capacity = items == null ? 0 : items.Length;
            // Bounded by both the declared count and the array length, so a count larger than the
            // array, or a null array, never indexes out of range; a zero or negative count yields
            // an empty list.
            for (int i = 0; i < streamStatus.m_number && i < capacity; i++)
            {
                var entry = streamStatus.m_item[i];
                entries.Add(entry);
            }

            return entries;
        }
        
        /// <summary>
        /// Serialize contents
        /// </summary>
        public override byte[] ToPayload()
        {
            byte[] data = CommonCodebase.ToBytes<WELLEVIO_STREAM_STATUS_T>(streamStatus);
            // Strips the leading SubPacket.HeaderSize bytes, the mirror of Deserialize, so the payload
            // excludes the header the frame carries separately.
            var payload = new byte[data.Length - SubPacket.HeaderSize];
            Array.Copy(data, SubPacket.HeaderSize, payload, 0, payload.Length);
            return payload;
        }

        /// <summary>
        /// Display message
        /// </summary>
        public override string Description
        {
            get
            {
                string description = base.Description;
                description += string.Format(StringTable.GetString(10923), Timestamp);
                foreach (var entry in GetStatusEntries())
                {
                    var entity = entry.m_entity;
                    // Entries whose entity type is NA are left out of the description.
                    if (entity.EntityType != ENTITY_ENUM_T.NA)
                    {
                        description += string.Format(StringTable.GetString(1953), new EntityKey(entry.m_entity), EntityStatusDescriber.DescribeEntityStatus(entity.EntityType, entry.m_status));
                    }
                }
                return description;
            }
        }
    }
}
