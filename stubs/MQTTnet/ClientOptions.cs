// Stand-in for the MQTTnet library (v4 API): client, subscribe and unsubscribe options and their builders,
// only the members that Security calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using MQTTnet.Protocol;

namespace MQTTnet.Client
{
    public class MqttClientOptions
    {
        public string Host { get; set; }
        public int? Port { get; set; }
        public Uri WebSocketUri { get; set; }
        public bool UseTls { get; set; }
        public Func<MqttClientCertificateValidationEventArgs, bool> CertificateValidationHandler { get; set; }
        public X509CertificateCollection ClientCertificates { get; set; } = new X509CertificateCollection();
        public string ClientId { get; set; } = Guid.NewGuid().ToString("N");
        public string Username { get; set; }
        public string Password { get; set; }
        public bool AllowPacketFragmentation { get; set; } = true;
        public TimeSpan KeepAlivePeriod { get; set; } = TimeSpan.FromSeconds(15);
    }

    public class MqttClientOptionsBuilder
    {
        private readonly MqttClientOptions _options = new MqttClientOptions();

        public MqttClientOptionsBuilder WithTcpServer(string host, int? port = null)
        {
            _options.Host = host;
            _options.Port = port;
            return this;
        }

        public MqttClientOptionsBuilder WithWebSocketServer(Action<MqttClientWebSocketOptionsBuilder> configure)
        {
            var builder = new MqttClientWebSocketOptionsBuilder();
            configure(builder);
            _options.WebSocketUri = builder.Uri;
            return this;
        }

        public MqttClientOptionsBuilder WithTlsOptions(Action<MqttClientTlsOptionsBuilder> configure)
        {
            configure(new MqttClientTlsOptionsBuilder(_options));
            return this;
        }

        public MqttClientOptionsBuilder WithClientId(string clientId) { _options.ClientId = clientId; return this; }
        public MqttClientOptionsBuilder WithoutPacketFragmentation() { _options.AllowPacketFragmentation = false; return this; }
        public MqttClientOptionsBuilder WithCredentials(string username, string password) { _options.Username = username; _options.Password = password; return this; }

        public MqttClientOptions Build()
        {
            if (_options.Host == null && _options.WebSocketUri == null) throw new InvalidOperationException("A TCP or WebSocket server must be set.");
            return _options;
        }
    }

    public class MqttClientWebSocketOptionsBuilder
    {
        internal Uri Uri { get; private set; }
        public MqttClientWebSocketOptionsBuilder WithUri(string uri) { Uri = new Uri(uri); return this; }
    }

    public class MqttClientTlsOptionsBuilder
    {
        private readonly MqttClientOptions _options;
        internal MqttClientTlsOptionsBuilder(MqttClientOptions options) { _options = options; }

        public MqttClientTlsOptionsBuilder UseTls(bool useTls = true) { _options.UseTls = useTls; return this; }

        public MqttClientTlsOptionsBuilder WithCertificateValidationHandler(Func<MqttClientCertificateValidationEventArgs, bool> handler)
        {
            _options.CertificateValidationHandler = handler;
            return this;
        }

        public MqttClientTlsOptionsBuilder WithClientCertificates(X509CertificateCollection certificates)
        {
            if (certificates != null) _options.ClientCertificates.AddRange(certificates);
            return this;
        }

        public MqttClientTlsOptionsBuilder WithClientCertificates(IEnumerable<X509Certificate> certificates)
        {
            if (certificates != null) _options.ClientCertificates.AddRange(certificates.ToArray());
            return this;
        }
    }

    public class MqttClientCertificateValidationEventArgs : EventArgs
    {
        public MqttClientCertificateValidationEventArgs(X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
        {
            Certificate = certificate;
            Chain = chain;
            SslPolicyErrors = sslPolicyErrors;
        }

        public X509Certificate Certificate { get; }
        public X509Chain Chain { get; }
        public SslPolicyErrors SslPolicyErrors { get; }
    }

    public class MqttClientSubscribeOptions
    {
        public List<KeyValuePair<string, MqttQualityOfServiceLevel>> TopicFilters { get; } = new List<KeyValuePair<string, MqttQualityOfServiceLevel>>();
    }

    public class MqttClientSubscribeOptionsBuilder
    {
        private readonly MqttClientSubscribeOptions _options = new MqttClientSubscribeOptions();

        public MqttClientSubscribeOptionsBuilder WithTopicFilter(string topic, MqttQualityOfServiceLevel qualityOfServiceLevel = MqttQualityOfServiceLevel.AtMostOnce)
        {
            _options.TopicFilters.Add(new KeyValuePair<string, MqttQualityOfServiceLevel>(topic, qualityOfServiceLevel));
            return this;
        }

        public MqttClientSubscribeOptions Build() => _options;
    }

    public class MqttClientUnsubscribeOptions
    {
        public List<string> TopicFilters { get; } = new List<string>();
    }

    public class MqttClientUnsubscribeOptionsBuilder
    {
        private readonly MqttClientUnsubscribeOptions _options = new MqttClientUnsubscribeOptions();

        public MqttClientUnsubscribeOptionsBuilder WithTopicFilter(string topic)
        {
            _options.TopicFilters.Add(topic);
            return this;
        }

        public MqttClientUnsubscribeOptions Build() => _options;
    }

    public class MqttApplicationMessageReceivedEventArgs : EventArgs
    {
        public MqttApplicationMessageReceivedEventArgs(string clientId, MqttApplicationMessage applicationMessage)
        {
            ClientId = clientId;
            ApplicationMessage = applicationMessage;
        }

        public string ClientId { get; }
        public MqttApplicationMessage ApplicationMessage { get; }
    }

    /// <summary>Results: the broker's return codes, one per packet or per topic filter.</summary>
    public class MqttClientConnectResult { public int ResultCode { get; internal set; } public bool IsSessionPresent { get; internal set; } }
    public class MqttClientSubscribeResult { public IReadOnlyList<int> Items { get; internal set; } }
    public class MqttClientUnsubscribeResult { }
    public class MqttClientPublishResult { }
}
