/*
 * Holds an outgoing MQTT message as a topic plus a byte payload, and keeps one shared session per
 * broker URI for the whole process. GetConnectionAsync reuses or creates a session in the
 * concurrent dictionary, then waits for it to connect. A continuation evicts the session if
 * connecting faults or is canceled, so the next call starts a fresh one.
 */
using System;
using IXLAVO.Logging;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace App.Mqtt
{
    public class OutgoingMessage
    {
        public OutgoingMessage(string topic, ArraySegment<byte> payload)
        {
            // The payload is checked before the topic, so when both are missing the payload error
            // is thrown.
            if (payload.Array == null)
            {
                throw new ArgumentException(ResourceStrings.GetString(354), ResourceStrings.GetString(465));
            }
            if (topic == null)
            {
                throw new ArgumentNullException(ResourceStrings.GetString(480));
            }
            Topic = topic;
            Payload = payload;
        }

        public OutgoingMessage(string topic, byte[] payload) : this(topic, new ArraySegment<byte>(payload))
        {
        }

        public OutgoingMessage(string topic, string payload) : this(topic, System.Text.Encoding.UTF8.GetBytes(payload))
        {
        }

        public string Topic { get; set; }

        public ArraySegment<byte> Payload { get; set; }

        public MQTTnet.Protocol.MqttPayloadFormatIndicator PayloadFormatIndicator { get; set; }

        public string ResponseTopic { get; set; }

        public string ContentType { get; set; }

        public bool Retain { get; set; }
    }    
    internal static class BrokerConnectionCache
    {
        private static readonly ConcurrentDictionary<Uri, MqttSession> connections = new ConcurrentDictionary<Uri, MqttSession>();

        internal static async Task<MqttSession> GetConnectionAsync(IMqttBrokerSettings settings)
        {
            // Under contention the factory may run for several callers, but only one session is
            // stored and returned to all of them.
            MqttSession session = connections.GetOrAdd(settings.BrokerUri, (Uri _) => CreateConnection(settings));
            // Every caller awaits the same connect task, so a failed connect rethrows to each
            // waiter.
            await session.ConnectTask.ConfigureAwait(continueOnCapturedContext: false);
            return session;
        }

        private static MqttSession CreateConnection(IMqttBrokerSettings settings)
        {
            Log.Write(LogLevel.Verbose, string.Format(ResourceStrings.GetString(212), settings.BrokerUri));
            MqttSession session = new MqttSession(settings);
            session.ConnectTask.ContinueWith(delegate (Task t)
            {
                Log.Write(LogLevel.Verbose, string.Format(ResourceStrings.GetString(21894), session.Uri, t.Status));
                // Only failed or canceled connects are evicted; a connected session stays cached.
                if (t.IsFaulted || t.IsCanceled)
                {
                    Log.WriteException(LogLevel.Warning, t.Exception, string.Format(ResourceStrings.GetString(21953), session.Uri));
                    Log.Write(LogLevel.Verbose, string.Format(ResourceStrings.GetString(22014), session.Uri));
                    BrokerConnectionCache.RemoveConnection(session.Uri);
                }
            });
            return session;
        }

        internal static void RemoveConnection(Uri uri)
        {
            Log.Write(LogLevel.Verbose, string.Format(ResourceStrings.GetString(287), uri));
            MqttSession value;
            // Removes whatever session is stored for the URI; a missing key is ignored.
            connections.TryRemove(uri, out value);
        }
    }
}
