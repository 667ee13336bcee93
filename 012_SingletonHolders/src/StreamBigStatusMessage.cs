/*
 * Carries a stream status report whose body is one of several record arrays, chosen by a type tag.
 * A frame is decoded by placing its header in front of the payload and reading the whole struct,
 * and ToPayload serialises it and cuts the header off. Timestamp and SimItems read from the
 * decoded Status. Description builds a text report whose middle section depends on Status.m_type:
 * lift entries are formatted here, and SIM and door sections go to AppendSimStatus and
 * AppendDoorStatus.
 */
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace IXLAVO.Integriti.WELLEVIO
{
    public sealed partial class StreamBigStatusMessage : ProtocolMessage
    {
        /// <summary>
        /// Public and mutable: whatever is changed here is exactly what ToPayload serialises.
        /// </summary>
        public WELLEVIO_STREAM_BIG_STATUS_T Status;
        public StreamBigStatusMessage(WELLEVIO_CHANNEL_TYPES_T c)
            : base(c)
        {
        }
        internal StreamBigStatusMessage(Frame c)
            : base(c)
        {
            Parse(c);
        }
        public override WELLEVIO_COMMAND_T Command
        {
            get
            {
                return WELLEVIO_COMMAND_T.STREAM_BIG_STATUS;
            }
        }
        public DateTimeOffset Timestamp
        {
            get
            {
                // Converts the raw timestamp struct in the common part of the record, and the
                // setter writes the converted value back in place through the ref argument.
                return PacketCodec.ReadTimestamp(Status.m_common.m_tstamp);
            }
            set
            {
                PacketCodec.WriteTimestampStruct(value, ref Status.m_common.m_tstamp);
            }
        }
        public IEnumerable<SimStatusItem> SimItems
        {
            get
            {
                // Returns null rather than an empty sequence for any other report type, so callers
                // must check before enumerating.
                if (Status.m_type != REPORT_STATE_TYPES_T.SEC_BIG_SIM_STATUS)
                {
                    return null;
                }
                // Select is lazy, so every enumeration builds fresh SimStatusItem objects from the
                // array.
                return Status.m_array.m_sim_array.Select((WELLEVIO_SIM_BIG_STATUS_T c) => new SimStatusItem(c));
            }
        }
        private bool Parse(Frame c)
        {
            byte[] array;
            array = new byte[SubPacket.HeaderSize + c.Payload.Length];
            int num;
            num = 0;
            // WriteTo moves num to the end of the header so the payload lands directly behind it.
            c.Header.WriteTo(array, ref num);
            Array.Copy(c.Payload, 0, array, num, c.Payload.Length);
            Status = CommonCodebase.FromBytes<WELLEVIO_STREAM_BIG_STATUS_T>(array, 0);
            return Validate();
        }
        public override bool Validate()
        {
            return base.Validate();
        }
        /// <summary>
        /// Serialises the whole struct and strips the leading SubPacket.HeaderSize header bytes to leave
        /// only the payload.
        /// </summary>
        public override byte[] ToPayload()
        {
            byte[] array;
            byte[] array2;
            array = CommonCodebase.ToBytes<WELLEVIO_STREAM_BIG_STATUS_T>(Status);
            array2 = new byte[array.Length - SubPacket.HeaderSize];
            Array.Copy(array, SubPacket.HeaderSize, array2, 0, array2.Length);
            return array2;
        }
        public override string ToString()
        {
            return base.ToString();
        }
        public override string Description
        {
            get
            {
                StringBuilder stringBuilder;
                stringBuilder = new StringBuilder();
                stringBuilder.Append(ToString());
                stringBuilder.Append(string.Format(StringTable.GetString(9681), Timestamp));
                switch (Status.m_type)
                {
                    case REPORT_STATE_TYPES_T.SEC_BIG_SIM_STATUS:
                        AppendSimStatus(stringBuilder);
                        break;
                    case REPORT_STATE_TYPES_T.SEC_BIG_DOOR_STATUS:
                        AppendDoorStatus(stringBuilder);
                        break;
                    case REPORT_STATE_TYPES_T.SEC_BIG_LIFT_STATUS:
                        AppendLiftStatus(stringBuilder);
                        break;
                    // Any report type without its own case is printed only by its enum name.
                    default:
                        stringBuilder.AppendFormat(StringTable.GetString(9704), Status.m_type.ToString());
                        break;
                }
                return stringBuilder.ToString();
            }
        }
        private void AppendLiftStatus(StringBuilder c)
        {
            // Each lift entry adds a line with its number and entity description, followed by its
            // changed and free floor lists.
            foreach (WELLEVIO_LIFT_BIG_STATUS_T item in Status.m_array.m_lift_array)
            {
                c.AppendFormat(StringTable.GetString(9759), item.m_entity.m_lift.m_num, CommonCodebase.GetSafeEnittyDescription(item.m_entity).ToString());
                c.Append(StringTable.GetString(9792) + FormatFloors(item.m_changed_floors));
                c.Append(StringTable.GetString(9835) + FormatFloors(item.m_free_floors));
            }
        }
    }
}
