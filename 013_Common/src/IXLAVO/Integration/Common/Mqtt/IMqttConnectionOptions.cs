using System;

namespace IXLAVO.Integration.Common.Mqtt
{
    /// <summary>
    /// What a broker connection needs: address, TLS certificate rule, client id, credentials.
    /// </summary>
    public interface IMqttConnectionOptions
    {
        Uri BrokerUri { get; }
        RemoteCertificateValidationMode TlsCertificateValidationMode { get; }
        string CertificateThumbprint { get; }
        string ClientID { get; }
        string Username { get; }
        string Password { get; }
        bool EnablePacketFragmentation { get; }
    }

    /// <summary>
    /// How a broker certificate with policy errors is judged; the unset value (0) rejects it.
    /// </summary>
    public enum RemoteCertificateValidationMode
    {
        AcceptAll = 1,
        SpecifiedThumbprint = 2
    }
}
