/*
 * ConnectionRequest wraps a single WELLEVIO_CONN_REQ_T struct and exposes its fields as read/write
 * properties. An outgoing request is built with the channel constructor, which zeroes the struct
 * and then sets heartbeat defaults. An incoming request is rebuilt from a Frame by putting the
 * frame's header back in front of its payload and decoding the whole struct. ToPayload does the
 * reverse and drops the header bytes, and Description renders every field as text for logging.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using IXLAVO.Integriti.Common;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using IXLAVO.Integriti.ServerCommon;
using IXLAVO.Util;

namespace IXLAVO.Integriti.WELLEVIO
{
    public sealed class ConnectionRequest : ProtocolMessage
    {
        /// <summary>
        /// Kept as a field, not a property, so that nested writes such as Request.m_icrf.tcp =
        /// value change the stored struct; C# rejects that assignment on a struct returned by a
        /// property.
        /// </summary>
        public WELLEVIO_CONN_REQ_T Request;

        // ===============================================
        // Public API
        // ===============================================

        public ConnectionRequest(WELLEVIO_CHANNEL_TYPES_T channel) : base(channel)
        {
            // Zeroes every field, so flags start false and ports and addresses start at 0; the
            // heartbeat assignments below must come after this or they would be wiped.
            this.Request = default(WELLEVIO_CONN_REQ_T);
            // 90000 ms is a 90 second Insight heartbeat; the panel default below is 30 seconds.
            InsightHeartbeatPeriodMs = 90000;
            PanelHeartbeatPeriodMs = 30000;
        }

        /// <summary>
        /// Does not call the channel constructor; every field of Request comes from the frame
        /// bytes.
        /// </summary>
        internal ConnectionRequest(Frame frame)
        {
            Parse(frame);
        }

        public uint Signature
        {
            get
            {
                return Request.m_signature;
            }
            set
            {
                Request.m_signature = value;
            }
        }

        public WELLEVIO_CONNECT_REASONS_T Reason
        {
            get
            {
                return Request.m_reason;
            }
            set
            {
                Request.m_reason = value;
            }
        }

        public WELLEVIO_PATH_TYPES_T Path
        {
            get
            {
                return Request.m_path;
            }
            set
            {
                Request.m_path = value;
            }
        }

        public bool IsTcp
        {
            get
            {
                return Request.m_icrf.tcp;
            }
            set
            {
                Request.m_icrf.tcp = value;
            }
        }

        public bool IsIpv6
        {
            get
            {
                return Request.m_icrf.ipv6;
            }
            set
            {
                Request.m_icrf.ipv6 = value;
            }
        }

        public bool IsPanel
        {
            get
            {
                return Request.m_icrf.panel;
            }
            set
            {
                Request.m_icrf.panel = value;
            }
        }

        public bool IsAuto
        {
            get
            {
                return Request.m_icrf.auto;
            }
            set
            {
                Request.m_icrf.auto = value;
            }
        }

        public IPEndPoint InsightServerEndPoint
        {
            get
            {
                return new IPEndPoint(new IPAddress(Request.m_insight_server_address), Request.m_insight_server_port);
            }
            set
            {
                // Reads only the first four address bytes, so only IPv4 is held; BitConverter uses
                // machine byte order, which the getter mirrors.
                Request.m_insight_server_address = BitConverter.ToUInt32(value.Address.GetAddressBytes(), 0);
                // IPEndPoint ports are at most 65535, so the ushort cast keeps the value.
                Request.m_insight_server_port = ((ushort)(value.Port));
            }
        }

        public bool HmacEnabled
        {
            get
            {
                return Request.m_flags.hmac;
            }
            set
            {
                Request.m_flags.hmac = value;
            }
        }

        public bool IsCommissioning
        {
            get
            {
                return Request.m_flags.commission;
            }
            set
            {
                Request.m_flags.commission = value;
            }
        }

        public bool IsLastAttempt
        {
            get
            {
                return Request.m_flags.last_attempt;
            }
            set
            {
                Request.m_flags.last_attempt = value;
            }
        }

        public int MaxPorts
        {
            get
            {
                // Fixed value; it does not read the struct.
                return 6;
            }
        }

        public uint GetChannelCode(WELLEVIO_CHANNEL_TYPES_T channel)
        {
            // WELLEVIO_NUM_CHANNEL_TYPES is a count, not a channel, so it is rejected along with
            // undefined values before it can be used as a port index.
            if (!Enum.IsDefined(typeof(WELLEVIO_CHANNEL_TYPES_T), channel) || channel == WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_NUM_CHANNEL_TYPES)
            {
                throw new CodingErrorException(string.Format(StringTable.GetString(4438), channel));
            }
            // Uses the channel's enum value as the port index and takes one entry; First throws if
            // GetPorts yields nothing.
            return Request.GetPorts(((int)(channel)), 1).First<uint>();
        }

        public uint InsightHeartbeatPeriodMs
        {
            get
            {
                return Request.m_insight_heartbeat_period_ms;
            }
            set
            {
                Request.m_insight_heartbeat_period_ms = value;
            }
        }

        public uint PanelHeartbeatPeriodMs
        {
            get
            {
                return Request.m_panel_heartbeat_period_ms;
            }
            set
            {
                Request.m_panel_heartbeat_period_ms = value;
            }
        }

        public string PortOverride
        {
            get
            {
                return Request.GetPortOverride();
            }
            set
            {
                Request.SetPortOverride(value);
            }
        }

        public override WELLEVIO_COMMAND_T Command
        {
            get
            {
                return WELLEVIO_COMMAND_T.WELLEVIO_CONN_REQ;
            }
        }

        /// <summary>
        /// The struct layout starts with the subpacket header, but the frame holds header and
        /// payload apart, so both are joined before decoding.
        /// </summary>
        private bool Parse(Frame frame)
        {
            // For a header of H bytes and a 40 byte payload, the buffer is H + 40 bytes.
            byte[] buffer = new byte[SubPacket.HeaderSize + frame.Payload.Length];
            int offset = 0;
            // WriteTo advances offset past the header bytes it wrote, so the payload copy starts
            // right after them.
            frame.Header.WriteTo(buffer, ref offset);
            Array.Copy(frame.Payload, 0, buffer, offset, frame.Payload.Length);
            Request = CommonCodebase.FromBytes<WELLEVIO_CONN_REQ_T>(buffer, 0);
            // The struct is assigned before validation, so Request holds the decoded bytes even
            // when Validate returns false.
            return Validate();
        }

        public override bool Validate()
        {
            // Adds no request-specific checks to the base validation.
            return base.Validate();
        }

        public override byte[] ToPayload()
        {
            byte[] b = CommonCodebase.ToBytes<WELLEVIO_CONN_REQ_T>(Request);
            // Drops the leading header bytes, since the header travels separately; a struct of N
            // bytes yields a payload of N minus HeaderSize, the inverse of Parse.
            byte[] c = new byte[b.Length - SubPacket.HeaderSize];
            Array.Copy(b, SubPacket.HeaderSize, c, 0, c.Length);
            return c;
        }

        public override string Description
        {
            get
            {
                // Every line is built from a StringTable format string, so wording and layout live
                // in that table.
                string a = string.Format(StringTable.GetString(4541), base.Description);
                a = a + string.Format(StringTable.GetString(4588), Signature);
                a = a + string.Format(StringTable.GetString(4621), Request.m_device_info.ToString());
                a = a + string.Format(StringTable.GetString(4666), Reason);
                // Each of these three flags adds its text only when set, while the four booleans
                // below are always printed as True or False.
                if (HmacEnabled)
                {
                    a = a + StringTable.GetString(4709);
                }
                if (IsCommissioning)
                {
                    a = a + StringTable.GetString(4754);
                }
                if (IsLastAttempt)
                {
                    a = a + StringTable.GetString(4791);
                }
                a = a + string.Format(StringTable.GetString(4822), Path);
                bool flag = IsAuto;
                a = a + string.Format(StringTable.GetString(4861), flag.ToString());
                flag = IsPanel;
                a = a + string.Format(StringTable.GetString(4904), flag.ToString());
                flag = IsIpv6;
                a = a + string.Format(StringTable.GetString(4929), flag.ToString());
                flag = IsTcp;
                a = a + string.Format(StringTable.GetString(4964), flag.ToString());
                // Only the address is shown; the Insight server port is left out.
                a = a + string.Format(StringTable.GetString(5019), InsightServerEndPoint.Address);
                foreach (WELLEVIO_CHANNEL_TYPES_T chtType in Enum.GetValues(typeof(WELLEVIO_CHANNEL_TYPES_T)))
                {
                    // Skips the count value, which GetChannelCode would reject with an exception.
                    if (chtType != WELLEVIO_CHANNEL_TYPES_T.WELLEVIO_NUM_CHANNEL_TYPES)
                    {
                        a = a + string.Format(StringTable.GetString(5082), GetChannelCode(chtType), chtType);
                    }
                }
                a = a + string.Format(StringTable.GetString(5171), InsightHeartbeatPeriodMs);
                a = a + string.Format(StringTable.GetString(5288), PanelHeartbeatPeriodMs);
                a = a + string.Format(StringTable.GetString(5395), PortOverride);
                return a;
            }
        }
    }
}
