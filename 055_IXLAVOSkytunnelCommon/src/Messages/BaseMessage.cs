using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using IXLAVO.Integriti.IntegritiPlatformDefinitions;
using Newtonsoft.Json;

namespace IXLAVO.Skytunnel.Common.Messages
{
    /// <summary>
    /// A Skytunnel message: JSON text sent in a SKY_MESSAGE packet after a 4-byte header (message type, text length).
    /// </summary>
    public abstract class BaseMessage
    {
        private static Dictionary<SKY_MESSAGE_TYPE, Type> s_types;

        public abstract SKY_MESSAGE_TYPE PacketType();

        public SkytunnelPacket ToPacket()
        {
            return ToPacket(true);
        }

        /// <summary>
        /// The packet sent before encryption is set up.
        /// </summary>
        public virtual SkytunnelPacket ToUnencryptedPacket()
        {
            return ToPacket(false);
        }

        private SkytunnelPacket ToPacket(bool encrypted)
        {
            byte[] json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(this));
            byte[] data = new byte[4 + json.Length];
            BitConverter.GetBytes((ushort)PacketType()).CopyTo(data, 0);
            BitConverter.GetBytes((ushort)json.Length).CopyTo(data, 2);
            json.CopyTo(data, 4);
            return new SkytunnelPacket(SKY_PACKET_PAYLOAD_T.SKY_MESSAGE, data, encrypted);
        }

        /// <summary>
        /// Reads the JSON as the message class whose PacketType() is the given type (MsgType itself when that is concrete).
        /// </summary>
        public static MsgType FromJson<MsgType>(string json, ushort messageType) where MsgType : BaseMessage
        {
            Type type = typeof(MsgType);
            if (type.IsAbstract && !Types().TryGetValue((SKY_MESSAGE_TYPE)messageType, out type))
                throw new ArgumentException("Unknown message type " + messageType);
            return (MsgType)JsonConvert.DeserializeObject(json, type);
        }

        private static Dictionary<SKY_MESSAGE_TYPE, Type> Types()
        {
            if (s_types == null)
            {
                var types = new Dictionary<SKY_MESSAGE_TYPE, Type>();
                foreach (Type t in typeof(BaseMessage).Assembly.GetTypes().Where(t => typeof(BaseMessage).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null))
                {
                    types[((BaseMessage)Activator.CreateInstance(t)).PacketType()] = t;
                }
                s_types = types;
            }
            return s_types;
        }
    }
}
