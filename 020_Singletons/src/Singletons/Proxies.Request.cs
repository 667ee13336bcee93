namespace Singletons
{
    /// <summary>Call proxy: a request's query string (RequestHandler.QueryString).</summary>
    internal static class SingletonHolder813
    {
        internal static System.Collections.Specialized.NameValueCollection Invoke(RequestHandler request) => request.QueryString;
    }
}
