/*
 * Wraps one WELLEVIO_CONTROL_RFINFO_T record as a protocol message. It is either created for a
 * channel through MessageFormatter or rebuilt from a received Frame, whose header and payload are
 * joined into one buffer and decoded into the rfInfo struct. Module, State and IsActive all read
 * and write that one struct. ToPayload turns the struct back into bytes without the header
 * portion, and Description and ToString show the module as an entity key.
 */
using System.Text;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;

namespace IXLAVO.Integriti.WELLEVIO
{
    public sealed class ControlRfInfoPacket : ProtocolMessage
    {
        public ControlRfInfoPacket(IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_CHANNEL_TYPES_T channelType)
        {
            MessageFormatter.Invoke(this, channelType);
        }

        internal ControlRfInfoPacket(Frame frame)
        {
            bool valid = LoadFrom(frame);
        }
        public override IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T Command
        {
            get
            {
                return IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_COMMAND_T.IR_IP_COMMAND_CONTROL_RFINFO;
            }
        }
        /// <summary>
        /// The first SubPacket.HeaderSize bytes of this struct's byte form line up with the
        /// sub-packet header. LoadFrom relies on this when it prepends the header, and ToPayload
        /// relies on it when it strips the header back off.
        /// </summary>
        private IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_CONTROL_RFINFO_T rfInfo;
        public MODULE_T Module
        {
            get
            {
                return rfInfo.m_module;
            }
            set
            {
                rfInfo.m_module = value;
            }
        }
        public byte State
        {
            get
            {
                return rfInfo.m_state;
            }
            set
            {
                rfInfo.m_state = value;
            }
        }
        /// <summary>
        /// Any nonzero State reads as true, but setting true always writes 1. A State of 2
        /// therefore reads as active, and assigning IsActive = true then changes it to 1.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return (State != 0);
            }
            set
            {
                State = (value ? (byte)1 : (byte)0);
            }
        }
        /// <summary>
        /// Rebuilds the byte image the struct expects: the header is written at the start of a
        /// buffer sized for header plus payload, which advances offset. The payload is then handed
        /// to InstanceHolder072 for placement at that offset. The struct is decoded from position
        /// 0, and the result is whatever Validate returns.
        /// </summary>
        private bool LoadFrom(Frame frame)
        {
            byte[] buffer = new byte[SubPacket.HeaderSize + frame.Payload.Length];
            int offset = 0;
            frame.Header.WriteTo(buffer, ref offset);
            InstanceHolder072.Invoke(frame.Payload, 0, buffer, offset, frame.Payload.Length);
            rfInfo = IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase.FromBytes<IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_CONTROL_RFINFO_T>(buffer, 0);
            return Validate();
        }
        public override bool Validate()
        {
            return base.Validate();
        }
        /// <summary>
        /// Serializes the whole struct and keeps only the bytes after SubPacket.HeaderSize. For
        /// example, a 20-byte image with an 8-byte header size would yield a 12-byte body. This
        /// mirrors LoadFrom, so the header travels in the Frame and not in the payload.
        /// </summary>
        public override byte[] ToPayload()
        {
            byte[] bytes, body;
            bytes = IXLAVO.Integriti.IntegritiPlatformDefinitions.CommonCodebase.ToBytes<IXLAVO.Integriti.IntegritiPlatformDefinitions.WELLEVIO_CONTROL_RFINFO_T>(rfInfo);
            body = new byte[bytes.Length - SubPacket.HeaderSize];
            InstanceHolder072.Invoke(bytes, SubPacket.HeaderSize, body, 0, body.Length);
            return body;
        }
        /// <summary>
        /// The format gets four arguments in order: the PanelVersion2 text, the module's entity
        /// key, the raw State number, and one of two string-table words chosen by IsActive.
        /// </summary>
        public override string Description
        {
            get
            {
                IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_T entity;
                entity = new IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_T();
                EventCounter.Invoke(ref entity, Module);
                string format = StringTable.GetString(1811);
                object[] args = new object[] { PanelVersion2.Invoke(this), new EntityKey(entity), State, ((IsActive) ? StringTable.GetString(1925) : StringTable.GetString(1914)) };
                return SelfHolder50.Invoke(format, args);
            }
        }
        public override string ToString()
        {
            IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_T entity;
            entity = new IXLAVO.Integriti.IntegritiPlatformDefinitions.ENTITY_T();
            EventCounter.Invoke(ref entity, Module);
            return InstanceHolder108.Invoke(StringTable.GetString(1930), PanelVersion2.Invoke(this), new EntityKey(entity));
        }
    }
}
