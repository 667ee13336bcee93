using System;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json;

namespace IXLAVO.MobileAccess.WebApiClientToolkits
{
    /// <summary>
    /// Class <c>WebApiClient</c> Client for WebApi.
    /// </summary>
    public abstract class WebApiClient
    {
        /// <summary>
        /// Protected client constructor.
        /// </summary>
        protected WebApiClient() { }

        /// <summary>
        /// [required.] WebApi BaseAddress.
        /// </summary>
        public string? WebApiBaseAddress { get; set; }

        /// <summary>
        /// Gets and sets the optional HttpMessageHandler used by created clients.
        /// </summary>
        public static HttpMessageHandler? HttpMessageHandler { get; set; }

        /// <summary>
        /// CreateClient method creating <c>HttpClient</c> object with correct BaseAddress.
        /// </summary>
        /// <returns><c>HttpClient</c>.</returns>
        protected HttpClient CreateClient()
        {
            // Determine if are we using HttpMessageHandler or not
            HttpClient client = HttpMessageHandler==null? new HttpClient(): new HttpClient(HttpMessageHandler);
            // The endpoint paths are relative, so they resolve against this base. The base should
            // end with "/": "…/api" plus "CredentialApp/X" resolves to "…/CredentialApp/X", while
            // "…/api/" keeps the segment. A null base address makes the Uri constructor throw.
            client.BaseAddress = new Uri(WebApiBaseAddress);
            client.DefaultRequestHeaders.Accept.Clear();
            // This asks the service for JSON, which is the format JsonConvert parses on the reply.
            client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            return client;
        }
    }
}
