using System;
using MQTTnet.Client;

namespace IXLAVO.Integration.Common.Mqtt
{
    /// <summary>
    /// One topic filter on a broker connection and the handler its messages go to.
    /// </summary>
    internal class MqttSubscription
    {
        private readonly Action<MessageReceivedEventArgs> m_handler;

        public MqttSubscription(string topicFilter, Action<MessageReceivedEventArgs> handler)
        {
            TopicFilter = topicFilter ?? throw new ArgumentNullException(nameof(topicFilter));
            m_handler = handler ?? throw new ArgumentNullException(nameof(handler));
        }

        public string TopicFilter { get; }

        internal void OnMessageReceived(MqttApplicationMessageReceivedEventArgs args)
        {
            m_handler(new MessageReceivedEventArgs(args.ApplicationMessage));
        }
    }
}
