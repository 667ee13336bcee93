namespace Singletons
{
    /// <summary>
    /// Fills a route template from an object (RouteAttribute2.RouteEntryResolver; TemplateFormatter
    /// reads each placeholder through data binding).
    /// </summary>
    public interface IValueResolver
    {
        string Resolve(string template, object value);
    }

    /// <summary>
    /// Fills a route template from an object (HttpRouteAttribute.RouteEntryResolver;
    /// TemplateRouteEntryResolver reads each placeholder as a property).
    /// </summary>
    public interface ITextTransform
    {
        string Transform(string template, object source);
    }
}
