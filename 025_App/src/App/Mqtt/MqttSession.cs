/*
 * Keeps one MQTT client connection to a broker and hands each incoming message to every registered
 * subscriber whose topic filter matches it. The constructor starts connecting at once and exposes
 * that work as ConnectTask. SubscribeTopicAsync and the connect path share the registration list
 * and the subscriptionsSent flag under one lock. A subscriber added before the connect finishes is
 * subscribed by the connect path, and one added afterwards is subscribed straight away. Removing
 * the last subscriber drops the session from BrokerConnectionCache and disconnects the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using MQTTnet;
using MQTTnet.Client;
using MQTTnet.Protocol;

namespace App.Mqtt
{
    internal class MqttSession : IDisposable
    {
        private readonly IMqttBrokerSettings connectionOptions;
        private readonly Uri uri;
        private readonly Task connectTask;

        private readonly IMqttClient client;
        /// <summary>
        /// Guarded by registrationsLock and read by the connect path, message dispatch and
        /// unsubscribe; List.Add accepts the same subscriber twice, and Remove drops only the first
        /// equal entry.
        /// </summary>
        private readonly List<TopicSubscriber> subscribedTopicFilterRegistrations = new List<TopicSubscriber>();
        private readonly object registrationsLock = new object();
        /// <summary>
        /// Set only after a successful connect, and in the same lock as the snapshot of pending
        /// registrations, so every registration is subscribed by exactly one of the two paths.
        /// </summary>
        private bool subscriptionsSent;

        public MqttSession(IMqttBrokerSettings options)
        {
            MqttFactory factory = new MqttFactory();
            client = factory.CreateMqttClient();
            client.ApplicationMessageReceivedAsync += HandleApplicationMessageReceived;

            if (options is null)
            {
                throw new ArgumentNullException(nameof(options));
            }

            connectionOptions = options;
            uri = ConnectionOptions.BrokerUri;
            // Not awaited here, so a failed connect surfaces only through ConnectTask.
            connectTask = ConnectAsync(factory);
        }

        public IMqttBrokerSettings ConnectionOptions => connectionOptions;

        public Uri Uri => uri;

        public Task ConnectTask => connectTask;

        public bool IsConnected => client != null && client.IsConnected;

        public void Dispose() => DisposeAsyncCore();

        private async Task ConnectAsync(MqttFactory factory)
        {
            var mqttClientOptions = factory.CreateClientOptionsBuilder();

            // WebSocket schemes pass the whole URI to the library; every other scheme connects
            // over TCP with the host, and passes a null port when the URI has no explicit one so
            // the library picks its default.
            if (Uri.Scheme == "ws" || Uri.Scheme == "wss")
            {
                mqttClientOptions = mqttClientOptions.WithWebSocketServer(
                    cfg => cfg.WithUri(Uri.ToString()));
            }
            else
            {
                mqttClientOptions = mqttClientOptions.WithTcpServer(
                    Uri.Host, Uri.IsDefaultPort ? default(int?) : Uri.Port);
            }

            // TLS is turned on only for mqtts and wss, and the cast needs the settings to be a
            // BrokerConnectionOptions instance.
            if (Uri.Scheme == "mqtts" || Uri.Scheme == "wss")
            {
                mqttClientOptions = mqttClientOptions.WithTlsOptions(
                    cfg =>
                    {
                        cfg.UseTls();
                        cfg.WithCertificateValidationHandler(ValidateCert);
                        cfg.WithClientCertificates((ConnectionOptions as BrokerConnectionOptions).ClientCertificates);
                    });
            }

            if (connectionOptions.ClientID != null)
            {
                mqttClientOptions.WithClientId(connectionOptions.ClientID);
            }

            if (!connectionOptions.EnablePacketFragmentation)
            {
                mqttClientOptions.WithoutPacketFragmentation();
            }

            if (connectionOptions.Username != null)
            {
                // Credentials are sent only when both username and password are non-null.
                if (connectionOptions.Password != null)
                {
                    mqttClientOptions.WithCredentials(connectionOptions.Username, connectionOptions.Password);
                }
            }

            await client.ConnectAsync(mqttClientOptions.Build());

            TopicSubscriber[] pending;
            lock (registrationsLock)
            {
                pending = subscribedTopicFilterRegistrations.ToArray();
                subscriptionsSent = true;
            }

            // Each pending filter is subscribed at QoS AtMostOnce, one request per registration.
            foreach (var subscription in pending)
            {
                await client.SubscribeAsync(
                    factory.CreateSubscribeOptionsBuilder().WithTopicFilter(subscription.TopicFilter, MqttQualityOfServiceLevel.AtMostOnce).Build());
            }
        }

        private bool ValidateCert(MqttClientCertificateValidationEventArgs args)
        {
            // Any policy error makes the certificate invalid unless the validation mode overrides
            // it.
            var certIsValid = args.SslPolicyErrors == SslPolicyErrors.None;
            if (!certIsValid)
            {
                switch (connectionOptions.TlsCertificateValidationMode)
                {
                    // In this mode every certificate is accepted, whatever its policy errors.
                    case ConnectionState.Connected:
                        certIsValid = true;
                        break;

                    case ConnectionState.Disconnected:
                        // The leaf certificate and every chain element are tried, and the
                        // certificate passes if any one of them has the configured thumbprint.
                        certIsValid = new X509Certificate[] { args.Certificate }.OfType<X509Certificate2>()
                            .Concat(args.Chain.ChainElements.Cast<X509ChainElement>().Select(x => x.Certificate)).Any(
                                MatchCert);
                        break;

                    default:
                        // Any other mode rejects a certificate that has policy errors.
                        certIsValid = false;
                        break;
                }
            }
            return certIsValid;
        }

        private Task HandleApplicationMessageReceived(MqttApplicationMessageReceivedEventArgs args)
        {
            TopicSubscriber[] subs;
            lock (registrationsLock)
            {
                // Dispatch works on a copy, so subscriber callbacks run outside the lock and the
                // list can change while messages are delivered.
                subs = subscribedTopicFilterRegistrations.ToArray();
            }

            foreach (var sub in subs)
            {
                // One message can reach several subscribers, for example topic a/b matches both
                // filters a/+ and a/#.
                if (MqttTopicFilterComparer.Compare(args.ApplicationMessage.Topic, sub.TopicFilter)
                    == MqttTopicFilterCompareResult.IsMatch)
                {
                    sub.OnMessageReceived(args);
                }
            }

            return Task.CompletedTask;
        }

        internal async Task SubscribeTopicAsync(TopicSubscriber subscription)
        {
            bool sendNow;
            lock (registrationsLock)
            {
                subscribedTopicFilterRegistrations.Add(subscription);
                // A completed ConnectTask also counts as connected, so a registration made after
                // the connect finishes is sent at once even if subscriptionsSent was never set.
                sendNow = subscriptionsSent || ConnectTask.IsCompleted;
            }
            if (sendNow)
            {
                _ = await client.SubscribeAsync(new MqttFactory().CreateSubscribeOptionsBuilder()
                    .WithTopicFilter(subscription.TopicFilter, MqttQualityOfServiceLevel.AtMostOnce).Build());
            }
        }

        internal async Task UnsubscribeTopicAsync(TopicSubscriber subscription)
        {
            lock (registrationsLock)
            {
                _ = subscribedTopicFilterRegistrations.Remove(subscription);
            }
            // The unsubscribe request is sent for this subscriber's filter whatever the list still
            // holds.
            _ = await client.UnsubscribeAsync(
                new MqttFactory().CreateUnsubscribeOptionsBuilder()
                .WithTopicFilter(subscription.TopicFilter).Build());
            
            bool isEmpty;
            lock (registrationsLock)
            {
                isEmpty = subscribedTopicFilterRegistrations.Count == 0;
            }
            // Once no subscribers remain, the session is dropped from the cache before the client
            // is disconnected and disposed.
            if (isEmpty)
            {
                BrokerConnectionCache.RemoveConnection(Uri);
                DisposeAsyncCore();
            }
        }

        public Task PublishAsync(MqttApplicationMessage message) =>
            (client?.PublishAsync(message) ?? throw new InvalidOperationException("Client is not connected"));

        /// <summary>
        /// Errors from disconnecting are swallowed, and the client is disposed either way; because
        /// the method returns void, callers cannot wait for it to finish.
        /// </summary>
        private async void DisposeAsyncCore()
        {
            try
            {
                await client.DisconnectAsync();
            }
            catch
            {
            }
            finally
            {
                ((IDisposable)client).Dispose();
            }
        }

        private bool MatchCert(X509Certificate2 cert)
        {
            // A null certificate gives false, and thumbprints are compared with a plain string
            // Equals, so the match is exact and case-sensitive.
            return cert?.Thumbprint.Equals(ConnectionOptions.CertificateThumbprint) ?? false;
        }
    }
}
