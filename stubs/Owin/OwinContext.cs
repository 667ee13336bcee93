// Stand-in for OWIN (Microsoft.Owin): middleware base class, request/response context, paths, headers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Principal;
using System.Text;
using System.Threading.Tasks;

namespace Microsoft.Owin
{
    public abstract class OwinMiddleware
    {
        protected OwinMiddleware(OwinMiddleware next)
        {
            Next = next;
        }

        protected OwinMiddleware Next { get; set; }

        public abstract Task Invoke(IOwinContext context);
    }

    public interface IOwinContext
    {
        IOwinRequest Request { get; }
        IOwinResponse Response { get; }
        IDictionary<string, object> Environment { get; }
    }

    public interface IOwinRequest
    {
        string Method { get; set; }
        string Scheme { get; set; }
        string Protocol { get; set; }
        string Host { get; set; }
        PathString PathBase { get; set; }
        PathString Path { get; set; }
        string QueryString { get; set; }
        Uri Uri { get; }
        IHeaderDictionary Headers { get; }
        Stream Body { get; set; }
        string RemoteIpAddress { get; set; }
        int? RemotePort { get; set; }
        string LocalIpAddress { get; set; }
        IPrincipal User { get; set; }
    }

    public interface IOwinResponse
    {
        int StatusCode { get; set; }
        string ReasonPhrase { get; set; }
        string ContentType { get; set; }
        IHeaderDictionary Headers { get; }
        Stream Body { get; set; }
        void OnSendingHeaders(Action<object> callback, object state);
        Task WriteAsync(string text);
    }

    public class OwinContext : IOwinContext
    {
        public IOwinRequest Request { get; } = new OwinRequest();
        public IOwinResponse Response { get; } = new OwinResponse();
        public IDictionary<string, object> Environment { get; } = new Dictionary<string, object>(StringComparer.Ordinal);
    }

    public class OwinRequest : IOwinRequest
    {
        public string Method { get; set; }
        public string Scheme { get; set; }
        public string Protocol { get; set; }
        public string Host { get; set; }
        public PathString PathBase { get; set; }
        public PathString Path { get; set; }
        public string QueryString { get; set; }
        public IHeaderDictionary Headers { get; } = new HeaderDictionary();
        public Stream Body { get; set; }
        public string RemoteIpAddress { get; set; }
        public int? RemotePort { get; set; }
        public string LocalIpAddress { get; set; }
        public IPrincipal User { get; set; }

        public Uri Uri
        {
            get
            {
                var query = string.IsNullOrEmpty(QueryString) ? "" : "?" + QueryString;
                return new Uri(Scheme + "://" + Host + PathBase.Value + Path.Value + query);
            }
        }
    }

    public class OwinResponse : IOwinResponse
    {
        readonly List<KeyValuePair<Action<object>, object>> _onSendingHeaders = new List<KeyValuePair<Action<object>, object>>();

        public int StatusCode { get; set; } = 200;
        public string ReasonPhrase { get; set; }
        public IHeaderDictionary Headers { get; } = new HeaderDictionary();
        public Stream Body { get; set; }

        public string ContentType
        {
            get => Headers["Content-Type"];
            set => Headers["Content-Type"] = value;
        }

        public void OnSendingHeaders(Action<object> callback, object state)
        {
            _onSendingHeaders.Add(new KeyValuePair<Action<object>, object>(callback, state));
        }

        /// <summary>Called by the host once, just before the status line and headers go out.</summary>
        public void FireOnSendingHeaders()
        {
            for (int i = _onSendingHeaders.Count - 1; i >= 0; i--)
                _onSendingHeaders[i].Key(_onSendingHeaders[i].Value);
            _onSendingHeaders.Clear();
        }

        public Task WriteAsync(string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            return Body.WriteAsync(bytes, 0, bytes.Length);
        }
    }

    public interface IHeaderDictionary : IDictionary<string, string[]>
    {
        new string this[string key] { get; set; }
        string Get(string key);
        void Set(string key, string value);
    }

    public class HeaderDictionary : Dictionary<string, string[]>, IHeaderDictionary
    {
        public HeaderDictionary() : base(StringComparer.OrdinalIgnoreCase) { }

        public new string this[string key]
        {
            get => Get(key);
            set => Set(key, value);
        }

        public string Get(string key) => TryGetValue(key, out var values) ? string.Join(",", values) : null;

        public void Set(string key, string value)
        {
            if (value == null)
                Remove(key);
            else
                base[key] = new[] { value };
        }
    }

    public struct PathString : IEquatable<PathString>
    {
        public static readonly PathString Empty = new PathString(string.Empty);

        public PathString(string value)
        {
            if (!string.IsNullOrEmpty(value) && value[0] != '/')
                throw new ArgumentException("The path must start with '/'.", nameof(value));
            Value = value;
        }

        public string Value { get; }

        public bool HasValue => !string.IsNullOrEmpty(Value);

        public static PathString FromUriComponent(string uriComponent) => new PathString(Uri.UnescapeDataString(uriComponent ?? string.Empty));

        public bool StartsWithSegments(PathString other, out PathString remaining)
        {
            var value = Value ?? string.Empty;
            var start = other.Value ?? string.Empty;
            if (value.StartsWith(start, StringComparison.OrdinalIgnoreCase) && (value.Length == start.Length || value[start.Length] == '/'))
            {
                remaining = new PathString(value.Substring(start.Length));
                return true;
            }
            remaining = Empty;
            return false;
        }

        public bool Equals(PathString other) => string.Equals(Value ?? "", other.Value ?? "", StringComparison.OrdinalIgnoreCase);
        public override bool Equals(object obj) => obj is PathString other && Equals(other);
        public override int GetHashCode() => StringComparer.OrdinalIgnoreCase.GetHashCode(Value ?? "");
        public override string ToString() => Value ?? string.Empty;
        public static bool operator ==(PathString left, PathString right) => left.Equals(right);
        public static bool operator !=(PathString left, PathString right) => !left.Equals(right);
    }
}
