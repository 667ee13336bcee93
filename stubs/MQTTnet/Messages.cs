// Stand-in for the MQTTnet library (v4 API): application messages, their builder, topic filter matching
// and the protocol enums, only the members that Security calls.
using System;
using MQTTnet.Protocol;

namespace MQTTnet
{
    public class MqttApplicationMessage
    {
        public string Topic { get; set; }
        public ArraySegment<byte> PayloadSegment { get; set; } = new ArraySegment<byte>(new byte[0]);
        public MqttQualityOfServiceLevel QualityOfServiceLevel { get; set; }
        public bool Retain { get; set; }
        public string ResponseTopic { get; set; }
        public string ContentType { get; set; }
        public MqttPayloadFormatIndicator PayloadFormatIndicator { get; set; }
    }

    public class MqttApplicationMessageBuilder
    {
        private readonly MqttApplicationMessage _message = new MqttApplicationMessage();

        public MqttApplicationMessageBuilder WithTopic(string topic) { _message.Topic = topic; return this; }
        public MqttApplicationMessageBuilder WithPayload(ArraySegment<byte> payload) { _message.PayloadSegment = payload; return this; }
        public MqttApplicationMessageBuilder WithPayload(byte[] payload) => WithPayload(new ArraySegment<byte>(payload ?? new byte[0]));
        public MqttApplicationMessageBuilder WithRetainFlag(bool retain = true) { _message.Retain = retain; return this; }
        public MqttApplicationMessageBuilder WithResponseTopic(string topic) { _message.ResponseTopic = topic; return this; }
        public MqttApplicationMessageBuilder WithContentType(string contentType) { _message.ContentType = contentType; return this; }

        public MqttApplicationMessage Build()
        {
            if (string.IsNullOrEmpty(_message.Topic)) throw new InvalidOperationException("Topic is not set.");
            return _message;
        }
    }

    public enum MqttTopicFilterCompareResult
    {
        NoMatch,
        IsMatch,
        FilterInvalid
    }

    public static class MqttTopicFilterComparer
    {
        /// <summary>Matches a topic against a filter with the MQTT wildcards '+' (one level) and '#' (the rest).</summary>
        public static MqttTopicFilterCompareResult Compare(string topic, string filter)
        {
            if (string.IsNullOrEmpty(topic) || string.IsNullOrEmpty(filter)) return MqttTopicFilterCompareResult.FilterInvalid;
            var topicLevels = topic.Split('/');
            var filterLevels = filter.Split('/');
            for (int i = 0; i < filterLevels.Length; i++)
            {
                var level = filterLevels[i];
                if (level == "#")
                    return i == filterLevels.Length - 1 ? MqttTopicFilterCompareResult.IsMatch : MqttTopicFilterCompareResult.FilterInvalid;
                if (i >= topicLevels.Length) return MqttTopicFilterCompareResult.NoMatch;
                if (level != "+" && level != topicLevels[i]) return MqttTopicFilterCompareResult.NoMatch;
            }
            return topicLevels.Length == filterLevels.Length ? MqttTopicFilterCompareResult.IsMatch : MqttTopicFilterCompareResult.NoMatch;
        }
    }

    public class MqttFactory
    {
        public Client.IMqttClient CreateMqttClient() => new Client.MqttClient();
        public Client.MqttClientOptionsBuilder CreateClientOptionsBuilder() => new Client.MqttClientOptionsBuilder();
        public Client.MqttClientSubscribeOptionsBuilder CreateSubscribeOptionsBuilder() => new Client.MqttClientSubscribeOptionsBuilder();
        public Client.MqttClientUnsubscribeOptionsBuilder CreateUnsubscribeOptionsBuilder() => new Client.MqttClientUnsubscribeOptionsBuilder();
        public MqttApplicationMessageBuilder CreateApplicationMessageBuilder() => new MqttApplicationMessageBuilder();
    }
}

namespace MQTTnet.Protocol
{
    public enum MqttQualityOfServiceLevel
    {
        AtMostOnce = 0,
        AtLeastOnce = 1,
        ExactlyOnce = 2
    }

    public enum MqttPayloadFormatIndicator
    {
        Unspecified = 0,
        CharacterData = 1
    }
}
