/*
 * Wraps one HttpClient, built once from an IHttpConnectionOptions, to send GET, POST, PUT, HEAD
 * and DELETE requests to a single configured server and turn the replies into typed values. Most
 * verbs have an async core, a synchronous wrapper that runs it through
 * AsyncHelpers.MakeSynchronous, and a Try form that catches exceptions, optionally logs them and
 * returns false. Every request gets its address from BuildUri and, when it has a body, its content
 * from ContentHandler, which serialises according to the DataFormat fixed at construction;
 * HandleResponseAsync parses replies by that same format. Any non-success reply goes to
 * HandleAuthorisationChallenge, which may retry once with a computed Digest header or a Bearer
 * token and otherwise throws HttpException. The client, its handler and its default headers are
 * shared by every call, so SetBearerToken, SetDefaultRequestHeaders and bearer retries change all
 * later requests until Dispose.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Reflection;
using System.Security.Cryptography;
using System.Web;
using System.Xml.Serialization;
using IXLAVO.Integriti;
using IXLAVO.Integriti.Integration.Interface;
using IXLAVO.Util;
using IXLAVO.Util.Translation;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace IXLAVO.Integration.Util
{
    /// <summary>
    /// Holds one HttpClient for its whole lifetime; the constructor must finish InitialiseWebClient
    /// before any request is made, and after Dispose every request method fails with
    /// ObjectDisposedException from the client.
    /// </summary>
    public class HttpRequestManager : IDisposable
    {
        /// <summary>
        /// Used only by the Try methods, and only when their logExceptions argument is true.
        /// </summary>
        private readonly LoggingOracle _loggingOracle;

        /// <summary>
        /// Basic Http request sever abstractor. Note; this class is *not* thread-safe.
        ///
        /// If more customisation is needed then deriving from this class is recommended.
        /// </summary>
        /// <param name="connectionOptions">
        ///     Set of options representing the target server.
        /// </param>
        /// <param name="dataFormat">Specify string serialisation method</param>
        /// <param name="authenticationType">Specifies the authentication method to use.</param>
        public HttpRequestManager(LoggingOracle loggingOracle, IHttpConnectionOptions connectionOptions,
            DataFormat dataFormat = DataFormat.Plain, AuthenticationType authenticationType = AuthenticationType.Basic)
            : this(loggingOracle, connectionOptions, null, dataFormat, authenticationType)
        {
            
        }

        /// <summary>
        /// Basic Http request sever abstractor. Note; this class is *not* thread-safe.
        ///
        /// If more customisation is needed then deriving from this class is recommended.
        /// </summary>
        /// <param name="connectionOptions">
        ///     Set of options representing the target server.
        /// </param>
        /// <param name="cookieContainer"> Http Cookie Container - used to store Forms Authentication Auth Token, if desired </param>
        /// <param name="dataFormat">Specify string serialisation method</param>
        /// <param name="authenticationType">Specifies the authentication method to use.</param>
        public HttpRequestManager(LoggingOracle loggingOracle, IHttpConnectionOptions connectionOptions, CookieContainer cookieContainer,
            DataFormat dataFormat = DataFormat.Plain, AuthenticationType authenticationType = AuthenticationType.Basic)
        {
            _loggingOracle = loggingOracle;
            
            // Options, format and authentication type are stored before InitialiseWebClient runs,
            // because it reads all three to choose credentials, Accept header, timeout and
            // certificate callback.
            _connectionOptions = connectionOptions;
            _dataFormat = dataFormat;
            _authenticationType = authenticationType;
            // The settings object comes from a per-instance field initializer, so the converter is
            // added once per manager; assigning a new JsonSerializerSettings later drops it, and
            // both ContentHandler and HandleResponseAsync use whatever object the property holds
            // at call time.
            JsonSerializerSettings.Converters.Add(new JsonStringToEnumConverter());
            // A null cookieContainer leaves the handler's own default container in place.
            InitialiseWebClient(cookieContainer);
        }

        /// <summary>
        /// Option for the preferred type of certificate checking to use
        /// </summary>
        [TypeConverter(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
        public enum CertificateValidationMode
        {
            [IRDescription ("Default")]            
            Default,
            [IRDescription ("Accept All")]     
            AcceptAll,
            [IRDescription ("Specified Thumbprint")] 
            SpecifiedThumbprint,
            // The name the RTLS tag plug-in (078) uses.
            CertificateThumbprint = SpecifiedThumbprint
        }

        /// <summary>
        /// Specify Http content format
        /// </summary>
        public enum DataFormat
        {
            /// <summary>
            /// Basic GET request query suffix - as per Standard HTML web form submissions If already specified via 
            /// the 'colon' prefixed URI parameters then this data will be appended on
            /// If provided as the typed message body, then it will also be appended
            /// </summary>
            Plain,
            /// <summary>
            /// Treats the provided typed message body as XML content
            /// </summary> 
            XML,
            /// <summary>
            /// Treats the provided typed message body as JSON content
            /// </summary>
            JSON,
            /// <summary>
            /// Treats the provided typed message body as Server-Sent-Events content
            /// </summary>
            EventStream,
            /// <summary>
            /// Query data in the message body URL formatted (application/x-www-form-urlencoded)
            /// </summary>
            FormUrlEncoded,
            // The name the RTLS tag plug-in (078) uses.
            Xml = XML
        }

        /// <summary>
        /// Specify the Request HTTP header 'Authorization' type
        /// </summary>
        public enum AuthenticationType
        {
            /// <summary>
            /// Basic Authentication: Sends the username and password in plain text
            /// </summary>
            Basic,

            /// <summary>
            /// Digest Authentication: Sends the username and password in an MD5 hashed
            /// string. This process requires an exchange with the server to obtain 
            /// the authorization token
            /// </summary>
            Digest,

            /// <summary>
            /// Bearer Token: Client must obtain an authorization token from the server separately
            /// (usually pre-purchased separately) and set it on the HttpRequestManager using
            /// the HttpRequestManager.SetBearerToken(string) method.
            /// </summary>
            BearerToken,

            /// <summary>
            /// No Authorization header and no credentials (the key-cabinet plug-in's REST client).
            /// </summary>
            None,

            /// <summary>
            /// The RTLS tag plug-in's (078) name: the handler's credential answers a Basic or a Digest
            /// challenge alike.
            /// </summary>
            BasicOrDigest = Basic
        }

        /// <summary>
        /// Request content MIME type
        /// </summary>
        public enum MediaType
        {
            /// <summary>
            /// Only the lower-cased name is used, as the main type of the media type ContentHandler
            /// writes, e.g. Text with JSON gives "text/json".
            /// </summary>
            Text,
            Application
        }

        /// <summary>
        /// Plain settings holder; its string fields start as empty rather than null, so the
        /// IsNullOrEmpty checks in InitialiseWebClient and the string joins in BuildUri never meet
        /// a null from an unset property.
        /// </summary>
        public class ConnectionOptions : IHttpConnectionOptions
        {
            public ConnectionOptions()
            {
            }

            private string _server = "";

            public string Address
            {
                get => _server;
                set => _server = value;
            }

            /// <summary>
            /// Starts at 0 and is passed unchanged to UriBuilder in BuildUri and into the Digest
            /// credential URI.
            /// </summary>
            private int _serverPort;

            public int Port
            {
                get => _serverPort;
                set => _serverPort = value;
            }

            private string _username = "";

            public string Name
            {
                get => _username;
                set => _username = value;
            }

            private string _password = "";

            public string Password
            {
                get => _password;
                set => _password = value;
            }

            private string _path = "";

            /// <summary>
            /// Joined in front of every relative path in BuildUri, e.g. Prefix "api" and path
            /// "widget" give "api/widget"; it is ignored when the path is already an absolute http
            /// or https address.
            /// </summary>
            public string Prefix
            {
                get => _path;
                set => _path = value;
            }

            private bool _useHttps;

            public bool UseHttps
            {
                get => _useHttps;
                set => _useHttps = value;
            }

            /// <summary>
            /// Starts as Default, the first enum value, under which a certificate with policy
            /// errors passes only if its chain contains ExpectedTumbprint.
            /// </summary>
            private CertificateValidationMode _certificateValidationMode;

            public CertificateValidationMode CertificateValidationMode
            {
                get => _certificateValidationMode;
                set => _certificateValidationMode = value;
            }
            
            
            /// <summary>
            /// Read only in SpecifiedThumbprint mode, where it is compared, ignoring case, with the
            /// thumbprint of the chain's last element.
            /// </summary>
            private string _certificateThumbprint = "";

            public string CertificateThumbprint
            {
                get => _certificateThumbprint;
                set => _certificateThumbprint = value;
            }

            /// <summary>
            /// Copied into HttpClient.Timeout once during construction; changing it afterwards has
            /// no effect on an existing manager.
            /// </summary>
            private TimeSpan _requestTimeout = TimeSpan.FromSeconds(30);

            public TimeSpan RequestTimeout
            {
                get => _requestTimeout;
                set => _requestTimeout = value;
            }
        }

        /// <summary>
        /// Called only from HandleBearerTokenChallenge after a 401 in BearerToken mode; if it is
        /// null or returns a blank token, the 401 stands and the caller receives an HttpException.
        /// </summary>
        public Func<IHttpConnectionOptions, string> GetAuthenticationToken { private get; set; }

        /// <summary>
        /// NullValueHandling.Ignore makes serialised JSON bodies leave out null properties.
        /// </summary>
        private JsonSerializerSettings _jsonSerializerSettings = new JsonSerializerSettings() { NullValueHandling = NullValueHandling.Ignore };
        public JsonSerializerSettings JsonSerializerSettings
        {
            get => _jsonSerializerSettings;
            set => _jsonSerializerSettings = value;
        }
        /// <summary>
        /// Thumbprint that Default certificate mode accepts anywhere in a chain that otherwise
        /// failed validation.
        /// </summary>
        private const string ExpectedTumbprint = "FB86DE9342A6B1751E9FF94E0DA9E32045057EB2";
        /// <summary>
        /// Created once in InitialiseWebClient; its DefaultRequestHeaders carry Accept,
        /// Authorization and any custom headers into every later request.
        /// </summary>
        private HttpClient _httpClient;
        /// <summary>
        /// Set only by Dispose; nothing in this class reads it.
        /// </summary>
        public bool IsHttpClientDisposed;
        /// <summary>
        /// Kept so credentials, cookies and the certificate callback can be placed on the handler,
        /// including later through RegisterRemoteCertificateValidationCallback.
        /// </summary>
        private WebRequestHandler _httpClientHandler;
        private readonly IHttpConnectionOptions _connectionOptions;
        /// <summary>
        /// Decides which credentials the handler receives and which retry
        /// HandleAuthorisationChallenge may attempt after a 401.
        /// </summary>
        private readonly AuthenticationType _authenticationType;
        /// <summary>
        /// Chooses the Accept header, how ContentHandler serialises bodies and how
        /// HandleResponseAsync parses replies.
        /// </summary>
        private readonly DataFormat _dataFormat;


        /// <summary>
        /// By default messages sent as XML will not have an XML declaration prepended.
        /// Set this to true if the message needs the XML declaration, such as <?xml version="1.0" encoding="UTF-8"?>
        /// </summary>
        public bool IncludeXmlDeclaration;


        /// <summary>
        /// Controls the request content MIME type eg 'text', or 'application'
        /// </summary>
        public MediaType ContentMediaType{ get => _mediaType; set => _mediaType = value; }

        /// <summary>
        /// Defaults to Text, the first enum value, so XML and JSON bodies are sent as text/xml or
        /// text/json unless this is set to Application.
        /// </summary>
        private MediaType _mediaType;

        private static readonly Dictionary<string, RemoteCertificateValidationCallback>
            CertificateValidationCallbacksCache = new Dictionary<string, RemoteCertificateValidationCallback>();

        /// <summary>
        /// Configures the handler before the HttpClient wraps it, then sets Accept, timeout and the
        /// certificate callback; the handler must be complete first because its properties cannot
        /// change once requests start.
        /// </summary>
        private void InitialiseWebClient(CookieContainer cookieContainer)
        {
            _httpClientHandler = new WebRequestHandler();
            
            // add cookie container, if provided
            if (cookieContainer != null)
            {
                _httpClientHandler.CookieContainer = cookieContainer;
            }

            // Credentials go on the handler only when both name and password are non-empty;
            // otherwise no mode gets handler credentials, though HandleDigestChallenge still
            // hashes whatever name and password are set.
            if (!string.IsNullOrEmpty(_connectionOptions.Name))
            {
                if (!string.IsNullOrEmpty(_connectionOptions.Password))
                {
                    NetworkCredential networkCredential = new NetworkCredential(_connectionOptions.Name, _connectionOptions.Password);
                    switch(_authenticationType)
                    {
                        // BearerToken takes no network credential, since its token travels in the
                        // Authorization header from SetBearerToken or HandleBearerTokenChallenge;
                        // None has no case here and also gets nothing.
                        case AuthenticationType.BearerToken:
                            break;
                        case AuthenticationType.Basic:
                            // Basic, and its alias BasicOrDigest, puts the credential straight on
                            // the handler, which answers the server's challenge with it.
                            _httpClientHandler.Credentials = networkCredential;
                            break;
                        case AuthenticationType.Digest:
                            var myNetCache = new CredentialCache();

                            //Applies the credentials to a specific URL
                            myNetCache.Add(new Uri(string.Format("{0}://{1}:{2}", _connectionOptions.UseHttps ? "https" : "http", _connectionOptions.Address, _connectionOptions.Port)), "Digest", networkCredential);
                            _httpClientHandler.Credentials = myNetCache;
                            break;
                    }
                }
            }

            _httpClient = new HttpClient(_httpClientHandler);
            // Cleared first so only the single Accept value picked below is sent; Plain adds none.
            _httpClient.DefaultRequestHeaders.Accept.Clear();
            switch(_dataFormat)
            {
                case DataFormat.XML:
                    _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/xml"));
                    break;
                case DataFormat.JSON:
                    _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                    break;
                case DataFormat.EventStream:
                    _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("text/event-stream"));
                    break;
                case DataFormat.FormUrlEncoded:
                    _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));
                    break;
                default:
                    break;
            }

            // HttpClient cancels any request that does not complete within this span, raising
            // TaskCanceledException.
            _httpClient.Timeout = _connectionOptions.RequestTimeout;

            // The custom callback is installed only for HTTPS; plain HTTP has no certificate to
            // check.
            if (_connectionOptions.UseHttps)
            {
                _httpClientHandler.ServerCertificateValidationCallback = ServerCertificateValidationCallback;
            }
        }

        /// <summary>
        /// Replaces the Authorization default header for every later request on this client,
        /// whatever AuthenticationType was chosen.
        /// </summary>
        public void SetBearerToken(string tokenValue)
        {

            var headerValue = new AuthenticationHeaderValue("Bearer", tokenValue);
            _httpClient.DefaultRequestHeaders.Authorization = headerValue;
        }

        /// <summary>
        /// Accepts in this order: no policy errors always passes, AcceptAll passes anything,
        /// Default searches the chain for ExpectedTumbprint, and any other mode compares only the
        /// chain's last element with the configured thumbprint.
        /// </summary>
        private bool ServerCertificateValidationCallback(object sender, X509Certificate cert, X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
            // If there's no error always approve
            if (sslPolicyErrors == SslPolicyErrors.None)
            {
                return true;
            }
            
            if (_connectionOptions.CertificateValidationMode == CertificateValidationMode.AcceptAll)
            {
                return true;
            }

            if (_connectionOptions.CertificateValidationMode == CertificateValidationMode.Default)
            {
                // Look up the chain thumbprints in reverse order (i.e. root certificate first, down to the end-entity certificate last)
                for (var i = chain.ChainElements.Count - 1; i != -1; i--)
                {
                    // Walks indices Count-1 down to 0 and accepts at the first thumbprint equal to
                    // ExpectedTumbprint ignoring case; a chain of 3 checks indices 2, 1 and 0 and
                    // falls through to false if none match.
                    if (string.Equals(chain.ChainElements[i].Certificate.Thumbprint, ExpectedTumbprint,
                        StringComparison.CurrentCultureIgnoreCase))
                        return true;
                }
                return false;
            }

            // Only the element at index Count-1 is compared; a configured thumbprint that matches
            // some other element of the chain is rejected.
            return string.Equals(chain.ChainElements[chain.ChainElements.Count-1].Certificate.Thumbprint, _connectionOptions.CertificateThumbprint,
                StringComparison.CurrentCultureIgnoreCase);
        }

        
        /// <summary>
        /// Cancels the requests still waiting for an answer; they end with TaskCanceledException.
        /// </summary>
        public void CancelPendingRequests() => _httpClient.CancelPendingRequests();

        /// <summary>
        /// Clear removes every default header, including the Accept header from InitialiseWebClient
        /// and any Authorization header, so the list must contain them if they are still needed;
        /// Add throws on a header name or value it rejects.
        /// </summary>
        public void SetDefaultRequestHeaders(List<(string,string)> requestHeaders)
        {
            _httpClient.DefaultRequestHeaders.Clear();
            foreach (var header in requestHeaders)
            {
                _httpClient.DefaultRequestHeaders.Add(header.Item1,header.Item2);
            }
        }

        /// <summary>
        /// Replaces the callback installed for HTTPS, so the CertificateValidationMode options stop
        /// applying; call it before the first request, because the handler refuses property changes
        /// after requests have started.
        /// </summary>
        public void RegisterRemoteCertificateValidationCallback(RemoteCertificateValidationCallback callback)
        {
            _httpClientHandler.ServerCertificateValidationCallback = callback;
        }

        #region TryHttp Get Requests

        /// <summary>
        /// Try to send a HTTP GET request to the target server.
        /// </summary>
        /// <param name="path">Server-side endpoint path (as per .NET WebApi e.g. 'api/widget')</param>
        /// <param name="parameters">Name-value collection of parameters to include as part of the URI</param>
        /// <param name="logExceptions">Set to true if all exceptions should be logged. Otherwise, exceptions are <b>not</b> logged by the method.</param>
        /// <param name="response">The response message's content. Set to null if request fails.</param>
        /// <returns>Whether the request succeeded or not, and the raw HttpResponseMessage.</returns>
        public bool TrySendHttpGetRequest<T>(string path, NameValueCollection parameters, bool logExceptions, out T response) where T : class
        {
            // Set first so the out value is null on every failure path.
            response = default(T);

            try
            {
                response = SendHttpGetRequest<T>(path, parameters);
                // A call that succeeds but yields null, such as a Plain-format reply with T other
                // than string or HttpResponseMessage, still reports false.
                return response != null;
            }
            catch (System.Threading.ThreadAbortException)
            {
                // ignore and don't report ThreadAbortExceptions because Fusion/Activator threads can sometimes be forcibly killed without consent
                return false;
            }
            catch (Exception e)
            {
                // Reached alike for HttpException from a failed status, transport errors, timeouts
                // and parse errors; the message names the path and the configured address, not the
                // full URI.
                if (logExceptions)
                {
                     _loggingOracle.WriteExceptionToLog("HTTP GET request failed: " + path + ". Server: " + _connectionOptions.Address,
                        e);
                }

                return false;
            }
        }

        public bool TrySendHttpGetRequest<T>(string path, NameValueCollection parameters, out T response) where T : class
        {
            // Convenience overload that always logs exceptions.
            return TrySendHttpGetRequest(path, parameters, true, out response);
        }

        /// <summary>
        /// Sends a HTTP GET request to the target server 
        /// and waits for the response.
        /// </summary>
        /// <param name="path">Server-side endpoint path (as per .NET WebApi e.g. 'api/widget')</param>
        /// <param name="parameters">Name-value collection of parameters to include as part of the URI</param>
        /// <returns>The response message's content.</returns>
        public T SendHttpGetRequest<T>(string path, NameValueCollection parameters) where T : class
        {
            // Blocks the calling thread on the async method through AsyncHelpers.MakeSynchronous,
            // passing 30000.
            T result = AsyncHelpers.MakeSynchronous(() => SendHttpGetRequestAsync<T>(path, parameters), 30000);

            return result;
        }

        /// <summary>
        /// Asynchronously sends a HTTP GET request to the target server 
        /// and waits for the response.
        /// </summary>
        /// <param name="path">Server-side endpoint path (as per .NET WebApi e.g. 'api/widget')</param>
        /// <param name="parameters">Name-value collection of parameters to include as part of the URI</param>
        /// <returns>A task containing the response message's content.</returns>
        public async Task<T> SendHttpGetRequestAsync<T>(string path, NameValueCollection parameters)
            where T : class
        {
            var response = await RetrieveGetRequestResponseAsync(path, parameters);
            // Any non-success status goes to HandleAuthorisationChallenge, which either returns a
            // successful retried response or throws, so HandleResponseAsync only ever sees
            // successes.
            if (!response.IsSuccessStatusCode)
                response = await HandleAuthorisationChallenge(response, HttpCompletionOption.ResponseContentRead);
            return await HandleResponseAsync<T>(response);
        }

        /// <summary>
        /// Send a HTTP GET request to the target server.
        /// </summary>
        /// <param name="path">Server-side endpoint path (as per .NET WebApi e.g. 'api/widget')</param>
        /// <param name="parameters">Name-value collection of parameters to include as part of the URI</param>
        public HttpResponseMessage RetrieveGetRequestResponse(string path, NameValueCollection parameters)
        {
            // Returns the raw response with no status check and no challenge handling, so a 401 or
            // 500 comes back as an ordinary response.
            HttpResponseMessage result = AsyncHelpers.MakeSynchronous(() => RetrieveGetRequestResponseAsync(path, parameters), 30000);
            return result;
        }

        /// <summary>
        /// Asynchronously send a HTTP GET request to the target server.
        /// </summary>
        /// <param name="path">Server-side endpoint path (as per .NET WebApi e.g. 'api/widget')</param>
        /// <param name="parameters">Name-value collection of parameters to include as part of the URI</param>
        public async Task<HttpResponseMessage> RetrieveGetRequestResponseAsync(string path, NameValueCollection parameters)
        {
            // The GET carries no body; parameters become the query string.
            var uri = BuildUri(path, parameters);

            return await _httpClient.GetAsync(uri);
        }

        #endregion

        #region TryHttp Post Requests

        /// <summary>
        /// Try to send a HTTP POST request to the target server.
        /// </summary>
        /// <param name="path">Server-side endpoint path (as per .NET WebApi e.g. 'api/widget')</param>
        /// <param name="parameters">Name-value collection of parameters to include as part of the URI</param>
        /// <param name="body">Message content as a serializable type (or an HttpContent)</param>
        /// <param name="logExceptions">Set to true if all exceptions should be logged. Otherwise, exceptions are <b>not</b> logged by the method.</param>
        /// <param name="response">The response message's content. Set to null if request fails.</param>
        /// <returns>Whether the request succeeded or not, and the raw HttpResponseMessage.</returns>
        public bool TrySendHttpPostRequest<T>(string path, NameValueCollection parameters, object body, bool logExceptions, out T response) where T : class
        {
            response = default(T);

            try
            {
                response = SendHttpPostRequest<T>(path, parameters, body);
                // As in the GET form, a null parsed result reports false even when the server
                // answered with success.
                return response != null;
            }
            catch (System.Threading.ThreadAbortException)
            {
                // ignore and don't report ThreadAbortExceptions because Fusion/Activator threads can sometimes be forcibly killed without consent
                return false;
            }
            catch (Exception e)
            {
                if (logExceptions)
                {
                    _loggingOracle.WriteExceptionToLog(
                        "HTTP POST request failed: " + path + ". Server: " + _connectionOptions.Address,e);
                }

                return false;
            }
        }

        public bool TrySendHttpPostRequest<T>(string path, NameValueCollection parameters, object body, out T response) where T : class
        {
            // Convenience overload that always logs exceptions.
            return TrySendHttpPostRequest(path, parameters, body, true, out response);
        }

        /// <summary>
        /// Sends a HTTP POST request to the target server 
        /// and waits for the response.
        /// </summary>
        /// <param name="path">Server-side endpoint path (as per .NET WebApi e.g. 'api/widget')</param>
        /// <param name="parameters">Name-value collection of parameters to include as part of the URI</param>
        /// <param name="body">Message content as a serializable type (or an HttpContent)</param>
        /// <returns>The response message's content as a string.</returns>
        public T SendHttpPostRequest<T>(string path, NameValueCollection parameters, object body) where T : class
        {
            // Blocks on SendHttpPostRequestAsync through AsyncHelpers.MakeSynchronous, passing
            // 30000.
            T result = AsyncHelpers.MakeSynchronous(() => SendHttpPostRequestAsync<T>(path, parameters, body), 30000);

            return result;
        }

        /// <summary>
        /// Sends a HTTP POST request to the target server 
        /// and waits for the response.
        /// </summary>
        /// <param name="path">Server-side endpoint path (as per .NET WebApi e.g. 'api/widget')</param>
        /// <param name="parameters">Name-value collection of parameters to include as part of the URI</param>
        /// <param name="body">Message content as a serializable type (or an HttpContent)</param>
        /// <returns>A task containing the response message's content as a string.</returns>
        public async Task<T> SendHttpPostRequestAsync<T>(string path, NameValueCollection parameters, object body)
            where T : class
        {
            var uri = BuildUri(path, parameters);
            // ContentHandler picks the content type from DataFormat unless body is already a
            // string or HttpContent.
            var response = await RetrievePostRequestResponseAsync(uri, ContentHandler(body));
            if (!response.IsSuccessStatusCode)
                response = await HandleAuthorisationChallenge(response, HttpCompletionOption.ResponseContentRead, ContentHandler(body));
            return await HandleResponseAsync<T>(response);
        }

        /// <summary>
        /// Send a HTTP POST request to the target server.
        /// </summary>
        /// <param name="path">Server-side endpoint path (as per .NET WebApi e.g. 'api/widget')</param>
        /// <param name="parameters">Name-value collection of parameters to include as part of the URI</param>
        /// <param name="content">Message content as HttpContent</param>
        public HttpResponseMessage RetrievePostRequestResponse(string path, NameValueCollection parameters, HttpContent content)
        {
            var uri = BuildUri(path, parameters);
            // Builds the URI here and delegates to the Uri overload; neither overload runs the
            // authorisation retry.
            return RetrievePostRequestResponse(uri, content);
        }

        /// <summary>
        /// Send a HTTP POST request to the target server.
        /// </summary>
        /// <param name="content">Message content as HttpContent</param>
        public HttpResponseMessage RetrievePostRequestResponse(Uri uri, HttpContent content)
        {
            HttpResponseMessage result = AsyncHelpers.MakeSynchronous(() => RetrievePostRequestResponseAsync(uri, content), 30000);
            return result;
        }

        /// <summary>
        /// Asynchronously send a HTTP POST request to the target server.
        /// </summary>
        /// <param name="content">Message content as HttpContent</param>
        public async Task<HttpResponseMessage> RetrievePostRequestResponseAsync(Uri uri, HttpContent content)
        {
            // Raw POST: the response is returned whatever its status, with no retry.
            return await _httpClient.PostAsync(uri, content);
        }

        #endregion

        #region TryHttp Put Requests

        /// <summary>
        /// Try to send a HTTP PUT request to the target server.
        /// </summary>
        /// <param name="path">Server-side endpoint path (as per .NET WebApi e.g. 'api/widget')</param>
        /// <param name="parameters">Name-value collection of parameters to include as part of the URI</param>
        /// <param name="body">Message content as a serializable type (or an HttpContent)</param>
        /// <param name="logExceptions">Set to true if all exceptions should be logged. Otherwise, exceptions are <b>not</b> logged by the method.</param>
        /// <param name="response">The response message's content. Set to null if request fails.</param>
        /// <returns>Whether the request succeeded or not, and the raw HttpResponseMessage.</returns>
        public bool TrySendHttpPutRequest<T>(string path, NameValueCollection parameters, object body, bool logExceptions, out T response) where T : class
        {
            response = default(T);

            try
            {
                response = SendHttpPutRequest<T>(path, parameters, body);
                // A null parsed result reports false even for a successful reply.
                return response != null;
            }
            catch (System.Threading.ThreadAbortException)
            {
                // ignore and don't report ThreadAbortExceptions because Fusion/Activator threads can sometimes be forcibly killed without consent
                return false;
            }
            catch (Exception e)
            {
                if (logExceptions)
                {
                    _loggingOracle.WriteExceptionToLog("HTTP PUT request failed: " + path + ". Server: " + _connectionOptions.Address,e);
                }

                return false;
            }
        }

        public bool TrySendHttpPutRequest<T>(string path, NameValueCollection parameters, object body, out T response) where T : class
        {
            return TrySendHttpPutRequest(path, parameters, body, true, out response);
        }

        /// <summary>
        /// Sends a HTTP PUT request to the target server 
        /// and waits for the response.
        /// </summary>
        /// <param name="path">Server-side endpoint path (as per .NET WebApi e.g. 'api/widget')</param>
        /// <param name="parameters">Name-value collection of parameters to include as part of the URI</param>
        /// <param name="body">Message content as a serializable type (or an HttpContent)</param>
        /// <returns>The response message's content.</returns>
        public T SendHttpPutRequest<T>(string path, NameValueCollection parameters, object body) where T : class
        {
            // Blocks on SendHttpPutRequestAsync through AsyncHelpers.MakeSynchronous, passing
            // 30000.
            return AsyncHelpers.MakeSynchronous(() => SendHttpPutRequestAsync<T>(path, parameters, body), 30000);
        }

        /// <summary>
        /// Asynchronously sends a HTTP PUT request to the target server 
        /// and waits for the response.
        /// </summary>
        /// <param name="path">Server-side endpoint path (as per .NET WebApi e.g. 'api/widget')</param>
        /// <param name="parameters">Name-value collection of parameters to include as part of the URI</param>
        /// <param name="body">Message content as a serializable type (or an HttpContent)</param>
        /// <returns>A task containing the response message's content.</returns>
        public async Task<T> SendHttpPutRequestAsync<T>(string path, NameValueCollection parameters, object body)
            where T : class
        {
            // The URI and content are built inline; the flow matches SendHttpPostRequestAsync.
            var response = await RetrievePutRequestResponseAsync(BuildUri(path, parameters), ContentHandler(body));
            if (!response.IsSuccessStatusCode)
                response = await HandleAuthorisationChallenge(response, HttpCompletionOption.ResponseContentRead, ContentHandler(body));
            return await HandleResponseAsync<T>(response);
        }

        /// <summary>
        /// Send a HTTP PUT request to the target server.
        /// </summary>
        /// <param name="content">Message content as HttpContent</param>
        public HttpResponseMessage RetrievePutRequestResponse(Uri uri, HttpContent content)
        {
            // Raw PUT with no status check and no retry.
            return AsyncHelpers.MakeSynchronous(() => RetrievePutRequestResponseAsync(uri, content), 30000);
        }

        /// <summary>
        /// Asynchronously send a HTTP PUT request to the target server.
        /// </summary>
        /// <param name="content">Message content as HttpContent</param>
        public async Task<HttpResponseMessage> RetrievePutRequestResponseAsync(Uri uri, HttpContent content)
        {
            return await _httpClient.PutAsync(uri, content);
        }
        #endregion

        #region TryHttpHead Requests

        /// <summary>
        /// Try to send a HTTP HEAD request to the target server.
        /// </summary>
        /// <param name="path">Server-side endpoint path (as per .NET WebApi e.g. 'api/widget')</param>
        /// <param name="parameters">Name-value collection of parameters to include as part of the URI</param>
        /// <param name="logExceptions">Set to true if all exceptions should be logged. Otherwise, exceptions are <b>not</b> logged by the method.</param>
        /// <param name="response">The response message's content.</param>
        /// <returns>Whether the request succeeded or not, and the raw HttpResponseMessage.</returns>
        public bool TrySendHttpHeadRequest(string path, NameValueCollection parameters, bool logExceptions, out HttpResponseMessage response)
        {
            // Unlike the other Try methods this returns the HttpResponseMessage itself, since a
            // HEAD reply has only headers to inspect.
            response = null;

            try
            {
                var headResponse = RetrieveHeadRequestResponse(path, parameters);
                
                // The challenge retry runs synchronously here because this method is not async; a
                // reply that is still not successful throws into the catch below.
                if (!headResponse.IsSuccessStatusCode)
                {
                    headResponse = AsyncHelpers.MakeSynchronous(
                        () => HandleAuthorisationChallenge(headResponse, HttpCompletionOption.ResponseContentRead), 30000);
                }

                response = headResponse;
                // After the retry the response is always successful, so true here means a success
                // status.
                return response != null;
            }
            catch (System.Threading.ThreadAbortException)
            {
                // ignore and don't report ThreadAbortExceptions because Fusion/Activator threads can sometimes be forcibly killed without consent
                return false;
            }
            catch (Exception e)
            {
                if (logExceptions)
                {
                    _loggingOracle.WriteExceptionToLog("HTTP HEAD request failed: " + path + ". Server: " + _connectionOptions.Address,e);
                }

                return false;
            }
        }

        public bool TrySendHttpHeadRequest(string path, NameValueCollection parameters, out HttpResponseMessage response)
        {
            // Convenience overload that always logs exceptions.
            return TrySendHttpHeadRequest(path, parameters, true, out response);
        }

        /// <summary>
        /// Sends a HTTP HEAD request to the target server.
        /// The response body is always empty.
        /// </summary>
        /// <param name="path">Server-side endpoint path (as per .NET WebApi e.g. 'api/widget')</param>
        /// <param name="parameters">Name-value collection of parameters to include as part of the URI</param>
        /// <returns>The response message's headers.</returns>
        public HttpResponseMessage RetrieveHeadRequestResponse(string path, NameValueCollection parameters)
        {
            // Sends an explicit HttpMethod.Head message because HttpClient has no HEAD shortcut;
            // no status check happens here.
            HttpResponseMessage result = AsyncHelpers.MakeSynchronous(
                () => _httpClient.SendAsync(new HttpRequestMessage(HttpMethod.Head, BuildUri(path, parameters))), 30000);
            return result;
        }
        #endregion

        #region TryHttp Delete Requests

      
        /// <summary>
        /// Sends a HTTP DELETE request to the target server 
        /// and waits for the response.
        /// </summary>
        /// <param name="path">Server-side endpoint path (as per .NET WebApi e.g. 'api/widget')</param>
        /// <param name="parameters">Name-value collection of parameters to include as part of the URI</param>
        /// <returns>An HttpStatusCode describing the outcome</returns>
        public HttpStatusCode SendHttpDelete(string path, NameValueCollection parameters)
        {
            // Blocks on SendHttpDeleteAsync through AsyncHelpers.MakeSynchronous, passing 30000.
            return AsyncHelpers.MakeSynchronous(() => SendHttpDeleteAsync(path, parameters), 30000);
        }

        /// <summary>
        /// Asynchronously sends a HTTP DELETE request to the target server 
        /// and waits for the response.
        /// </summary>
        /// <param name="path">Server-side endpoint path (as per .NET WebApi e.g. 'api/widget')</param>
        /// <param name="parameters">Name-value collection of parameters to include as part of the URI</param>
        /// <returns>A task containing an HttpStatusCode describing the outcome</returns>
        public async Task<HttpStatusCode> SendHttpDeleteAsync(string path, NameValueCollection parameters)
        {
            // The DELETE carries no body; parameters become the query string.
            var response = await _httpClient.DeleteAsync(BuildUri(path, parameters));
            if (response.IsSuccessStatusCode)
            {
                return response.StatusCode;
            }
            else
            {
                // The retry returns only a successful response or throws HttpException, so this
                // method never returns a failure code such as 404; that case arrives as an
                // exception instead.
                response = await HandleAuthorisationChallenge(response, HttpCompletionOption.ResponseContentRead);
                return response.StatusCode;
            }
        }

        /// <summary>
        /// Sends a HTTP DELETE request to the target server 
        /// and waits for the response.
        /// </summary>
        /// <param name="path">Server-side endpoint path (as per .NET WebApi e.g. 'api/widget')</param>
        /// <param name="parameters">Name-value collection of parameters to include as part of the URI</param>
        /// <returns>The response message's content.</returns>
        public T SendHttpDelete<T>(string path, NameValueCollection parameters) where T : class
        {
            // Blocks on the generic SendHttpDeleteAsync through AsyncHelpers.MakeSynchronous,
            // passing 30000.
            return AsyncHelpers.MakeSynchronous(() => SendHttpDeleteAsync<T>(path, parameters), 30000);
        }

        /// <summary>
        /// Asynchronously sends a HTTP DELETE request to the target server 
        /// and waits for the response.
        /// </summary>
        /// <param name="path">Server-side endpoint path (as per .NET WebApi e.g. 'api/widget')</param>
        /// <param name="parameters">Name-value collection of parameters to include as part of the URI</param>
        /// <returns>A task containing the response message's content.</returns>
        public async Task<T> SendHttpDeleteAsync<T>(string path, NameValueCollection parameters) where T : class
        {
            // Same flow as the status-code form, but the reply body is parsed through
            // HandleResponseAsync.
            var response = await _httpClient.DeleteAsync(BuildUri(path, parameters));
            if (response.IsSuccessStatusCode)
            {
                return await HandleResponseAsync<T>(response);
            }
            else
            {
                response = await HandleAuthorisationChallenge(response, HttpCompletionOption.ResponseContentRead);
                return await HandleResponseAsync<T>(response);
            }
        }

        #endregion

        /// <summary>
        /// Turns a successful reply into T in a fixed order: the response itself, then the raw body
        /// as a string, then a parse chosen by DataFormat.
        /// </summary>
        private async Task<T> HandleResponseAsync<T>(HttpResponseMessage response) where T : class
        {
            // An EventStream manager must read replies through GetStream or GetStreamAsync; every
            // typed Send method on it throws here, after the request has already been sent.
            if (_dataFormat == DataFormat.EventStream)
                throw new Exception("Must use GetStreamAsync with DataFormat.EventStream");

            // When T is HttpResponseMessage the response is returned as is and its body is left
            // unread.
            var t = response as T;
            if (t != null)
                return t;

            // Reads the whole body into memory; with T as string this raw text is returned
            // whatever the DataFormat.
            var s = await response.Content.ReadAsStringAsync();
            // JSON and FormUrlEncoded replies are both parsed as JSON with JsonSerializerSettings,
            // XML goes to IntegrationSerializeHelper.DeserializeItem, and Plain or EventStream
            // yield null, which the Try methods report as false.
            var value = 
                s as T 
                ?? _dataFormat switch
                {
                    DataFormat.JSON or DataFormat.FormUrlEncoded => JsonConvert.DeserializeObject<T>(s, JsonSerializerSettings),
                    DataFormat.XML => IntegrationSerializeHelper.DeserializeItem<T>(s),
                    _ => default(T)
                };
            return value;
        }

        #region HTTP EventStream
        /// <summary>
        /// Send a HTTP request to the target server and get a readable stream in response.
        /// </summary>
        /// <param name="path"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public Stream GetStream(string path, NameValueCollection parameters)
            => GetStream(HttpMethod.Get, path, parameters, null);

        /// <summary>
        /// Send a HTTP request to the target server and get a readable stream in response.
        /// </summary>
        /// <param name="method"></param>
        /// <param name="path"></param>
        /// <param name="parameters"></param>
        /// <param name="body">optional HTTP body - is serialised according to DataFormat</param>
        /// <returns></returns>
        public Stream GetStream(HttpMethod method, string path, NameValueCollection parameters, object body)
        {
            // Blocks on GetStreamAsync through AsyncHelpers.MakeSynchronous, passing 30000.
            var s = AsyncHelpers.MakeSynchronous(() => GetStreamAsync(method, path, parameters, body), 30000);
            return s;
        }

        /// <summary>
        /// Send a HTTP request to the target server and get a readable stream in response.
        /// </summary>
        /// <param name="method"></param>
        /// <param name="path"></param>
        /// <param name="parameters"></param>
        /// <param name="body">optional HTTP body - is serialised according to DataFormat</param>
        /// <returns></returns>
        public async Task<Stream> GetStreamAsync(HttpMethod method, string path, NameValueCollection parameters, object body)
        {
            var uri = BuildUri(path, parameters);
            // A null body sends no content; otherwise ContentHandler serialises it and throws
            // InvalidOperationException for an EventStream manager unless body is already a string
            // or HttpContent.
            var content = body != null ? ContentHandler(body) : null;
            var request = new HttpRequestMessage(method, uri) { Content = content };
            // ResponseHeadersRead completes once the headers arrive, so an open-ended event stream
            // can be read as it comes instead of being buffered whole.
            var response = await _httpClient.SendAsync(request, HttpCompletionOption.ResponseHeadersRead);
            if (!response.IsSuccessStatusCode)
                response = await HandleAuthorisationChallenge(response, HttpCompletionOption.ResponseHeadersRead);

            // The returned stream belongs to the caller, who reads and disposes it; the response
            // object is not kept.
            return await response.Content.ReadAsStreamAsync() ;
        }

        #endregion

        /// <summary>
        /// Convert the path + NameValueCollection to a URI (includes server name if appropriate)
        /// </summary>
        /// <param name="path"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public Uri BuildUri(string path, NameValueCollection parameters)
        {
            UriBuilder uri;
            // Under Mono a rooted path such as "/regions" parses as an absolute file: URI, so only a
            // path that is not a file URI is taken as a whole address.
            if (Uri.TryCreate(path, UriKind.Absolute, out var initialPath) && initialPath.IsAbsoluteUri && !initialPath.IsFile)
            {
                // An absolute non-file URI is used whole, so Address, Port, UseHttps and Prefix
                // are all ignored for it.
                uri = new UriBuilder(initialPath);
            }
            else
            {
                // Uri.UriSchemeHttp plus "s" gives "https" when UseHttps is set.
                uri = new UriBuilder(Uri.UriSchemeHttp + (_connectionOptions.UseHttps ? "s" : ""),
                    _connectionOptions.Address, _connectionOptions.Port);
                
                // Joins Prefix and path with a slash and trims leading slashes: Prefix "api" with
                // "widget" gives "api/widget", and an empty Prefix with "/regions" gives
                // "//regions", trimmed to "regions".
                uri.Path = (_connectionOptions.Prefix+"/"+(path)).TrimStart('/');
            }
          
            // With null parameters any query already in an absolute path is kept; otherwise that
            // query is replaced, not merged.
            if (parameters != null)
            {
                // ParseQueryString on an empty string yields the framework's query collection,
                // whose ToString URL-encodes names and values, e.g. id=5 and name=x become
                // "id=5&name=x".
                var query = HttpUtility.ParseQueryString(string.Empty);
                query.Add(parameters);
                uri.Query = query.ToString();
            }

            // UriBuilder.Uri builds the final address; a malformed Address or path throws
            // UriFormatException here.
            return uri.Uri;
        }

        /// <summary>
        /// Will convert a generic content object into a http message content
        /// </summary>
        /// <param name="requestContent"></param>
        /// <returns></returns>
        private HttpContent ContentHandler(object requestContent)
        {
            // An HttpContent passes through unchanged, whatever DataFormat is.
            if (requestContent is HttpContent httpContent)
                return httpContent;

            // A string becomes StringContent with the library's default text/plain UTF-8, before
            // DataFormat is consulted.
            if (requestContent is string contentAsString)
                return new StringContent(contentAsString);

            // Other objects are serialised by DataFormat: XML through IntegrationSerializeHelper,
            // with a declaration only if IncludeXmlDeclaration is set, and JSON indented with
            // JsonSerializerSettings; e.g. ContentMediaType Application with JSON gives
            // "application/json".
            return _dataFormat switch
            {
                DataFormat.XML => new StringContent(
                    IntegrationSerializeHelper.SerializeItem(requestContent, requestContent.GetType(),IncludeXmlDeclaration),
                    Encoding.UTF8, $"{ContentMediaType.ToString().ToLower()}/xml"),
                    
                DataFormat.JSON => new StringContent(
                    JsonConvert.SerializeObject(requestContent, Formatting.Indented, JsonSerializerSettings),
                    Encoding.UTF8, $"{ContentMediaType.ToString().ToLower()}/json"),
                    
                DataFormat.EventStream => throw new InvalidOperationException(
                    "Content-type 'text/event-stream' cannot be used to post content"),
                    
                DataFormat.FormUrlEncoded => urlEncodedContentHandler(requestContent),
                _ => new StringContent(requestContent as string, Encoding.UTF8, "text/plain"),
            };
        }

        /// <summary>
        /// Generically Converts a typed object into url encoded string message content
        /// </summary>
        /// <param name="requestContent"></param>
        /// <returns></returns>
        private FormUrlEncodedContent urlEncodedContentHandler(object requestContent)
        {
            // Each public instance property becomes a form field named after the property with its
            // ToString value, null becoming empty; e.g. an object with Id = 5 and Name = null
            // posts "Id=5&Name=", and a nested object is sent as its ToString text.
            return new FormUrlEncodedContent(requestContent.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).ToDictionary(x => x.Name,x => x.GetValue(requestContent)?.ToString() ?? string.Empty));
        }

        #region Status Handling
        /// <summary>
        /// Status gate shared by all typed and stream calls: a success passes through untouched, a
        /// 401 may get one retry by the configured scheme, and whatever is still unsuccessful
        /// becomes an HttpException carrying the numeric status code.
        /// </summary>
        private async Task<HttpResponseMessage> HandleAuthorisationChallenge(HttpResponseMessage response,
            HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead,HttpContent content = null)
        {
            if (!response.IsSuccessStatusCode)
            {
                // Digest and BearerToken cannot both apply, so at most one retry runs; Basic and
                // None get no retry here, and their 401 throws at once.
                if (response.StatusCode == HttpStatusCode.Unauthorized && _authenticationType == AuthenticationType.Digest)
                {
                    response = await HandleDigestChallenge(response, completionOption: completionOption, contents:content);
                }

                if (response.StatusCode == HttpStatusCode.Unauthorized &&
                    _authenticationType == AuthenticationType.BearerToken)
                {
                    response = await HandleBearerTokenChallenge(response, completionOption: completionOption,contents:content);
                }

                // The retried response is checked again, so a retry that also fails throws rather
                // than being returned.
                if (response.IsSuccessStatusCode)
                {
                    return response;
                }
                else
                {
                    // E.g. a 404 on a GET gives "Http 'GET' request failed on uri '...' because
                    // Not Found. Status code = 404".
                    throw new HttpException((int)response.StatusCode, string.Format("Http '{0}' request failed on uri '{1}' because {2}. Status code = {3}",response.RequestMessage.Method.Method, response.RequestMessage?.RequestUri, response.ReasonPhrase,(int)response.StatusCode)); // HTTPStatusCode as integer
                }
            }

                
            // Reached only when the response was already successful.
            return response;
            
        }

        /// <summary>
        /// Answers one Digest challenge by resending the request with a computed Authorization
        /// header; the reply to that single retry is returned whatever its status.
        /// </summary>
        private async Task<HttpResponseMessage> HandleDigestChallenge(HttpResponseMessage response,
            HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead,HttpContent contents = null)
        {
            // Takes the text after the scheme in the first WWW-Authenticate header, such as
            // realm="r", nonce="n", qop="auth"; without it the original 401 is returned and the
            // caller throws.
            var digestNonce = response.Headers.WwwAuthenticate.FirstOrDefault()?.Parameter;

            if (string.IsNullOrWhiteSpace(digestNonce))
                return response;

            // A new HttpRequestMessage is built because a message that has been sent cannot be
            // sent again; only method and URI are copied, and HttpClient adds its default headers
            // again.
            var newRequest = new HttpRequestMessage(response.RequestMessage.Method, response.RequestMessage.RequestUri);
            // PathAndQuery, e.g. "/api/widget?id=5", is used both in the hash and as the uri field
            // of the header.
            newRequest.Headers.Authorization = BuildDigestAuthenticationHeader(digestNonce,
                newRequest.Method.Method, newRequest.RequestUri.PathAndQuery);
            
            if (contents != null)
            {
                // Only a caller-supplied content is attached, so GET, HEAD and DELETE retries
                // carry no body.
                newRequest.Content = contents;
            }
            // Only one retry is made; a second 401 goes back to HandleAuthorisationChallenge,
            // which throws.
            response = await _httpClient.SendAsync(newRequest, completionOption);

            return response;
        }

        /// <summary>
        /// Fetches a token through GetAuthenticationToken and resends the request once with it; the
        /// retry's reply is returned whatever its status.
        /// </summary>
        private async Task<HttpResponseMessage> HandleBearerTokenChallenge(HttpResponseMessage response,
            HttpCompletionOption completionOption = HttpCompletionOption.ResponseContentRead, HttpContent contents = null)
        {
            // Copied to a local so the null check and the call use the same delegate.
            var getBearerToken = GetAuthenticationToken;

            if (getBearerToken == null)
                return response;

            var token = getBearerToken(_connectionOptions);

            if (string.IsNullOrWhiteSpace(token))
                return response;

            // Storing the token as the default Authorization header makes later requests send it
            // up front instead of first meeting another 401.
            _httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

            var newRequest = new HttpRequestMessage(response.RequestMessage.Method, response.RequestMessage.RequestUri);
            // Also set on the message so this retry carries the token explicitly.
            newRequest.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
            if (contents != null)
            {
                newRequest.Content = contents;
            }

            response = await _httpClient.SendAsync(newRequest, completionOption);

            return response;
        }

        #endregion

        #region Digest

        /// <summary>
        /// Builds the Digest parameter string from the challenge fields and the configured name and
        /// password, using MD5 for every hash.
        /// </summary>
        private AuthenticationHeaderValue BuildDigestAuthenticationHeader(string fromDigestChallenge,
            string httpRequestMethod, string urlPath)
        {
            // Each header serves one fresh retry, so the nonce count is always 1, written as
            // "00000001".
            var nonceCount = 1;
            var qop = GetTokenValue("qop", fromDigestChallenge); // read qop without parsing all the header fields
            var realm = GetTokenValue("realm", fromDigestChallenge);
            var algorithm = GetTokenValue("algorithm", fromDigestChallenge);
            var serverNonce = GetTokenValue("nonce", fromDigestChallenge);
            var opaque = GetTokenValue("opaque", fromDigestChallenge);
            // A new random client nonce is made for every header; it enters the hash only under
            // MD5-sess or when qop is present.
            var clientNonce = CreateClientNonce();

            var ha1 = CalculateMd5Hash(_connectionOptions.Name + ":" + realm + ":" + _connectionOptions.Password); // RFC 2617 sec 3.2.2.2

            // MD5-sess rehashes HA1 with both nonces, MD5(ha1 + ":" + serverNonce + ":" +
            // clientNonce); any other or absent algorithm keeps the plain HA1.
            if ("MD5-sess".Equals(algorithm))
            {
                ha1 = CalculateMd5Hash(ha1 + ":" + serverNonce + ":" + clientNonce); // RFC 2617 sec 3.2.2.2
            }

            var ha2 = string.Empty;
            if ("auth-int".Equals(qop))
            {
                ha2 = CalculateMd5Hash(httpRequestMethod + ":" + urlPath); // RFC 2617 sec 3.2.2.3
            }
            else
            {
                ha2 = CalculateMd5Hash(httpRequestMethod + ":" + urlPath); // RFC 2617 sec 3.2.2.3
            }

            // With no qop the result is MD5(HA1:nonce:HA2); with qop it is
            // MD5(HA1:nonce:00000001:cnonce:qop:HA2), e.g. qop "auth" and cnonce "246801" hash
            // "HA1:nonce:00000001:246801:auth:HA2".
            var response = string.IsNullOrWhiteSpace(qop) //RFC 2617 sec 3.2.2.1
                ? CalculateMd5Hash(ha1 + ":" + serverNonce + ":" + ha2)
                : CalculateMd5Hash(ha1 + ":" + serverNonce + ":" + nonceCount.ToString("00000000") + ":" + clientNonce + ":" + qop + ":" + ha2);

            // Fields are written in a fixed order without escaping, e.g. username="u", realm="r",
            // nonce="n", uri="/x", response="32 hex digits".
            var sb = new StringBuilder($"username=\"{_connectionOptions.Name}\", "
                                       + $"realm=\"{realm}\", "
                                       + $"nonce=\"{serverNonce}\", "
                                       + $"uri=\"{urlPath}\", "
                                       + $"response=\"{response}\""
            );

            // cnonce, nc and qop are added only when the challenge had a qop, matching the hash
            // branch chosen above.
            if (!string.IsNullOrWhiteSpace(qop))
            {
                sb.Append($", cnonce=\"{clientNonce}\", nc={nonceCount:00000000}, qop=\"{qop}\"");
            }

            // opaque is echoed back unchanged only when the server sent one.
            if (!string.IsNullOrEmpty(opaque))
            {
                var _ = sb.Append($", opaque=\"{opaque}\"");
            }

            // The whole string becomes the parameter after the Digest scheme in the Authorization
            // header.
            return new AuthenticationHeaderValue("Digest",
                sb.ToString());
        }

        /// <summary>
        /// Returns a decimal string from 4 random bytes: 123400 plus the value modulo 9876599, so
        /// it lies between 123400 and 9999998; e.g. a value of 10000000 gives 10000000 % 9876599 =
        /// 123401, plus 123400 = 246801.
        /// </summary>
        private static string CreateClientNonce()
        {
            var randomBytes = new byte[4];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(randomBytes);
            }
            return (123400 + BitConverter.ToUInt32(randomBytes, 0) % (9999999 - 123400)).ToString();
        }

        /// <summary>
        /// Returns the MD5 of the input's ASCII bytes as lowercase hex, always 32 characters, since
        /// each of the 16 hash bytes becomes two digits.
        /// </summary>
        private string CalculateMd5Hash(string input)
        {
            var inputBytes = Encoding.ASCII.GetBytes(input);
            var hash = MD5.Create().ComputeHash(inputBytes);
            var sb = new StringBuilder();
            foreach (var b in hash)
                sb.Append(b.ToString("x2"));
            return sb.ToString();
        }

        /// <summary>
        /// Finds needle="value" with a lazy match, so the value ends at the first following quote;
        /// a missing or unquoted token yields an empty string, because group 1 of a failed match
        /// has an empty Value.
        /// </summary>
        private string GetTokenValue(string needle, string haystack)
        {
            // needle is used as regex text, which behaves literally for the plain words passed in
            // by BuildDigestAuthenticationHeader.
            var regex = new Regex($@"{needle}=""(.*?)""");
            var groups = regex.Match(haystack).Groups;
            return groups[1]?.Value;
        }
        #endregion

        #region IDisposable Implementation
        public void Dispose()
        {
            // Disposing the HttpClient also disposes the handler it was built with, since the
            // client was created with the default handler ownership.
            _httpClient.Dispose();
            IsHttpClientDisposed = true;
        }
        #endregion
    }
}
