/*
 * Sets up the shared stream plumbing for a connection channel. Connect wraps the given stream in
 * either an SSL connection or a plain buffered stream, based on the settings, and stores the
 * result for GetBufferedStream and WriteString. Subclasses supply Start and Stop, call Connect
 * with their transport stream before sending, and raise Closed through OnClosed. Connect and
 * Dispose both lock syncRoot, and Dispose releases the SSL connection and the buffered stream on
 * its first call; any later call throws.
 */
using System;
using System.IO;
using System.Text;
using System.Net.Sockets;
using System.Threading;
using IXLAVO.Integriti.Common.Communication;
using IXLAVO.Integriti.Common.Communication.Interfaces;
using IXLAVO.Logging;
using IXLAVO.Util.SslConnection;
using System.Security.Cryptography.X509Certificates;
using System.Security.Authentication;

namespace Singletons
{
    public abstract class SecureConnectionBase : IDisposable
    {
        /// <summary>
        /// Used both as the SSL connection's buffer size and as the size of the plain
        /// BufferedStream.
        /// </summary>
        public const int BufferSize = 4096; //bytes

        protected CommunicationServiceConnectionSettings settings;
        /// <summary>
        /// Connect sets this to either the SSL connection's stream or a plain buffer around the
        /// caller's stream; it is null until then, so GetBufferedStream returns null and
        /// WriteString fails before Connect has run.
        /// </summary>
        private BufferedStream bufferedStream;
        /// <summary>
        /// Set only on the SSL paths of Connect and left null for plain streams, which is why
        /// Dispose checks it before disposing.
        /// </summary>
        protected SslConnection sslConnection;
        protected bool isDisposed = false;
        private bool isStopped;
        private string remoteEndName;

        public abstract void Start();

        public abstract void Stop();

        /// <summary>
        /// Shared by Connect and Dispose so a channel is not set up and torn down at the same time;
        /// it is protected, so subclasses can lock on it as well.
        /// </summary>
        protected object syncRoot = new SyncLock();

        protected SecureConnectionBase()
        {            
        }

        public bool IsStopped 
        { 
            get { return isStopped; }
            protected set { isStopped = value; }
        }

        public string RemoteEndName
        {
            get { return remoteEndName; }
            set { remoteEndName = value; }
        }

        /// <summary>
        /// Initialises the communication channel for the progressed stream.
        /// </summary>
        /// <param name="stream"></param>
        protected virtual void Connect(Stream stream, CommunicationServiceConnectionSettings SslCommunicationEndPointSettings)
        {
            // Lock to ensure that this channel has not already been initialised by another thread, 
            // or being initialised by multiple concurrent callers.
            lock (syncRoot)
            {
                IsStopped = true;
                this.settings = SslCommunicationEndPointSettings;

                // If an SSL precondition below fails (the stream is not a NetworkStream, or the
                // connection type is neither server nor client), it is logged and control falls
                // through to the plain buffered stream, so the channel still connects, only
                // without SSL.
                if (settings.SecurityType == ESecurityType.Ssl)
                {
                    NetworkStream networkStream = stream as NetworkStream;
                    if (networkStream == null)
                    {
                        Log.Write(LogLevel.Warning, ResourceStrings.FromMilliseconds(158085));
                    }
                    else if (SslCommunicationEndPointSettings.ConnectionType == EConnectionType.TcpServer)
                    {
                        // On the server side the handshake uses the server certificate from the
                        // settings; the client branch below passes a collection of client
                        // certificates instead.
                        SslConnectionSettings sslConnectionSettings = new SslConnectionSettings(SslCommunicationEndPointSettings.GetServerX509Certificate());
                        sslConnectionSettings.RemoteCertificateThumbprint = this.settings.RemoteCertificateThumbprint;
                        sslConnectionSettings.CheckCertificateRevocation = this.settings.CheckCertificateRevocation;
                        // ForceTls12OrHigher overrides the configured protocols: when it is true,
                        // a SslProtocolType of Tls11 still yields Tls12 | Tls13; when it is false,
                        // SslProtocolType is used as is.
                        sslConnectionSettings.EnabledSslProtocols = this.settings.ForceTls12OrHigher ? SslProtocols.Tls12 | SslProtocols.Tls13 : this.settings.SslProtocolType;
                        sslConnectionSettings.RequireClientCertificate = this.settings.RequireClientCertificate;
                        this.sslConnection = new SslConnection(sslConnectionSettings, networkStream, false, SecureConnectionBase.BufferSize);
                        this.bufferedStream = sslConnection.GetStream();
                        // Returning here stops the plain BufferedStream at the end of the method
                        // from replacing the SSL stream.
                        return;
                    }
                    else if (SslCommunicationEndPointSettings.ConnectionType == EConnectionType.TcpClient)
                    {
                        X509CertificateCollection certList;
                        try
                        {
                            certList = SslCommunicationEndPointSettings.GetClientX509Certificates();
                        } 
                        catch (Exception e)
                        {
                            // A failure to load client certificates is logged at Info level, and
                            // the handshake goes ahead with an empty collection instead of
                            // aborting the connect.
                            Log.WriteException(LogLevel.Info, e, ResourceStrings.FromMilliseconds(158217));
                            certList = new X509CertificateCollection();
                        }
                        
                        SslConnectionSettings sslConnectionSettings = new SslConnectionSettings(certList);
                        sslConnectionSettings.RemoteCertificateThumbprint = this.settings.RemoteCertificateThumbprint;
                        sslConnectionSettings.CheckCertificateRevocation = this.settings.CheckCertificateRevocation;
                        sslConnectionSettings.EnabledSslProtocols = this.settings.ForceTls12OrHigher ? SslProtocols.Tls12 | SslProtocols.Tls13 : this.settings.SslProtocolType;
                        sslConnectionSettings.RequireClientCertificate = SslCommunicationEndPointSettings.RequireClientCertificate;
                        this.sslConnection = new SslConnection(sslConnectionSettings, networkStream, false, SecureConnectionBase.BufferSize);
                        this.bufferedStream = sslConnection.GetStream();
                        return;
                    }
                    else
                    {
                        Log.Write(LogLevel.Notice, ResourceStrings.FromMilliseconds(158294));
                    }
                }

                // Reached when the security type is not Ssl or when one of the SSL preconditions
                // above failed.
                this.bufferedStream = new BufferedStream(stream, SecureConnectionBase.BufferSize);
            }
        }

        /// <summary>
        /// Returns the buffered stream to comunicate over
        /// </summary>
        /// <returns></returns>
        public BufferedStream GetBufferedStream() => bufferedStream;
        #region Channel send/receive

        /// <summary>
        /// Sends data over the channel stream.
        /// </summary>
        /// <param name="b">The data to be sent.</param>
        protected void WriteString(string b)
        {
            byte[] buff = Encoding.UTF8.GetBytes(b);
            // Flushing after each write sends the UTF-8 bytes at once instead of holding them
            // until the 4096-byte buffer fills.
            bufferedStream.Write(buff, 0, buff.Length);
            bufferedStream.Flush();
        }

        public event EventHandler Closed;

        protected void OnClosed()
        {
            EventHandler closedHandler = Closed;
            if (Closed != null)
                closedHandler(this, EventArgs.Empty);
        }

        #endregion

        #region Dispose pattern

        public virtual void Dispose()
        {
            lock (syncRoot)
            {
                // The check runs before the flag is set, so the first call disposes and every
                // later call throws ObjectDisposedException.
                ThrowIfDisposed();
                isDisposed = true;

                // The SSL connection is disposed before the stream it produced.
                if (sslConnection != null)
                {
                    sslConnection.Dispose();
                }
                if (bufferedStream != null)
                {
                    bufferedStream.Dispose();
                }
            }
        }

        protected virtual void ThrowIfDisposed()
        {
            if (isDisposed)
            {
                throw new ObjectDisposedException(ResourceStrings.FromMilliseconds(158405));
            }
        }

        #endregion
    }
}
