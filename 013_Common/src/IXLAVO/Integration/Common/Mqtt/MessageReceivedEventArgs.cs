/*
 * Wraps a received MQTT application message and exposes its payload both as the raw byte segment
 * and as decoded text.
 */
using System;
using System.Text;
using MQTTnet;
using MQTTnet.Client;

namespace IXLAVO.Integration.Common.Mqtt
{
    public class MessageReceivedEventArgs
    {
        public MessageReceivedEventArgs(MqttApplicationMessage message)
        {
            Message = message;
            Payload = message.PayloadSegment;
            // The text is decoded once, here, as UTF-8, and covers only the bytes between the
            // segment's offset and count.
            PayloadString = Encoding.UTF8.GetString(Payload.Array, Payload.Offset, Payload.Count);
        }

        public MqttApplicationMessage Message { get; }
        public ArraySegment<byte> Payload { get; }
        public string PayloadString { get; }
    }
}
