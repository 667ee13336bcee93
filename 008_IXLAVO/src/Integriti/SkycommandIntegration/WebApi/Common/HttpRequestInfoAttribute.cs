/*
 * Attribute that tags a class, at most once, with an HTTP method and a route template.
 */
using System;

namespace IXLAVO.Integriti.SkycommandIntegration.WebApi.Common
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class HttpRequestInfoAttribute : Attribute
    {
        public HttpRequestInfoAttribute(string method, string routeTemplate)
        {
            // Only the route template is required; a null method is accepted.
            if (routeTemplate == null) throw new ArgumentNullException(nameof(routeTemplate));

            Method = method;
            RouteTemplate = routeTemplate;
        }

        public string RouteTemplate { get; set; }
        public string Method { get; set; }
    }
}
