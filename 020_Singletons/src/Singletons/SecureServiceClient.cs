using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Authentication;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using Newtonsoft.Json;

namespace Singletons
{
    /// <summary>
    /// Where and how Veldadex1KCertificateClient reaches the VELDADEX 1000 certificate service:
    /// server, port, resource, user and the request settings of the next request.
    /// </summary>
    public class SecureServiceClient
    {
        public string DNSserver { get; set; }
        public int IPport { get; set; }
        public string ResourceName { get; set; }
        public string ResourceRoot { get; set; }
        public string Username { get; set; }
        public bool UseHTTPS { get; set; }
        public TimeSpan AuthenticationWaitTimeout { get; set; }
        public RequestMessage.AuthenticationType AuthenticationType { get; set; }
        public RequestMessage.RequestType RequestType { get; set; }
        public RequestMessage.DataFormat DataFormat { get; set; }
        public RequestMessage.MediaType MediaType { get; set; }
        public string Accept { get; set; }
        public string ContentType { get; set; }
    }

    /// <summary>One request to a SecureServiceClient's server, sent over HttpClient.</summary>
    public sealed class RequestMessage : IDisposable
    {
        public enum AuthenticationType { None, BasicAuthentication }
        public enum RequestType { Get, Post }
        public enum DataFormat { x_www_form_urlencoded }
        public enum MediaType { server_status_json }

        private readonly SecureServiceClient service;
        private readonly WebRequestHandler handler = new WebRequestHandler { SslProtocols = SslProtocols.Tls12 };
        private readonly HttpClient client;

        public RequestMessage(SecureServiceClient service)
        {
            this.service = service;
            client = new HttpClient(handler);
            if (service.AuthenticationWaitTimeout > TimeSpan.Zero) client.Timeout = service.AuthenticationWaitTimeout;
            if (service.AuthenticationType == AuthenticationType.BasicAuthentication)
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(service.Username + ":")));
            }
        }

        public void SetClientCertificates(X509Certificate2Collection certificates)
        {
            handler.ClientCertificateOptions = ClientCertificateOption.Manual;
            handler.ClientCertificates.AddRange(certificates);
        }

        public bool TryGet<T>(string path, Dictionary<string, string> query, out T response, out string error, MediaTypeHeaderValue accept)
        {
            return TrySend(HttpMethod.Get, path, query, null, null, accept, out response, out error);
        }

        public bool TryPost<T>(string path, Dictionary<string, string> query, out T response, out string error, MediaTypeHeaderValue contentType, string body)
        {
            return TrySend(HttpMethod.Post, path, query, contentType, body, null, out response, out error);
        }

        private bool TrySend<T>(HttpMethod method, string path, Dictionary<string, string> query, MediaTypeHeaderValue contentType, string body, MediaTypeHeaderValue accept, out T response, out string error)
        {
            var uri = new UriBuilder(service.UseHTTPS ? "https" : "http", service.DNSserver, service.IPport, service.ResourceRoot + service.ResourceName + path);
            if (query != null && query.Count > 0)
            {
                uri.Query = string.Join("&", query.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value)));
            }
            var request = new HttpRequestMessage(method, uri.Uri);
            if (!string.IsNullOrEmpty(service.Accept)) request.Headers.TryAddWithoutValidation("Accept", service.Accept);
            if (accept != null) request.Headers.Accept.Add(new MediaTypeWithQualityHeaderValue(accept.MediaType));
            if (body != null)
            {
                request.Content = new StringContent(body, Encoding.UTF8);
                request.Content.Headers.ContentType = contentType ?? (string.IsNullOrEmpty(service.ContentType) ? null : MediaTypeHeaderValue.Parse(service.ContentType));
            }
            HttpResponseMessage reply = client.SendAsync(request).GetAwaiter().GetResult();
            string text = reply.Content.ReadAsStringAsync().GetAwaiter().GetResult();
            response = typeof(T) == typeof(string) ? (T)(object)text : JsonConvert.DeserializeObject<T>(text);
            error = reply.IsSuccessStatusCode ? null : reply.ReasonPhrase;
            return reply.IsSuccessStatusCode;
        }

        public void Dispose()
        {
            client.Dispose();
        }
    }
}
