using System;
using System.IO;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Linq;

namespace IXLAVO.Util.SslConnection
{
    /// <summary>
    /// </summary>
    public class SslConnection : IDisposable
    {
        #region "Fields"

        /// <summary>
        /// </summary>
        protected readonly object m_lkStream = new object();
        /// <summary>
        /// </summary>
        protected SslStream m_innerSslStream;
        /// <summary>
        /// </summary>
        protected BufferedStream m_stream;

        /// <summary>
        /// </summary>
        protected bool m_isAuthenticated = false;

        #endregion

        #region "Construction"

        /// <summary>
        /// </summary>
        /// <param name="settings"></param>
        /// <param name="networkStream"></param>
        /// <param name="leaveInnerStreamOpen"></param>
        /// <param name="bufferSize"></param>
        public SslConnection(SslConnectionSettings settings, NetworkStream networkStream, bool leaveInnerStreamOpen = true, int bufferSize = 4096)
        {
            if (settings == null)
            {
                throw new ArgumentNullException(nameof(settings));
            }
            if (networkStream == null)
            {
                throw new ArgumentNullException(nameof(networkStream));
            }
            this.m_innerSslStream = new SslStream(networkStream, leaveInnerStreamOpen, this.ValidateCertificate);
            // Must precede HandleCertificate: the validation callback runs during the handshake
            // and reads Settings.
            this.Settings = settings;
            // The handshake runs synchronously here; on failure the constructor throws and no
            // instance is returned.
            this.HandleCertificate(this.m_innerSslStream);
            // Written data reaches the SslStream only when the BufferedStream flushes.
            this.m_stream = new BufferedStream(this.m_innerSslStream, bufferSize);
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        /// <value>
        /// The settings.
        /// </value>
        public SslConnectionSettings Settings
        {
            get;
            private set;
        }

        #endregion

        private bool ValidateCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            // With RequireClientCertificate set (the default, also in client mode) and a
            // thumbprint given, the result depends only on whether some certificate in the peer's
            // chain has that thumbprint, compared case-insensitively. Chain trust errors and a
            // name mismatch (TargetHostName is not set by the callers) are tolerated; invalid
            // signatures and other policy errors reject, and a null chain rejects.
            if (this.Settings.RequireClientCertificate && !string.IsNullOrEmpty(this.Settings.RemoteCertificateThumbprint))
            {
                if ((errors & ~(SslPolicyErrors.RemoteCertificateChainErrors | SslPolicyErrors.RemoteCertificateNameMismatch)) != SslPolicyErrors.None
                    || chain == null
                    || chain.ChainStatus.Any(s => (s.Status & X509ChainStatusFlags.NotSignatureValid) != 0))
                {
                    return false;
                }
                return chain?.ChainElements.Cast<X509ChainElement>().Any(a => string.Equals(a.Certificate.Thumbprint, this.Settings.RemoteCertificateThumbprint, StringComparison.OrdinalIgnoreCase)) == true;
            }
            // A server that does not require a client certificate accepts a missing one; any other
            // error still rejects.
            if (this.Settings.AuthenticationType == EAuthenticationType.AsServer && !this.Settings.RequireClientCertificate)
            {
                errors &= ~SslPolicyErrors.RemoteCertificateNotAvailable;
            }
            return errors == SslPolicyErrors.None;
        }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public virtual BufferedStream GetStream()
        {
            return this.m_stream;
        }

        /// <summary>
        /// </summary>
        /// <returns></returns>
        public virtual SslStream GetInnerSslStream()
        {
            return this.m_innerSslStream;
        }

        private void HandleCertificate(SslStream sslStream)
        {
            switch (this.Settings.AuthenticationType)
            {
                case EAuthenticationType.AsServer:
                    sslStream.AuthenticateAsServer(
                        this.Settings.ServerCertificate,
                        this.Settings.RequireClientCertificate,
                        this.Settings.EnabledSslProtocols,
                        this.Settings.CheckCertificateRevocation);
                    break;
                case EAuthenticationType.AsClient:
                    sslStream.AuthenticateAsClient(
                        this.Settings.TargetHostName,
                        this.Settings.ClientCertificates,
                        this.Settings.EnabledSslProtocols,
                        this.Settings.CheckCertificateRevocation);
                    break;
                // Any value other than AsServer or AsClient fails here, inside the constructor.
                default:
                    throw new ArgumentException("Unsupported AuthenticationType");
            }
        }

        /// <summary>
        /// </summary>
        public void Dispose()
        {
            // The buffered stream goes first so pending bytes are flushed into the SslStream while
            // it is still open. Whether networkStream closes follows leaveInnerStreamOpen.
            this.m_stream?.Dispose();
            this.m_innerSslStream?.Dispose();
        }
    }
}
