using System;

namespace Singletons
{
    /// <summary>
    /// Specifies the route template and resolver for a WebApiController class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public sealed class RouteAttribute2 : Attribute
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RouteAttribute2"/> class.
        /// </summary>
        /// <param name="routeTemplate">The route template, e.g. "api/devices/{siteId}/{id}"</param>
        /// <param name="method">The HTTP method.</param>
        public RouteAttribute2(string method, string routeTemplate)
        {
            // Only method is checked; a null route template is accepted.
            if (method == null) {
                throw new System.ArgumentNullException(ResourceStrings.FromMilliseconds(172177));
            }

            RouteTemplate = routeTemplate;
            Method = method;
            // Defaults apply until a named attribute argument sets a resolver or provider type.
            RouteEntryResolver = new TemplateFormatter();
            BodyContentProvider = new JsonContentFactory2();
        }

        /// <summary>
        /// Gets the route template.
        /// </summary>
        public string RouteTemplate { get; set; }

        /// <summary>
        /// Gets the HTTP method.
        /// </summary>
        public string Method { get; set; }

        /// <summary>
        /// Gets or sets the type that implements <see cref="IValueResolver"/> used to resolve route entries.
        /// </summary>
        public Type RouteEntryResolverType { get { return RouteEntryResolver.GetType(); } set { RouteEntryResolver = (IValueResolver)System.Activator.CreateInstance(value); } }
        /// <summary>
        /// Gets or sets the type that implements <see cref="IContentBuilder"/> used to provide body content.
        /// </summary>
        public Type BodyContentProviderType { get { return BodyContentProvider.GetType(); } set { BodyContentProvider = (IContentBuilder)System.Activator.CreateInstance(value); } }

        /// <summary>
        /// Gets the object that implements <see cref="IValueResolver"/> used to resolve route entries.
        /// </summary>
        public IValueResolver RouteEntryResolver { get; private set; }

        /// <summary>
        /// Gets the object that implements <see cref="IContentBuilder"/> used to provide body content.
        /// </summary>
        public IContentBuilder BodyContentProvider { get; private set; }
    }
}
