/*
 * Wraps one HttpClient, configured from an IRestClientSettings, to send blocking GET, POST, PUT or
 * DELETE calls and turn each reply into a typed object. The constructor runs ConfigureClient,
 * which builds the WebRequestHandler (credentials, certificate callback) and the HttpClient around
 * it (Accept and custom headers, timeout). Every request method then shares that client and reads
 * RequestType, DataFormat, address and port from the same settings. A call flows through BuildUri,
 * then CreateContent for POST and PUT bodies, then the send. A non-success status goes to
 * EnsureSuccess, which may retry once with a hand-built Digest header, and ConvertResponse then
 * gives the result.
 */
namespace App.Mqtt
{
    using Newtonsoft.Json;
    using System;
    using System.Collections.Generic;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Linq;
    using System.Net;
    using System.Net.Http;
    using System.Net.Http.Headers;
    using System.Security.Cryptography;
    using System.Security.Cryptography.X509Certificates;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Web;
    using IXLAVO.Logging;
    using IXLAVO.Util;
    using IXLAVO.Util.Translation;
    
    /// <summary>Rest Api Client Helper</summary>
    public class RestClient : IDisposable
    {
        /// <summary>Http Client Instance</summary>
        private System.Net.Http.HttpClient httpClient;
        /// <summary>Web Request Handler Instance</summary>
        private System.Net.Http.WebRequestHandler requestHandler;
        /// <summary>Rest Service Parameters</summary>
        private IRestClientSettings settings;
        /// <summary>Get Authentication Token Function</summary>
        private System.Func<IRestClientSettings, string> authenticationTokenProvider;
        /// <summary>Include Type Information For XML Serialization</summary>
        public bool IncludeTypeInformation;
        /// <summary>Json Serializer Settings</summary>
        private JsonSerializerSettings jsonSerializerSettings = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
        };
        /// <summary>
        /// Initialises a new instance of the <see cref="RestClient"/> class
        /// </summary>
        /// <param name="settings">Parameters Pass In</param>
        public RestClient(IRestClientSettings settings)
        {
            // Settings must be stored before ConfigureClient runs, because it reads every
            // connection value from them; a null settings object fails there with a
            // NullReferenceException.
            this.settings = settings;
            this.ConfigureClient();
        }

        /// <summary>
        /// Gets Sets Authentication Token Function
        /// </summary>
        public Func<IRestClientSettings, string> GetAuthenticationToken
        {
            // The getter is private, so callers can assign the provider but only code inside this
            // class can read it back.
            private get { return this.authenticationTokenProvider; }
            set { this.authenticationTokenProvider = value; }
        }

        /// <summary>
        /// Gets Sets Json Serializer Settings
        /// </summary>
        public JsonSerializerSettings JsonSerializerSettings
        {
            // CreateContent and ConvertResponse both read this for JSON. The default drops
            // null-valued properties when serialising.
            get { return this.jsonSerializerSettings; }
            set { this.jsonSerializerSettings = value; }
        }
        
        /// <summary>
        /// Initialises this instance.
        /// </summary>
        public void ConfigureClient()
        {
            // A new handler is built on every call. Calling ConfigureClient again replaces both
            // handler and client, so client certificates or a custom callback set earlier are
            // lost; only the HTTPS callback below is set again.
            this.requestHandler = new System.Net.Http.WebRequestHandler();
            // Credentials are attached only when both name and password are non-blank. Otherwise
            // requests go out with no credentials, and a 401 can still reach the manual Digest
            // retry in EnsureSuccess.
            if (!string.IsNullOrWhiteSpace(this.settings.Name))
            {
                if (!string.IsNullOrWhiteSpace(this.settings.Password))
                {
                    var credential = new NetworkCredential(this.settings.Name, this.settings.Password);
                    switch (this.settings.AuthenticationType)
                    {
                        case AuthenticationType.Basic:
                            // For Basic the NetworkCredential goes to the handler directly, and
                            // the handler uses it when the server challenges.
                            this.requestHandler.Credentials = credential;
                            break;
                        case AuthenticationType.Digest:
                            var cache = new System.Net.CredentialCache();
                            var uri = new System.Uri(string.Format("{0}://{1}:{2}", this.settings.UseHttps ? "https" : "http", this.settings.Address, this.settings.Port));
                            cache.Add(uri, "Digest", credential);
                            this.requestHandler.Credentials = cache;
                            break;
                    }
                }
            }

            // The client is created after credentials are set, so the handler it wraps already
            // carries them.
            this.httpClient = new System.Net.Http.HttpClient(this.requestHandler);
            this.httpClient.DefaultRequestHeaders.Accept.Clear();
            // RequestTimeout covers every send on this client, including the Digest retry, which
            // goes through the same instance.
            this.httpClient.Timeout = this.settings.RequestTimeout;

            // Accept follows DataFormat. Plain, and any other value, adds no Accept entry here.
            switch (this.settings.DataFormat)
            {
                case DataFormat.XML:
                    this.httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/xml"));
                    break;
                case DataFormat.JSON:
                    this.httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
                    break;
                case DataFormat.FormUrlEncoded:
                    this.httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/x-www-form-urlencoded"));
                    break;
            }

            // Custom headers arrive as two colon-separated lists paired by position. For example,
            // keys "X_Api_Key:Accept" with values "abc:text/csv" add "X-Api-Key: abc" and a second
            // Accept entry "text/csv". When the counts differ, no custom header is added.
            if (!string.IsNullOrWhiteSpace(this.settings.ConfigurableHeaderKeys) && !string.IsNullOrWhiteSpace(this.settings.ConfigurableHeaderValues))
            {
                var configurableHeaderKeys = this.settings.ConfigurableHeaderKeys.Split(':');
                if (configurableHeaderKeys != null)
                {
                    var configurableHeaderValues = this.settings.ConfigurableHeaderValues.Split(':');
                    if (configurableHeaderValues != null && configurableHeaderKeys.Length == configurableHeaderValues.Length)
                    {
                        for (int i = 0; i < configurableHeaderKeys.Length; i++)
                        {
                            // Accept goes into the typed collection, so it is added next to the
                            // media type chosen from DataFormat rather than replacing it.
                            if (string.Equals(configurableHeaderKeys[i], "Accept"))
                            {
                                this.httpClient.DefaultRequestHeaders.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue(configurableHeaderValues[i] ?? ""));
                            }
                            else
                            {
                                // Underscores in the key become hyphens. HttpHeaders.Add can throw
                                // for a malformed name or value or for a content-only header name,
                                // and that exception leaves ConfigureClient, and so the
                                // constructor.
                                this.httpClient.DefaultRequestHeaders.Add(configurableHeaderKeys[i].Replace('_', '-'), configurableHeaderValues[i]);
                            }
                        }
                    }
                }
            }

            // The validation callback is registered only for HTTPS; plain HTTP connections get
            // none.
            if (this.settings.UseHttps)
            {
                this.SetServerCertificateValidation(this.ValidateServerCertificate);
            }
        }

        /// <summary>
        /// Checks the custom server certificate validation.
        /// </summary>
        /// <param name="sender">Http Request Message</param>
        /// <param name="certificate">Cert Instance</param>
        /// <param name="chain">Chain Instance</param>
        /// <param name="errors">Any Policy Errors</param>
        /// <returns>
        /// Use Server Certificate For Validation
        /// </returns>
        private bool ValidateServerCertificate(object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, System.Security.Cryptography.X509Certificates.X509Chain chain, System.Net.Security.SslPolicyErrors errors)
        {
            // A certificate whose chain passed standard validation is accepted whatever the mode.
            if (errors == System.Net.Security.SslPolicyErrors.None)
            {
                return true;
            }

            // In AcceptAll mode the certificate is accepted despite the reported policy errors.
            if (this.settings.CertificateValidationMode == CertificateValidationMode.AcceptAll)
            {
                return true;
            }

            if (this.settings.CertificateValidationMode == CertificateValidationMode.Default)
            {
                // Default mode rejects any certificate that has policy errors.
                return false;
            }

            // Any other mode, SpecifiedThumbprint included, compares the thumbprint of the last
            // chain element with the configured one, ignoring case. For a self-signed server
            // certificate the chain has one element, so that element is the server certificate
            // itself.
            return string.Equals(chain.ChainElements[chain.ChainElements.Count - 1].Certificate.Thumbprint, this.settings.CertificateThumbprint, System.StringComparison.CurrentCultureIgnoreCase);
        }
        
        /// <summary>
        /// Registers the server certificate Validation Callback.
        /// </summary>
        /// <param name="callback">Remote Cert Validation Callback To Add</param>
        public void SetServerCertificateValidation(System.Net.Security.RemoteCertificateValidationCallback callback)
        {
            // This replaces any earlier callback, including the one ConfigureClient registered for
            // HTTPS.
            this.requestHandler.ServerCertificateValidationCallback = callback;
        }
        
        /// <summary>
        /// Clients the certificates.
        /// </summary>
        /// <param name="certificates">Collection Of X509 Certificates</param>
        public void SetClientCertificates(System.Security.Cryptography.X509Certificates.X509Certificate2Collection certificates)
        {
            // Calls add to the certificates already present. Manual mode makes the handler offer
            // these certificates rather than selecting them itself.
            this.requestHandler.ClientCertificates.AddRange(certificates);
            this.requestHandler.ClientCertificateOptions = System.Net.Http.ClientCertificateOption.Manual;
        }
        
        /// <summary>
        /// Parses the query string.
        /// </summary>
        /// <param name="url">Absolute URL Query Portion</param>
        /// <returns>
        /// Name Value Collection, Pathless Segment
        /// </returns>
        public (System.Collections.Specialized.NameValueCollection, string) SplitQueryString(string url)
        {
            // Example: "a/b?x=1&y=2" returns path "a/b" with x=1 and y=2. "a/b?" and "?x=1" both
            // return the input unchanged with an empty collection. Only the text between the first
            // and second '?' is parsed.
            var values = new System.Collections.Specialized.NameValueCollection();
            var resultPath = url;
            if (url.Contains('?'))
            {
                var parts = url.Split('?');
                if (parts != null)
                {
                    var path = parts[0];
                    if (path != null)
                    {
                        if (!string.IsNullOrWhiteSpace(path))
                        {
                            var query = parts[1];
                            if (query != null)
                            {
                                if (!string.IsNullOrWhiteSpace(query))
                                {
                                    values = System.Web.HttpUtility.ParseQueryString(query);
                                    resultPath = path;
                                }
                            }
                        }
                    }
                }
            }

            return (values, resultPath);
        }

        /// <summary>
        /// Retrieves the specified query.
        /// </summary>
        /// <typeparam name="T">Serialisation Type</typeparam>
        /// <param name="query">Query</param>
        /// <param name="parameters">Named Value Collection</param>
        /// <param name="result">Deserialised Result</param>
        /// <param name="response">Http Response</param>
        /// <param name="body">Request Body</param>
        /// <returns>
        /// True or False
        /// </returns>
        public bool TryRequest<T>(string query, System.Collections.Specialized.NameValueCollection parameters, out T result, out object response, object body = null)
            where T : class
        {
            // Both outputs are cleared first, so they hold null when an exception sends control to
            // the catch blocks.
            response = null;
            result = null;
            try
            {
                var uri = this.BuildUri(query, parameters);
                System.Net.Http.HttpResponseMessage message;
                // The HTTP verb comes from settings, not from the caller; any value not listed is
                // sent as GET.
                switch (this.settings.RequestType)
                {
                    case RequestType.Post:
                        var content = this.CreateContent(body);
                        // .Result blocks the calling thread until the reply arrives. A network
                        // failure or timeout surfaces as an AggregateException, which the general
                        // catch below logs.
                        message = this.httpClient.PostAsync(uri, content).Result;
                        break;
                    case RequestType.Put:
                        content = this.CreateContent(body);
                        message = this.httpClient.PutAsync(uri, content).Result;
                        break;
                    case RequestType.Delete:
                        message = this.httpClient.DeleteAsync(uri).Result;
                        break;
                    default:
                        message = this.httpClient.GetAsync(uri).Result;
                        break;
                }

                // The caller receives the first reply here, even if EnsureSuccess later swaps
                // message for the Digest retry's reply.
                response = message;
                if (!message.IsSuccessStatusCode)
                {
                    // The retry gets fresh content, because the body object from the first send
                    // has already been consumed. EnsureSuccess throws if the status still fails,
                    // and the catch below turns that into false.
                    message = this.EnsureSuccess(message, System.Net.Http.HttpCompletionOption.ResponseContentRead, this.settings.RequestType == RequestType.Post || this.settings.RequestType == RequestType.Put ? this.CreateContent(body) : null);
                }

                // Success means a non-null conversion. For example, an empty JSON body
                // deserialises to null, so the call returns false even with a 200 status.
                result = this.ConvertResponse<T>(message);
                return result != null;
            }
            catch (System.Threading.ThreadAbortException)
            {
                return false;
            }
            catch (System.Exception ex)
            {
                // Every other failure (send, HTTP status, serialisation or conversion) is logged
                // and reported as false.
                Log.WriteException(LogLevel.Error, ex, "Failed to Process Query - " + query + " With Parameters - " + this.settings.Address + " on Instance - ");
                return false;
            }
        }
        
        /// <summary>
        /// Sends the request for the specified resource.
        /// </summary>
        /// <typeparam name="T">Serialisation Type</typeparam>
        /// <param name="query">Query</param>
        /// <param name="parameters">Named Value Collection</param>
        /// <param name="result">Deserialised Result</param>
        /// <param name="response">Http Response</param>
        /// <param name="body">Request Body</param>
        /// <returns>
        /// True or False
        /// </returns>
        public bool RequestResource<T>(string query, System.Collections.Specialized.NameValueCollection parameters, out T result, out object response, object body = null)
            where T : class
        {
            // This runs the same flow as TryRequest but catches nothing: exceptions from the send,
            // EnsureSuccess or conversion reach the caller.
            result = null;
            var uri = this.BuildUri(query, parameters);
            System.Net.Http.HttpResponseMessage message;
            switch (this.settings.RequestType)
            {
                case RequestType.Post:
                    var content = this.CreateContent(body);
                    message = this.httpClient.PostAsync(uri, content).Result;
                    break;
                case RequestType.Put:
                    content = this.CreateContent(body);
                    message = this.httpClient.PutAsync(uri, content).Result;
                    break;
                case RequestType.Delete:
                    message = this.httpClient.DeleteAsync(uri).Result;
                    break;
                default:
                    message = this.httpClient.GetAsync(uri).Result;
                    break;
            }

            response = message;
            if (!message.IsSuccessStatusCode)
            {
                message = this.EnsureSuccess(message, System.Net.Http.HttpCompletionOption.ResponseContentRead, this.settings.RequestType == RequestType.Post || this.settings.RequestType == RequestType.Put ? this.CreateContent(body) : null);
            }

            result = this.ConvertResponse<T>(message);
            return result != null;
        }
        
        /// <summary>
        /// Retrieves the specified query.
        /// </summary>
        /// <typeparam name="T">Serialisation Type</typeparam>
        /// <param name="query">Query</param>
        /// <param name="parameters">Named Value Collection</param>
        /// <param name="result">Deserialised Result</param>
        /// <param name="response">Http Response</param>
        /// <param name="mediaType">Media Type</param>
        /// <param name="body">Request Body</param>
        /// <returns>
        /// True or False
        /// </returns>
        public bool RequestResource<T>(string query, System.Collections.Specialized.NameValueCollection parameters, out T result, out object response, System.Net.Http.Headers.MediaTypeHeaderValue mediaType, object body = null)
            where T : class
        {
            // This overload stamps mediaType on the request body, overriding the Content-Type that
            // CreateContent chose.
            result = null;
            var uri = this.BuildUri(query, parameters);
            System.Net.Http.HttpResponseMessage message;
            switch (this.settings.RequestType)
            {
                case RequestType.Post:
                    var results = this.CreateContent(body);
                    // Setting ContentType replaces the whole header, including the UTF-8 charset
                    // that StringContent added.
                    results.Headers.ContentType = mediaType;
                    message = this.httpClient.PostAsync(uri, results).Result;
                    break;
                case RequestType.Put:
                    results = this.CreateContent(body);
                    results.Headers.ContentType = mediaType;
                    message = this.httpClient.PutAsync(uri, results).Result;
                    break;
                case RequestType.Delete:
                    message = this.httpClient.DeleteAsync(uri).Result;
                    break;
                default:
                    message = this.httpClient.GetAsync(uri).Result;
                    break;
            }

            response = message;
            if (!message.IsSuccessStatusCode)
            {
                // The retry body gets the same override, so the retried request declares the same
                // content type as the first.
                var retryContent = this.settings.RequestType == RequestType.Post || this.settings.RequestType == RequestType.Put ? this.CreateContent(body) : null;
                if (retryContent != null)
                {
                    retryContent.Headers.ContentType = mediaType;
                }

                message = this.EnsureSuccess(message, System.Net.Http.HttpCompletionOption.ResponseContentRead, retryContent);
            }

            result = this.ConvertResponse<T>(message);
            return result != null;
        }
        
        /// <summary>
        /// Constructs the URI.
        /// </summary>
        /// <param name="query">Query</param>
        /// <param name="parameters">Named Value Collection</param>
        /// <returns>
        /// URI Instance
        /// </returns>
        public System.Uri BuildUri(string query, System.Collections.Specialized.NameValueCollection parameters)
        {
            UriBuilder uriBuilder = null;
            // An absolute URL in query is used as-is, and Address, Port and Prefix are ignored.
            if (System.Uri.TryCreate(query, System.UriKind.Absolute, out System.Uri result))
            {
                if (result.IsAbsoluteUri)
                {
                    uriBuilder = new UriBuilder(result);
                }
            }

            if (uriBuilder == null)
            {
                uriBuilder = new UriBuilder(this.settings.UseHttps ? "https" : "http", this.settings.Address, this.settings.Port);
                // Example: Prefix "api/v1" and query "items" give path "api/v1/items". An empty
                // Prefix gives "/items", which is trimmed to "items"; UriBuilder supplies the
                // leading slash.
                uriBuilder.Path = (this.settings.Prefix + "/" + query).TrimStart('/');
            }

            // ParseQueryString on an empty string returns a collection whose ToString URL-encodes
            // keys and values. Adding a null parameters collection throws ArgumentNullException.
            var queryValues = HttpUtility.ParseQueryString(string.Empty);
            queryValues.Add(parameters);
            uriBuilder.Query = queryValues.ToString();
            return uriBuilder.Uri;
        }
        
        /// <summary>
        /// Converts to http content.
        /// </summary>
        /// <param name="body">Object To Convert To Http Content</param>
        /// <returns>
        /// HTTP Content
        /// </returns>
        /// <exception cref="Exception">Throws Exception When Form Url Encoded Data Contains A Value Without A Key</exception>
        private System.Net.Http.HttpContent CreateContent(object body)
        {
            NameValueCollection formValues;
            // DataFormat decides how the body is serialised and which Content-Type is sent.
            switch (this.settings.DataFormat)
            {
                case DataFormat.XML:
                    // A string body is sent unchanged. Other objects are serialised by
                    // SerializeHelper with their runtime type passed as the known type, so a null
                    // body throws here. MediaType Text or Application gives "text/xml" or
                    // "application/xml".
                    return new System.Net.Http.StringContent(body as string ?? IXLAVO.Util.SerializeHelper.SerializeItem<object>(body, new System.Type[] { body.GetType() }, this.IncludeTypeInformation), System.Text.Encoding.UTF8, this.settings.MediaType.ToString().ToLower() + "/xml");
                case DataFormat.JSON:
                    // A string body is sent as-is; anything else becomes indented JSON, and a null
                    // body is sent as the text "null". Content-Type is "text/json" or
                    // "application/json" depending on MediaType.
                    return new System.Net.Http.StringContent(body as string ?? Newtonsoft.Json.JsonConvert.SerializeObject(body, Newtonsoft.Json.Formatting.Indented, this.JsonSerializerSettings), System.Text.Encoding.UTF8, this.settings.MediaType.ToString().ToLower() + "/json");
                case DataFormat.FormUrlEncoded:
                    // The body's ToString is parsed as a query string. For example, "a=1&b=2"
                    // gives keys a and b. A part with no '=' such as "x" produces a null key,
                    // which triggers the exception below.
                    formValues = System.Web.HttpUtility.ParseQueryString(body.ToString());
                    if ((formValues != null && formValues.AllKeys.Any(key => key == null)) || formValues == null)
                    {
                        throw new Exception(IXLAVO.Util.TS.Translate("Invalid Cast Exception - A Form URL Encoded Arg Must Be String Array, EG: "));
                    }

                    // AllKeys holds each key once. A repeated key has its values joined by commas,
                    // so "a=1&a=2" sends a=1,2.
                    return new System.Net.Http.FormUrlEncodedContent(formValues.AllKeys.ToDictionary(key => key, key => formValues[key]));
                case DataFormat.Plain:
                default:
                    // Only string bodies work for Plain and any unlisted format. A non-string body
                    // becomes null, and StringContent throws ArgumentNullException for null
                    // content.
                    return new System.Net.Http.StringContent(body as string, System.Text.Encoding.UTF8, "text/plain");
            }
        }

        /// <summary>
        /// Converts to type of t
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <param name="response">HTTP Response Message - Stream</param>
        /// <returns>
        /// T
        /// </returns>
        private T ConvertResponse<T>(System.Net.Http.HttpResponseMessage response)
            where T : class
        {
            // Asking for HttpResponseMessage as T returns the message itself without reading its
            // body.
            if ((object)response is T typedResponse)
            {
                return typedResponse;
            }

            // This blocks until the whole body is read. Asking for string as T returns that raw
            // text.
            var content = response.Content.ReadAsStringAsync().Result;
            if ((object)content is T typedContent)
            {
                return typedContent;
            }

            // FormUrlEncoded replies are parsed as JSON. Plain with a non-string T returns null,
            // which the request methods report as false.
            switch (this.settings.DataFormat)
            {
                case DataFormat.XML:
                    return IXLAVO.Util.SerializeHelper.DeserializeItem<T>(content);
                case DataFormat.JSON:
                case DataFormat.FormUrlEncoded:
                    return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(content, this.JsonSerializerSettings);
                default:
                    return null;
            }
        }
        
        /// <summary>
        /// Checks The Response
        /// </summary>
        /// <param name="response">HTTP Response Message</param>
        /// <param name="completionOption">HTTP Completion Option - Optional</param>
        /// <param name="content">Content - Optional</param>
        /// <returns>
        /// Http Response
        /// </returns>
        /// <exception cref="System.Web.HttpException">
        /// Authentication Failure
        /// or
        /// Not Found
        /// or
        /// Unauthorised Access Get
        /// </exception>
        private System.Net.Http.HttpResponseMessage EnsureSuccess(System.Net.Http.HttpResponseMessage response, System.Net.Http.HttpCompletionOption completionOption = System.Net.Http.HttpCompletionOption.ResponseContentRead, System.Net.Http.HttpContent content = null)
        {
            // Only a 401 with Digest configured triggers the retry. Every other failing status
            // goes straight to the exception below.
            if (response.StatusCode == System.Net.HttpStatusCode.Unauthorized)
            {
                if (this.settings.AuthenticationType == AuthenticationType.Digest)
                {
                    response = this.RetryWithDigest(response, completionOption, content);
                }
            }

            if (response.IsSuccessStatusCode)
            {
                return response;
            }

            throw new System.Web.HttpException((int)response.StatusCode, string.Format("{0} - {1} returned {2} with {3}", response.RequestMessage.Method.Method, response.RequestMessage?.RequestUri, response.ReasonPhrase, (int)response.StatusCode));
        }

        /// <summary>
        /// Challenges the specified Http Response Message
        /// </summary>
        /// <param name="response">HTTP Response Message</param>
        /// <param name="completionOption">HTTP Completion Option - Optional</param>
        /// <param name="content">Content - Optional</param>
        /// <returns>
        /// Http Response Message
        /// </returns>
        private System.Net.Http.HttpResponseMessage RetryWithDigest(System.Net.Http.HttpResponseMessage response, System.Net.Http.HttpCompletionOption completionOption = System.Net.Http.HttpCompletionOption.ResponseContentRead, System.Net.Http.HttpContent content = null)
        {
            // Parameter is the text after the scheme of the first WWW-Authenticate value. For
            // example, Digest realm="r", nonce="n" yields realm="r", nonce="n". The scheme itself
            // is not checked.
            var authHeader = response.Headers.WwwAuthenticate.FirstOrDefault()?.Parameter;
            #pragma warning disable SI004
            // With no challenge parameters there is nothing to answer, so the original 401 goes
            // back to EnsureSuccess, which throws.
            if (string.IsNullOrWhiteSpace(authHeader))
            {
                // not a digest auth challenge
                return response;
            }

            // The new request copies only method and URI; the client's default headers are still
            // added when it is sent.
            var req = new System.Net.Http.HttpRequestMessage(response.RequestMessage.Method, response.RequestMessage.RequestUri);
            // PathAndQuery feeds both the hash and the header's uri field, so the two always
            // match.
            req.Headers.Authorization = this.BuildDigestHeader(authHeader, req.Method.Method, req.RequestUri.PathAndQuery);
            if (content != null)
            {
                req.Content = content;
            }

            // This is the only retry. Its reply goes back to EnsureSuccess, which throws if it
            // still fails.
            return this.httpClient.SendAsync(req, completionOption).Result;
            #pragma warning restore SI004
        }
        
        /// <summary>
        /// Builds the authentication header
        /// </summary>
        /// <param name="challenge">Auth To Construct With</param>
        /// <param name="method">Request Type Used</param>
        /// <param name="path">URI Path Used</param>
        /// <returns>
        /// Authentication Header Value
        /// </returns>
        private System.Net.Http.Headers.AuthenticationHeaderValue BuildDigestHeader(string challenge, string method, string path)
        {
            // nc is always 1, because each call answers a fresh challenge once.
            var nc = 1;
            var realm = this.ExtractValue("realm", challenge);
            var nonce = this.ExtractValue("nonce", challenge);
            var qop = this.ExtractValue("qop", challenge);
            // cnonce holds the challenge's opaque value, which is echoed back only when non-empty.
            // The client nonce actually sent is cnonceRandom.
            var cnonce = this.ExtractValue("opaque", challenge);
            int cnonceValue;
            using (var rng = RandomNumberGenerator.Create())
            {
                var randomBytes = new byte[4];
                rng.GetBytes(randomBytes);
                // The modulus is 9876599, so the value falls between 123400 and 9999998. For
                // example, random bytes reading as 0 give 123400, and 9876599 also wraps back to
                // 123400.
                cnonceValue = 123400 + (int)(BitConverter.ToUInt32(randomBytes, 0) % (9999999 - 123400));
            }

            var cnonceRandom = cnonceValue.ToString();
            // ha1 hashes name:realm:password and ha2 hashes method:path. The final hash combines
            // ha1, nonce, nc, the client nonce, qop and ha2 in that order, and the server must
            // compute the same string.
            var ha1 = this.ComputeMd5(this.settings.Name + ":" + realm + ":" + this.settings.Password);
            var ha2 = this.ComputeMd5(method + ":" + path);
            var authResponse = this.ComputeMd5($"{ha1}:{nonce}:{nc}:{cnonceRandom}:{qop}:{ha2}");
            // The header repeats the values used in the hash; opaque is appended only when the
            // challenge supplied one.
            return new System.Net.Http.Headers.AuthenticationHeaderValue("Digest", string.Format("username=\"{0}\", realm=\"{1}\", nonce=\"{2}\", uri=\"{3}\", nc=\"{4}\", cnonce=\"{5}\", qop=\"{6}\", response=\"{7}\"{8}", this.settings.Name, realm, nonce, path, nc, cnonceRandom, qop, authResponse, string.IsNullOrEmpty(cnonce) ? string.Empty : $", opaque=\"{cnonce}\""));
        }
        
        /// <summary>
        /// Create MD5 Hash
        /// </summary>
        /// <param name="input">Input</param>
        /// <returns>
        /// MD5 Hash
        /// </returns>
        private string ComputeMd5(string input)
        {
            // ASCII encoding turns any non-ASCII character into '?' before hashing, so such names
            // or passwords hash differently from their UTF-8 form.
            var inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
            byte[] hash;
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                hash = md5.ComputeHash(inputBytes);
            }

            var result = new StringBuilder();
            foreach (var t in hash)
            {
                // Each byte becomes two lowercase hex digits, giving a 32-character string.
                result.Append(t.ToString("x2"));
            }

            return result.ToString();
        }
        
        /// <summary>
        /// String Between Regex
        /// </summary>
        /// <param name="parameter">Parameter</param>
        /// <param name="input">Input</param>
        /// <returns>
        /// Resulting String
        /// </returns>
        private string ExtractValue(string parameter, string input)
        {
            // Only quoted values match. For example, nonce="abc" yields abc, but an unquoted
            // qop=auth is not found. The parameter name is inserted into the pattern unescaped.
            var regex = new Regex(string.Format(@"{0}=""([^""]*)""", parameter));
            var matches = regex.Match(input).Groups;
            // On no match, group 1 has an empty Value, so the caller gets "" rather than null.
            return matches[1]?.Value;
        }

        /// <inheritdoc cref="IDisposable"/>
        public void Dispose()
        {
            // The client was built with the handler and the default dispose option, so disposing
            // the client also disposes the handler.
            this.httpClient.Dispose();
        }

        /// <summary>Request Type Used</summary>
        [TypeConverter(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
        public enum RequestType
        {
            /// <summary>Request Type Get</summary>
            [IRDescriptionAttribute("Get")]
            Get = 0,

            /// <summary>Request Type Post</summary>
            [IRDescriptionAttribute("Post")]
            Post = 1,

            /// <summary>Request Type Put</summary>
            [IRDescriptionAttribute("Put")]
            Put = 2,

            /// <summary>Request Type Delete</summary>
            [IRDescriptionAttribute("Delete")]
            Delete = 3
        }

        /// <summary>Types Of Authentication Possible</summary>
        [TypeConverter(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
        public enum AuthenticationType
        {
            /// <summary>Basic Authentication</summary>
            [IRDescriptionAttribute("Basic")]
            Basic = 0,

            /// <summary>Digest Type Authentication</summary>
            [IRDescriptionAttribute("Digest")]
            Digest = 1
        }

        /// <summary>Types Of Media Type To Construct Authentication Request With</summary>
        [TypeConverter(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
        public enum MediaType
        {
            /// <summary>Media Type Text</summary>
            [IRDescriptionAttribute("Text")]
            Text = 0,

            /// <summary>Media Type Application</summary>
            [IRDescriptionAttribute("Application")]
            Application = 1
        }

        /// <summary>Types Of Data Format To Utilise</summary>
        [TypeConverter(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
        public enum DataFormat
        {
            /// <summary>Plain Text Data Format</summary>
            [IRDescriptionAttribute("Plain")]
            Plain = 0,

            /// <summary>XML Data Format</summary>
            [IRDescriptionAttribute("XML")]
            XML = 1,

            /// <summary>JSON Data Format</summary>
            [IRDescriptionAttribute("JSON")]
            JSON = 2,

            /// <summary>Form Url Encoded Data Format</summary>
            [IRDescriptionAttribute("Form Url Encoded")]
            FormUrlEncoded = 3
        }

        /// <summary>Types Of Certificate Validation</summary>
        [TypeConverter(typeof(IXLAVO.Util.EnumDescriptionTypeConverter))]
        public enum CertificateValidationMode
        {
            /// <summary>Default Certificate Validation</summary>
            [IRDescriptionAttribute("Default")]
            Default = 0,

            /// <summary>Accepting All Certificate Validation</summary>
            [IRDescriptionAttribute("Accept All")]
            AcceptAll = 1,

            /// <summary>Specified Certificate With Thumbprint Validation</summary>
            [IRDescriptionAttribute("Specified Thumbprint")]
            SpecifiedThumbprint = 2
        }
    }
}
