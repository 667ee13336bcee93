/*
 * Shares one MQTT client per broker URI and fans incoming messages out to subscriptions registered
 * on it. A connection starts connecting as soon as it is constructed, and ConnectTask tracks that
 * work. Subscriptions live in a locked list: they are sent to the broker after the connect or, if
 * added later, straight away. Each received message goes to every subscription whose filter
 * matches. The manager hands out the pooled connection for a URI and waits for its connect. A
 * failed connect, or removal of the last subscription, drops the pool entry so that the next
 * request builds a new connection.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Client;
using MQTTnet.Protocol;

namespace IXLAVO.Integration.Common.Mqtt
{
    internal class MqttConnection : IDisposable
    {
        private readonly IMqttClient m_mqttClient;
        /// <summary>
        /// Also serves as the lock object, guarding every read and write of the subscription list.
        /// </summary>
        private readonly List<MqttSubscription> m_subscriptions = new List<MqttSubscription>();

        public MqttConnection(IMqttConnectionOptions connectionOptions)
        {
            var mqttFactory = new MqttFactory();
            m_mqttClient = mqttFactory.CreateMqttClient();
            // The handler is attached before connecting, so messages that arrive right after the
            // connect are already routed.
            m_mqttClient.ApplicationMessageReceivedAsync += MqttClient_ApplicationMessageReceivedAsync;
            ConnectionOptions = connectionOptions ?? throw new ArgumentNullException(nameof(connectionOptions));
            Uri = ConnectionOptions.BrokerUri;
            // Not awaited here, so connect and subscribe failures surface only through
            // ConnectTask.
            ConnectTask = ConnectAndSubscribeAsync(mqttFactory);
        }

        public IMqttConnectionOptions ConnectionOptions { get; }
        public Uri Uri { get; }
        public Task ConnectTask { get; }
        public bool IsConnected => m_mqttClient != null && m_mqttClient.IsConnected;

        public void Dispose()
        {
            Disconnect();
        }

        /// <summary>
        /// Builds the client options from the URI scheme and the option values, connects, and then
        /// subscribes each topic filter registered so far.
        /// </summary>
        private async Task ConnectAndSubscribeAsync(MqttFactory mqttFactory)
        {
            var options = ConnectionOptions;
            var clientOptionsBuilder = mqttFactory.CreateClientOptionsBuilder();
            // ws and wss connect over WebSocket with the full URI. Other schemes use TCP to the
            // host, with a null port when the URI has its default port.
            switch (Uri.Scheme)
            {
                case "ws":
                case "wss":
                    clientOptionsBuilder = clientOptionsBuilder.WithWebSocketServer(b => b.WithUri(Uri.ToString()));
                    break;
                default:
                    clientOptionsBuilder = clientOptionsBuilder.WithTcpServer(Uri.Host, Uri.IsDefaultPort ? (int?) null : Uri.Port);
                    break;
            }

            switch (Uri.Scheme)
            {
                case "mqtt":
                case "wss":
                    clientOptionsBuilder = clientOptionsBuilder.WithTlsOptions(b => b.UseTls().WithCertificateValidationHandler(CertificateValidationHandler));
                    break;
            }

            if (options.ClientID != null) clientOptionsBuilder = clientOptionsBuilder.WithClientId(options.ClientID);
            if (!options.EnablePacketFragmentation) clientOptionsBuilder = clientOptionsBuilder.WithoutPacketFragmentation();
            // Credentials are sent only when both the user name and the password are set.
            if (options.Username != null && options.Password != null) clientOptionsBuilder = clientOptionsBuilder.WithCredentials(options.Username, options.Password);

            await m_mqttClient.ConnectAsync(clientOptionsBuilder.Build());
            // Iterates over a copy, so the lock is not held across the awaits and concurrent adds
            // cannot break the enumeration.
            foreach (var subscription in GetSubscriptionsSnapshot())
            {
                await m_mqttClient.SubscribeAsync(mqttFactory.CreateSubscribeOptionsBuilder().WithTopicFilter(subscription.TopicFilter, MqttQualityOfServiceLevel.AtMostOnce).Build());
            }
        }

        /// <summary>
        /// Accepts a certificate with no policy errors. Otherwise the configured mode decides.
        /// </summary>
        private bool CertificateValidationHandler(MqttClientCertificateValidationEventArgs args)
        {
            bool isAccepted = args.SslPolicyErrors == System.Net.Security.SslPolicyErrors.None;

            if (!isAccepted)
            {
                switch (ConnectionOptions.TlsCertificateValidationMode)
                {
                    case RemoteCertificateValidationMode.AcceptAll:
                        isAccepted = true;
                        break;
                    case RemoteCertificateValidationMode.SpecifiedThumbprint:
                        // Matches if the configured thumbprint equals the thumbprint of any
                        // certificate in the chain or of the presented certificate. The string
                        // comparison is ordinal and case-sensitive.
                        isAccepted = args.Chain.ChainElements.Cast<System.Security.Cryptography.X509Certificates.X509ChainElement>().Select(el => el.Certificate).Concat(new[] { args.Certificate }.OfType<System.Security.Cryptography.X509Certificates.X509Certificate2>()).Any(c => c != null && c.Thumbprint.Equals(ConnectionOptions.CertificateThumbprint));
                        break;
                    // Any other mode rejects a certificate that has policy errors.
                    default:
                        isAccepted = false;
                        break;
                }
            }

            return isAccepted;
        }

        private MqttSubscription[] GetSubscriptionsSnapshot()
        {
            lock (m_subscriptions)
            {
                return m_subscriptions.ToArray();
            }
        }

        /// <summary>
        /// One message can reach several subscriptions when their filters overlap. Each handler
        /// runs synchronously before the completed task is returned.
        /// </summary>
        private Task MqttClient_ApplicationMessageReceivedAsync(MqttApplicationMessageReceivedEventArgs arg)
        {
            foreach (var subscription in GetSubscriptionsSnapshot())
            {
                if (MqttTopicFilterComparer.Compare(arg.ApplicationMessage.Topic, subscription.TopicFilter) == MqttTopicFilterCompareResult.IsMatch)
                {
                    subscription.OnMessageReceived(arg);
                }
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// The broker subscribe is sent here only once connecting has finished. Before then, the
        /// loop that runs after the connect takes care of it.
        /// </summary>
        internal async Task AddSubscriptionAsync(MqttSubscription subscription)
        {
            lock (m_subscriptions)
            {
                m_subscriptions.Add(subscription);
            }
            if (ConnectTask.IsCompleted)
            {
                await m_mqttClient.SubscribeAsync(new MqttFactory().CreateSubscribeOptionsBuilder().WithTopicFilter(subscription.TopicFilter, MqttQualityOfServiceLevel.AtMostOnce).Build());
            }
        }

        /// <summary>
        /// Unsubscribes from the broker only when no other subscription uses the same filter. For
        /// example, with two subscriptions on a/#, removing one keeps the broker subscription and
        /// removing the second sends the unsubscribe. When the list becomes empty, the pool entry
        /// is removed and the client is disconnected.
        /// </summary>
        internal async Task RemoveSubscriptionAsync(MqttSubscription subscription, ILog logger)
        {
            bool isTopicStillUsed;
            bool isEmpty;
            lock (m_subscriptions)
            {
                m_subscriptions.Remove(subscription);
                isTopicStillUsed = m_subscriptions.Any(s => Equals(s.TopicFilter, subscription.TopicFilter));
                isEmpty = m_subscriptions.Count == 0;
            }
            if (!isTopicStillUsed)
            {
                await m_mqttClient.UnsubscribeAsync(new MqttFactory().CreateUnsubscribeOptionsBuilder().WithTopicFilter(subscription.TopicFilter).Build());
            }
            if (isEmpty)
            {
                MqttConnectionManager.RemoveConnection(Uri, logger);
                Disconnect();
            }
        }

        public Task PublishAsync(MqttApplicationMessage message)
        {
            var client = m_mqttClient;
            return client?.PublishAsync(message) ?? throw new InvalidOperationException($"{nameof(MqttConnectionManager)} instance not initialized.");
        }

        /// <summary>
        /// async void: callers return before the disconnect finishes. Errors from DisconnectAsync
        /// are swallowed, and the client is disposed either way.
        /// </summary>
        private async void Disconnect()
        {
            try
            {
                await m_mqttClient.DisconnectAsync();
            }
            catch
            {
            }
            finally
            {
                m_mqttClient.Dispose();
            }
        }
    }

    /// <summary>
    /// Manage <see cref="MqttConnection"/>
    /// </summary>
    internal static class MqttConnectionManager
    {
        /// <summary>
        /// Keyed by broker URI only. Two option sets with the same URI share one connection, and
        /// the options of the first one to be created apply.
        /// </summary>
        private static readonly ConcurrentDictionary<Uri, MqttConnection> sm_connectionPool = new ConcurrentDictionary<Uri, MqttConnection>();
        private static readonly object sm_poolLock = new object();

        /// <summary>
        /// Create and return <see cref="MqttConnection"/>, based on <paramref name="options"/>
        /// </summary>
        /// <param name="options"><see cref="IMqttConnectionOptions"/> for the target connection</param>
        /// <param name="logger"><see cref="ILog"/> for connection logging</param>
        internal static async Task<MqttConnection> GetOrCreateConnectionAsync(IMqttConnectionOptions options, ILog logger)
        {
            MqttConnection connection;
            // The lock keeps other threads from running the factory for a URI at the same time,
            // because GetOrAdd alone may call it more than once under contention and start extra
            // connections.
            lock (sm_poolLock)
            {
                connection = sm_connectionPool.GetOrAdd(options.BrokerUri, b => CreateConnectionAsync(options, logger));
            }
            // Callers that find an existing entry also wait here, and a failed connect rethrows to
            // each of them.
            await connection.ConnectTask;
            return connection;
        }

        private static MqttConnection CreateConnectionAsync(IMqttConnectionOptions options, ILog logger)
        {
            logger?.LogTrace($"MqttServer.CreateConnectionAsync: creating new connection to {options.BrokerUri}");
            MqttConnection connection = new MqttConnection(options);
            // On a fault or cancellation, the continuation logs the failure and removes the pool
            // entry, so the next request creates a new connection.
            connection.ConnectTask.ContinueWith(t =>
            {
                logger?.LogTrace($"MqttServer.CreateConnectionAsync: new connection to {connection.Uri} -> {t.Status}");
                if (t.IsFaulted || t.IsCanceled)
                {
                    logger?.LogException($"MqttServer.CreateConnectionAsync: exception occured for {connection.Uri}", t.Exception);
                    logger?.LogTrace($"MqttServer.CreateConnectionAsync: disposing connection to {connection.Uri}");
                    RemoveConnection(connection.Uri, logger);
                }
            });
            return connection;
        }

        /// <summary>
        /// Removes only the pool entry for the URI. Disconnecting is left to the caller.
        /// </summary>
        internal static void RemoveConnection(Uri uri, ILog logger)
        {
            logger?.LogTrace($"MqttServer.RemoveConnectionAsync: disposing connection to {uri}");
            sm_connectionPool.TryRemove(uri, out var discardedConnection);
        }
    }
}
