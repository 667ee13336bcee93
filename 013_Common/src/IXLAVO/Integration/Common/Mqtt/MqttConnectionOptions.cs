/*
 * Holds broker settings read by MqttConnection. The URI is validated and fixed at construction,
 * while the other settings stay writable.
 */
using System;
using MQTTnet;

namespace IXLAVO.Integration.Common.Mqtt
{
    public class MqttConnectionOptions : IMqttConnectionOptions
    {
        public MqttConnectionOptions(Uri brokerUri)
        {
            BrokerUri = brokerUri ?? throw new ArgumentNullException(nameof(brokerUri));
            // Only tcp, mqtt, ws and wss are accepted. MqttConnection uses WebSocket for ws and
            // wss, TCP for the others, and adds TLS for mqtt and wss.
            switch (brokerUri.Scheme)
            {
                case "tcp":
                case "mqtt":
                case "ws":
                case "wss":
                    break;
                default:
                    throw new ArgumentException($"Broker URI scheme {brokerUri.Scheme} not supported (tcp, mqtt, ws or wss).", nameof(brokerUri));
            }
        }

        /// <summary>
        /// A malformed string fails in the Uri constructor before the scheme check runs.
        /// </summary>
        public MqttConnectionOptions(string brokerUri) : this(new Uri(brokerUri))
        {
        }

        // IMqttConnectionOptions
        public Uri BrokerUri { get; }
        /// <summary>
        /// Consulted only when TLS validation reports policy errors. SpecifiedThumbprint compares
        /// against CertificateThumbprint.
        /// </summary>
        public RemoteCertificateValidationMode TlsCertificateValidationMode { get; set; }
        public string CertificateThumbprint { get; set; }
        public string ClientID { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        /// <summary>
        /// False by default, in which case the client is built without packet fragmentation.
        /// </summary>
        public bool EnablePacketFragmentation { get; set; }
    }
}
