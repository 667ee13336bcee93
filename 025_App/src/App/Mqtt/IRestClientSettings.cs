/*
 * Settings for a REST client: the endpoint, credentials, HTTPS certificate checking, timeout,
 * request and payload formats, and extra headers given as a key string and a value string.
 */
using System;
using IXLAVO.Integriti.Common.Communication;

namespace App.Mqtt
{
    public interface IRestClientSettings
    {
       string Address { get; }
        int Port { get; }
        string Name { get; }
        string Password { get; }
        string Prefix { get; }
        bool UseHttps { get; }
        RestClient.CertificateValidationMode CertificateValidationMode { get; }
        string CertificateThumbprint { get; }
        TimeSpan RequestTimeout { get; }
        /// <summary>
        /// Only this and RequestType have setters; every other setting is read-only through this
        /// interface.
        /// </summary>
        RestClient.AuthenticationType AuthenticationType { get; set; }
        RestClient.RequestType RequestType { get; set; }
        RestClient.DataFormat DataFormat { get; }
        RestClient.MediaType MediaType { get; }
        string ConfigurableHeaderKeys { get; }
        string ConfigurableHeaderValues { get; }
    }
}
