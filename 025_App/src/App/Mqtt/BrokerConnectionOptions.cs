/*
 * Holds MQTT broker connection settings: an address fixed at construction plus settable TLS,
 * credential, client identity and fragmentation options. Construction fails on a null address or
 * an unaccepted scheme.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace App.Mqtt
{
    public class BrokerConnectionOptions : IMqttBrokerSettings
    {
        public BrokerConnectionOptions(Uri? brokerUri)
        {
            BrokerUri = (brokerUri ?? throw new ArgumentNullException("brokerUri"));
            string scheme = brokerUri.Scheme;
            // The scheme must equal one of four ResourceStrings entries; any other scheme throws.
            if (!(scheme == ResourceStrings.GetString(20) || scheme == ResourceStrings.GetString(29) || scheme == ResourceStrings.GetString(40) || scheme == ResourceStrings.GetString(45)))
            {
                throw new ArgumentException("Scheme is invalid. Valid values are: " + brokerUri.Scheme + ".", nameof(brokerUri));
            }
        }

        /// <summary>
        /// A malformed string fails in the Uri constructor, before the scheme check runs.
        /// </summary>
        public BrokerConnectionOptions(string brokerUri)
            : this(new Uri(brokerUri))
        {
        }

        public Uri BrokerUri { get; }

        public ConnectionState TlsCertificateValidationMode { get; set; }

        public string CertificateThumbprint { get; set; }

        public X509Certificate2Collection ClientCertificates { get; set; }

        public string ClientID { get; set; }

        public string Username { get; set; }

        public string Password { get; set; }

        public bool EnablePacketFragmentation { get; set; }
    }
}
