using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;

namespace IXLAVO.Util.SslConnection
{
    /// <summary>
    /// </summary>
    public class SslConnectionSettings
    {
        /// <summary>
        /// </summary>
        public SslConnectionSettings()
        {
            // None lets the operating system choose the protocol version. Client certificates are
            // required and revocation is checked unless changed.
            this.EnabledSslProtocols = SslProtocols.None;
            this.CheckCertificateRevocation = true;
            this.RequireClientCertificate = true;
            this.ClientCertificates = new X509CertificateCollection();
            this.TargetHostName = string.Empty;
        }

        /// <summary>
        /// </summary>
        /// <param name="serverCertificate"></param>
        public SslConnectionSettings(X509Certificate serverCertificate)
            : this()
        {
            // Server mode: ClientCertificates stays empty and TargetHostName is not used.
            this.AuthenticationType = EAuthenticationType.AsServer;
            this.ServerCertificate = serverCertificate;
        }

        /// <summary>
        /// </summary>
        /// <param name="clientCertificate"></param>
        public SslConnectionSettings(X509CertificateCollection clientCertificate)
            : this()
        {
            // Client mode: the certificates are copied into this instance's own collection.
            // RequireClientCertificate still defaults to true, and that gates thumbprint pinning
            // in ValidateCertificate.
            this.AuthenticationType = EAuthenticationType.AsClient;
            this.ClientCertificates.AddRange(clientCertificate);
        }


        /// <summary>
        /// </summary>
        public EAuthenticationType AuthenticationType
        {
            get;
            set;
        }

        /// <summary>
        /// </summary>
        public SslProtocols EnabledSslProtocols
        {
            get;
            set;
        }

        /// <summary>
        /// The server certificate if <see cref="AuthenticationType"/> is <see cref="EAuthenticationType.AsServer"/> otherwise null.
        /// </summary>
        public X509Certificate ServerCertificate
        {
            get;
            set;
        }

        /// <summary>
        /// </summary>
        public bool RequireClientCertificate
        {
            get;
            set;
        }

        /// <summary>
        /// </summary>
        public bool CheckCertificateRevocation
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the remote certificate thumbprint.
        /// </summary>
        /// <value>
        /// The remote certificate thumbprint.
        /// </value>
        public string RemoteCertificateThumbprint
        {
            // Compared case-insensitively with every certificate in the peer's chain, so an
            // issuer's thumbprint accepts every certificate chaining to it. Give the bare hex with
            // no separators. Only used when RequireClientCertificate is true.
            get;
            set;
        }

        /// <summary>
        /// </summary>
        public X509CertificateCollection ClientCertificates
        {
            get;
            set;
        }

        /// <summary>
        /// The target host name when <see cref="AuthenticationType"/> is <see cref="EAuthenticationType.AsClient"/>.
        /// </summary>
        public string TargetHostName
        {
            // Passed to AuthenticateAsClient as the name the server certificate is checked
            // against.
            get;
            set;
        }
    }
}
