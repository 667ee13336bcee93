using System;
using System.Net.Http;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;

namespace Singletons
{
    // The VELDADEX 1000 access log streams that VeldadexAccessLogPoller watches: one page per deck,
    // client and event type, loaded over HTTPS from the lift system and kept in PageCache.

    /// <summary>A page PageCache keeps by its Url: loaded to add it, flushed to remove it.</summary>
    public abstract class PageEntry
    {
        public string Url { get; protected set; }

        public abstract Task Load();

        public abstract Task Flush();
    }

    /// <summary>Reads one access log stream and hands each batch it reads to BatchReceived.</summary>
    public class LogFileWatcher : PageEntry
    {
        private readonly VeldadexApiConnection connection;

        public event EventHandler<LogBatch> BatchReceived;

        public LogFileWatcher(VeldadexApiConnection connection, string url)
        {
            this.connection = connection;
            Url = url;
        }

        public override async Task Load()
        {
            string json = await connection.GetStringAsync(Url).ConfigureAwait(false);
            if (!string.IsNullOrEmpty(json))
            {
                BatchReceived?.Invoke(this, new LogBatch { Header = new LogBatchHeader { Type = Url }, Json = json });
            }
        }

        public override Task Flush()
        {
            return Task.FromResult(true);
        }
    }

    public enum VeldadexAuthenticationMode
    {
        None,
        ClientCertificate
    }

    /// <summary>The lift system's address with the client certificate the requests are signed in with.</summary>
    public class VeldadexApiConnection
    {
        public VeldadexApiConnection(Uri baseAddress)
        {
            BaseAddress = baseAddress;
        }

        public Uri BaseAddress { get; }

        /// <summary>Seconds a request may take.</summary>
        public int Timeout { get; set; }

        public string ClientId { get; set; }

        public X509Certificate2Collection ClientCertificates { get; set; }

        public VeldadexAuthenticationMode AuthenticationMode { get; set; }

        internal async Task<string> GetStringAsync(string path)
        {
            var handler = new WebRequestHandler { SslProtocols = SslProtocols.Tls12 };
            if (AuthenticationMode == VeldadexAuthenticationMode.ClientCertificate && ClientCertificates != null)
            {
                handler.ClientCertificateOptions = ClientCertificateOption.Manual;
                handler.ClientCertificates.AddRange(ClientCertificates);
            }
            using (var client = new HttpClient(handler) { BaseAddress = BaseAddress })
            {
                if (Timeout > 0) client.Timeout = TimeSpan.FromSeconds(Timeout);
                return await client.GetStringAsync(path).ConfigureAwait(false);
            }
        }
    }
}

namespace IXLAVO.Integriti.ServerCommon.Communication.Veldadex1000.DTOs
{
    /// <summary>The direction of a lift access log stream.</summary>
    public enum AccessDirection
    {
        Both,
        In,
        Out
    }
}
