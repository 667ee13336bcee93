/*
 * Describes, through get-only properties, where and how to open an HTTP connection, with
 * certificate checking set by HttpRequestManager's mode enum and a TimeSpan request timeout.
 */
using System;

namespace IXLAVO.Integration.Util
{
    public interface IHttpConnectionOptions
    {
        string Address { get; }

        int Port { get; }

        string Name { get; }

        string Password { get; }

        string Prefix { get; }

        bool UseHttps { get; }

        HttpRequestManager.CertificateValidationMode CertificateValidationMode { get; }

        string CertificateThumbprint { get; }

        TimeSpan RequestTimeout { get; }
    }
}
