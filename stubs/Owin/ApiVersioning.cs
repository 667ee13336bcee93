// Stand-in for ASP.NET Web API versioning (Microsoft.Web.Http, .Routing, .Versioning, .Controllers, .Dispatcher):
// versions declared by attributes on controllers and actions, read from the {version:apiVersion} route segment,
// the api-version query or the configured default, and used to pick among routes, controllers and actions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Dispatcher;
using System.Web.Http.Routing;
using Microsoft.Web.Http;
using Microsoft.Web.Http.Controllers;
using Microsoft.Web.Http.Dispatcher;
using Microsoft.Web.Http.Versioning;

namespace Microsoft.Web.Http
{
    public sealed class ApiVersion : IEquatable<ApiVersion>
    {
        public ApiVersion(int majorVersion, int minorVersion)
        {
            MajorVersion = majorVersion;
            MinorVersion = minorVersion;
        }

        public int MajorVersion { get; }
        public int MinorVersion { get; }

        public static bool TryParse(string text, out ApiVersion version)
        {
            version = null;
            if (string.IsNullOrEmpty(text))
                return false;
            var parts = text.Split('.');
            if (parts.Length > 2 || !int.TryParse(parts[0], out var major) || major < 0)
                return false;
            int minor = 0;
            if (parts.Length == 2 && (!int.TryParse(parts[1], out minor) || minor < 0))
                return false;
            version = new ApiVersion(major, minor);
            return true;
        }

        public static ApiVersion Parse(string text) => TryParse(text, out var version) ? version : throw new FormatException(text);

        public bool Equals(ApiVersion other) => other is object && MajorVersion == other.MajorVersion && MinorVersion == other.MinorVersion;
        public override bool Equals(object obj) => Equals(obj as ApiVersion);
        public override int GetHashCode() => MajorVersion * 397 ^ MinorVersion;
        public override string ToString() => MajorVersion + "." + MinorVersion;
        public static bool operator ==(ApiVersion a, ApiVersion b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(ApiVersion a, ApiVersion b) => !(a == b);
    }

    /// <summary>A version that a controller serves.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public class ApiVersionAttribute : Attribute
    {
        public ApiVersionAttribute(string version)
        {
            Version = ApiVersion.Parse(version);
        }

        public ApiVersion Version { get; }
    }

    /// <summary>A version that one action serves, in place of its controller's versions.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = false)]
    public sealed class MapToApiVersionAttribute : Attribute
    {
        public MapToApiVersionAttribute(string version)
        {
            Version = ApiVersion.Parse(version);
        }

        public ApiVersion Version { get; }
    }

    /// <summary>A controller that serves every version.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class ApiVersionNeutralAttribute : Attribute
    {
    }

    static class ApiVersionSelection
    {
        internal const string RequestedVersionKey = "MS_RequestedApiVersion";
        const string ActionsKey = "actions";
        const string SubRoutesKey = "MS_SubRoutes";

        /// <summary>0: the action does not serve the version; 1: it serves it through its controller; 2: it is mapped to it.</summary>
        internal static int Serves(HttpActionDescriptor action, ApiVersion version, ApiVersioningOptions options)
        {
            var controller = action.ControllerDescriptor;
            if (version == null || controller.GetCustomAttributes<ApiVersionNeutralAttribute>().Any())
                return 1;
            var mapped = action.GetCustomAttributes<MapToApiVersionAttribute>().Select(a => a.Version).ToList();
            if (mapped.Count > 0)
                return mapped.Contains(version) ? 2 : 0;
            var declared = controller.ControllerType.GetCustomAttributes(typeof(ApiVersionAttribute), false).Cast<ApiVersionAttribute>().Select(a => a.Version).ToList();
            if (declared.Count == 0)
                declared.Add(options.DefaultApiVersion);
            return declared.Contains(version) ? 1 : 0;
        }

        /// <summary>The request's route data with only the attribute routes whose actions serve the requested version.</summary>
        internal static IHttpRouteData FilterRoutes(HttpRequestMessage request, IHttpRouteData routeData, ApiVersioningOptions options)
        {
            var subRoutes = routeData?.GetSubRoutes()?.ToList();
            if (subRoutes == null)
                return routeData;
            var version = request.GetRequestedApiVersion();
            var candidates = subRoutes.Select(r => r.Route.DataTokens != null && r.Route.DataTokens.TryGetValue(ActionsKey, out var tokens)
                                                   ? ((IEnumerable<HttpActionDescriptor>)tokens).ToArray() : null).ToList();
            var served = candidates.Where(a => a != null).SelectMany(a => a).Distinct().ToDictionary(a => a, a => Serves(a, version, options));
            if (served.Count > 0 && served.Values.All(v => v == 0))
                throw new HttpResponseException(request.CreateErrorResponse(HttpStatusCode.BadRequest, "The API version " + version + " is not supported here."));
            // An action mapped to the version wins over those that serve it only through their controller.
            int best = served.Count > 0 ? served.Values.Max() : 0;
            var kept = new List<IHttpRouteData>();
            bool changed = false;
            for (int i = 0; i < subRoutes.Count; i++)
            {
                var subRoute = subRoutes[i];
                var actions = candidates[i];
                var matching = actions?.Where(a => served[a] == best).ToArray();
                if (actions == null || matching.Length == actions.Length)
                {
                    kept.Add(subRoute);
                    continue;
                }
                changed = true;
                if (matching.Length == 0)
                    continue;
                var route = subRoute.Route;
                var dataTokens = new HttpRouteValueDictionary(route.DataTokens) { [ActionsKey] = matching };
                var narrowed = new HttpRoute(route.RouteTemplate, new HttpRouteValueDictionary(route.Defaults), new HttpRouteValueDictionary(route.Constraints), dataTokens, route.Handler);
                kept.Add(new HttpRouteData(narrowed, new HttpRouteValueDictionary(subRoute.Values)));
            }
            if (!changed)
                return routeData;
            var values = new HttpRouteValueDictionary(routeData.Values) { [SubRoutesKey] = kept.ToArray() };
            return new HttpRouteData(routeData.Route, values);
        }
    }
}

namespace Microsoft.Web.Http.Versioning
{
    public class ApiVersioningOptions
    {
        public ApiVersion DefaultApiVersion { get; set; } = new ApiVersion(1, 0);
        public bool AssumeDefaultVersionWhenUnspecified { get; set; }
    }
}

namespace Microsoft.Web.Http.Routing
{
    /// <summary>Matches a route segment that holds a version, and remembers it as the requested version.</summary>
    public sealed class ApiVersionRouteConstraint : IHttpRouteConstraint
    {
        public bool Match(HttpRequestMessage request, IHttpRoute route, string parameterName, IDictionary<string, object> values, HttpRouteDirection routeDirection)
        {
            if (!values.TryGetValue(parameterName, out var value) || !ApiVersion.TryParse(value as string, out var version))
                return false;
            if (routeDirection == HttpRouteDirection.UriResolution)
                request.Properties[ApiVersionSelection.RequestedVersionKey] = version;
            return true;
        }
    }
}

namespace Microsoft.Web.Http.Controllers
{
    /// <summary>The controllers that share one name, told apart by the versions they serve.</summary>
    public class HttpControllerDescriptorGroup : HttpControllerDescriptor, IReadOnlyList<HttpControllerDescriptor>
    {
        readonly IReadOnlyList<HttpControllerDescriptor> _descriptors;

        public HttpControllerDescriptorGroup(IReadOnlyList<HttpControllerDescriptor> descriptors)
            : base(descriptors[0].Configuration, descriptors[0].ControllerName, descriptors[0].ControllerType)
        {
            _descriptors = descriptors;
        }

        public int Count => _descriptors.Count;
        public HttpControllerDescriptor this[int index] => _descriptors[index];
        public IEnumerator<HttpControllerDescriptor> GetEnumerator() => _descriptors.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class ApiVersionActionSelector : ApiControllerActionSelector
    {
        public override HttpActionDescriptor SelectAction(HttpControllerContext controllerContext)
        {
            var options = controllerContext.Configuration.GetApiVersioningOptions();
            var routeData = ApiVersionSelection.FilterRoutes(controllerContext.Request, controllerContext.RouteData, options);
            if (routeData != controllerContext.RouteData)
                controllerContext.RouteData = routeData;
            return base.SelectAction(controllerContext);
        }

        public override ILookup<string, HttpActionDescriptor> GetActionMapping(HttpControllerDescriptor controllerDescriptor)
        {
            if (controllerDescriptor is HttpControllerDescriptorGroup group)
                return group.SelectMany(d => base.GetActionMapping(d).SelectMany(g => g)).ToLookup(a => a.ActionName, StringComparer.OrdinalIgnoreCase);
            return base.GetActionMapping(controllerDescriptor);
        }
    }
}

namespace Microsoft.Web.Http.Dispatcher
{
    public class ApiVersionControllerSelector : DefaultHttpControllerSelector
    {
        readonly HttpConfiguration _configuration;
        readonly ApiVersioningOptions _options;

        public ApiVersionControllerSelector(HttpConfiguration configuration, ApiVersioningOptions options) : base(configuration)
        {
            _configuration = configuration;
            _options = options;
        }

        /// <summary>Every controller by name; controllers that share a name stand together as one group.</summary>
        public override IDictionary<string, HttpControllerDescriptor> GetControllerMapping()
        {
            var resolver = _configuration.Services.GetHttpControllerTypeResolver();
            var types = resolver.GetControllerTypes(_configuration.Services.GetAssembliesResolver());
            var mapping = new Dictionary<string, HttpControllerDescriptor>(StringComparer.OrdinalIgnoreCase);
            foreach (var byName in types.GroupBy(t => t.Name.Substring(0, t.Name.Length - ControllerSuffix.Length), StringComparer.OrdinalIgnoreCase))
            {
                var descriptors = byName.Select(t => new HttpControllerDescriptor(_configuration, byName.Key, t)).ToList();
                mapping[byName.Key] = descriptors.Count == 1 ? descriptors[0] : new HttpControllerDescriptorGroup(descriptors);
            }
            return mapping;
        }

        public override HttpControllerDescriptor SelectController(HttpRequestMessage request)
        {
            var routeData = request.GetRouteData();
            var filtered = ApiVersionSelection.FilterRoutes(request, routeData, _options);
            if (filtered != routeData)
                request.SetRouteData(filtered);
            return base.SelectController(request);
        }
    }
}

namespace System.Web.Http
{
    public static class ApiVersioningHttpConfigurationExtensions
    {
        const string OptionsKey = "MS_ApiVersioningOptions";

        public static void AddApiVersioning(this HttpConfiguration configuration) => configuration.AddApiVersioning(o => { });

        public static void AddApiVersioning(this HttpConfiguration configuration, Action<ApiVersioningOptions> setupAction)
        {
            var options = new ApiVersioningOptions();
            setupAction(options);
            configuration.Properties[OptionsKey] = options;
            configuration.Services.Replace(typeof(IHttpControllerSelector), new ApiVersionControllerSelector(configuration, options));
            configuration.Services.Replace(typeof(IHttpActionSelector), new ApiVersionActionSelector());
        }

        public static ApiVersioningOptions GetApiVersioningOptions(this HttpConfiguration configuration)
        {
            return (ApiVersioningOptions)configuration.Properties.GetOrAdd(OptionsKey, k => new ApiVersioningOptions());
        }
    }

    public static class ApiVersioningHttpRequestMessageExtensions
    {
        /// <summary>The version from the route, else from the api-version query, else the default where one is assumed.</summary>
        public static ApiVersion GetRequestedApiVersion(this HttpRequestMessage request)
        {
            if (request.Properties.TryGetValue(ApiVersionSelection.RequestedVersionKey, out var fromRoute))
                return (ApiVersion)fromRoute;
            var query = request.GetQueryNameValuePairs().FirstOrDefault(p => string.Equals(p.Key, "api-version", StringComparison.OrdinalIgnoreCase)).Value;
            if (ApiVersion.TryParse(query, out var fromQuery))
                return fromQuery;
            var options = request.GetConfiguration()?.GetApiVersioningOptions();
            return options != null && options.AssumeDefaultVersionWhenUnspecified ? options.DefaultApiVersion : null;
        }
    }
}
