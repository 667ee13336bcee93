/*
 * Carries the topic, payload and message flags for a publish. The constructors reject a null topic
 * and a missing payload buffer. The string overload encodes the text as UTF-8 and marks the
 * payload as character data.
 */
using System;
using System.Text;
using MQTTnet;
using MQTTnet.Protocol;

namespace IXLAVO.Integration.Common.Mqtt
{
    public class MqttPublishOptions
    {
        public MqttPublishOptions(string topic, ArraySegment<byte> payload)
        {
            // A default ArraySegment has a null Array and is rejected here.
            if (payload.Array == null) throw new ArgumentException($"Invalid payload", nameof(payload));

            Topic = topic ?? throw new ArgumentNullException(nameof(topic));
            Payload = payload;
        }

        /// <summary>
        /// A null array throws ArgumentNullException in the ArraySegment constructor, before the
        /// check above.
        /// </summary>
        public MqttPublishOptions(string topic, byte[] payload) : this(topic, new ArraySegment<byte>(payload))
        {

        }

        /// <summary>
        /// A null string throws before encoding. The text "hi" becomes a 2-byte payload.
        /// </summary>
        public MqttPublishOptions(string topic, string payload) : this(topic, Encoding.UTF8.GetBytes(payload ?? throw new ArgumentNullException(nameof(payload))))
        {
            PayloadFormatIndicator = MqttPayloadFormatIndicator.CharacterData;
        }

        /// <summary>
        /// The setters are not validated, so the checks made at construction can be undone later.
        /// </summary>
        public string Topic { get; set; }
        public ArraySegment<byte> Payload { get; set; }
        public MqttPayloadFormatIndicator PayloadFormatIndicator { get; set; }
        public string ResponseTopic { get; set; }
        public string ContentType { get; set; }
        public bool Retain { get; set; }
    }
}
