// Stand-in for the Microsoft.Graph library (v4 request-builder API): GET requests to the Microsoft Graph REST
// endpoint for users, user delta pages and groups, with the caller's authentication provider setting the
// Authorization header; JSON answers are read into User and Group. Only the members that Security calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Microsoft.Graph
{
    public interface IAuthenticationProvider
    {
        Task AuthenticateRequestAsync(HttpRequestMessage request);
    }

    public class DelegateAuthenticationProvider : IAuthenticationProvider
    {
        private readonly Func<HttpRequestMessage, Task> _authenticate;
        public DelegateAuthenticationProvider(Func<HttpRequestMessage, Task> authenticate) { _authenticate = authenticate; }
        public Task AuthenticateRequestAsync(HttpRequestMessage request) => _authenticate(request);
    }

    public interface IHttpProvider
    {
        Task<HttpResponseMessage> SendAsync(HttpRequestMessage request);
    }

    public interface IBaseClient
    {
        string BaseUrl { get; }
        IAuthenticationProvider AuthenticationProvider { get; }
        IHttpProvider HttpProvider { get; }
    }

    public class QueryOption
    {
        public QueryOption(string name, string value) { Name = name; Value = value; }
        public string Name { get; }
        public string Value { get; }
    }

    public class ServiceException : Exception
    {
        public ServiceException(string message) : base(message) { }
        public ServiceException(string message, System.Net.HttpStatusCode statusCode) : base(message) { StatusCode = statusCode; }
        public System.Net.HttpStatusCode StatusCode { get; }
    }

    public class DirectoryObject
    {
        [JsonProperty("id")] public string Id { get; set; }
        [JsonExtensionData] public IDictionary<string, object> AdditionalData { get; set; } = new Dictionary<string, object>();
    }

    public class Group : DirectoryObject
    {
        [JsonProperty("displayName")] public string DisplayName { get; set; }
        [JsonProperty("description")] public string Description { get; set; }
        [JsonProperty("mail")] public string Mail { get; set; }
    }

    public class User : DirectoryObject
    {
        [JsonProperty("accountEnabled")] public bool? AccountEnabled { get; set; }
        [JsonProperty("businessPhones")] public IEnumerable<string> BusinessPhones { get; set; }
        [JsonProperty("city")] public string City { get; set; }
        [JsonProperty("companyName")] public string CompanyName { get; set; }
        [JsonProperty("country")] public string Country { get; set; }
        [JsonProperty("department")] public string Department { get; set; }
        [JsonProperty("displayName")] public string DisplayName { get; set; }
        [JsonProperty("employeeId")] public string EmployeeId { get; set; }
        [JsonProperty("givenName")] public string GivenName { get; set; }
        [JsonProperty("jobTitle")] public string JobTitle { get; set; }
        [JsonProperty("mail")] public string Mail { get; set; }
        [JsonProperty("mailNickname")] public string MailNickname { get; set; }
        [JsonProperty("mobilePhone")] public string MobilePhone { get; set; }
        [JsonProperty("officeLocation")] public string OfficeLocation { get; set; }
        [JsonProperty("postalCode")] public string PostalCode { get; set; }
        [JsonProperty("preferredLanguage")] public string PreferredLanguage { get; set; }
        [JsonProperty("state")] public string State { get; set; }
        [JsonProperty("streetAddress")] public string StreetAddress { get; set; }
        [JsonProperty("surname")] public string Surname { get; set; }
        [JsonProperty("usageLocation")] public string UsageLocation { get; set; }
        [JsonProperty("userPrincipalName")] public string UserPrincipalName { get; set; }
        [JsonProperty("userType")] public string UserType { get; set; }
        [JsonProperty("memberOf")] public List<DirectoryObject> MemberOf { get; set; } = new List<DirectoryObject>();
    }

    public class GraphServiceClient : IBaseClient
    {
        public GraphServiceClient(string baseUrl, IAuthenticationProvider authenticationProvider, IHttpProvider httpProvider = null)
        {
            BaseUrl = (baseUrl ?? throw new ArgumentNullException(nameof(baseUrl))).TrimEnd('/');
            AuthenticationProvider = authenticationProvider;
            HttpProvider = httpProvider ?? new DefaultHttpProvider();
        }

        public string BaseUrl { get; }
        public IAuthenticationProvider AuthenticationProvider { get; }
        public IHttpProvider HttpProvider { get; }

        public UsersRequestBuilder Users => new UsersRequestBuilder(this);
        public CollectionRequestBuilder<Group> Groups => new CollectionRequestBuilder<Group>(this, BaseUrl + "/groups");

        private sealed class DefaultHttpProvider : IHttpProvider
        {
            private static readonly HttpClient Client = new HttpClient();
            public Task<HttpResponseMessage> SendAsync(HttpRequestMessage request) => Client.SendAsync(request);
        }

        internal async Task<JObject> GetJsonAsync(string url)
        {
            using (var request = new HttpRequestMessage(HttpMethod.Get, url))
            {
                if (AuthenticationProvider != null) await AuthenticationProvider.AuthenticateRequestAsync(request).ConfigureAwait(false);
                using (var response = await HttpProvider.SendAsync(request).ConfigureAwait(false))
                {
                    string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode) throw new ServiceException($"Graph request failed ({(int)response.StatusCode}): {body}", response.StatusCode);
                    return JObject.Parse(body);
                }
            }
        }
    }

    public class CollectionRequestBuilder<T>
    {
        private readonly GraphServiceClient _client;
        private readonly string _url;
        internal CollectionRequestBuilder(GraphServiceClient client, string url) { _client = client; _url = url; }
        public CollectionRequest<T> Request(IEnumerable<QueryOption> options = null) => new CollectionRequest<T>(_client, _url, options);
    }

    public class UsersRequestBuilder : CollectionRequestBuilder<User>
    {
        private readonly GraphServiceClient _client;
        internal UsersRequestBuilder(GraphServiceClient client) : base(client, client.BaseUrl + "/users") { _client = client; }
        public UserDeltaRequestBuilder Delta() => new UserDeltaRequestBuilder(_client, _client.BaseUrl + "/users/delta");
    }

    public class UserDeltaRequestBuilder
    {
        private readonly GraphServiceClient _client;
        private readonly string _url;
        internal UserDeltaRequestBuilder(GraphServiceClient client, string url) { _client = client; _url = url; }
        public UserDeltaRequest Request(IEnumerable<QueryOption> options = null) => new UserDeltaRequest(_client, _url, options);
    }

    /// <summary>A GET request with OData query options ($select, $expand and those given).</summary>
    public abstract class GraphRequest<TSelf> where TSelf : GraphRequest<TSelf>
    {
        protected readonly GraphServiceClient Client;
        private readonly string _url;
        private readonly List<QueryOption> _options;

        protected GraphRequest(GraphServiceClient client, string url, IEnumerable<QueryOption> options)
        {
            Client = client;
            _url = url;
            _options = options?.ToList() ?? new List<QueryOption>();
        }

        public TSelf Select(string value) { SetOption("$select", value); return (TSelf)this; }
        public TSelf Expand(string value) { SetOption("$expand", value); return (TSelf)this; }

        private void SetOption(string name, string value)
        {
            _options.RemoveAll(o => o.Name == name);
            if (!string.IsNullOrEmpty(value)) _options.Add(new QueryOption(name, value));
        }

        protected string RequestUrl()
        {
            if (_options.Count == 0) return _url;
            string query = string.Join("&", _options.Select(o => Uri.EscapeDataString(o.Name) + "=" + Uri.EscapeDataString(o.Value ?? "")));
            return _url + (_url.Contains("?") ? "&" : "?") + query;
        }

        protected static TPage ReadPage<TPage, TItem>(JObject json) where TPage : CollectionPage<TItem>, new()
        {
            var page = new TPage();
            foreach (var item in (json["value"] as JArray) ?? new JArray()) page.Add(item.ToObject<TItem>());
            foreach (var property in json.Properties().Where(p => p.Name.StartsWith("@")))
                page.AdditionalData[property.Name] = property.Value.Type == JTokenType.String ? (object)property.Value.ToString() : property.Value;
            return page;
        }
    }

    public class CollectionRequest<T> : GraphRequest<CollectionRequest<T>>
    {
        internal CollectionRequest(GraphServiceClient client, string url, IEnumerable<QueryOption> options) : base(client, url, options) { }

        /// <summary>One page of the collection; its NextPageRequest follows "@odata.nextLink", null on the last page.</summary>
        public async Task<GraphServiceCollectionPage<T>> GetAsync()
        {
            var page = ReadPage<GraphServiceCollectionPage<T>, T>(await Client.GetJsonAsync(RequestUrl()).ConfigureAwait(false));
            if (page.AdditionalData.TryGetValue("@odata.nextLink", out object next)) page.NextPageRequest = new CollectionRequest<T>(Client, next.ToString(), null);
            return page;
        }
    }

    public class UserDeltaRequest : GraphRequest<UserDeltaRequest>
    {
        internal UserDeltaRequest(GraphServiceClient client, string url, IEnumerable<QueryOption> options = null) : base(client, url, options) { }

        public async Task<IUserDeltaCollectionPage> GetAsync() => ReadPage<UserDeltaCollectionPage, User>(await Client.GetJsonAsync(RequestUrl()).ConfigureAwait(false));
    }

    public class CollectionPage<T> : List<T>
    {
        public IDictionary<string, object> AdditionalData { get; } = new Dictionary<string, object>();
    }

    public class GraphServiceCollectionPage<T> : CollectionPage<T>
    {
        public CollectionRequest<T> NextPageRequest { get; internal set; }
    }

    public interface IUserDeltaCollectionPage : IList<User>
    {
        IDictionary<string, object> AdditionalData { get; }
        UserDeltaRequest NextPageRequest { get; }
        void InitializeNextPageRequest(IBaseClient client, string nextPageLinkString);
    }

    public class UserDeltaCollectionPage : CollectionPage<User>, IUserDeltaCollectionPage
    {
        public UserDeltaRequest NextPageRequest { get; private set; }

        public void InitializeNextPageRequest(IBaseClient client, string nextPageLinkString)
        {
            NextPageRequest = string.IsNullOrEmpty(nextPageLinkString) ? null : new UserDeltaRequest((GraphServiceClient)client, nextPageLinkString);
        }
    }
}
