/*
 * Abstracts building an HTTP body from a media type and a value.
 */
using System.Net.Http;

namespace Singletons
{
    public interface IContentFactory
    {
        HttpContent CreateContent(string mediaType, object value);
    }
}
