/*
 * Declares a contract that turns any object into HttpContent for a given media type.
 */
#pragma warning disable 8618

namespace Singletons
{
    using System.Net.Http;
    public interface IContentBuilder
    {
        System.Net.Http.HttpContent BuildContent(string mediaType, object value);
    }
}
