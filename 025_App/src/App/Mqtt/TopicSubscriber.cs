/*
 * Subscribes to one MQTT topic filter over a shared broker session and lets callers publish
 * through that same session. The constructor validates the filter. ConnectAsync then takes an
 * MqttSession from BrokerConnectionCache for the settings and registers this object with it, and
 * DisconnectAsync unregisters and drops that session. Broker messages that reach OnMessageReceived
 * are raised again as MessageReceived, wrapped in a ReceivedMessage. Every PublishAsync overload
 * ends in PublishApplicationMessageAsync, which works only between ConnectAsync and
 * DisconnectAsync.
 */
using MQTTnet;
using MQTTnet.Client;
using System;
using System.Threading.Tasks;

namespace App.Mqtt
{
    public class TopicSubscriber
    {
        private readonly IMqttBrokerSettings _ConnectionOptions;
        private readonly string _TopicFilter;
        private MqttSession _Client;
        /// <summary>
        /// True from a completed ConnectAsync until DisconnectAsync, so a repeated call to either
        /// method returns without doing anything.
        /// </summary>
        private bool _IsSubscribed;

        public TopicSubscriber(IMqttBrokerSettings connectionOptions, string topicFilter)
        {
            if (connectionOptions == null)
            {
                throw new ArgumentNullException("options");
            }

            _ConnectionOptions = connectionOptions;
            
            if(topicFilter == null)
            {
                throw new ArgumentNullException("topicFilter");
            }

            _TopicFilter = topicFilter;
            ValidateTopicFilter(topicFilter);
        }

        public IMqttBrokerSettings ConnectionOptions => _ConnectionOptions;

        public string TopicFilter => _TopicFilter;

        public event EventHandler<ReceivedMessage> MessageReceived;

        /// <summary>
        /// Splits the filter on '/' and checks each level: no blank level, '#' only as a whole last
        /// level, and '+' only as a whole level. For example 'sensors/+/temp' and 'sensors/#' pass,
        /// while 'a//b', '/a', 'sensors/#/x' and 'sensors/t#' throw.
        /// </summary>
        public static void ValidateTopicFilter(string topicFilter)
        {
            if(string.IsNullOrEmpty(topicFilter))
            {
                throw new ArgumentException("Must not be null or empty.", "topicFilter");
            }

            string[] levels = topicFilter.Split('/');
            for(int i = 0; i < levels.Length; i++)
            {
                var level = levels[i];
                if(string.IsNullOrWhiteSpace(level))
                {
                    throw new ArgumentException(string.Format("Must not contain empty topic level ('{1}').", topicFilter, i));
                }
                if(level == "#")
                {
                    if(i < levels.Length - 1)
                    {
                        throw new ArgumentException("Wildcard '#' must be the last character in the filter.","topicFilter");
                    }
                }
                else if(!(level == "+"))
                {
                    // The blank-level check above guarantees the level is not empty here, so
                    // indexing its first and last characters is valid.
                    char first = level[0];
                    char last = level[level.Length - 1];
                    if(first == '#' || first == '+' || last == '#' || last == '+')
                    {
                        throw new ArgumentException("Must not contain '" + level + "'.", "topicFilter");
                    }
                }
                
            }
        }

        public async Task ConnectAsync()
        {
            if (_IsSubscribed)
            {
                return;
            }
            // _IsSubscribed is set only after both awaits finish, so if either one throws, the
            // object stays unsubscribed and a later call tries again.
            _Client = await BrokerConnectionCache.GetConnectionAsync(ConnectionOptions);
            await _Client.SubscribeTopicAsync(this);
            _IsSubscribed = true;
        }

        public async Task DisconnectAsync()
        {
            if (!_IsSubscribed || _Client == null)
            {
                return;
            }
            // _Client and the flag are cleared only after the unsubscribe completes, so if it
            // throws, the object still counts as subscribed.
            await _Client.UnsubscribeTopicAsync(this);
            _Client = null;
            _IsSubscribed = false;
        }

        internal void OnMessageReceived(MqttApplicationMessageReceivedEventArgs eventArgs)
        {
            // Copying the delegate first means a handler removed on another thread, between the
            // null check and the call, cannot cause a NullReferenceException.
            var handler = MessageReceived;
            if(handler == null)
            {
                return;
            }
            handler(this, new ReceivedMessage(eventArgs.ApplicationMessage));
        }

        public Task PublishAsync(OutgoingMessage applicationMessage)
        {
            // Topic, payload and retain flag are always set, while response topic and content type
            // are added only when non-null. The topic comes from the message and is independent of
            // TopicFilter.
            MqttApplicationMessageBuilder builder = new MqttFactory().CreateApplicationMessageBuilder().WithTopic(applicationMessage.Topic).WithPayload(applicationMessage.Payload).WithRetainFlag(applicationMessage.Retain);
            if (applicationMessage.ResponseTopic != null)
            {
                builder = builder.WithResponseTopic(applicationMessage.ResponseTopic);
            }
            if (applicationMessage.ContentType != null)
            {
                builder = builder.WithContentType(applicationMessage.ContentType);
            }
            return PublishApplicationMessageAsync(builder.Build());
        }

        public Task PublishAsync(string topic, ArraySegment<byte> payload)
        {
            return PublishAsync(new OutgoingMessage(topic, payload));
        }

        public Task PublishAsync(string topic, byte[] payload)
        {
            return PublishAsync(new OutgoingMessage(topic, payload));
        }

        public Task PublishAsync(string topic, string payload)
        {
            return PublishAsync(new OutgoingMessage(topic, payload));
        }

        public Task PublishApplicationMessageAsync(MqttApplicationMessage message)
        {
            // Reads _Client once, so a concurrent DisconnectAsync cannot null it between the check
            // and the call. With no session, as before ConnectAsync, it throws instead of
            // returning a task.
            MqttSession client = _Client;
            Task task = client != null ? client.PublishAsync(message) : null;
            if (task == null)
            {
                throw new InvalidOperationException("No active client");
            }
            return task;
        }
    }
}
