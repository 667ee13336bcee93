/*
 * Read-only settings for reaching an MQTT broker: its address, TLS certificate checking, client
 * identity, credentials and whether packets may be fragmented.
 */
using IXLAVO.Integriti.Common;
using System;

namespace App.Mqtt
{
    public interface IMqttBrokerSettings
    {
        Uri BrokerUri { get; }

        ConnectionState TlsCertificateValidationMode { get; }

        string CertificateThumbprint { get; }

        string ClientID { get; }

        string Username { get; }

        string Password { get; }

        bool EnablePacketFragmentation { get; }
    }
}
