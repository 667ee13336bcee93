/*
 * Sends an HTTP GET for a URL and writes the response body to the log, reusing one HttpClient
 * across all instances.
 */
using System;
using IXLAVO.Logging;
using Newtonsoft.Json;
using System.Security.Cryptography.X509Certificates;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.AspNet.SignalR.Client;
using System.Net.Http.Headers;

namespace Singletons
{
    public class PageDownloader
    {
        /// <summary>
        /// Static and shared, so only the first constructor call creates the client and later
        /// instances reuse it.
        /// </summary>
        private static HttpClient _client;
        public PageDownloader()
        {
            if (_client == null)
            {
                _client = new HttpClient();
            }
        }
        public async Task FetchAsync(string url)
        {
            var req = new HttpRequestMessage();
            req.Method = HttpMethod.Get;
            req.RequestUri = new Uri(url + "");
            var resp = await _client.SendAsync(req);

            // The body is read and logged whatever the status code, because the response is never
            // checked for success.
            string message = await resp.Content.ReadAsStringAsync();

            Log.Write(LogLevel.Message, "IWS Response: {0}", message);
        }
    }
}
